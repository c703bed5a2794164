/*
 * Mouse tools that let the user drag out rectangles, ellipses and regular polygons or stars on an
 * AcGeneralCanvas. Every handler takes the canvas as its sender and does nothing for any other
 * sender. A left-button press saves the event and the press point in logical coordinates. During
 * the drag, MouseMove marks the old and new preview areas for repaint, and ToolDraw paints the
 * preview in screen pixels. On release, MouseUp adds a new AcDrawElement and raises the canvas's
 * create event with the shape geometry, then the base MouseUp clears the saved press.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Calrato.Japan.Windows.AcControls.CustomControls;
namespace Calrato.Japan.Windows.AcControls.StructuredGraphics
{
    /// <summary>
    /// Holds the state of one press-drag-release gesture; every handler is a virtual no-op except
    /// MouseDown and MouseUp, which set and clear that state.
    /// </summary>
    public abstract class AcDrawTool
    {
        /// <summary>
        /// Non-null only from a press on a canvas until the next MouseUp; derived handlers test it
        /// and its Button to know whether a left drag is under way.
        /// </summary>
        protected MouseEventArgs savedMouseDownEventArgs;
        /// <summary>
        /// The press point mapped by the inverse world matrix into logical coordinates; it is
        /// mapped back with GetWorldMatrix whenever its screen position is needed, so it follows
        /// the current matrix.
        /// </summary>
        protected Ac2DVector logicalDownPoint;

        public AcDrawTool()
        {
        }

        public virtual void MouseDown(object sender, MouseEventArgs e)
        {
            AcGeneralCanvas c = sender as AcGeneralCanvas;
            // A press on anything but a canvas leaves the saved state untouched, so no drag
            // starts.
            if (c == null)
            {
                return;
            }
            //ローカル変数で保持
            this.savedMouseDownEventArgs = e;
            //座標変換用
            this.logicalDownPoint = c.GetInversedWorldMatrix() * new Ac2DVector(e.Location);
        }

        public virtual void MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        public virtual void MouseEnter(object sender, EventArgs e)
        {
        }

        public virtual void MouseHover(object sender, EventArgs e)
        {
        }

        public virtual void MouseLeave(object sender, EventArgs e)
        {
        }

        public virtual void MouseMove(object sender, MouseEventArgs e)
        {
        }

        public virtual void MouseUp(object sender, MouseEventArgs e)
        {
            // Derived MouseUp overrides call this last, after they have finished using the saved
            // press.
            this.savedMouseDownEventArgs = null;
            this.logicalDownPoint = new Ac2DVector();
        }

        public virtual void MouseWheel(object sender, MouseEventArgs e)
        {
        }

        public virtual void KeyDown(object sender, KeyEventArgs e)
        {
        }

        public virtual void KeyUp(object sender, KeyEventArgs e)
        {
        }

        public virtual void ToolDraw(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Builds the screen rectangle between the press point, mapped back to screen, and
        /// draggingPoint, normalised so Width and Height are never negative. Example: a press at
        /// (10,20) and a drag point of (4,30) give x -6 and y 10, so the rectangle is X 4, Y 20,
        /// Width 6, Height 10, each value rounded.
        /// </summary>
        protected virtual Rectangle getDraggingRectangle(AcGeneralCanvas canvas, Ac2DVector draggingPoint)
        {
            Ac2DVector c = canvas.GetWorldMatrix() * this.logicalDownPoint;
            double x = draggingPoint.X - c.X;
            double y = draggingPoint.Y - c.Y;

            return new Rectangle()
            {
                X = (int)Math.Round((x < 0 ? draggingPoint.X : c.X)),
                Y = (int)Math.Round((y < 0 ? draggingPoint.Y : c.Y)),
                Width = (int)Math.Round((x<0? -x : x)),
                Height = (int)Math.Round((y<0? -y : y)),
            };
        }

        /// <summary>
        /// Returns the turn from vector0 to vector1 in [0, 360) degrees or [0, 2π) radians. The
        /// product of the vectors divided by both lengths is used as the cosine, and Acos turns it
        /// into an angle in [0, π]. The sign of the 2D cross product then picks the side.
        /// </summary>
        protected virtual float getAngleFrom(Ac2DVector vector0, Ac2DVector vector1, bool isRadian)
        {
            double length = Math.Sqrt(vector0.GetLength2() * vector1.GetLength2());
            double cos = (vector0 * vector1) / length;
            // A zero-length vector makes length 0 and cos NaN, which counts as no turn.
            if(double.IsNaN(cos) || cos >= 1)
            {
                return 0.0f;
            }
            else if(cos <= -1)
            {
                // A cosine at or below -1, including rounding overshoot, means opposite
                // directions, so half a turn is returned without calling Acos, which would give
                // NaN below -1.
                return isRadian ? (float)Math.PI : 180.0f;
            }
            double rotation = Math.Acos(cos);
            // For vector0 (0,-1) and vector1 (1,0), the cosine is 0 and the cross is 0*0 - (-1)(1)
            // = 1, so the result stays 90 degrees. For vector1 (-1,0) the cross is -1, so the
            // result is 360 - 90 = 270 degrees.
            if (vector0.X * vector1.Y - vector0.Y * vector1.X< 0)
            {
                rotation = Math.PI * 2 - rotation;
            }
            return (float)(isRadian? rotation : rotation * (180 / Math.PI));
        }
    }

    /// <summary>
    /// Adds the latest drag point in screen pixels, which creating tools advance on each move and
    /// read on release.
    /// </summary>
    public abstract class AcDrawToolCreate : AcDrawTool
    {
        protected Ac2DVector savedDragPoint;

        public AcDrawToolCreate()
        {
        }

        public override void MouseDown(object sender, MouseEventArgs e)
        {
            base.MouseDown(sender, e);
            // It starts at the press location, so a release without movement gives a zero-size
            // rectangle or a zero radius.
            this.savedDragPoint = new Ac2DVector(e.Location);
        }
    }

    /// <summary>
    /// Shared rubber-band handling for tools whose preview fits the rectangle between the press
    /// point and the drag point.
    /// </summary>
    public abstract class AcDrawToolRectanglePackedCreate : AcDrawToolCreate
    {
        public AcDrawToolRectanglePackedCreate()
        {
        }

        public override void MouseMove(object sender, MouseEventArgs e)
        {
            if (this.savedMouseDownEventArgs != null && this.savedMouseDownEventArgs.Button == MouseButtons.Left)
            {
                AcGeneralCanvas c = sender as AcGeneralCanvas;
                if (c == null)
                {
                    return;
                }

                Ac2DVector currentDragPoint = new Ac2DVector(e.Location);

                // Both the previous and the current rectangle go to UpdateRect, so the area of the
                // old preview is refreshed as well as the new one. The saved point is advanced
                // only afterwards, because r1 needs its old value.
                Rectangle r1 = this.getDraggingRectangle(c, this.savedDragPoint);
                Rectangle r2 = this.getDraggingRectangle(c, currentDragPoint);
                c.UpdateRect(r1);
                c.UpdateRect(r2);

                this.savedDragPoint = currentDragPoint;
                c.UpdateRect();
            }
        }
    }

    public class AcDrawToolRectangleCreate : AcDrawToolRectanglePackedCreate
    {
        public AcDrawToolRectangleCreate() : base()
        {
        }

        public override void MouseUp(object sender, MouseEventArgs e)
        {
            if (this.savedMouseDownEventArgs != null && this.savedMouseDownEventArgs.Button == MouseButtons.Left)
            {
                AcGeneralCanvas c = sender as AcGeneralCanvas;
                if (c == null)
                {
                    return;
                }

                // The element is added to DrawElements before the event is raised, so create-event
                // handlers receive an element already in the canvas list, together with the
                // dragged screen rectangle.
                AcDrawElement newDrawElement = new AcDrawElement();
                c.DrawElements.Add(newDrawElement);
                Rectangle r = this.getDraggingRectangle(c, this.savedDragPoint);
                AcRectangleElementCreateEventArgs args = new AcRectangleElementCreateEventArgs(r, newDrawElement);
                c.ThrowCreateRectangleElementEvent(c, args);
                c.UpdateRect(r);
                c.UpdateRect();
            }
            // The base call runs last because the code above still reads the saved press point.
            base.MouseUp(sender, e);
        }

        public override void ToolDraw(object sender, PaintEventArgs e)
        {
            if (this.savedMouseDownEventArgs != null && this.savedMouseDownEventArgs.Button == MouseButtons.Left)
            {
                AcGeneralCanvas c = sender as AcGeneralCanvas;
                if (c == null)
                {
                    return;
                }

                Graphics g =e.Graphics;
                Rectangle r = this.getDraggingRectangle(c, this.savedDragPoint);

                Pen p = new Pen(c.CreateToolColor);
                Pen backP = new Pen(c.CreateToolBackgroundColor);

                // DrawRectangle outlines Width+1 by Height+1 pixels, so r1 shrinks by one to cover
                // exactly the dragged area. r2 is a further one-pixel inset drawn in the
                // background colour, e.g. a 10x6 drag gives r1 9x5 and r2 7x3 offset by (1,1).
                Rectangle r1 = r;
                r1.Width -= 1;
                r1.Height -= 1;

                Rectangle r2 = r1;
                r2.Width -= 2;
                r2.Height -= 2;
                r2.Offset(1, 1);

                // The rectangles are already in screen pixels, so the transform is reset for
                // drawing and the saved one is put back, leaving later painting in this pass under
                // the canvas transform.
                Matrix tm = g.Transform;
                g.ResetTransform();
                g.DrawRectangle(backP, r2);
                g.DrawRectangle(p, r1);
                g.Transform = tm;
                tm.Dispose();
                p.Dispose();
                backP.Dispose();
            }
        }
    }

    public class AcDrawToolEllipseCreate : AcDrawToolRectanglePackedCreate
    {
        public AcDrawToolEllipseCreate() : base()
        {
        }

        public override void MouseUp(object sender, MouseEventArgs e)
        {
            if (this.savedMouseDownEventArgs != null && this.savedMouseDownEventArgs.Button == MouseButtons.Left)
            {
                AcGeneralCanvas c = sender as AcGeneralCanvas;
                if (c == null)
                {
                    return;
                }
                AcDrawElement newDrawElement = new AcDrawElement();
                c.DrawElements.Add(newDrawElement);
                Rectangle r = this.getDraggingRectangle(c, this.savedDragPoint);
                AcEllipseElementCreateEventArgs args = new AcEllipseElementCreateEventArgs(r, newDrawElement);
                c.ThrowCreateEllipseElementEvent(c, args);
                c.UpdateRect(r);
                c.UpdateRect();
            }
            base.MouseUp(sender, e);
        }

        public override void ToolDraw(object sender, PaintEventArgs e)
        {
            if (this.savedMouseDownEventArgs != null && this.savedMouseDownEventArgs.Button == MouseButtons.Left)
            {
                AcGeneralCanvas c = sender as AcGeneralCanvas;
                if (c == null)
                {
                    return;
                }
                Graphics g = e.Graphics;
                Rectangle r = this.getDraggingRectangle(c, this.savedDragPoint);

                Pen p = new Pen(c.CreateToolColor);
                Pen backP = new Pen(c.CreateToolBackgroundColor);

                // Unlike the rectangle tool, the outer ellipse uses the full dragged rectangle;
                // only the background ellipse is inset by one pixel on each side.
                Rectangle r1 = r;

                Rectangle r2 = r1;
                r2.Width -= 2;
                r2.Height -= 2;
                r2.Offset(1, 1);

                Matrix tm = g.Transform;
                g.ResetTransform();
                g.DrawEllipse(backP, r2);
                g.DrawEllipse(p, r1);
                g.Transform = tm;
                tm.Dispose();
                p.Dispose();
                backP.Dispose();
            }
        }
    }

    public class AcDrawToolRegularPolygonCreate : AcDrawToolCreate
    {
        /// <summary>
        /// Number of outer corners; a star has twice as many vertices, alternating outer and inner.
        /// </summary>
        public int VertexCount { get; set; }
        public bool IsStar { get; set; }
        /// <summary>
        /// Inner star radius as a fraction of the outer radius, clamped to [0, 1] where used; e.g.
        /// 0.5 with a 40-pixel drag puts the inner corners 20 pixels from the centre.
        /// </summary>
        public float DentRatio { get; set; }

        public AcDrawToolRegularPolygonCreate(bool isStar)
        {
            this.VertexCount = 5;
            this.IsStar = isStar;
            this.DentRatio = 0.5f;
        }

        public override void MouseMove(object sender, MouseEventArgs e)
        {
            if (this.savedMouseDownEventArgs != null && this.savedMouseDownEventArgs.Button == MouseButtons.Left &&
                this.savedMouseDownEventArgs != null && this.savedMouseDownEventArgs.Button == MouseButtons.Left)
            {
                AcGeneralCanvas c = sender as AcGeneralCanvas;
                if (c == null)
                {
                    return;
                }

                Ac2DVector draggingPoint = new Ac2DVector(e.Location);
                Ac2DVector c1 = c.GetWorldMatrix() * this.logicalDownPoint;
                // The press point is converted with GetWorldMatrix, as in MouseUp and ToolDraw,
                // so it is measured against the screen drag points.
                Ac2DVector diff1 = this.savedDragPoint - c1;
                double r1 = diff1.GetLength();

                Ac2DVector diff2 = draggingPoint - c1;
                double r2 = diff2.GetLength();

                // The preview is a polygon centred on the press point with the drag distance as
                // radius, so the squares around the old and the new circle are both refreshed;
                // centre (100,100) with radius 30 gives (70,70,60,60).
                RectangleF r11 = new RectangleF((float)(c1.X - r1), (float)(c1.Y - r1), (float)(r1 * 2), (float)(r1 * 2));
                c.UpdateRect(r11);

                RectangleF r22 = new RectangleF((float)(c1.X - r2), (float)(c1.Y - r2), (float)(r2 * 2), (float)(r2 * 2));
                c.UpdateRect(r22);

                this.savedDragPoint = draggingPoint;
                c.UpdateRect();
            }
        }

        public override void MouseUp(object sender, MouseEventArgs e)
        {
            if (this.savedMouseDownEventArgs != null && this.savedMouseDownEventArgs.Button == MouseButtons.Left)
            {
                AcGeneralCanvas c = sender as AcGeneralCanvas;
                if (c == null)
                {
                    return;
                }

                AcDrawElement newDrawElement = new AcDrawElement();
                c.DrawElements.Add(newDrawElement);
                // The centre is the press point in screen pixels and the radius is the distance to
                // the last drag point. The vertices are built upright, and the drag direction
                // travels separately as rotationAngle.
                Ac2DVector worldDownPoint = c.GetWorldMatrix() * this.logicalDownPoint;
                Ac2DVector diff = this.savedDragPoint - worldDownPoint;
                double r = diff.GetLength();

                Ac2DVector[] vertex = new Ac2DVector[this.VertexCount];
                this.getVertices(vertex, worldDownPoint, (float)r, false);
                if (this.IsStar)
                {
                    Ac2DVector[] innerVertex = new Ac2DVector[this.VertexCount];

                    float _dentRatio = this.DentRatio;

                    if (_dentRatio < 0)
                    {
                        _dentRatio = 0;
                    }
                    else if (_dentRatio > 1)
                    {
                        _dentRatio = 1;
                    }

                    double innerR = r * _dentRatio;
                    // The half-step offset puts each inner vertex midway in angle between two
                    // outer vertices.
                    this.getVertices(innerVertex, worldDownPoint, innerR, true);

                    Ac2DVector[] starVertex = new Ac2DVector[this.VertexCount * 2];

                    // Interleaving gives the star outline order; five points yield ten vertices
                    // O0, I0, O1, I1 and so on, with I0 at 36 degrees between O0 at 0 and O1 at
                    // 72.
                    for (int i = 0; i < this.VertexCount; ++i)
                    {
                        starVertex[2 * i] = vertex[i];
                        starVertex[2 * i + 1] = innerVertex[i];
                    }

                    vertex = starVertex;
                }

                // Degrees from straight up (0,-1) to the drag direction, so a drag to the right of
                // the centre gives 90; it goes into the event args and is not applied to the
                // vertex coordinates.
                float rotationAngle = this.getAngleFrom(new Ac2DVector(0, -1), diff, false);

                List<Ac2DVector> vertexList = new List<Ac2DVector>();
                foreach(Ac2DVector v in vertex)
                {
                    vertexList.Add(v);
                }

                AcPolygonElementCreateEventArgs args = new AcPolygonElementCreateEventArgs(vertexList, rotationAngle, newDrawElement);
                c.ThrowCreatePolygonElementEvent(c, args);
                // The square bounding the final circle is refreshed to clear the last preview.
                RectangleF r22 = new RectangleF((float)(worldDownPoint.X - r), (float)(worldDownPoint.Y - r), (float)r * 2, (float)r * 2);
                c.UpdateRect(r22);
                c.UpdateRect();
            }
            base.MouseUp(sender, e);
        }

        public override void ToolDraw(object sender, PaintEventArgs e)
        {
            if (this.savedMouseDownEventArgs != null && this.savedMouseDownEventArgs.Button == MouseButtons.Left)
            {
                AcGeneralCanvas c = sender as AcGeneralCanvas;
                if (c == null)
                {
                    return;
                }
                Graphics g = e.Graphics;

                Ac2DVector worldDownPoint = c.GetWorldMatrix() * this.logicalDownPoint;
                Ac2DVector diff = this.savedDragPoint - worldDownPoint;
                double r = diff.GetLength();
                // innerR is one pixel inside r but never below 1, so the background-coloured
                // outline sits just inside the tool-coloured one.
                double innerR = r < 1 ? 1 : r - 1;

                Ac2DVector[] vertex = new Ac2DVector[this.VertexCount];
                Ac2DVector[] innerVertex = new Ac2DVector[this.VertexCount];
                this.getVertices(vertex, worldDownPoint, r, false);
                this.getVertices(innerVertex, worldDownPoint, innerR, false);

                Pen p = new Pen(c.CreateToolColor);
                Pen backP = new Pen(c.CreateToolBackgroundColor);

                if (this.IsStar)
                {
                    Ac2DVector[] dentVertex = new Ac2DVector[this.VertexCount];
                    Ac2DVector[] innerDentVertex = new Ac2DVector[this.VertexCount];

                    float _dentRatio = this.DentRatio;
                    
                    if (_dentRatio < 0)
                    {
                        _dentRatio = 0;
                    }
                    else if (_dentRatio > 1)
                    {
                        _dentRatio = 1;
                    }

                    double dentRadius = r * _dentRatio;
                    // The star's inner corners get the same one-pixel inner copy, again never
                    // below radius 1.
                    double innerDentRadius = dentRadius < 1 ? 1 : dentRadius - 1;

                    this.getVertices(dentVertex, worldDownPoint, dentRadius, true);
                    this.getVertices(innerDentVertex, worldDownPoint, innerDentRadius, true);

                    Ac2DVector[] starVertex = new Ac2DVector[this.VertexCount * 2];
                    Ac2DVector[] innerStarVertex = new Ac2DVector[this.VertexCount * 2];

                    for (int i = 0; i < this.VertexCount; ++i)
                    {
                        starVertex[2 * i] = vertex[i];
                        starVertex[2 * i + 1] = dentVertex[i];
                        innerStarVertex[2 * i] = innerVertex[i];
                        innerStarVertex[2 * i + 1] = innerDentVertex[i];
                    }

                    vertex = starVertex;
                    innerVertex = innerStarVertex;
                }

                float rotationAngle = this.getAngleFrom(new Ac2DVector(0, -1), diff, false);

                Matrix tm = g.Transform;
                g.ResetTransform();
                // ResetTransform drops the canvas transform because the vertices are in screen
                // pixels. Translating, rotating and translating back then turns the drawing about
                // the press point by the same angle that the release sends.
                g.TranslateTransform((float)worldDownPoint.X, (float)worldDownPoint.Y);
                g.RotateTransform(rotationAngle);
                g.TranslateTransform(-(float)worldDownPoint.X, -(float)worldDownPoint.Y);
                g.DrawPolygon(p, Ac2DVector.DimensionConvert(vertex));
                g.DrawPolygon(backP, Ac2DVector.DimensionConvert(innerVertex));
                g.Transform = tm;
                tm.Dispose();
                p.Dispose();
                backP.Dispose();
            }
        }

        /// <summary>
        /// Fills every slot with points evenly spaced on a circle, starting straight above the
        /// centre and going by increasing angle; isOffsetMiddle shifts them by half a step. Four
        /// vertices of radius 10 about (0,0) give (0,-10), (10,0), (0,10) and (-10,0); with the
        /// offset the first is about (7.07,-7.07).
        /// </summary>
        protected void getVertices(Ac2DVector[] vertices, Ac2DVector center, double radius, bool isOffsetMiddle)
        {
            int divN = vertices.Length;
            for (int i = 0; i < divN; ++i)
            {
                double step = i;
                if (isOffsetMiddle)
                {
                    step += 0.5;
                }
                double r = step * Math.PI * 2 / divN;
                vertices[i] = new Ac2DVector(center.X + radius * Math.Sin(r), center.Y - radius * Math.Cos(r));                
            }
        }
    }
}
