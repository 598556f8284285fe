/*
 * Runs the editor's forms end to end. Each test gets a new frmMain with its first document and
 * reaches the private graph by reflection. It acts through the Actions menu, key presses, mouse
 * handlers, the property grid or the templates tree, then checks the graph or the XML a save
 * writes. Saved turns a save into short strings so edges compare as lists, and it also leaves the
 * document clean; tests that check IsDirty therefore save first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using GIVisualEditor;
using GIVisualEditor.Updater;
using Xunit;
using Editor = GIVisualEditor.GIVisualEditor;

namespace GI.Tests
{
    /// <summary>
    /// Drives the real forms, under xvfb-run: frmMain opens with a new machine document.
    /// </summary>
    public class EditorTests : IDisposable
    {
        frmMain main = new frmMain();
        Editor editor;

        public EditorTests()
        {
            SelfUpdateManager.SoftwareUpdateScriptProviderUrl = "http://127.0.0.1:9/"; // the day's upgrade check finds no server
            main.Show();
            editor = (Editor)main.MdiChildren[0];
        }

        public void Dispose()
        {
            // xUnit builds a new instance for each test and disposes it after, so no test sees
            // another's windows.
            main.Dispose();
        }

        static string TemplatePath(string name)
        {
            return Path.Combine(frmMain.sThisAssemblyFolderPath, "Templates", "Sentences", name);
        }

        static IEnumerable<Control> All(Control root)
        {
            // Walks depth first, taking each control before its own children, over the whole tree.
            return root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        void Click(string menuText)
        {
            // The first item of the editor's first MenuStrip is taken as the Actions menu. First
            // throws if no drop-down item has exactly this text, so renaming a menu entry fails
            // the tests here.
            ToolStripMenuItem actions = (ToolStripMenuItem)All(editor).OfType<MenuStrip>().First().Items[0];
            actions.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == menuText).PerformClick();
            Application.DoEvents();
        }

        static DirectedGraph GraphOf(Editor document)
        {
            // Reads the editor's private graph field; if that field is renamed, GetField returns
            // null and every test that uses Graph fails.
            return (DirectedGraph)typeof(Editor).GetField("graph", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(document);
        }

        DirectedGraph Graph
        {
            get { return GraphOf(editor); }
        }

        List<Node> AddStates(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Click("Add State");
            }
            // Returns the graph's own list, which holds every state and not only the new ones.
            // Since the list is live, deletions made later show in it.
            return Graph.Nodes;
        }

        /// <summary>
        /// The saved machine: each node as "pattern@left,top", each edge as "from>to".
        /// </summary>
        string[] Saved()
        {
            // Edge ends are written as state indices, so an edge from the first state to the
            // second reads 0>1.
            string path = Path.GetTempFileName();
            editor.SaveToFile(path);
            XDocument doc = XDocument.Load(path);
            return doc.Descendants("Node").Select(n => (string)n.Element("Pattern") + "@"
                    + (string)n.Element("UIPosition").Element("Left") + "," + (string)n.Element("UIPosition").Element("Top"))
                .Concat(doc.Descendants("Edge").Select(e => (string)e.Element("FromNode") + ">" + (string)e.Element("ToNode")))
                .ToArray();
        }

        [Fact]
        public void AddsStatesAndEdgesFromTheActionsMenu()
        {
            List<Node> states = AddStates(4);
            // Add Edge joins the first state in the task bag to each of the others, so bag 0,1,2
            // gives 0>1 and 0>2. Consecutive edges chain the bag in order, so 1,3,2 gives 1>3 and
            // 3>2.
            Graph.TaskBag.AddRange(new[] { states[0], states[1], states[2] });
            Click("Add Edge (*<)");
            Graph.TaskBag.AddRange(new[] { states[1], states[3], states[2] });
            Click("Add Consecutive Edges (* -> * ->)");

            // Only the first state added is made a start state.
            Assert.Equal(new[] { true, false, false, false }, states.Select(s => s.IsStartNode));
            Assert.Equal(new[] { "0>1", "0>2", "1>3", "3>2" }, Saved().Where(s => s.Contains(">")));
            Assert.Empty(Graph.TaskBag);
            Assert.False(editor.IsDirty);
        }

        [Fact]
        public void DeletesTheSelectedStateWithItsEdgesOrTheSelectedEdge()
        {
            List<Node> states = AddStates(3);
            Graph.TaskBag.AddRange(new[] { states[0], states[1], states[2] });
            Click("Add Consecutive Edges (* -> * ->)");
            Graph.TaskBag.AddRange(new[] { states[0], states[2] });
            Click("Add Edge (*<)");

            Graph.Edges[2].View.Focus();
            Click("Delete Selected Item");
            Assert.Equal(new[] { "0>1", "1>2" }, Saved().Where(s => s.Contains(">")));

            states[1].View.Focus();
            // Deleting state 1 takes both of its edges, 0>1 and 1>2, so none are left. The list
            // keeps State0 and State2 because it is the graph's own.
            Click("Delete Selected Item");
            Assert.Equal(new[] { "State0", "State2" }, states.Select(s => s.Pattern));
            Assert.Empty(Graph.Edges);
            Assert.True(editor.IsDirty);
        }

        /// <summary>
        /// Presses a key, as the message loop hands it to the control that has the focus
        /// </summary>
        void PressKey(Keys key)
        {
            // The focused handle comes from the toolkit's internal XplatUI class.
            // PreProcessMessage lets menu shortcuts act on the key before the control does.
            IntPtr focus = (IntPtr)typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI")
                .GetMethod("GetFocus", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, null);
            Message keyDown = Message.Create(focus, 0x100 /* WM_KEYDOWN */, (IntPtr)key, IntPtr.Zero);
            Control.FromHandle(focus).PreProcessMessage(ref keyDown);
            Application.DoEvents();
        }

        [Fact]
        public void OnlyTheDocumentInFrontTakesTheActionsShortcuts()
        {
            Editor second = new Editor();
            main.ShowDocument(second, null); // as File > New does

            PressKey(Keys.Insert);
            Assert.Single(GraphOf(second).Nodes);
            Assert.Empty(Graph.Nodes);

            // Saved so that the second document is clean before it closes; after that the first
            // document is in front again and takes Insert.
            second.SaveToFile(Path.GetTempFileName());
            second.Close();
            PressKey(Keys.Insert);
            Assert.Single(Graph.Nodes);
        }

        [Fact]
        public void AfterAStateIsDeletedTheShortcutsStillReachTheDocument()
        {
            AddStates(2)[1].View.Focus();

            // Two states: Delete removes the focused one and Insert adds one back, giving two only
            // if focus was left where the shortcuts still reach.
            PressKey(Keys.Delete);
            PressKey(Keys.Insert);

            Assert.Equal(2, Graph.Nodes.Count);
        }

        [Fact]
        public void AClickedStateIsEditedInThePropertyGrid()
        {
            List<Node> states = AddStates(2);
            Saved();
            states[1].View.Focus();
            Application.DoEvents();

            // the value typed into the grid's Pattern row, as the grid hands it on
            PropertyGrid grid = All(editor).OfType<PropertyGrid>().First();
            GridItem root = grid.SelectedGridItem;
            while (root.Parent != null)
                root = root.Parent;
            GridItem pattern = root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>()).First(i => i.Label == "Pattern");
            pattern.GetType().GetMethod("SetValue").Invoke(pattern, new object[] { "apples", null });

            Assert.Equal("apples", states[1].Pattern);
            Assert.True(editor.IsDirty);
        }

        [Fact]
        public void DraggingAStateMovesItAndItsEdgeFollows()
        {
            List<Node> states = AddStates(2);
            states[0].Top = states[1].Top = 100;
            states[1].Left = states[0].Left + 300;
            Graph.TaskBag.AddRange(new[] { states[0], states[1] });
            Click("Add Edge (*<)");
            Graph.Edges[0].View.Refresh();
            int edgeWidth = Graph.Edges[0].View.Width;

            MethodInfo onMouse = typeof(Control).GetMethod("OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance);
            // OnMouseDown and OnMouseMove are protected, so they are called by reflection; they
            // raise the events that the state's box handles.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(states[1].View, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
            // The drag starts at 5,5, so a move to 105,45 shifts the box 100 right and 40 down.
            // Left goes from first+300 to first+400, Top from 100 to 140, and the edge widens by
            // the same 100.
            onMouse.Invoke(states[1].View, new object[] { new MouseEventArgs(MouseButtons.Left, 0, 105, 45, 0) });
            Graph.Edges[0].View.Refresh();

            Assert.Equal(states[0].Left + 400, states[1].Left);
            Assert.Equal(edgeWidth + 100, Graph.Edges[0].View.Width);
            Assert.True(editor.IsDirty);
        }

        [Fact]
        public void APositionTellsOfEveryMoveAndResize()
        {
            Position position = new Position();
            int notices = 0;
            position.PositionChanged += delegate { notices++; };

            position.Left = 10;
            position.Top = 20;
            position.Width = 30;
            position.Height = 40;

            Assert.Equal(4, notices);
        }

        [Fact]
        public void OpenThenSaveGivesBackTheSameFile()
        {
            string saved = Path.GetTempFileName();
            Editor opened = new Editor(TemplatePath("Order.xml"));

            opened.SaveToFile(saved);

            // Compared as whole text, so any change in element order, spacing or how a value is
            // spelled in the save breaks this.
            Assert.Equal(File.ReadAllText(TemplatePath("Order.xml")), File.ReadAllText(saved));
            opened.Dispose();
        }

        [Fact]
        public void AddsATemplateToTheDiagramJoinedAsInItsFileAndArranged()
        {
            AddStates(2);
            Saved();
            TreeView templates = All(editor).OfType<TreeView>().First();
            templates.SelectedNode = templates.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "Greeting.xml");

            templates.ContextMenuStrip.Items[0].PerformClick();
            Assert.True(editor.IsDirty);

            string[] saved = Saved();
            // The template's three states follow the two already there as indices 2 to 4. Its
            // edges keep their shape: 0>2 and 1>2 in the file become 2>4 and 3>4.
            Assert.Equal(new[] { "2>4", "3>4" }, saved.Where(s => s.Contains(">")));
            Assert.Equal(5, saved.Where(s => s.Contains("@")).Distinct().Count());
        }

        [Fact]
        public void AutoArrangeLaysStatesOutInColumnsByDistanceFromTheStart()
        {
            List<Node> states = AddStates(6);
            Graph.TaskBag.AddRange(new[] { states[0], states[1], states[2], states[3] });
            Click("Add Consecutive Edges (* -> * ->)");
            Graph.TaskBag.AddRange(new[] { states[0], states[4] });
            Click("Add Edge (*<)");

            Click("Auto Arrange View");

            int left = states[0].Left, top = states[0].Top;
            // Columns are 160 apart by edge distance from state 0, and rows are 70 apart within a
            // column. State 4 is second in column 1, and state 5, which has no edges, is second in
            // column 0. Integer division lets a state sit anywhere inside its cell, so 330 to the
            // right still reads as column 2.
            Assert.Equal(new[] { 0, 1, 2, 3, 1, 0 }, states.Select(s => (s.Left - left) / 160));
            Assert.Equal(new[] { 0, 0, 0, 0, 1, 1 }, states.Select(s => (s.Top - top) / 70));
        }

        [Fact]
        public void GeneratesTheMachinesJavaScriptWithTheChosenTransform()
        {
            string code = Path.GetTempFileName();
            Editor opened = new Editor(TemplatePath("Greeting.xml"));
            Timer dismiss = new Timer();
            dismiss.Tick += delegate
            {
                // A Forms timer ticks on the UI thread, so it runs even while a modal window from
                // TransformToCode is up, and it closes every untitled form other than main.
                Application.OpenForms.Cast<Form>().Where(f => f.Text == "" && f != main).ToList().ForEach(f => f.Close());
            };
            dismiss.Start();

            opened.TransformToCode(frmMain.sThisAssemblyFolderPath + "JavaScript.xslt", code);

            dismiss.Dispose();
            string js = File.ReadAllText(code);
            Assert.StartsWith("var oGIMachine = (function () {", js);
            Assert.Contains("{ Name: \"whom\", Pattern: \"[A-Za-z]+\", IsAcceptable: true, IsLiteral: false, IsCaseSensitive: false, NextStates: [] }", js);
            // In Greeting the two start states, 0 and 1, both lead to state 2, the whom state.
            Assert.Contains("    states[0].NextStates.push(states[2]);\n    states[1].NextStates.push(states[2]);\n", js);
            Assert.Contains("return { Name: \"oGIMachine\", States: [states[0], states[1]] };", js);
        }

        [Fact]
        public void GeneratesATestPageAndAPictureOfTheDiagram()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            Editor opened = new Editor(TemplatePath("Order.xml"));
            main.ShowDocument(opened, TemplatePath("Order.xml"));

            try
            {
                opened.GenerateTestHTML(Path.Combine(folder, "order.htm"));
            }
            catch (Win32Exception)
            {
                // no program here opens the page: it is written all the same
            }

            string page = File.ReadAllText(Path.Combine(folder, "order.htm"));
            Assert.Contains("var oGIMachine = (function () {", page);
            Assert.Contains("<img src=\"order.jpg\"", page);
            using (Bitmap picture = new Bitmap(Path.Combine(folder, "order.jpg")))
            {
                // PaleGreen has green far above red while white has them equal, so a margin of 50
                // tells the fill apart from white.
                Color startState = picture.GetPixel(30, 50); // inside "buy", the green start state at 20,40
                Assert.True(startState.G > startState.R + 50, startState.ToString());
            }
        }
    }
}
