/*
 * Holds one state of the machine as the property grid edits it, and keeps its box on screen in
 * step with it. Each Node makes its own StateViewControl when built. The setters for what the box
 * shows (name, pattern, stop flag and start flag) call UpdateView, which refits the box and
 * redraws the graph. The position is not stored here but read from and written to the box, so a
 * drag changes what Left and Top return. ToXML writes the state, with that position, as one Node
 * element.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace GIVisualEditor
{
    [Serializable]
    public class Node
    {
        /// <summary>
        /// Empty by default; the box shows a name line under the pattern only when this is longer
        /// than zero.
        /// </summary>
        private String name = "";
        private String pattern = "";
        private Boolean isLiteral;
        private Boolean isCaseSensitive;
        private Boolean allowStopHere;
        private Boolean isStartNode;
        /// <summary>
        /// Made in the constructor and never replaced; every setter that calls UpdateView relies on
        /// it being there.
        /// </summary>
        private StateViewControl view;
        private DirectedGraph graph;

        [Category("State"), Description("Name of the state: what it matches is captured under this name.")]
        public String Name
        {
            get { return name; }
            set { name = value; view.UpdateView(); }
        }

        [Category("State"), Description("The word, or the regular expression, that the state matches.")]
        public String Pattern
        {
            get { return pattern; }
            set { pattern = value; view.UpdateView(); }
        }

        [Category("State"), Description("True when the pattern is a word, false when it is a regular expression.")]
        public Boolean IsLiteral
        {
            get { return isLiteral; }
            // No redraw here: the box's painting does not use this flag, nor the case flag below.
            set { isLiteral = value; }
        }

        [Category("State"), Description("True when the case of the word must match.")]
        public Boolean IsCaseSensitive
        {
            get { return isCaseSensitive; }
            set { isCaseSensitive = value; }
        }

        [Category("State"), Description("True when a sentence may stop at this state.")]
        public Boolean AllowStopHere
        {
            get { return allowStopHere; }
            set { allowStopHere = value; view.UpdateView(); }
        }

        [Category("State"), Description("True when a sentence may start at this state.")]
        public Boolean IsStartNode
        {
            get { return isStartNode; }
            set { isStartNode = value; view.UpdateView(); }
        }

        [Category("Position"), Description("Left of the state in the diagram.")]
        public Int32 Left
        {
            get { return view.Left; }
            set { view.Left = value; }
        }

        [Category("Position"), Description("Top of the state in the diagram.")]
        public Int32 Top
        {
            get { return view.Top; }
            set { view.Top = value; }
        }

        [Browsable(false)]
        public StateViewControl View
        {
            get { return view; }
        }

        public Node(DirectedGraph g)
        {
            this.graph = g;
            view = new StateViewControl(this.graph, this);
        }

        public override String ToString()
        {
            return pattern;
        }

        public void ToXML(ref XmlWriter oWriter, String id)
        {
            oWriter.WriteStartElement("Node");
            DirectedGraph.WriteNodeVale("ID", id, ref oWriter);
            DirectedGraph.WriteNodeVale("Name", this.name, ref oWriter);
            DirectedGraph.WriteNodeVale("Pattern", this.pattern, ref oWriter);
            // The stop flag is saved under IsAcceptable; Boolean.ToString gives "True" or "False",
            // lowered here to "true" or "false".
            DirectedGraph.WriteNodeVale("IsAcceptable", this.allowStopHere.ToString().ToLower(), ref oWriter);
            DirectedGraph.WriteNodeVale("IsLiteral", this.isLiteral.ToString().ToLower(), ref oWriter);
            DirectedGraph.WriteNodeVale("IsCaseSensitive", this.isCaseSensitive.ToString().ToLower(), ref oWriter);
            DirectedGraph.WriteNodeVale("IsStartState", this.isStartNode.ToString().ToLower(), ref oWriter);

            // Left and Top go into a nested UIPosition element, which is closed before the Node
            // element is.
            oWriter.WriteStartElement("UIPosition");
            DirectedGraph.WriteNodeVale("Left", this.Left.ToString(), ref oWriter);
            DirectedGraph.WriteNodeVale("Top", this.Top.ToString(), ref oWriter);
            oWriter.WriteEndElement();

            oWriter.WriteEndElement();
        }
    }
}
