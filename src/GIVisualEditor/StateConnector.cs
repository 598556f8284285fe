/*
 * Draws one graph edge as an arrowed line inside a transparent user control that is moved and
 * resized to span the two node views it joins. Each paint first calls SetControlDimension, which
 * takes the line between the two views' centres and clips it where it leaves each view's
 * rectangle. It then sets the control's bounds to the box between those two points and picks which
 * of the control's corners the line runs between. The line is drawn with its arrow cap at the To
 * node, and every other connector whose bounds overlap this one is drawn again into the same
 * Graphics. Moving or resizing the control repaints the whole graph.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GIVisualEditor
{
    public class StateConnector : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "StateConnector";
            this.Size = new System.Drawing.Size(138, 84);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The bit is ORed into the base extended style, so the styles set by the base control are
        /// kept; it takes effect when the native window is created.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams Result = base.CreateParams;
                Result.ExStyle |= 0x20;
                return Result;
            }
        }
        /// <summary>
        /// Stays Right until SetControlDimension first finds both crossings; after that it is Left
        /// or Right, depending on the line's direction.
        /// </summary>
        private BindCorner bindCorner1 = BindCorner.Right;
        private BindCorner bindCorner2;

        /// <summary>
        /// Starting corner where state connector will start drawing itself
        /// </summary>
        private Int32 startPointCornerIndex;
        /// <summary>
        /// Corner where state connector ends drawing operation 
        /// </summary>
        private Int32 endPointCornerIndex;

        private DirectedGraph graph;
        private Edge edge;

        public Edge AssociatedEdge
        {
            get { return edge; }
        }

        public StateConnector(DirectedGraph g, Edge e)
        {
            this.graph = g;
            this.edge = e;

            this.InitializeComponent();
            // A transparent BackColor needs SupportsTransparentBackColor, and DoubleBuffer paints
            // off-screen first.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.BackColor = System.Drawing.Color.Transparent;
            this.Paint += new PaintEventHandler(StateConnector_Paint);
            this.LocationChanged += delegate { this.graph.ReDraw(); }; // the other edges draw this one again where they cover it
            // SetControlDimension sets the bounds during Paint, so these handlers also fire from
            // inside painting whenever the computed box changes.
            this.SizeChanged += delegate { this.graph.ReDraw(); };
        }

        /// <summary>
        /// Returns details of intersection between the given rectangle and a line MP1P2.
        /// </summary>
        private Boolean FindIntersection(Point P1, Point P2, Rectangle R, ref Point P)
        {
            Boolean result = false;

            // A vertical line has no finite slope, so it is handled separately;
            // GetPointSideIndicator, which divides by the X difference, is reached only when the X
            // values differ.
            if (P1.X == P2.X)
            {
                // A line running along the left or right edge yields that edge's middle, though
                // the checks below may still replace it.
                if (P1.X == R.Left)
                {
                    P = new Point(P1.X, R.Top + (R.Height / 2));
                    result = true;
                }
                else if (P1.X == R.Right)
                {
                    P = new Point(P1.X, R.Top + (R.Height / 2));
                    result = true;
                }
                // For a vertical line within the X range, the crossing is on the top edge if the
                // segment spans R.Top, otherwise on the bottom edge. Example: P1 (50,40), P2
                // (50,200) and R (0,0,100,80) give (50,80).
                if (IsInRange(P1.Y, P2.Y, R.Top) && IsInRange(R.Left, R.Right, P1.X))
                {
                    P = new Point(P1.X, R.Top);
                    result = true;
                }
                else if (IsInRange(P1.Y, P2.Y, R.Top + R.Height) && IsInRange(R.Left, R.Right, P1.X))
                {
                    P = new Point(P1.X, R.Top + R.Height);
                    result = true;
                }
            }
            else
            {
                // Each pair tests one rectangle edge (left, right, top, bottom) by its two end
                // corners.
                Double side1s1 = this.GetPointSideIndicator(P1, P2, R.Left, R.Top);
                Double side1s2 = this.GetPointSideIndicator(P1, P2, R.Left, R.Top + R.Height);

                Double side2s1 = this.GetPointSideIndicator(P1, P2, R.Left + R.Width, R.Top);
                Double side2s2 = this.GetPointSideIndicator(P1, P2, R.Left + R.Width, R.Top + R.Height);

                Double side3s1 = this.GetPointSideIndicator(P1, P2, R.Left, R.Top);
                Double side3s2 = this.GetPointSideIndicator(P1, P2, R.Left + R.Width, R.Top);

                Double side4s1 = this.GetPointSideIndicator(P1, P2, R.Left, R.Top + R.Height);
                Double side4s2 = this.GetPointSideIndicator(P1, P2, R.Left + R.Width, R.Top + R.Height);

                // An edge is crossed by the infinite line when its corners are not both strictly
                // on the same side.
                Boolean side1 = (side1s1 >= 0 && side1s2 <= 0) || (side1s1 <= 0 && side1s2 >= 0);
                Boolean side2 = (side2s1 >= 0 && side2s2 <= 0) || (side2s1 <= 0 && side2s2 >= 0);
                Boolean side3 = (side3s1 >= 0 && side3s2 <= 0) || (side3s1 <= 0 && side3s2 >= 0);
                Boolean side4 = (side4s1 >= 0 && side4s2 <= 0) || (side4s1 <= 0 && side4s2 >= 0);

                // A horizontal segment has slope 0 and is resolved by the left and right steps,
                // which run before the top and bottom steps that divide by slope.
                Double slope = ((Double)(P2.Y - P1.Y)) / ((Double)(P2.X - P1.X));
                Double TX = 0;
                Double TY = 0;
                Double YDel = 0;
                Double XDel = 0;

                // Edges are tried in the order left, right, top, bottom, and the first one whose
                // crossing lies within the segment's span wins. The line may cross two edges, but
                // the span check keeps only the one the segment reaches.
                if (!result)
                {
                    if (side1)
                    {
                        TX = R.Left;
                        YDel = slope * (TX - P1.X);
                        // Example: P1 (50,40), P2 (-100,115), R (0,0,100,80) gives slope -0.5 and
                        // YDel 25; since 0 lies between 50 and -100, P becomes (0,65).
                        if (IsInRange(P1.X, P2.X, R.Left))
                        {
                            TY = P1.Y + YDel;
                            P = new Point((Int32)Math.Round(TX,MidpointRounding.AwayFromZero),
                                (Int32)Math.Round(TY,MidpointRounding.AwayFromZero));
                            result = true;
                        }
                    }
                }
                if (!result)
                {
                    if (side2)
                    {
                        TX = R.Left + R.Width;
                        YDel = slope * (TX - P1.X);
                        if (IsInRange(P1.X, P2.X, R.Right))
                        {
                            TY = P1.Y + YDel;
                            P = new Point((Int32)Math.Round(TX, MidpointRounding.AwayFromZero), 
                                (Int32)Math.Round(TY, MidpointRounding.AwayFromZero));
                            result = true;
                        }
                    }
                }
                if (!result)
                {
                    if (side3)
                    {
                        TY = R.Top;
                        // X is solved from Y here; for example, slope 2 from (50,40) to a top edge
                        // at 0 gives XDel -20 and X 30.
                        XDel = (TY - P1.Y) / slope;
                        if (IsInRange(P1.Y, P2.Y, R.Top))
                        {
                            TX = P1.X + XDel;
                            P = new Point((Int32)Math.Round(TX,MidpointRounding.AwayFromZero), 
                                (Int32)Math.Round(TY,MidpointRounding.AwayFromZero));
                            result = true;
                        }
                    }
                }
                if (!result)
                {
                    if (side4)
                    {
                        TY = R.Top + R.Height;
                        XDel = (TY - P1.Y) / slope;
                        if (IsInRange(P1.Y, P2.Y, R.Bottom))
                        {
                            TX = P1.X + XDel;
                            P = new Point((Int32)Math.Round(TX, MidpointRounding.AwayFromZero), 
                                (Int32)Math.Round(TY, MidpointRounding.AwayFromZero));
                            result = true;
                        }
                    }
                }
            }
            // When no edge qualifies, P keeps the value the caller passed in.
            return result;
        }

        /// <summary>
        /// Inclusive span test that accepts its bounds in either order; for example, (200, 40, 80)
        /// is true.
        /// </summary>
        private Boolean IsInRange(Int32 start, Int32 end, Int32 x)
        {
            if (start < end)
            {
                return x >= start && x <= end;
            }
            else
            {
                return x >= end && x <= start;
            }
        }

        /// <summary>
        /// Gets the indication of point side based on determined line.
        /// Three possible side indicator values :
        /// 0 : indicates that specified point is on the line
        /// -ve : indicates that specified point is above the line
        /// +ve : indicates that specified point is below the line
        /// </summary>
        private Double GetPointSideIndicator(Point P1, Point P2, Int32 x, Int32 y)
        {
            // Gives the gap in y between the point and the line at the same x; for example, P1
            // (50,40), P2 (-100,115) and point (0,0) give -65. It is not finite when P1.X equals
            // P2.X.
            Double slope = ((Double)P2.Y - (Double)P1.Y) / ((Double)P2.X - (Double)P1.X);
            return y - (slope * (x - P1.X) + P1.Y);
        }

        private Int32 Min(Int32 x, Int32 y)
        {
            if (x < y)
            {
                return x;
            }
            else
            {
                return y;
            }
        }

        /// <summary>
        /// Sets the control height and width and position
        /// </summary>
        /// <returns>true if success in setting, otherwise false</returns>
        private Boolean SetControlDimension()
        {
            // Centres of both node views; the line between them is what gets clipped.
            Point FP1 = new Point(edge.FromState.View.Left + edge.FromState.View.Width / 2,
                            edge.FromState.View.Top + edge.FromState.View.Height / 2);
            Point FP2 = new Point(edge.ToState.View.Left + edge.ToState.View.Width / 2,
                edge.ToState.View.Top + edge.ToState.View.Height / 2);

            Point P1 = new Point(0, 0);
            Point P2 = new Point(0, 0);

            Rectangle R1 = new Rectangle(edge.FromState.View.Left, edge.FromState.View.Top,
                edge.FromState.View.Width, edge.FromState.View.Height);
            Rectangle R2 = new Rectangle(edge.ToState.View.Left, edge.ToState.View.Top,
                edge.ToState.View.Width, edge.ToState.View.Height);

            // The To rectangle is clipped with the line reversed, so each search starts from the
            // centre of the rectangle it clips.
            Boolean intersectionFound1 = this.FindIntersection(FP1, FP2, R1, ref P1);
            Boolean intersectionFound2 = this.FindIntersection(FP2, FP1, R2, ref P2);

            // Bounds and corners change only when both crossings are found; otherwise the previous
            // values stay and false is returned.
            if (intersectionFound1)
            {
                if (intersectionFound2)
                {
                    Int32 Width = P2.X - P1.X;
                    Int32 Height = P2.Y - P1.Y;

                    // A zero extent becomes 6 pixels; for example, P1 (100,65) and P2 (100,200)
                    // give Width 6 and Height 135.
                    this.Width = Width > 0 ? Width : (Width < 0 ? -Width : 6);
                    this.Height = Height > 0 ? Height : (Height < 0 ? -Height : 6);

                    // Taking the smaller coordinate of each pair makes the box span both points in
                    // any direction.
                    this.Left = Min(P1.X, P2.X);
                    this.Top = Min(P1.Y, P2.Y);

                    // The start corner always lands on P2, the To side. Example: Width 150 and
                    // Height -60 put P2 right of and above P1, so the start is corner 1 (top
                    // right) and the end is corner 3 (bottom left).
                    if (Width >= 0)
                    {
                        if (Height >= 0)
                        {
                            this.startPointCornerIndex = 2;
                            this.endPointCornerIndex = 0;
                            this.bindCorner1 = BindCorner.Left;
                            this.bindCorner2 = BindCorner.Right;
                        }
                        else
                        {
                            this.startPointCornerIndex = 1;
                            this.endPointCornerIndex = 3;
                            this.bindCorner1 = BindCorner.Left;
                            this.bindCorner2 = BindCorner.Right;
                        }
                    }
                    else
                    {
                        if (Height >= 0)
                        {
                            this.startPointCornerIndex = 3;
                            this.endPointCornerIndex = 1;
                            this.bindCorner1 = BindCorner.Right;
                            this.bindCorner2 = BindCorner.Left;
                        }
                        else
                        {
                            this.startPointCornerIndex = 0;
                            this.endPointCornerIndex = 2;
                            this.bindCorner1 = BindCorner.Right;
                            this.bindCorner2 = BindCorner.Left;
                        }
                    }
                }
            }

            // Same as intersectionFound1 && intersectionFound2.
            return intersectionFound1 ? intersectionFound2 : false;
        }

        /// <summary>
        /// Evalutes the actual position where state connector should starts connecting
        /// respective state positions. 
        /// </summary>
        private Point EvaluateBindPosition(Boolean firstState)
        {
            // Returns the midpoint of the chosen side of the From view (firstState true) or the To
            // view, in the views' own Left/Top coordinates. Example: Right on a view at (10,20)
            // sized 100x60 gives (110,50).
            Int32 TX = 0, TY = 0;
            Node oState = firstState ? edge.FromState : edge.ToState;
            BindCorner eBindCorner = firstState ? bindCorner1 : bindCorner2;

            switch (eBindCorner)
            {
                case BindCorner.Left:
                    TX = oState.View.Left;
                    TY = oState.View.Top + oState.View.Height / 2;
                    break;
                case BindCorner.Top:
                    TX = oState.View.Left + oState.View.Width / 2;
                    TY = oState.View.Top;
                    break;
                case BindCorner.Right:
                    TX = oState.View.Left + oState.View.Width;
                    TY = oState.View.Top + oState.View.Height / 2;
                    break;
                case BindCorner.Bottom:
                    TX = oState.View.Left + oState.View.Width / 2;
                    TY = oState.View.Top + oState.View.Height;
                    break;
            }

            return new Point(TX, TY);
        }

        /// <summary>
        /// Numbers this control's corners clockwise from the top left; any other index gives
        /// Point.Empty.
        /// </summary>
        private Point GetCornerPosition(Int32 cornerIndex)
        {
            switch (cornerIndex)
            {
                case 0:
                    return new Point(0, 0);
                case 1:
                    return new Point(this.Width, 0);
                case 2:
                    return new Point(this.Width, this.Height);
                case 3:
                    return new Point(0, this.Height);
            }
            return Point.Empty;
        }
        #region Event Handlers

        private void StateConnector_Paint(object sender, PaintEventArgs e)
        {
            // Bounds are recomputed before drawing so the corners match the current node
            // positions; if no crossings are found, the last computed corners are reused.
            if (this.graph != null && this.edge != null && e.Graphics != null)
            {
                this.SetControlDimension();

                Point startPoint = this.GetCornerPosition(startPointCornerIndex);
                Point endPoint = this.GetCornerPosition(endPointCornerIndex);

                // The arrow cap (width 5, height 8, filled) sits at the line's start, which
                // SetControlDimension places at the To node.
                Pen oPen = new Pen(this.ForeColor, 2);
                AdjustableArrowCap oArrowCap = new AdjustableArrowCap(5, 8,true);
                oPen.EndCap = LineCap.Round;
                oPen.CustomStartCap = oArrowCap;
                e.Graphics.DrawLine(oPen, startPoint, endPoint);

                // Mono paints the parent's background under a transparent control, over the edges behind it: draw them again
                foreach (Edge other in this.graph.Edges)
                {
                    StateConnector view = other.View;
                    // Each other connector recomputes its own bounds before its Bounds are
                    // compared, and every edge in the graph must have a View.
                    if (view != this && view.SetControlDimension() && view.Bounds.IntersectsWith(this.Bounds))
                    {
                        // Shifts the other connector's corners into this control's coordinates;
                        // for example, the other at (120,50) and this at (100,40) give an offset
                        // of (20,10).
                        Size offset = new Size(view.Left - this.Left, view.Top - this.Top);
                        e.Graphics.DrawLine(oPen, view.GetCornerPosition(view.startPointCornerIndex) + offset,
                            view.GetCornerPosition(view.endPointCornerIndex) + offset);
                    }
                }
                // Disposed only after all lines, including the overlapping ones, are drawn.
                oPen.Dispose();
                oArrowCap.Dispose();
            }
        }
        #endregion
    }
}
