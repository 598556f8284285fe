/*
 * Holds the editor's graph model as a list of nodes and a list of edges, plus a dirty flag and an
 * internal task bag. ToXML writes each node with its list position as its id, then each edge. Each
 * edge looks up its endpoints' positions in the same Nodes list, so the node order at the time of
 * writing fixes the ids that edges refer to. ReDraw asks every edge's connector control to
 * repaint.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace GIVisualEditor
{
    [Serializable]
    public class DirectedGraph
    {
        #region Properties

        /// <summary>
        /// Only read and written through IsDirty; nothing in this class changes it.
        /// </summary>
        private bool isDirty = false;

        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        public System.Collections.Generic.List<Node> Nodes
        {
            get { return nodes; }
            set { nodes = value; }
        }

        public System.Collections.Generic.List<Edge> Edges
        {
            get { return edges; }
            set { edges = value; }
        }

        private System.Collections.Generic.List<Node> nodes = new System.Collections.Generic.List<Node>();
        private System.Collections.Generic.List<Edge> edges = new System.Collections.Generic.List<Edge>();
        private System.Collections.Generic.List<Node> taskBag = new System.Collections.Generic.List<Node>();

        internal System.Collections.Generic.List<Node> TaskBag
        {
            get { return taskBag; }
        }

        #endregion

        #region Public Methods

        public DirectedGraph() { }

        public void Save(String sFilePath)
        {
            
        }

        public static DirectedGraph FromFile(String sFilePath)
        {
            return null;
        }

        /// <summary>
        /// Writes one element holding only text; for example, name FromNode with value 2 gives
        /// &lt;FromNode&gt;2&lt;/FromNode&gt;.
        /// </summary>
        public static void WriteNodeVale(String nodeName, String value, ref XmlWriter oWriter)
        {
            oWriter.WriteStartElement(nodeName);
            oWriter.WriteString(value);
            oWriter.WriteEndElement();
        }
        public void ReDraw()
        {
            // Every listed edge must carry a View here, since it is dereferenced without a check.
            if(this.edges!=null && this.edges.Count > 0)
            {
                foreach(Edge e in this.edges)
                {
                    e.View.Invalidate();
                }
            }
        }

        public String ToXML()
        {
            StringBuilder sb = new StringBuilder();

            Int32 i = 0;

             // The XML declaration is left out, so the result starts directly with the
             // GIVisualMachine element.
             XmlWriterSettings oSettings = new XmlWriterSettings();
            oSettings.Encoding = Encoding.UTF8;
            oSettings.OmitXmlDeclaration = true;
            oSettings.Indent = true;

            XmlWriter oWriter = XmlWriter.Create(sb, oSettings);

            oWriter.WriteStartElement("GIVisualMachine");

            oWriter.WriteStartElement("Nodes");
            for (i = 0; i < this.nodes.Count; i++)
            {
                // The loop index becomes the node's id, and Edge.ToXML recovers the same number
                // with FindIndex, so nodes must not be reordered between the two loops.
                this.nodes[i].ToXML(ref oWriter, i.ToString());
            }
            oWriter.WriteEndElement();

            oWriter.WriteStartElement("Edges");
            for (i = 0; i < this.edges.Count; i++)
            {
                this.edges[i].ToXML(ref oWriter);
            }
            oWriter.WriteEndElement();

            oWriter.WriteEndElement();

            // Close flushes the writer into sb; reading sb before this could miss buffered output.
            oWriter.Close();
            return sb.ToString();
        }
        #endregion
    }
}
