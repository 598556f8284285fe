/*
 * Edits a state machine shown as a graph: states and edges live in a DirectedGraph, their view
 * controls sit on the left panel of splitContainer1, and a PropertyGrid in the lower right panel
 * edits whichever state or edge view last got focus. Graphs come in from XML files, either at
 * construction or by picking a template file in the tree (which appends to the current graph and
 * auto-arranges it), grow through the Actions menu, and go out as XML, as code from an XSLT, or as
 * an HTML page with a snapshot image. Each path that adds a state or edge hooks its view's
 * GotFocus to UserSelectedObject and adds the view to the panel, and changing paths set
 * graph.IsDirty, which SaveToFile clears.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Text;
using System.IO;
using System.Linq;
using System.Diagnostics;
using GIVisualEditor.Properties;
using System.Runtime.InteropServices;

namespace GIVisualEditor
{
    public partial class GIVisualEditor : Form
    {
        /// <summary>
        /// The one graph this form edits; every menu handler reads or changes it, and the IsDirty
        /// property reports its flag.
        /// </summary>
        DirectedGraph graph;
        /// <summary>
        /// Maps a lower-cased file extension to its image index in imageListTemplates, so the shell
        /// icon for each extension is fetched and added to the list only once; the table and list
        /// are kept across template refreshes.
        /// </summary>
        public Dictionary<string, int> fileIconTable = new Dictionary<string, int>();

        public GIVisualEditor()
        {
            InitializeComponent();
            graph = new DirectedGraph();
        }
        /// <summary>
        /// Builds the form around a graph read from sFilePath, keeping the positions stored in the
        /// file; ImportGraph catches nothing, so a missing or malformed file makes this constructor
        /// throw.
        /// </summary>
        public GIVisualEditor(string sFilePath)
        {
            InitializeComponent();
            graph = new DirectedGraph();
            ImportGraph(sFilePath, ref graph, false);
        }

        /// <summary>
        /// Adds a folder node (image 0, image 1 when selected) under oNodeCollection, then one
        /// child per file in that folder, then recurses into subfolders, so in each folder the
        /// files are listed before the subfolders.
        /// </summary>
        void AddNodeToTree(System.IO.DirectoryInfo oDir, TreeNodeCollection oNodeCollection)
        {
            TreeNode oSubFolderNode = new TreeNode(oDir.Name, 0, 1);

            oNodeCollection.Add(oSubFolderNode);

            FileInfo[] oFileInfoArray = oDir.GetFiles();
            if ((oFileInfoArray != null) && (oFileInfoArray.Length > 0))
            {

                int iIconID;

                foreach (FileInfo oFileInfo in oFileInfoArray)
                {
                    iIconID = 0;
                    // Lower-casing lets ".XML" and ".xml" share one icon entry.
                    string ext = oFileInfo.Extension.ToLower();

                    if (fileIconTable.ContainsKey(ext))
                    {
                        iIconID = fileIconTable[ext];

                    }
                    else
                    {
                        SHFILEINFO oSHFileInfo = new SHFILEINFO();
                        Win32Helper.SHGetFileInfo(oFileInfo.FullName, 0, ref oSHFileInfo, (uint)Marshal.SizeOf(oSHFileInfo), Win32Helper.SHGFI_ICON | Win32Helper.SHGFI_SMALLICON);
                        System.Drawing.Icon oIcon = System.Drawing.Icon.FromHandle(oSHFileInfo.hIcon);

                        // The index is the list's count taken before the Add below, so it points
                        // at the image about to be added; with two images in the list, the first
                        // new extension gets 2 and the next one 3.
                        iIconID = imageListTemplates.Images.Count;
                        fileIconTable.Add(ext, iIconID);
                        imageListTemplates.Images.Add(oIcon);

                    }

                    // The same index is used for normal and selected images, so a file node keeps
                    // its icon when selected; the full path goes in Tag, which the double-click
                    // handler imports, while folder nodes keep a null Tag.
                    TreeNode oFileNode = new TreeNode(oFileInfo.Name, iIconID, iIconID);
                    oFileNode.Tag = oFileInfo.FullName;
                    oSubFolderNode.Nodes.Add(oFileNode);

                }

            }

            {
                DirectoryInfo[] oSubDirectoryInfoArray = oDir.GetDirectories();
                foreach (DirectoryInfo oSubDir in oSubDirectoryInfoArray)
                {
                    AddNodeToTree(oSubDir, oSubFolderNode.Nodes);
                }
            }


        }


        void FillTemplates()
        {
            // sThisAssemblyFolderPath is joined directly to "Templates", so it has to end with a
            // directory separator for this to name a subfolder.
            string sTemplatesFolderPath = string.Format("{0}Templates",frmMain.sThisAssemblyFolderPath);
            DirectoryInfo oDirectoryInfo = new DirectoryInfo(sTemplatesFolderPath);
            if (oDirectoryInfo.Exists == true)
            {

                // Only subfolders of Templates become top-level tree nodes; files sitting directly
                // in Templates are not listed.
                DirectoryInfo[] oSubMenuDirectoryInfoArray = oDirectoryInfo.GetDirectories();

                foreach (DirectoryInfo oTemplateGroupDir in oSubMenuDirectoryInfoArray)
                {
                    AddNodeToTree(oTemplateGroupDir, treeViewTemplates.Nodes);
                }

            }
            else
            {
                MessageBox.Show("Templates folder not found... looks like your setup was not correct.");
            }


        }

        /// <summary>
        /// Appends the states and then the edges of an XML machine file to targetGraph and puts
        /// their views on the panel. Every Node element needs IsAcceptable, IsCaseSensitive,
        /// IsLiteral, IsStartState, Name and Pattern children, and UIPosition/Left and Top with
        /// integer text unless autoArrageUI is true; a missing element makes InnerText throw on
        /// null. Flags are true only when their text is "true" in any letter case.
        /// </summary>
        public void ImportGraph(string sFilePath, ref DirectedGraph targetGraph, bool autoArrageUI)
        {
            int i = 0;
            //load graph from file
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(sFilePath);
            XmlNodeList stateList = doc.SelectNodes("/GIVisualMachine/Nodes/Node");
            // Example: with 3 states already in targetGraph, an edge with FromNode 0 resolves to
            // Nodes[3], the first state this call adds.
            int iNodeOffset = targetGraph.Nodes.Count; // the file's edges index the file's own nodes

            //create states
            if (stateList != null && stateList.Count > 0)
            {
                i = 0;
                for (; i < stateList.Count; ++i)
                {
                    Node state = new Node(targetGraph);
                    state.AllowStopHere = (stateList[i].SelectSingleNode("IsAcceptable").InnerText.ToLower() == "true");
                    state.IsCaseSensitive = (stateList[i].SelectSingleNode("IsCaseSensitive").InnerText.ToLower() == "true");
                    state.IsLiteral = (stateList[i].SelectSingleNode("IsLiteral").InnerText.ToLower() == "true");
                    state.IsStartNode = (stateList[i].SelectSingleNode("IsStartState").InnerText.ToLower() == "true");
                    state.Name = stateList[i].SelectSingleNode("Name").InnerText;
                    state.Pattern = stateList[i].SelectSingleNode("Pattern").InnerText;

                    if (autoArrageUI == false)
                    {
                        state.View.Left = int.Parse(stateList[i].SelectSingleNode("UIPosition/Left").InnerText);
                        state.View.Top = int.Parse(stateList[i].SelectSingleNode("UIPosition/Top").InnerText);
                    }
                    state.View.GotFocus += new EventHandler(UserSelectedObject);
                    targetGraph.Nodes.Add(state);
                    splitContainer1.Panel1.Controls.Add(state.View);

                }

                // Edges are read only when the file has at least one state; FromNode and ToNode
                // must be valid indexes into the file's own states, otherwise the list lookup
                // throws.
                XmlNodeList edgeList = doc.SelectNodes("/GIVisualMachine/Edges/Edge");
                //create edges
                if (edgeList != null && edgeList.Count > 0)
                {
                    i = 0;
                    for (; i < edgeList.Count; ++i)
                    {
                        Node fromState = targetGraph.Nodes[iNodeOffset + int.Parse(edgeList[i].SelectSingleNode("FromNode").InnerText)];
                        Node toState = targetGraph.Nodes[iNodeOffset + int.Parse(edgeList[i].SelectSingleNode("ToNode").InnerText)];
                        Edge oEdge = new Edge(targetGraph, fromState, toState);


                        targetGraph.Edges.Add(oEdge);
                        oEdge.View.GotFocus += new EventHandler(UserSelectedObject);

                        splitContainer1.Panel1.Controls.Add(oEdge.View);
                    }

                }
                // AutoArrange lays out the whole targetGraph, so states that were already on the
                // panel move as well as the imported ones.
                if (autoArrageUI)
                {
                    AutoArrange(targetGraph, splitContainer1.Panel1);
                }
            }
        }

        /// <summary>
        /// Shows in the property grid the Node or Edge behind a focused state view or connector;
        /// any other sender, or a view with no associated object, leaves the current selection as
        /// it is. The Delete menu item acts on this selection.
        /// </summary>
        private void UserSelectedObject(object sender, EventArgs e)
        {
            if (sender is StateViewControl)
            {
                StateViewControl oStateView = sender as StateViewControl;
                if (oStateView.AssociatedNode != null)
                    this.propertyGrid.SelectedObject = oStateView.AssociatedNode;
            }
            else if (sender is StateConnector)
            {
                StateConnector connector = sender as StateConnector;
                if (connector.AssociatedEdge != null)
                    this.propertyGrid.SelectedObject = connector.AssociatedEdge;
            }
        }

        /// <summary>
        /// Created here rather than in the designer; the load handler docks it into
        /// splitContainer2.Panel2.
        /// </summary>
        PropertyGrid propertyGrid = new PropertyGrid();
        /// <summary>
        /// Sets the tool tips, docks the property grid, fills the template tree, and only then
        /// wires the tree, context menu, refresh and grid handlers.
        /// </summary>
        private void GIVisualEditor_Load(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(pictureBoxOnlineTemplates, "Checkout online templates");

            toolTip2.IsBalloon = true;
            toolTip2.InitialDelay = 10;
            toolTip2.ReshowDelay = 1000;
            toolTip2.ShowAlways = true;

            toolTip2.SetToolTip(treeViewTemplates, "Templates feature is incomplete.\nPlease wait for next release.\nYou'll be notified automatically when the upgrade is available.");

            propertyGrid.Dock = DockStyle.Fill;
            this. splitContainer2.Panel2.Controls.Add(propertyGrid);

            FillTemplates();
            treeViewTemplates.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(treeViewTemplates_NodeMouseDoubleClick);            
            addToActiveMachineDiagramToolStripMenuItem.Click += new EventHandler(addToActiveMachineDiagramToolStripMenuItem_Click);
            pictureBoxRefresh.Click += new EventHandler(pictureBoxRefresh_Click);
            propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(propertyGrid_PropertyValueChanged);
        }

        /// <summary>
        /// Any edit made through the property grid marks the graph as changed.
        /// </summary>
        void propertyGrid_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            this.graph.IsDirty = true;
        }

        /// <summary>
        /// Reuses the double-click handler with null event data; that handler reads only the tree's
        /// SelectedNode, never its arguments.
        /// </summary>
        void addToActiveMachineDiagramToolStripMenuItem_Click(object sender, EventArgs e)
        {
            treeViewTemplates_NodeMouseDoubleClick(sender, null);
        }

        /// <summary>
        /// Clears and rebuilds the tree from disk; fileIconTable and the image list keep their
        /// entries, so icons fetched earlier are reused.
        /// </summary>
        void pictureBoxRefresh_Click(object sender, EventArgs e)
        {
            treeViewTemplates.Nodes.Clear();
            FillTemplates();
        }

        /// <summary>
        /// Folder nodes have a null Tag and are ignored; a file node's path is imported with
        /// auto-arrange on, so the file's stored positions are not read. If the import throws,
        /// IsDirty is not set.
        /// </summary>
        void treeViewTemplates_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
             if (treeViewTemplates.SelectedNode != null && treeViewTemplates.SelectedNode.Tag != null)
            {
                ImportGraph(treeViewTemplates.SelectedNode.Tag.ToString(), ref graph, true);
                this.graph.IsDirty = true;
            }
        }

        private void addStateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.graph.IsDirty = true;
            // The screen position of the mouse is converted to the panel's client coordinates, so
            // the state appears under the cursor.
            Point targetPoint = splitContainer1.Panel1.PointToClient(Cursor.Position);
            int x = targetPoint.X;
            int y = targetPoint.Y;
            Node state = new Node(this.graph);
            // The first state added to an empty graph becomes the start state.
            if (graph.Nodes.Count == 0)
                state.IsStartNode = true;

            state.Left = x;
            state.Top = y;
            // Uses the count before the Add below, so the first state gets "State0", the second
            // "State1".
            state.Pattern = "State" + this.graph.Nodes.Count;
            state.IsLiteral = true;
            state.View.GotFocus += new EventHandler(UserSelectedObject);

            this.graph.Nodes.Add(state);
            this. splitContainer1.Panel1.Controls.Add(state.View);
        }

        /// <summary>
        /// Uses TaskBag[0] as the source and connects it to every later entry: a bag of [A, B, C]
        /// adds A to B and A to C. A bag with one entry adds no edge but still marks the graph
        /// changed and clears the bag; the grid ends up showing the last edge added.
        /// </summary>
        private void addEdgeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (graph.TaskBag.Count == 0)
            {
                MessageBox.Show("Select states by pressing SHIFT key. First source, then followed by the targets");
                return;
            }

            this.graph.IsDirty = true;
            Node fromState = graph.TaskBag[0];
            for (int i = 1; i < graph.TaskBag.Count; ++i)
            {
                Edge edge = new Edge(graph, fromState, graph.TaskBag[i]);
                this.graph.Edges.Add(edge);
                edge.View.GotFocus += new EventHandler(UserSelectedObject);

                propertyGrid.SelectedObject = edge;

                this. splitContainer1.Panel1.Controls.Add(edge.View);
            }

            graph.TaskBag.Clear();
        }
        /// <summary>
        /// Lets code outside the form ask whether the graph has changes not yet written by
        /// SaveToFile.
        /// </summary>
        public bool IsDirty
        {
            get {
                return graph.IsDirty;
            } 
        }

        /// <summary>
        /// Empties the bag of states picked for edge building without changing the property grid
        /// selection.
        /// </summary>
        private void resetSelectionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.graph.TaskBag.Clear();
        }

        /// <summary>
        /// Chains the bag entries in order: a bag of [A, B, C] adds A to B and B to C.
        /// </summary>
        private void addConsecutiveEdgesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (graph.TaskBag.Count == 0)
            {
                MessageBox.Show("Select states by pressing SHIFT key. First source, then followed by the targets");
                return;
            }

            this.graph.IsDirty = true;
            for (int i = 0; i < graph.TaskBag.Count - 1; ++i)
            {
                Node fromState = graph.TaskBag[i];
                Edge edge = new Edge(graph, fromState, graph.TaskBag[i+1]);
                this.graph.Edges.Add(edge);
                edge.View.GotFocus += new EventHandler(UserSelectedObject);
                propertyGrid.SelectedObject = edge;

                this. splitContainer1.Panel1.Controls.Add(edge.View);
            }

            graph.TaskBag.Clear();
        }

        /// <summary>
        /// IsDirty is cleared only after the write returns, so a failed write leaves the graph
        /// marked as changed.
        /// </summary>
        public void SaveToFile(string sFilePath)
        {

            string contents = this.graph.ToXML();
            System.IO.File.WriteAllText(sFilePath, contents);
            this.graph.IsDirty = false;
        }

        /// <summary>
        /// Writes an HTML page from HtmlTemplate.htm, filling its folder, machine definition and
        /// image placeholders, and saves a JPEG snapshot of the diagram beside it. The base name is
        /// the text between the last separator and the last dot, so "/out/test.htm" gives folder
        /// "/out/" and name "test"; the path needs an extension after its last separator.
        /// </summary>
        public void GenerateTestHTML(string sOutputFilePath)
        {
            int iPosLastSlash = sOutputFilePath.LastIndexOf(Path.DirectorySeparatorChar);

            int iPosDot = sOutputFilePath.LastIndexOf(".");
           
            string sTransformerXSLTPath = string.Format("{0}JavaScript.xslt",frmMain.sThisAssemblyFolderPath);
            string sTransformedCode = GetTransformedCode(sTransformerXSLTPath);
			
			string sHTMLTemplate = System.IO.File.ReadAllText(string.Format("{0}HtmlTemplate.htm",frmMain.sThisAssemblyFolderPath));

            string sOutputFolderPath = sOutputFilePath.Substring(0, iPosLastSlash + 1);
            string sOutputFileName =  sOutputFilePath.Substring(iPosLastSlash+1, iPosDot - iPosLastSlash - 1);


			//resolve relative paths
			string sAppPath = frmMain.sThisAssemblyFolderPath.Substring(0, frmMain.sThisAssemblyFolderPath.LastIndexOf(Path.DirectorySeparatorChar));
            // With the previous statement this goes one folder above the assembly folder:
            // "/opt/gi/bin/" becomes "/opt/gi/bin" and then "/opt/gi/".
            sAppPath = sAppPath.Substring(0, sAppPath.LastIndexOf(Path.DirectorySeparatorChar)+1);
			
			
            // Backslashes become forward slashes so a Windows path works as a path inside the
            // page.
            sHTMLTemplate = sHTMLTemplate.Replace("%%GI_FOLDER_PATH%%", sAppPath.Replace("\\", "/"));
			
			// The machine definition is the XSLT output of JavaScript.xslt run over the current
			// graph.
			sHTMLTemplate = sHTMLTemplate.Replace("%%GI_MACHINE_DEFINITION%%", sTransformedCode);

            // The snapshot has the panel's size, so child controls scrolled outside the visible
            // area are drawn at out-of-range positions and clipped.
            Bitmap image = new Bitmap(this.splitContainer1.Panel1.Width, this.splitContainer1.Panel1.Height);


            this.splitContainer1.Panel1.DrawToBitmap(image, new Rectangle(0, 0, this.splitContainer1.Panel1.Width, this.splitContainer1.Panel1.Height));
            // Mono's DrawToBitmap leaves the child controls out: draw the edges and the states, the front ones last
            using (Graphics oImageGraphics = Graphics.FromImage(image))
            {
                for (int iChild = this.splitContainer1.Panel1.Controls.Count - 1; iChild >= 0; iChild--)
                {
                    Control oChild = this.splitContainer1.Panel1.Controls[iChild];
                    using (Bitmap oChildImage = new Bitmap(oChild.Width, oChild.Height))
                    {
                        oChild.DrawToBitmap(oChildImage, new Rectangle(0, 0, oChild.Width, oChild.Height));
                        oImageGraphics.DrawImage(oChildImage, oChild.Left, oChild.Top);
                    }
                }
            }
            // The image goes next to the HTML file under the same base name, and the page refers
            // to it by that relative name only.
            string sImageFilePath = string.Format("{0}{1}.jpg",sOutputFolderPath, sOutputFileName);
            image.Save(sImageFilePath, System.Drawing.Imaging.ImageFormat.Jpeg);
            image.Dispose();

            sHTMLTemplate = sHTMLTemplate.Replace("%%GRAMMAR_IMAGE_PATH%%", sOutputFileName + ".jpg");
            System.IO.File.WriteAllText(sOutputFilePath , sHTMLTemplate);

            // Opens the written page with whatever the system associates with its extension.
            Process.Start(sOutputFilePath);
        }
        /// <summary>
        /// Serializes the graph with ToXML, parses it back into an XmlDocument, and runs the given
        /// XSLT over it with MachineName set to "oGIMachine" in the empty namespace, collecting the
        /// output in memory; the stylesheet is loaded and compiled again on each call.
        /// </summary>
        string GetTransformedCode(string sTarnsformerXSLTPath)
        {
            string xmlContents = this.graph.ToXML();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlContents);

            XslCompiledTransform myXslTransform;
            myXslTransform = new XslCompiledTransform();
            myXslTransform.Load(sTarnsformerXSLTPath);
            StringBuilder sb = new StringBuilder();
            StringWriter writer = new StringWriter(sb);

            //Add the parameters.
            XsltArgumentList argsList = new XsltArgumentList();
            argsList.AddParam("MachineName", "", "oGIMachine");

            myXslTransform.Transform(doc, argsList, writer);

            return sb.ToString();
        }

        /// <summary>
        /// The output file is created before the transform runs; on failure the message is shown
        /// and finally still closes the writer, leaving the file without the transformed code, and
        /// "Done." is shown only on success. A missing XSLT is reported only on the console and the
        /// output file is not touched.
        /// </summary>
        public void TransformToCode(string sTransformerXSLTPath, string sOutputFilePath)
        {

            if (System.IO.File.Exists(sTransformerXSLTPath))
            {
                StreamWriter objStreamWriter = new StreamWriter(sOutputFilePath);
                try
                {
                    string sTransformedCode =  GetTransformedCode(sTransformerXSLTPath);

                    objStreamWriter.WriteLine(sTransformedCode);
                }
                catch (Exception exc)
                {

                    MessageBox.Show("Error while transforming grammar to code.\n" + exc.Message);
                    return;
                }
                finally

                {
                    objStreamWriter.Close();

                }
                MessageBox.Show("Done.");


            }
            else
            {
                Console.WriteLine(string.Format("Error: No transformation XSLT found for language '{0}'", sTransformerXSLTPath));
            }

        }

        /// <summary>
        /// Deletes the state or edge shown in the property grid. For a state, the views of the
        /// state and of every edge touching it leave the panel before those edges and the state
        /// leave the graph, and exceptions are swallowed; IsDirty is set and ReDraw runs for any
        /// non-null selection, even when nothing was removed.
        /// </summary>
        private void deleteSelectedItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (propertyGrid.SelectedObject != null)
            {
                if (propertyGrid.SelectedObject is Node)
                {                  
                    
                    try
                    {
                        Node selectedState = propertyGrid.SelectedObject as Node;
                        int selectedStateIndex = graph.Nodes.FindIndex(X => X == selectedState);
                        // A selected state that is no longer in the graph is left alone.
                        if (selectedStateIndex >= 0)
                        {
                            splitContainer1.Panel1.Controls.Remove(selectedState.View);
                            List<Edge> edgesToRemove = graph.Edges.FindAll(E => E.FromState == selectedState || E.ToState == selectedState);
                            if(edgesToRemove!=null && edgesToRemove.Count>0)
                                foreach (Edge edge in edgesToRemove)
                                {
                                    splitContainer1.Panel1.Controls.Remove(edge.View);
                                }
                            // Same predicate as the FindAll above, so the edges removed from the
                            // graph are exactly those whose views were removed.
                            graph.Edges.RemoveAll(E => E.FromState == selectedState || E.ToState == selectedState);
                            graph.Nodes.Remove(selectedState);
                            propertyGrid.SelectedObject = null;
                            // Focus moves away from the panel once the deleted state's view is
                            // gone.
                            splitContainer1.Focus();
                        }
                    }
                    catch (Exception)
                    {
                    }

                }
                else if (propertyGrid.SelectedObject is Edge)
                {
                   
                    try
                    {
                        Edge selectedEdge = propertyGrid.SelectedObject as Edge;
                        splitContainer1.Panel1.Controls.Remove(selectedEdge.View);
                        graph.Edges.Remove(selectedEdge);
                        propertyGrid.SelectedObject = null;
                    }
                    catch (Exception)
                    {
                    }
                }
                this.graph.IsDirty = true;
                graph.ReDraw(); // the remaining edges draw again where they drew the removed ones
            }
          
        }

        private void autoArrangeViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.graph.IsDirty = true;
            AutoArrange(this.graph, splitContainer1.Panel1);
        }

        /// <summary>
        /// Lays the states out in columns by their distance from the start states (the states that
        /// none of them reaches start columns of their own), one under the other in each column
        /// </summary>
        private void AutoArrange(DirectedGraph g, Panel ContainerPanel)
        {
            // Column of each state, equal to its breadth-first distance from the root it was first
            // reached from.
            Dictionary<Node, int> columnOf = new Dictionary<Node, int>();
            Queue<Node> toVisit = new Queue<Node>();
            // Start states are tried as roots first; the second pass over all states makes any
            // state still unplaced a new root in column 0. Example: with edges S to A and A to B
            // and an unconnected X, S and X land in column 0, A in 1, B in 2.
            foreach (Node root in g.Nodes.Where(N => N.IsStartNode).Concat(g.Nodes))
            {
                if (columnOf.ContainsKey(root))
                    continue;
                columnOf[root] = 0;
                toVisit.Enqueue(root);
                while (toVisit.Count > 0)
                {
                    Node fromState = toVisit.Dequeue();
                    // Edges into states that already have a column are skipped, so a state keeps
                    // the column of its first, shortest reach and cycles end the search.
                    foreach (Edge edge in g.Edges.Where(E => E.FromState == fromState && !columnOf.ContainsKey(E.ToState)))
                    {
                        columnOf[edge.ToState] = columnOf[fromState] + 1;
                        toVisit.Enqueue(edge.ToState);
                    }
                }
            }

            // A column index is at most the state count minus one (a single chain), so one counter
            // per state covers every column.
            int[] statesInColumn = new int[g.Nodes.Count];
            foreach (Node state in g.Nodes)
            {
                int column = columnOf[state];
                // Example: the second state in column 1 gets Left 20 + 160 = 180 and Top 40 + 70 =
                // 110, shifted by AutoScrollPosition, which is zero or negative, so positions
                // count from the panel's unscrolled origin.
                state.Left = ContainerPanel.AutoScrollPosition.X + 20 + column * 160;
                state.Top = ContainerPanel.AutoScrollPosition.Y + 40 + statesInColumn[column]++ * 70;
            }
        }
    }
}
