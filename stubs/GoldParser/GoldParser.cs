// Stand-in for the Calitha GOLD Parser engine (com.calitha.goldparser), which no registry serves.
// It holds only the members that GIMachineGenerator's GIGenParser calls. The grammar comes from its
// table file and not from code: the symbols, with the regular expressions of the terminals, and the
// rules. The input is tokenized by the longest match of the terminals (Whitespace skipped), and parsed
// with an SLR(1) table built from the rules, where a shift wins a shift-reduce conflict.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace com.calitha.goldparser
{
    #region Grammar

    public class Symbol
    {
        public int Id { get; internal set; }
        internal string Name;
        internal Regex Expression;

        internal bool IsTerminal
        {
            get { return !Name.StartsWith("<"); }
        }
    }

    public class Rule
    {
        public int Id { get; internal set; }
        internal Symbol Head;
        internal Symbol[] Body;
    }

    /// <summary>
    /// Reads the grammar table. Its lines: "Symbol id name [regex]" in the order of the ids, where the
    /// name of a nonterminal is in angle brackets and (EOF), (Error) and Whitespace are the special ones;
    /// then "Rule id &lt;Head&gt; ::= body...", the first rule's head being the start symbol.
    /// Lines starting with '!' are comments.
    /// </summary>
    public class CGTReader
    {
        List<Symbol> _symbols = new List<Symbol>();
        List<Rule> _rules = new List<Rule>();

        /// <summary>
        /// Reads a line-based text grammar, unlike the GOLD Parser's compiled grammar table, which
        /// is a binary file. Lines that start with neither "Symbol " nor "Rule " are skipped
        /// without any check.
        /// </summary>
        public CGTReader(Stream stream)
        {
            StreamReader reader = new StreamReader(stream);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.StartsWith("Symbol "))
                {
                    string[] parts = line.Split(new char[] { ' ' }, 4);
                    Symbol symbol = new Symbol();
                    symbol.Id = int.Parse(parts[1]);
                    symbol.Name = parts[2];
                    if (parts.Length > 3)
                    {
                        symbol.Expression = new Regex(@"\G(?:" + parts[3] + ")");
                    }
                    _symbols.Add(symbol);
                }
                else if (line.StartsWith("Rule "))
                {
                    string[] parts = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    Rule rule = new Rule();
                    rule.Id = int.Parse(parts[1]);
                    rule.Head = Find(parts[2]);
                    rule.Body = parts.Skip(4).Select(Find).ToArray();
                    _rules.Add(rule);
                }
            }
        }

        Symbol Find(string name)
        {
            Symbol symbol = _symbols.Find(s => s.Name == name);
            if (symbol == null)
            {
                throw new InvalidDataException("Grammar table: unknown symbol " + name);
            }
            return symbol;
        }

        public LALRParser CreateNewParser()
        {
            return new LALRParser(_symbols.OrderBy(s => s.Id).ToArray(), _rules.OrderBy(r => r.Id).ToArray());
        }
    }
    #endregion

    #region Tokens

    public class Token
    {
        public object UserObject { get; set; }
    }

    public class TerminalToken : Token
    {
        public Symbol Symbol { get; private set; }
        public string Text { get; private set; }

        internal TerminalToken(Symbol symbol, string text)
        {
            Symbol = symbol;
            Text = text;
        }

        public override string ToString()
        {
            return Text;
        }
    }

    public class NonterminalToken : Token
    {
        public Rule Rule { get; private set; }
        public Token[] Tokens { get; private set; }

        internal NonterminalToken(Rule rule, Token[] tokens)
        {
            Rule = rule;
            Tokens = tokens;
        }
    }

    public class TokenErrorEventArgs : EventArgs
    {
        public TerminalToken Token { get; private set; }
        internal TokenErrorEventArgs(TerminalToken token) { Token = token; }
    }

    public class ParseErrorEventArgs : EventArgs
    {
        public TerminalToken UnexpectedToken { get; private set; }
        internal ParseErrorEventArgs(TerminalToken token) { UnexpectedToken = token; }
    }

    public class AcceptEventArgs : EventArgs
    {
    }
    #endregion

    #region Parser

    public class LALRParser
    {
        /// <summary>
        /// With no reduce event here, no token gets a user object while parsing: the tokens are always stored.
        /// </summary>
        public enum StoreTokensMode { NoUserObject }

        public delegate void TokenErrorHandler(LALRParser parser, TokenErrorEventArgs args);
        public delegate void ParseErrorHandler(LALRParser parser, ParseErrorEventArgs args);
        public delegate void AcceptHandler(LALRParser parser, AcceptEventArgs args);

        public event TokenErrorHandler OnTokenError;
        public event ParseErrorHandler OnParseError;
        public event AcceptHandler OnAccept;

        /// <summary>
        /// When true, a rule whose body is one nonterminal gives that nonterminal's token, not a new one.
        /// </summary>
        public bool TrimReductions { get; set; }
        public StoreTokensMode StoreTokens { get; set; }

        const int ACCEPT = int.MaxValue;
        Symbol[] _symbols;
        Rule[] _rules;
        Symbol _eof;
        // Per state and symbol id: a shift or goto (the state, >= 0), a reduce (-1 - rule) or ACCEPT.
        List<Dictionary<int, int>> _table = new List<Dictionary<int, int>>();

        internal LALRParser(Symbol[] symbols, Rule[] rules)
        {
            _symbols = symbols;
            _rules = rules;
            _eof = _symbols.First(s => s.Name == "(EOF)");
            BuildTable();
        }

        public NonterminalToken Parse(string input)
        {
            Stack<int> states = new Stack<int>();
            Stack<Token> tokens = new Stack<Token>();
            states.Push(0);
            int position = 0;
            TerminalToken lookahead = NextToken(input, ref position);
            while (lookahead != null)
            {
                int action;
                if (!_table[states.Peek()].TryGetValue(lookahead.Symbol.Id, out action))
                {
                    if (OnParseError != null)
                    {
                        OnParseError(this, new ParseErrorEventArgs(lookahead));
                    }
                    return null;
                }
                if (action == ACCEPT)
                {
                    if (OnAccept != null)
                    {
                        OnAccept(this, new AcceptEventArgs());
                    }
                    return (NonterminalToken)tokens.Pop();
                }
                if (action >= 0)
                {
                    states.Push(action);
                    tokens.Push(lookahead);
                    lookahead = NextToken(input, ref position);
                    continue;
                }

                Rule rule = _rules[-1 - action];
                Token[] children = new Token[rule.Body.Length];
                for (int i = children.Length - 1; i >= 0; i--)
                {
                    states.Pop();
                    children[i] = tokens.Pop();
                }
                bool trim = TrimReductions && children.Length == 1 && children[0] is NonterminalToken;
                tokens.Push(trim ? children[0] : new NonterminalToken(rule, children));
                states.Push(_table[states.Peek()][rule.Head.Id]);
            }
            return null;
        }

        /// <summary>
        /// The next token but whitespace, by the longest match (the first terminal on a tie);
        /// null, after OnTokenError, where no terminal matches.
        /// </summary>
        TerminalToken NextToken(string input, ref int position)
        {
            while (true)
            {
                if (position >= input.Length)
                {
                    return new TerminalToken(_eof, "");
                }
                Symbol best = null;
                int length = 0;
                // Tries each terminal's regular expression at the position, where the GOLD engine
                // runs the DFA stored in its grammar file. A tie goes to the terminal with the
                // lower id. A token error returns null, which ends Parse with null and raises no
                // parse error.
                foreach (Symbol eachSymbol in _symbols.Where(s => s.Expression != null))
                {
                    Match match = eachSymbol.Expression.Match(input, position);
                    if (match.Success && match.Length > length)
                    {
                        best = eachSymbol;
                        length = match.Length;
                    }
                }
                if (best == null)
                {
                    if (OnTokenError != null)
                    {
                        Symbol error = _symbols.First(s => s.Name == "(Error)");
                        OnTokenError(this, new TokenErrorEventArgs(new TerminalToken(error, input.Substring(position, 1))));
                    }
                    return null;
                }
                string text = input.Substring(position, length);
                position += length;
                if (best.Name != "Whitespace")
                {
                    return new TerminalToken(best, text);
                }
            }
        }

        #region SLR(1) table

        const int WIDTH = 1000; // an item is rule * WIDTH + dot; the rule _rules.Length is "S' ::= <start>"

        Symbol[] BodyOf(int rule)
        {
            return rule == _rules.Length ? new Symbol[] { _rules[0].Head } : _rules[rule].Body;
        }

        SortedSet<int> Closure(IEnumerable<int> kernel)
        {
            SortedSet<int> items = new SortedSet<int>(kernel);
            Stack<int> work = new Stack<int>(items);
            while (work.Count > 0)
            {
                int item = work.Pop();
                Symbol[] body = BodyOf(item / WIDTH);
                if (item % WIDTH < body.Length && !body[item % WIDTH].IsTerminal)
                {
                    foreach (Rule eachRule in _rules.Where(r => r.Head == body[item % WIDTH]))
                    {
                        if (items.Add(eachRule.Id * WIDTH))
                        {
                            work.Push(eachRule.Id * WIDTH);
                        }
                    }
                }
            }
            return items;
        }

        HashSet<int>[] FollowSets()
        {
            bool[] nullable = new bool[_symbols.Length];
            HashSet<int>[] first = _symbols.Select(s => s.IsTerminal ? new HashSet<int> { s.Id } : new HashSet<int>()).ToArray();
            HashSet<int>[] follow = _symbols.Select(s => new HashSet<int>()).ToArray();
            follow[_rules[0].Head.Id].Add(_eof.Id);
            bool changed = true;
            while (changed)
            {
                changed = false;
                foreach (Rule eachRule in _rules)
                {
                    int head = eachRule.Head.Id;
                    bool allNullable = true;
                    foreach (Symbol eachSymbol in eachRule.Body)
                    {
                        int count = first[head].Count;
                        first[head].UnionWith(first[eachSymbol.Id]);
                        changed |= first[head].Count != count;
                        if (!nullable[eachSymbol.Id])
                        {
                            allNullable = false;
                            break;
                        }
                    }
                    if (allNullable && !nullable[head])
                    {
                        nullable[head] = changed = true;
                    }

                    HashSet<int> trailer = new HashSet<int>(follow[head]);
                    for (int i = eachRule.Body.Length - 1; i >= 0; i--)
                    {
                        Symbol eachSymbol = eachRule.Body[i];
                        if (!eachSymbol.IsTerminal)
                        {
                            int count = follow[eachSymbol.Id].Count;
                            follow[eachSymbol.Id].UnionWith(trailer);
                            changed |= follow[eachSymbol.Id].Count != count;
                        }
                        if (!nullable[eachSymbol.Id])
                        {
                            trailer = new HashSet<int>();
                        }
                        trailer.UnionWith(first[eachSymbol.Id]);
                    }
                }
            }
            return follow;
        }

        /// <summary>
        /// Builds SLR(1) tables from the rules when the parser is constructed, whereas the GOLD
        /// engine loads LALR(1) tables already built into its grammar file, so a grammar that is
        /// LALR but not SLR can parse differently here. No conflict is reported. A shift overwrites
        /// any reduce in its cell. Between two reduces, the item that comes first in the state's
        /// sorted order, the lower rule number, keeps the cell.
        /// </summary>
        void BuildTable()
        {
            HashSet<int>[] follow = FollowSets();
            List<SortedSet<int>> states = new List<SortedSet<int>>();
            Dictionary<string, int> stateIds = new Dictionary<string, int>();

            Func<IEnumerable<int>, int> stateOf = kernel =>
            {
                SortedSet<int> items = Closure(kernel);
                string key = string.Join(",", items);
                int id;
                if (!stateIds.TryGetValue(key, out id))
                {
                    id = states.Count;
                    stateIds.Add(key, id);
                    states.Add(items);
                    _table.Add(new Dictionary<int, int>());
                }
                return id;
            };

            stateOf(new int[] { _rules.Length * WIDTH });
            for (int state = 0; state < states.Count; state++)
            {
                foreach (int item in states[state])
                {
                    Symbol[] body = BodyOf(item / WIDTH);
                    int dot = item % WIDTH;
                    if (dot < body.Length)
                    {
                        Symbol next = body[dot];
                        int target = stateOf(states[state].Where(i => i % WIDTH < BodyOf(i / WIDTH).Length
                            && BodyOf(i / WIDTH)[i % WIDTH] == next).Select(i => i + 1).ToList());
                        _table[state][next.Id] = target;
                    }
                    else if (item / WIDTH == _rules.Length)
                    {
                        _table[state][_eof.Id] = ACCEPT;
                    }
                    else
                    {
                        foreach (int lookahead in follow[_rules[item / WIDTH].Head.Id])
                        {
                            if (!_table[state].ContainsKey(lookahead)) // a shift, set now or later, wins
                            {
                                _table[state][lookahead] = -1 - item / WIDTH;
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
    #endregion
}
