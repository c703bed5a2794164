/*
 * Drives AcSplineCanvas through its select tool and AcSplinePoint handle adjustment, and
 * round-trips Ac2DVector text through its converter. The drag test maps a point to screen pixels
 * with GetWorldMatrix, sends mouse events straight to the current draw tool, and maps the same
 * point again to measure how far it moved.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Calrato.Japan.Windows.AcControls.StructuredGraphics;
using Xunit;

namespace Tests.AcControls
{
    public class AcSplineCanvasTests
    {
        [Fact]
        public void ADraggedPointEndsUnderThePointer()
        {
            using (var canvas = new AcSplineCanvas { Size = new Size(400, 300) })
            {
                var points = new List<AcSplinePoint>
                {
                    AcSplinePoint.CreateLinearHermiteFrom(canvas, -30, 30, 0, 0, 0, 0),
                    AcSplinePoint.CreateLinearHermiteFrom(canvas, 0, 60, 30, 0, 0, 0),
                };
                canvas.CreateSpline("s", Pens.Black, AcSplineSegment.CurveKind.Bezier, points, true, true);
                canvas.SetSplineSelectTool();
                // CurrentDrawTool is read after SetSplineSelectTool, so the events below reach the
                // select tool.
                AcDrawTool tool = canvas.CurrentDrawTool;
                PointF start = (PointF)(canvas.GetWorldMatrix() * points[1].BezierPoint);
                // Truncating to int can leave the pointer up to a pixel off the point. The
                // assertions compare against start, not the pointer, so the point is expected to
                // move by the pointer's 20-pixel delta.
                int x = (int)start.X, y = (int)start.Y;

                // A press on the point picks it, two 10-pixel moves drag it upward, and the
                // release at y - 20 ends the drag.
                tool.MouseDown(canvas, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
                tool.MouseMove(canvas, new MouseEventArgs(MouseButtons.Left, 0, x, y - 10, 0));
                tool.MouseMove(canvas, new MouseEventArgs(MouseButtons.Left, 0, x, y - 20, 0));
                tool.MouseUp(canvas, new MouseEventArgs(MouseButtons.Left, 1, x, y - 20, 0));

                PointF end = (PointF)(canvas.GetWorldMatrix() * points[1].BezierPoint);
                Assert.Equal(start.X, end.X, 3);
                Assert.Equal(start.Y - 20, end.Y, 3);
            }
        }

        [Fact]
        public void OppositeHandlesOnOneLineAreLinkedAndStaySo()
        {
            using (var canvas = new AcSplineCanvas())
            {
                // A straight slope of 1 through (1, 0): handles at -1/3 and +1/3.
                AcSplinePoint straight = AcSplinePoint.CreateLinearHermiteFrom(canvas, 0, 2, 1, 0, 1, 1);
                Assert.True(straight.IsAdjustableDiagonally);

                // A longer segment after the point: its handle keeps X 2/3 and takes slope 1.
                AcSplinePoint uneven = AcSplinePoint.CreateLinearHermiteFrom(canvas, 0, 3, 1, 0, 1, 0);
                uneven.AdjustDiagonally(true);
                Assert.Equal(2.0 / 3, uneven.TangentSecond.X, 6);
                Assert.Equal(2.0 / 3, uneven.TangentSecond.Y, 6);
                Assert.True(uneven.IsParallelDifferentDirect());
            }
        }

        [Fact]
        public void VectorTextReadsBackUnderADecimalCommaCulture()
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            try
            {
                // de-DE writes decimals with a comma, so the text made for 1.5 and -2.25 must
                // parse back under that same culture into an equal vector.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                var converter = new Ac2DVector.Ac2DVectorConverter();
                object text = converter.ConvertTo(null, CultureInfo.CurrentCulture, new Ac2DVector(1.5, -2.25), typeof(string));
                Assert.Equal(new Ac2DVector(1.5, -2.25), converter.ConvertFrom(null, CultureInfo.CurrentCulture, text));
            }
            finally
            {
                // Restoring the culture in finally keeps later code on this thread off de-DE even
                // when an assertion throws.
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }
    }
}
