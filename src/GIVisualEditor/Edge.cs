/*
 * Models a directed connection from one node to another in a DirectedGraph and holds the
 * StateConnector control that draws it. The three-argument constructor creates that control, while
 * the one-argument constructor leaves View and both ends unset for callers to assign. ToXML writes
 * the endpoints as their positions in the graph's Nodes list, matching the ids DirectedGraph.ToXML
 * gives the nodes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace GIVisualEditor
{
    [Serializable]
    public class Edge
    {
        private Node startNode;
        private Node endNode;
        private Int32 bindingPosIndex;
        private StateConnector view;
        private DirectedGraph graph;

        [Browsable(false)]
        public StateConnector View
        {
            get { return view; }
            set { view = value; }
        }

        [Browsable(false)]
        public Int32 BindingPosIndex
        {
            get { return bindingPosIndex; }
            set { bindingPosIndex = value; }
        }

        [Category("Edge"), Description("Index to the starting state.")]
        public Node FromState
        {
            get { return startNode; }
            set { startNode = value; }
        }

        [Category("Edge"), Description("Index to the end state.")]
        public Node ToState
        {
            get { return endNode; }
            set { endNode = value; }
        }

        /// <summary>
        /// Leaves both nodes and View unset.
        /// </summary>
        public Edge(DirectedGraph g)
        {
            this.graph = g;
        }

        public Edge(DirectedGraph g, Node N1, Node N2)
        {
            this.graph = g;
            startNode = N1;
            endNode = N2;
            view = new StateConnector(this.graph, this);
        }

        public void ToXML(ref XmlWriter oWriter)
        {
            oWriter.WriteStartElement("Edge");

            // FindIndex compares references, so an endpoint that is not in the graph's list is
            // written as -1.
            Int32 i = this.graph.Nodes.FindIndex(X => X == this.startNode);
            Int32 j = this.graph.Nodes.FindIndex(X => X == this.endNode);

            DirectedGraph.WriteNodeVale("FromNode", i.ToString(), ref oWriter);
            DirectedGraph.WriteNodeVale("ToNode", j.ToString(), ref oWriter);
            oWriter.WriteEndElement();
        }
    }
}
