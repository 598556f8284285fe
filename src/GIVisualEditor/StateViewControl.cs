using System;
using System.Drawing;
using System.Windows.Forms;

namespace GIVisualEditor
{
    /// <summary>
    /// Draws a state: a box with its pattern, and its name under it when it has one. The start state
    /// is filled green; a state where a match may stop has a double border.
    /// A click selects it, Shift+click also adds it to the task bag, and dragging moves it.
    /// </summary>
    public class StateViewControl : UserControl
    {
        private DirectedGraph graph;
        private Node node;
        private Point dragStart;

        public Node AssociatedNode
        {
            get { return node; }
        }

        public StateViewControl(DirectedGraph g, Node n)
        {
            this.graph = g;
            this.node = n;

            // ResizeRedraw makes the whole box repaint when UpdateView changes the width.
            this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
            this.Size = new Size(80, 40);
            this.Paint += new PaintEventHandler(StateViewControl_Paint);
            this.MouseDown += new MouseEventHandler(StateViewControl_MouseDown);
            this.MouseMove += new MouseEventHandler(StateViewControl_MouseMove);
            this.LocationChanged += new EventHandler(StateViewControl_LocationChanged);
            this.ParentChanged += delegate { this.BringToFront(); }; // the states stand over the edges
        }

        private String Caption
        {
            // The name line is added only for a non-empty name. For example, pattern "ab" with
            // name "x" gives "ab\n<x>".
            get { return node.Name.Length > 0 ? node.Pattern + "\n<" + node.Name + ">" : node.Pattern; }
        }

        /// <summary>
        /// Fits the box to the state's text and draws it again
        /// </summary>
        internal void UpdateView()
        {
            // At least 60 pixels wide, otherwise text width plus a 20-pixel margin. Text 100
            // pixels wide gives 120. The height is left as is.
            this.Width = Math.Max(60, TextRenderer.MeasureText(Caption, this.Font).Width + 20);
            this.Invalidate();
            graph.ReDraw();
        }

        #region Event Handlers

        private void StateViewControl_Paint(object sender, PaintEventArgs e)
        {
            // Drawn one pixel smaller because DrawRectangle reaches one pixel past the right and
            // bottom edges. At full size those border lines would fall outside the control.
            Rectangle box = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            e.Graphics.FillRectangle(node.IsStartNode ? Brushes.PaleGreen : Brushes.White, box);
            e.Graphics.DrawRectangle(this.Focused ? Pens.Blue : Pens.Black, box);
            if (node.AllowStopHere)
            {
                box.Inflate(-3, -3);
                e.Graphics.DrawRectangle(Pens.Black, box);
            }
            TextRenderer.DrawText(e.Graphics, Caption, this.Font, box, Color.Black,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        private void StateViewControl_MouseDown(object sender, MouseEventArgs e)
        {
            // The grab point is kept in client coordinates, so MouseMove can shift the control by
            // the pointer's offset from it.
            dragStart = e.Location;
            // The Contains check keeps the task bag free of duplicates.
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift && !graph.TaskBag.Contains(node))
            {
                graph.TaskBag.Add(node);
            }
            this.Focus();
            this.Invalidate();
        }

        private void StateViewControl_MouseMove(object sender, MouseEventArgs e)
        {
            // After a move the pointer sits at dragStart again, so an event with no offset neither
            // moves the control nor marks the graph dirty.
            if (e.Button == MouseButtons.Left && e.Location != dragStart)
            {
                this.Location = new Point(this.Left + e.X - dragStart.X, this.Top + e.Y - dragStart.Y);
                graph.IsDirty = true;
            }
        }

        private void StateViewControl_LocationChanged(object sender, EventArgs e)
        {
            graph.ReDraw();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // Repaints so the border turns from blue back to black.
            this.Invalidate();
        }
        #endregion
    }
}
