/*
 * Turns a pattern script into one GIMachine of word states. The constructor loads a compiled LALR
 * grammar from a .cgt file beside the assembly and attaches error handlers that throw.
 * ParseGIGenSource then parses the script and walks the reduction tree through CreateObject, which
 * dispatches on symbol and rule ids. Walking the statements left to right registers each named
 * machine in a public or private table, so a $Name<capture> reference can only clone a pattern
 * defined earlier. The two tables are instance state, cleared around each parse, and only the
 * states of public machines reach the returned machine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using com.calitha.goldparser;

namespace GIMachineGenerator
{
    public class GIGenParser
    {
        #region Member variables
        /// <summary>
        /// Built once from the grammar file and reused for every ParseGIGenSource call on this
        /// instance.
        /// </summary>
        private LALRParser parser;
        string _cgtFilePath = "";
        string _folderPath = "";
        /// <summary>
        /// Patterns declared private, keyed by name; later statements can reference them, but their
        /// own states are not placed in the returned machine.
        /// </summary>
        Dictionary<string, GIMachine> _privateMachineTable = new Dictionary<string, GIMachine>();
        /// <summary>
        /// Public patterns keyed by name; ParseGIGenSource merges the states of all of them into
        /// its result. A name may exist in both tables, and reference lookups check this one first.
        /// </summary>
        Dictionary<string, GIMachine> _publicMachineTable = new Dictionary<string, GIMachine>();
        #endregion
        
        #region Constructor
        /// <summary>
        /// Grammar loading happens here, so constructing the parser fails with an I/O exception if
        /// the .cgt file is not next to the assembly.
        /// </summary>
        public GIGenParser()
        {
            string path = Assembly.GetAssembly(typeof(GIGenParser)).Location;  
            // Keeps everything up to and including the last separator, e.g. a location of
            // dir/sub/Gen.dll gives dir/sub/, so the file name can be appended directly.
            _folderPath  = path.Substring(0, path.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            _cgtFilePath = _folderPath + "GrammerIntelliForJs.cgt";
            Init();
        }
        #endregion

        #region Internal methods
        private void Init()
        {
            // Opened read-only with shared read access; the stream is needed only while the reader
            // builds the parser, and Init closes it at the end.
            FileStream oStream = new FileStream(
                _cgtFilePath,
                FileMode.Open, 
                FileAccess.Read, 
                FileShare.Read
            );
            CGTReader reader = new CGTReader(oStream);
            parser      = reader.CreateNewParser();
            // Keeps single-child reductions such as <Pattern3> ::= <Pattern4> in the tree, so
            // their rule ids reach the matching cases in CreateObjectFromNonterminal.
            parser.TrimReductions = false;
            // The tree walk reads child tokens through NonterminalToken.Tokens, so reductions must
            // keep their tokens.
            parser.StoreTokens    = LALRParser.StoreTokensMode.NoUserObject;

            // Both error handlers throw, so a bad script aborts Parse with an exception instead of
            // returning a partial tree.
            parser.OnTokenError += new LALRParser.TokenErrorHandler(this.parser_OnTokenError);
            parser.OnParseError += new LALRParser.ParseErrorHandler(this.parser_OnParseError);
            parser.OnAccept     += new LALRParser.AcceptHandler(this.parser_OnAccept);
            
            oStream.Close();
        }

        private void parser_OnAccept(LALRParser parser, AcceptEventArgs args)
        {

        }

        private void parser_OnParseError(LALRParser parser, ParseErrorEventArgs args)
        {
            // Raised from inside parser.Parse, before any tree walk, so no machine has been
            // registered yet when it reaches the caller of ParseGIGenSource.
            throw new Exception("Parse error caused by token: '" + args.UnexpectedToken + "'");
        }
        private void parser_OnTokenError(LALRParser parser, TokenErrorEventArgs args)
        {
            // Takes the same path as parse errors: input the tokenizer cannot match stops Parse
            // with this exception.
            throw new Exception("Token error with input: '" + args.Token + "'");
        }
        #endregion

        #region Utility Methods
        /// <summary>
        /// Parses the GIGen script - convert to GIMachine.
        /// 
        /// or
        /// 
        /// Converts the dsl script(external) to xml pattern.
        /// 
        /// </summary>
        /// <param name="patternSouceCode"></param>
        /// <returns></returns>
        public GIMachine ParseGIGenSource(string patternSouceCode, string machineName)
        {
            /*
             * Purpose:
             *      Receives the dsl pattern script - parse it using cgt grammer, generate
             *      grammerintellimachine
             * Returns:
             *      Returns the Grammer Machine holding the states of all public patterns,
             *      named after machineName
             */
            // A parse that failed left its patterns in the tables: each parse starts with none
            this._publicMachineTable.Clear();
            this._privateMachineTable.Clear();
            // Returns the root reduction for <Program>. If it returns null, the result is an empty
            // machine that carries only machineName.
            NonterminalToken rootToken = parser.Parse(patternSouceCode);
            if (rootToken != null)
            {
               // The return value is not needed, because walking the statements fills the two
               // tables as a side effect.
               CreateObject(rootToken);
            }

            GIMachine oGrammerMachine = new GIMachine();
            // Concatenates the start states of every public machine, so the result can begin
            // matching at any public pattern. Private machines contribute only through references
            // that copied them.
            foreach (KeyValuePair<string, GIMachine> eachMachine in this._publicMachineTable)
            {
                //Just ignore the name;
                GIMachine toProcess = eachMachine.Value;
                // Machines with no states are skipped.
                if (toProcess != null && toProcess.States != null && toProcess.States.Count > 0)
                {
                    // States are added by reference, not cloned, so the result holds the same
                    // state objects as the table entries cleared below.
                    oGrammerMachine.States.AddRange(toProcess.States);
                }
            }

            oGrammerMachine.Name = machineName;
            // Emptied again so the instance holds no machines between calls.
            this._publicMachineTable.Clear();
            this._privateMachineTable.Clear();

            return oGrammerMachine;
        }

        #endregion
        
        #region Parser and Object Creation Methods

        /// <summary>
        /// Converts a parsed token of the pattern script into its object
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private object CreateObject(Token token)
        {
            // Terminals yield only identifier text or null; nonterminals go through the rule
            // dispatch.
            if (token is TerminalToken )
                return CreateObjectFromTerminal(token as TerminalToken );
            return CreateObjectFromNonterminal(token as NonterminalToken );
        }

        private Object CreateObjectFromTerminal(TerminalToken token)
        {
            // Only an Identifier carries a value, its text. Every other listed symbol returns
            // null, and an id missing from this list raises SymbolException.
            switch (token.Symbol.Id)
            {
                case (int)SymbolConstants.SYMBOL_EOF:
                    return null;
                case (int)SymbolConstants.SYMBOL_CLOSEBRAC:
                    return null;
                case (int)SymbolConstants.SYMBOL_WORD:
                    return null;
                case (int)SymbolConstants.SYMBOL_WHITESPACE:
                    return null;
                case (int)SymbolConstants.SYMBOL_DOLLER:
                    return null;
                case (int)SymbolConstants.SYMBOL_EQUALTO:
                    return null;
                case (int)SymbolConstants.SYMBOL_GREATERTHAN:
                    return null;
                case (int)SymbolConstants.SYMBOL_ERROR:
                    return null;
                case (int)SymbolConstants.SYMBOL_STRINGLITERAL:
                    return null;
                case (int)SymbolConstants.SYMBOL_LESSTHAN:
                    return null;
                case (int)SymbolConstants.SYMBOL_OPENBRAC:
                    return null;
                case (int)SymbolConstants.SYMBOL_OPTIONALOPERATOR:
                    return null;
                case (int)SymbolConstants.SYMBOL_OROPERATOR:
                    return null;
                case (int)SymbolConstants.SYMBOL_CAPTURENAME:
                    return null;
                case (int)SymbolConstants.SYMBOL_IDENTIFIER:
                    return token.Text;
                case (int)SymbolConstants.SYMBOL_SEMICOLON:
                    return null;
                case (int)SymbolConstants.SYMBOL_PATTERN:
                    return null;
                case (int)SymbolConstants.SYMBOL_PATTERNNAME:
                    return null;
                case (int)SymbolConstants.SYMBOL_PATTERNREFERENCE:
                    return null;
                case (int)SymbolConstants.SYMBOL_PRIVATESTATEMENT:
                    return null;
                case (int)SymbolConstants.SYMBOL_PROGRAM:
                    return null;
                case (int)SymbolConstants.SYMBOL_PUBLICOPERATOR:
                    return null;
                case (int)SymbolConstants.SYMBOL_PUBLICSTATEMENT:
                    return null;
                case (int)SymbolConstants.SYMBOL_REGEXSTRING:
                    return null;
                case (int)SymbolConstants.SYMBOL_SIMPLEASSIGNMENT:
                    return null;
                case (int)SymbolConstants.SYMBOL_SIMPLEASSIGNMENTPATTERN:
                    return null;
                case (int)SymbolConstants.SYMBOL_STATEMENT:
                    return null;
                case (int)SymbolConstants.SYMBOL_STATEMENTS:
                    return null;
                default:
                    throw new SymbolException("Unknown symbol");
            }
        }


        public Object CreateObjectFromNonterminal(NonterminalToken token)
        {
            //Dispatch on the rule
            switch (token.Rule.Id)
            {
                // Returns the text of the single child token, which becomes the capture name.
                case (int)RuleConstants.RULE_CAPTURENAME_IDENTIFIER: //<Capture name> ::= <Identifier>
                    return token.Tokens[0].ToString();

                case (int)RuleConstants.RULE_PATTERN: // <Pattern> ::= <Word>
                   // The <Word> child resolves to the identifier text through
                   // RULE_WORD_IDENTIFIER.
                   string sWord = (string)this.CreateObjectFromNonterminal(token.Tokens[0] as NonterminalToken);
                   // A bare word becomes a one-state machine: a literal, unnamed state that is
                   // acceptable because nothing follows it yet. ConcatOperator clears that flag
                   // when a required part is appended.
                   GIMachineWordState pattern = new GIMachineWordState();
                   pattern.Pattern = sWord;
                   pattern.Name = "";
                   pattern.IsLiteral = true;
                   pattern.IsAcceptable = true;
                   
                   GIMachine oMachine = new GIMachine();
                   oMachine.States.Add(pattern);
                   return oMachine;

                case (int)RuleConstants.RULE_PATTERN_OPENBRAC_CLOSEBRAC: // <Pattern> ::= OpenBrac <Pattern> ClosedBrac
                    // Tokens[0] and Tokens[2] are the brackets, so the inner pattern's machine is
                    // returned unchanged.
                    return this.CreateObjectFromNonterminal(token.Tokens[1] as NonterminalToken);
                
                case (int)RuleConstants.RULE_PATTERN_OPTIONALOPERATOR: // <Pattern> ::= <Pattern> OptionalOperator
                    // The inner machine is flagged in place, not copied.
                    GIMachine oOptionalMachine = (GIMachine)this.CreateObjectFromNonterminal(token.Tokens[0] as NonterminalToken);
                    return this.HandleOptionalOperator(oOptionalMachine);
                
                case (int)RuleConstants.RULE_PATTERN_OROPERATOR: // <Pattern> ::= <Pattern> OrOperator <Pattern2>
                    // Tokens[1] is the '|' operator; both sides are built first, then merged.
                    GIMachine oFirstChoice = (GIMachine)this.CreateObjectFromNonterminal(token.Tokens[0] as NonterminalToken);
                    GIMachine oSecondChoice = (GIMachine)this.CreateObjectFromNonterminal(token.Tokens[2] as NonterminalToken);
                    return this.HandleOrOperator(oFirstChoice, oSecondChoice);
                
                case (int)RuleConstants.RULE_PATTERN2: // <Pattern> ::= <Pattern3> - chains to pattern operations, so that also the other patterns can process the concat operator.
                    return this.CreateObjectFromNonterminal(token.Tokens[0] as NonterminalToken);

                case (int)RuleConstants.RULE_PATTERN3: //<Pattern3> ::= <Pattern4> - chains to the pattern
                    return this.CreateObjectFromNonterminal(token.Tokens[0] as NonterminalToken);
                
                case (int)RuleConstants.RULE_PATTERN4: // <Pattern4> ::= <Pattern4> <Pattern>
                    // Left-recursive: Tokens[0] already holds the concatenation of all earlier
                    // parts, so 'a b c' is built as (a b) and then c.
                    GIMachine oFirstPart = (GIMachine)this.CreateObjectFromNonterminal(token.Tokens[0] as NonterminalToken);
                    GIMachine oSecondPart = (GIMachine)this.CreateObjectFromNonterminal(token.Tokens[1] as NonterminalToken);
                    return this.ConcatOperator(oFirstPart, oSecondPart);

                case (int)RuleConstants.RULE_WORD_IDENTIFIER: //<Word> ::= Identifier
                    return token.Tokens[0].ToString();

                case (int)RuleConstants.RULE_PATTERNNAME_IDENTIFIER: // <Pattern name> ::= <Identifier>
                    return token.Tokens[0].ToString();

                case (int)RuleConstants.RULE_PATTERNREFERENCE_DOLLER_IDENTIFIER_LESSTHAN_GREATERTHAN: //<Pattern Refernce> ::= Doller Identifier LessThan <Capture name> GreaterThan
                    // Tokens[1] is the referenced pattern's identifier and Tokens[3] the <Capture
                    // name>; both come back as strings.
                    string sPatternReferenceName = (string)this.CreateObject(token.Tokens[1]);
                    string sCaptureName = (string)this.CreateObject (token.Tokens[3]);
                    // The stored machine is cloned so that changes to this copy, such as the
                    // renaming below, do not touch the table entry. The lookup throws if the name
                    // is not yet defined.
                    GIMachine source = GetMachineFromParsedTable(sPatternReferenceName).Clone(sCaptureName);
                    // Names the copy's final states after the capture, e.g. $Num<count> gives
                    // states where a match can end the name count.
                    MarkFinalStatesAs(ref source, sCaptureName);

                    return source;

                case (int)RuleConstants.RULE_PRIVATESTATEMENT: // <PrivateStatement> - marks its statement as private
                    // Marks the child as private through its UserObject; only
                    // RULE_SIMPLEASSIGNMENT_EQUALTO reads that mark.
                    token.Tokens[0].UserObject = new ParseFlowContext(true, null);
                    return this.CreateObjectFromNonterminal(token.Tokens[0] as NonterminalToken);

                case (int)RuleConstants.RULE_PRIVATESTATEMENT_EQUALTO:
                    // Tokens[0] is the <Pattern name>, which resolves to its identifier string;
                    // Tokens[2] is the pattern after '='.
                    string sPrivatePatternName = (string)this.CreateObject (token.Tokens[0]);
                    GIMachine oPrivatePatternMachine = (GIMachine)this.CreateObjectFromNonterminal(token.Tokens[2] as NonterminalToken);
                    // The name is the table key, so a second private pattern with the same name
                    // throws in AddPrivateMachine.
                    oPrivatePatternMachine.Name = sPrivatePatternName;
                    AddPrivateMachine(oPrivatePatternMachine);
                    return oPrivatePatternMachine;

                case (int)RuleConstants.RULE_PROGRAM: // <Program> ::= <Statements>
                    // With exactly one child, the <Statements> subtree is walked; any other shape
                    // yields null.
                    if (token != null && token.Tokens != null && token.Tokens.Length == 1)
                    {

                        Token oToken = token.Tokens[0];
                        if (oToken is TerminalToken)
                        {
                            return CreateObjectFromTerminal(oToken as TerminalToken);
                        }
                        else
                        {
                            return CreateObjectFromNonterminal(oToken as NonterminalToken);
                        }
                    }
                    return null;

                case (int)RuleConstants.RULE_PUBLICSTATEMENT_PUBLICOPERATOR: // <PublicStatement> - marks its statement as public
                    ParseFlowContext oPublicPatternCtx = new ParseFlowContext(false, null);
                    // The context is stored on the statement token after the public operator,
                    // where a simple assignment reads it to choose the public table.
                    token.Tokens[1].UserObject = oPublicPatternCtx;

                    return this.CreateObjectFromNonterminal(token.Tokens[1] as NonterminalToken);

                case (int)RuleConstants.RULE_PUBLICSTATEMENT_PUBLICOPERATOR_EQUALTO: // <PublicStatement> - named public pattern reference
                    // Tokens[1] resolves to the pattern name and Tokens[3] to its machine; the
                    // machine is renamed before registration because the name is the table key.
                    string sPublicPatternName = (string)CreateObjectFromNonterminal (token.Tokens[1] as NonterminalToken);
                    GIMachine oPublicPatternMachine = (GIMachine)this.CreateObjectFromNonterminal(token.Tokens[3] as NonterminalToken);
                    oPublicPatternMachine.Name = sPublicPatternName;
                    AddPublicMachine(oPublicPatternMachine);

                    return oPublicPatternMachine;

                case (int)RuleConstants.RULE_REGEXSTRING_STRINGLITERAL_LESSTHAN_GREATERTHAN: // <Regex string> - regular expression with its name
                    // Trim removes every leading and trailing double quote, e.g. "[0-9]+" becomes
                    // [0-9]+.
                    string sRegexString = token.Tokens[0].ToString().Trim('"');
                    // Tokens[2] is the name inside the angle brackets; it names both the machine
                    // and its single state.
                    string sName = (string)this.CreateObject(token.Tokens[2]);

                    GIMachine oRegexMachine = new GIMachine();
                    oRegexMachine.Name = sName;
                    GIMachineWordState oRegexState = new GIMachineWordState();
                    oRegexState.Name = sName;
                    // IsLiteral false marks Pattern as a regular expression rather than a literal
                    // word.
                    oRegexState.IsLiteral = false;
                    oRegexState.Pattern = sRegexString;
                    oRegexState.IsAcceptable = true;
                    oRegexMachine.States.Add(oRegexState);

                    return oRegexMachine;

                case (int)RuleConstants.RULE_SIMPLEASSIGNMENT_EQUALTO: // <Simple assignment> ::= <Pattern name> EqualTo <Simple assignment pattern>
                    // Both children resolve to strings: the name, and the quoted pattern with its
                    // quotes removed.
                    string sPatternName = (string)this.CreateObjectFromNonterminal(token.Tokens[0] as NonterminalToken);
                    string sPatternString = (string)this.CreateObjectFromNonterminal(token.Tokens[2] as NonterminalToken);

                    GIMachine oNamedRegexMachine = new GIMachine();
                    oNamedRegexMachine.Name = sPatternName;
                    GIMachineWordState oNamedRegexState = new GIMachineWordState();
                    oNamedRegexState.Pattern = sPatternString;
                    oNamedRegexState.Name = sPatternName;
                    oNamedRegexState.IsLiteral = false;
                    oNamedRegexState.IsAcceptable = true;                    
                    oNamedRegexMachine.States.Add(oNamedRegexState);
                    
                    // Set on this token by the enclosing statement rule; it is null when no
                    // statement rule set it.
                    ParseFlowContext oStatementCtx = (ParseFlowContext)token.UserObject;
                    
                    //just to be safe, if the oStatementCtx - is null, create a private pattern and add!!!
                    if (oStatementCtx != null && oStatementCtx.IsPrivate != true)
                    {
                        this.AddPublicMachine(oNamedRegexMachine);
                    }
                    else
                    {
                        this.AddPrivateMachine(oNamedRegexMachine);
                    }
                    return oNamedRegexMachine;
                    
                case (int)RuleConstants.RULE_SIMPLEASSIGNMENTPATTERN_STRINGLITERAL: // <Simple assignment pattern> - quoted string, quotes removed
                    string str =  token.Tokens[0].ToString();
                    // Drops the first and last characters, the quotes, e.g. "abc" (5 chars) gives
                    // Substring(1, 3) = abc.
                    return  str.Substring (1, str.Length-2);

                case (int)RuleConstants.RULE_STATEMENT: // <Statement> ::= <PrivateStatement>
                    // Statement-level context: a <PrivateStatement> child is marked private before
                    // it is walked.
                    ParseFlowContext oPrivateStatementCtx = new ParseFlowContext(true, null );
                    token.Tokens[0].UserObject = oPrivateStatementCtx;
                    return this.CreateObjectFromNonterminal(token.Tokens[0] as NonterminalToken);

                case (int)RuleConstants.RULE_STATEMENT2: // <Statement> ::= <PublicStatement>
                    // Same for public statements, with IsPrivate false.
                    ParseFlowContext oPublicStatementCtx = new ParseFlowContext(false, null);
                    token.Tokens[0].UserObject = oPublicStatementCtx;
                    return this.CreateObjectFromNonterminal(token.Tokens[0] as NonterminalToken);

                case (int)RuleConstants.RULE_STATEMENTS: // <Statements> ::= <Statement>
                    // Statement results are discarded; the effect of each statement is the machine
                    // it registered.
                    this.CreateObjectFromNonterminal(token.Tokens[0] as NonterminalToken);
                    return null;

                case (int)RuleConstants.RULE_STATEMENTS_SEMICOLON: // <Statements> ::= <Statements> Semicolon <Statement>
                    // The left side is walked first, so statements register in source order, which
                    // references depend on.
                    this.CreateObjectFromNonterminal(token.Tokens[0] as NonterminalToken);
                    this.CreateObjectFromNonterminal(token.Tokens[2] as NonterminalToken);
                    return null;

                default:
                    // Raised for any rule id not handled above, e.g. a grammar file whose rule
                    // numbering differs from RuleConstants.
                    throw new RuleException("Unknown rule");
            }
        }

        #endregion

        #region Operators
        /// <summary>
        /// Uses the pattern machine- as input, output same pattern, but with HandleOptionalOperator, so that stop state is available.
        /// </summary>
        /// <param name="omachine"></param>
        /// <returns></returns>
        GIMachine HandleOptionalOperator(GIMachine omachine)
        {
            omachine.IsOptional = true; // the concat operator keeps the stop state before it, and may skip it
            // The same machine object is returned, so the flag is visible to every holder of it.
            return omachine;
        }

        /// <summary>
        /// Looks at m1, m2 - puts copies of the states of both machines side by side,
        /// so that either of them can be matched
        /// </summary>
        /// <param name="m1"></param>
        /// <param name="m2"></param>
        /// <returns></returns>
        GIMachine HandleOrOperator(GIMachine m1, GIMachine m2)
        {
            GIMachine oNewConcatMachine = new GIMachine(); // there could be anything in the machine
            foreach (GIMachineWordState eachM1State in m1.States)
            {
                // States are deep-cloned, so the result shares no state objects with m1 or m2.
                oNewConcatMachine.States.Add(eachM1State.Clone());
            }        

            foreach (GIMachineWordState eachM2State in m2.States)
            {
                oNewConcatMachine.States.Add(eachM2State.Clone());
            }

            // The alternation may be skipped if either side may be skipped; e.g. (a? | b) is
            // optional.
            oNewConcatMachine.IsOptional = m1.IsOptional || m2.IsOptional;
            return oNewConcatMachine;
        }
        /// <summary>
        /// Processes pattern="pattern first section"+"pattern 2nd section"
        /// 
        /// Returns the machine that has first section followed by the 2nd section
        /// </summary>
        /// <param name="m1"></param>
        /// <param name="m2"></param>
        /// <returns></returns>
        GIMachine ConcatOperator(GIMachine m1, GIMachine m2)
        {
            GIMachine oNewConcatMachine = new GIMachine(); // there could be anything in the machine
            foreach (GIMachineWordState eachM1State in m1.States)
            {
                // Only m1 is cloned. The state objects of m2 are attached below as they are, so
                // they are shared with m2.
                oNewConcatMachine.States.Add(eachM1State.Clone());
            }
            //M1 final state (including the options will be reached first)
            //The Final state of M1 will become - not acceptable(provided it is reached through Final state)
            //M2 States will be appended to the end of Final States of each patterns of m1
            
            List<GIMachineWordState> oM1FinalStates =  this.GetFinalStates(oNewConcatMachine);

            foreach (GIMachineWordState eachFinalState in oM1FinalStates)
            {
                // Example: for 'a b', the copy of a was acceptable and b is not optional, so a
                // stops being acceptable and a match must continue to b; for 'a b?', a stays
                // acceptable.
                eachFinalState.IsAcceptable = eachFinalState.IsAcceptable && m2.IsOptional; //Cause you are after M2 machine, unless it is optional
                eachFinalState.NextStates.AddRange(m2.States); //Concat operator =special case of TentativeMatch            
            }
            if (m1.IsOptional) // M1 may be skipped: the match can also start at M2
            {
                // Example: for 'a? b' the result starts with [a, b], so input may begin at b
                // directly.
                oNewConcatMachine.States.AddRange(m2.States);
            }
            // The whole concatenation can be skipped only if both parts can be skipped.
            oNewConcatMachine.IsOptional = m1.IsOptional && m2.IsOptional;
                        
            return oNewConcatMachine; // If any of the preceding word matches fails, no match not even a prefix match
        }
        
        /// <summary>
        /// Renames in place through the list of final states; the ref parameter itself is not
        /// reassigned.
        /// </summary>
        void MarkFinalStatesAs(ref GIMachine m, string sFinalStateName)
        {
            List<GIMachineWordState> oStates = GetFinalStates(m);
            if (oStates != null)
            {
                foreach (GIMachineWordState eachState in oStates )
	            {
                    eachState.Name = sFinalStateName;
	            } 
            }
        }
        
        /// <summary>
        /// Collects the final states reachable from every start state of m1; a state reachable
        /// along several paths appears once per path.
        /// </summary>
        List<GIMachineWordState> GetFinalStates(GIMachine m1)
        {
            List<GIMachineWordState> oListFinalStates = new List<GIMachineWordState>();
            foreach (GIMachineWordState eachState in m1.States)
            {
                oListFinalStates.AddRange(
                    GetFinalSatesFromState(eachState)
                    );
            }
            
            return oListFinalStates;
        }
        #endregion

        #region Public private Machine Table
        /// <summary>
        /// Public entries take precedence over private ones with the same name. A name in neither
        /// table means it was referenced before its defining statement ran, and that throws.
        /// </summary>
        GIMachine GetMachineFromParsedTable (string sName)
        {
            if (this._publicMachineTable.ContainsKey(sName))
            {
                return _publicMachineTable[sName];
            }
            if (this._privateMachineTable.ContainsKey(sName))
            {
                return _privateMachineTable[sName];
            }
            throw new Exception (string.Format ("Error: Missing pattern named '{0}', may be it is being referred before its definition.", sName));
        }

        /// <summary>
        /// Given a State in a matching machine, if not a terminal state,
        /// recursively checks for terminal state, building a list
        /// of all final states, received from any of the states we arrive to
        /// </summary>
        /// <param name="S"></param>
        /// <returns></returns>
        /// 
        List<GIMachineWordState> GetFinalSatesFromState (GIMachineWordState S)
        {
            List<GIMachineWordState> allFinalStates = new List<GIMachineWordState>();
            // A state counts as final if nothing follows it or if a match may already end there.
            // For a→b with a not acceptable, only b is returned; with a acceptable, both a and b
            // are.
            if (S != null &&
                (S.NextStates == null ||
                 S.NextStates.Count == 0 ||
                 S.IsAcceptable) // an optional part may follow it
                 )
            {
                allFinalStates.Add(S);
            }
            // Recurses into every successor, so the whole reachable tree is searched; the
            // recursion ends at states with no successors.
            if (S != null && S.NextStates != null && S.NextStates.Count > 0)
            {
                foreach (GIMachineWordState eachNextSate in S.NextStates)
                {
                    allFinalStates.AddRange(
                        GetFinalSatesFromState(eachNextSate));
                }
            }
            
            return allFinalStates;
        }

        /// <summary>
        /// Duplicates are checked per table only, so the same name may be both public and private.
        /// </summary>
        void AddPublicMachine(GIMachine omachine)
        {
            if (this._publicMachineTable.ContainsKey(omachine.Name))
            {
                throw new Exception(string.Format("Error: Duplicate pattern named '{0}'", omachine.Name));
            }
            this._publicMachineTable.Add(omachine.Name, omachine);
        }

        /// <summary>
        /// Same rule as AddPublicMachine, applied to the private table.
        /// </summary>
        void AddPrivateMachine(GIMachine omachine)
        {
            if (this._privateMachineTable.ContainsKey(omachine.Name))
            {
                throw new Exception(string.Format("Error: Duplicate pattern named '{0}'", omachine.Name));
            }
            this._privateMachineTable.Add(omachine.Name, omachine);
        }

        #endregion

        #region Void Hanlders
        void TokenErrorEvent(LALRParser parser, TokenErrorEventArgs args)
        {
           

        }
        void ParseErrorEvent(LALRParser parser, ParseErrorEventArgs args)
        {

        }
        #endregion


        #region Grammer Constants
        /// <summary>
        /// The switch in CreateObjectFromTerminal compares token symbol ids against these values,
        /// so they must follow the symbol numbering of the loaded .cgt file.
        /// </summary>
        enum SymbolConstants : int
        {
            SYMBOL_EOF              = 0, // (EOF)
            SYMBOL_ERROR            = 1, // (Error)
            SYMBOL_WHITESPACE       = 2, // Whitespace
            SYMBOL_CLOSEBRAC        = 3, // ')'
            SYMBOL_DOLLER           = 4, // '$'
            SYMBOL_EQUALTO          = 5, // '='
            SYMBOL_GREATERTHAN      = 6, // '>'
            SYMBOL_IDENTIFIER       = 7, // Identifier
            SYMBOL_LESSTHAN         = 8, // '<'
            SYMBOL_OPENBRAC         = 9, // '('
            SYMBOL_OPTIONALOPERATOR = 10, // '?'
            SYMBOL_OROPERATOR       = 11, // '|'
            SYMBOL_PUBLICOPERATOR   = 12, // '>='
            SYMBOL_SEMICOLON        = 13, // ';'
            SYMBOL_STRINGLITERAL    = 14, // StringLiteral            
            SYMBOL_CAPTURENAME                                                  = 15,// <Capture name>                   
            SYMBOL_PATTERN                                                      = 16,// <Pattern>                        
            SYMBOL_PATTERNNAME                                                  = 17,// <Pattern name>                   
            SYMBOL_PATTERNREFERENCE                                             = 18,// <PatternReference>               
            SYMBOL_PRIVATESTATEMENT                                             = 19,// <PrivateStatement>               
            SYMBOL_PROGRAM                                                      = 20,// <Program>                        
            SYMBOL_PUBLICSTATEMENT                                              = 21,// <PublicStatement>                
            SYMBOL_REGEXSTRING                                                  = 22,// <Regular expression string>      
            SYMBOL_SIMPLEASSIGNMENT                                             = 23,// <Simple assignment>              
            SYMBOL_SIMPLEASSIGNMENTPATTERN                                      = 24,// <Simple assignment pattern>      
            SYMBOL_STATEMENT                                                    = 25,// <Statement>                      
            SYMBOL_STATEMENTS                                                   = 26,// <Statements>                     
            SYMBOL_WORD                                                         =27 // <Word>      

        };
        /// <summary>
        /// Compared against NonterminalToken.Rule.Id in CreateObjectFromNonterminal; the numbers
        /// must follow the rule order of the loaded .cgt file.
        /// </summary>
        enum RuleConstants : int
        {
            RULE_PROGRAM                                          = 0, // <Program> ::= <Statements>                                                               
            RULE_STATEMENTS                                       = 1, // <Statements> ::= <Statement>                                                             
            RULE_STATEMENTS_SEMICOLON                             = 2, // <Statements> ::= <Statements> Semicolon <Statement>                                      
            RULE_STATEMENT                                        = 3, // <Statement> ::= <PrivateStatement>                                                       
            RULE_STATEMENT2                                       = 4, // <Statement> ::= <PublicStatement>                                                        
            RULE_PRIVATESTATEMENT_EQUALTO                         = 5,
            RULE_PRIVATESTATEMENT                                 = 6,
            RULE_PUBLICSTATEMENT_PUBLICOPERATOR_EQUALTO           = 7,
            RULE_PUBLICSTATEMENT_PUBLICOPERATOR                   = 8,
            RULE_SIMPLEASSIGNMENT_EQUALTO                         = 9, // <Simple assignment> ::= <Pattern name> EqualTo <Simple assignment pattern>               
            RULE_SIMPLEASSIGNMENTPATTERN_STRINGLITERAL            = 10,
            RULE_PATTERNNAME_IDENTIFIER                           = 11, // <Pattern name> ::= <Identifier>                                                          
            RULE_PATTERN                                          = 12, // <Pattern> ::= <Word>                                                                     
            RULE_PATTERN2                                         = 13, // <Pattern> ::= <Pattern3>                                                                 
            RULE_PATTERN3                                         = 14, // <Pattern3> ::= <Pattern4>                                                                
            RULE_PATTERN4                                         = 15, // <Pattern4> ::= <Pattern4> <Pattern>                                                      
            RULE_PATTERN_OPENBRAC_CLOSEBRAC                       = 16, // <Pattern> ::= OpenBrac <Pattern> ClosedBrac                                              
            RULE_PATTERN_OROPERATOR                               = 17, // <Pattern> ::= <Pattern> OrOperator <Pattern2>                                            
            RULE_PATTERN_OPTIONALOPERATOR                         = 18, // <Pattern> ::= <Pattern> OptionalOperator                                                 
            RULE_WORD_IDENTIFIER                                  = 19, // <Word> ::= Identifier                                                                    
            RULE_REGEXSTRING_STRINGLITERAL_LESSTHAN_GREATERTHAN   = 20,
            RULE_PATTERNREFERENCE_DOLLER_IDENTIFIER_LESSTHAN_GREATERTHAN = 21, // <Pattern Refernce> ::= Doller Identifier LessThan <Capture name> GreaterThan          
            RULE_CAPTURENAME_IDENTIFIER                           = 22 // <Capture name> ::= <Identifier>     
        };
    
        #endregion
    }

    //Custom Exceptions

    #region Internal exceptions

    [System.Serializable]
    public class SymbolException : Exception
    {
        /// <summary>
        /// Raised by CreateObjectFromTerminal for a symbol id it does not list.
        /// </summary>
        public SymbolException(string message) : base(message) { }
        public SymbolException(string message, Exception inner) : base(message, inner) { }
        protected SymbolException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    [System.Serializable]
    public class RuleException : Exception
    {
        /// <summary>
        /// Raised by CreateObjectFromNonterminal for an unhandled rule id.
        /// </summary>
        public RuleException(string message) : base(message) { }
        public RuleException(string message, Exception inner) : base(message, inner) { }
        protected RuleException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
    #endregion

    #region Context classes to process, parsing contexts.

    /// <summary>
    /// Carried on a token's UserObject from a statement rule down to its child; IsPrivate decides
    /// which table a simple assignment joins.
    /// </summary>
    public class ParseFlowContext
    {
        public bool IsPrivate { get; set; }
        public GIMachine MachineSoFar { get; set; }
        public ParseFlowContext(bool isPrivate, GIMachine oMachine) //Contruct ParseFlowContext
        {
            IsPrivate = isPrivate;
            MachineSoFar = oMachine;
        }
    }
    #endregion
}
