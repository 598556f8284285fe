/*
 * Runs GIGen's entry point in process with its console captured, and checks the JavaScript it
 * writes and prints as well as its error text. It also drives the parser directly and shows each
 * parsed machine as compact text, so the shape of its state graph can be compared as one string.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GIGen;
using GIMachineGenerator;
using Xunit;

namespace GI.Tests
{
    public class GIGenTests
    {
        static string RunGIGen(params string[] args)
        {
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                // The entry point of the assembly that holds ParseRequest is called with the
                // arguments as its one string array. The finally block puts the console back even
                // when that call throws.
                typeof(ParseRequest).Assembly.EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        [Fact]
        public void WritesAndPrintsTheJavaScriptMachine()
        {
            string source = Path.GetTempFileName(), output = Path.GetTempFileName();
            File.WriteAllText(source, "digits = \"\\d+\";\ngreeting = hello || hi;\n"
                + "&order = $greeting<greet> buy $digits<qty> apples please?;\n&stop = stop");

            string printed = RunGIGen(source, "/L", "javascript", "/O", output, "/M", "oOrder");

            string js = File.ReadAllText(output);
            Assert.Equal(js.Trim(), printed.Trim());
            Assert.StartsWith("var oOrder = { Name: \"oOrder\", States: [", js);
            string[] states = Regex.Matches(js, "Name: \"(\\w*)\", Pattern: \"(.*?)\", IsAcceptable: (\\w+)")
                .Cast<Match>().Select(m => m.Groups[1] + ":" + m.Groups[2] + ":" + m.Groups[3]).ToArray();
            // The greeting choice copies the rest of the path into each branch, so hello and hi
            // each get their own buy, qty, apples and please; with stop that makes eleven states.
            // Apples is acceptable because please is optional, and the doubled backslashes are the
            // JavaScript escape of \d+.
            Assert.Equal(new[] { "greet:hello:false", ":buy:false", "qty:\\\\d+:false", ":apples:true", ":please:true",
                "greet:hi:false", ":buy:false", "qty:\\\\d+:false", ":apples:true", ":please:true", ":stop:true" }, states);
        }

        [Fact]
        public void PrintsUsageAndUnknownLanguageErrors()
        {
            // Without /O the usage text is printed; with it, an unknown language is named in the
            // error.
            Assert.StartsWith("Usage: GIGen.exe source-file-path", RunGIGen("a.gi", "/L", "javascript"));
            Assert.StartsWith("Error: No transformation XSLT found for language 'cobol'",
                RunGIGen("a.gi", "/L", "cobol", "/O", "a.js"));
        }
    }

    public class GIGenParserTests
    {
        /// <summary>
        /// The public machine as text: each state's pattern, '!' where it is acceptable, its next states in brackets.
        /// </summary>
        static string Parse(string source)
        {
            GIMachine machine = new GIGenParser().ParseGIGenSource(source, "m");
            return Show(machine.States.ToArray());
        }

        static string Show(GIMachineWordState[] states)
        {
            // For example, "a(b! c!)" is a start state a whose next states b and c are both
            // acceptable.
            return string.Join(" ", states.Select(s => s.Pattern + (s.IsAcceptable ? "!" : "")
                + (s.NextStates.Count > 0 ? "(" + Show(s.NextStates.ToArray()) + ")" : "")));
        }

        [Fact]
        public void ReportsTheParsersOwnErrors()
        {
            // Assert.Throws matches the exact type, so these must be plain Exception and not a
            // subclass.
            Func<string, string> error = source => Assert.Throws<Exception>(() => Parse(source)).Message;

            Assert.Equal("Token error with input: '#'", error("&a = hello #"));
            Assert.Equal("Parse error caused by token: 'hello'", error("&a hello"));
            Assert.StartsWith("Error: Missing pattern named 'later'", error("&a = $later<c>;\nlater = x"));
            Assert.Equal("Error: Duplicate pattern named 'a'", error("a = x;\na = y"));

            GIGenParser parser = new GIGenParser(); // a failed parse leaves nothing behind for the next one
            Assert.Throws<Exception>(() => parser.ParseGIGenSource("&a = x;\n&a = y", "m"));
            Assert.Equal("x!", Show(parser.ParseGIGenSource("&a = x", "m").States.ToArray()));
        }

        [Fact]
        public void GroupsWithoutBracketsByShifting()
        {
            // Without brackets the choice is between b and c after a; bracketing a b makes c a
            // second start state beside a.
            Assert.Equal("a(b! c!)", Parse("&p = a b || c"));
            Assert.Equal("a(b!) c!", Parse("&p = (a b) || c"));
        }

        [Fact]
        public void OptionalPartsKeepAStopStateOrMayBeSkipped()
        {
            Assert.Equal("a!(b!)", Parse("&p = a b?"));
            Assert.Equal("a(b!) b!", Parse("&p = a? b"));
            // The optional branch of the choice lets c be a start state too.
            Assert.Equal("a(c!) b(c!) c!", Parse("&p = (a || b?) c"));
            Assert.Equal("a(b(c!) c!)", Parse("&p = (a b?) c"));
            // A named pattern that is optional behaves as if it were written in place.
            Assert.Equal("go(x(now!) now!)", Parse("o = x?;\n&p = go $o<n> now"));
        }

        [Fact]
        public void InlineRegularExpressionsKeepTheirPatternAndCaptureName()
        {
            GIMachineWordState state = new GIGenParser().ParseGIGenSource("&p = buy \"[0-9]+\"<qty>", "m").States[0].NextStates[0];

            Assert.Equal("[0-9]+", state.Pattern);
            Assert.Equal("qty", state.Name);
            Assert.False(state.IsLiteral);
        }
    }
}
