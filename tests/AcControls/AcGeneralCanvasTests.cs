/*
 * Drives the canvas' create tools by calling their mouse handlers directly, with no window shown,
 * and checks the events the canvas raises: a rectangle drag adds an element and reports its
 * rectangle, and a polygon click with no drag reports no turn.
 */
using System.Drawing;
using System.Windows.Forms;
using Calrato.Japan.Windows.AcControls.StructuredGraphics;
using Xunit;

namespace Tests.AcControls
{
    public class AcGeneralCanvasTests
    {
        [Fact]
        public void ARectangleDragAddsAnElementForTheOwnerToShape()
        {
            using (var canvas = new AcGeneralCanvas { Size = new Size(400, 300) })
            {
                var create = new AcDrawToolRectangleCreate();
                // The tool has not been added yet, so the canvas refuses to select it.
                Assert.False(canvas.SetCurrentDrawTool(create));
                canvas.AddDrawTool(create);
                Assert.True(canvas.SetCurrentDrawTool(create));

                AcRectangleElementCreateEventArgs created = null;
                canvas.CreateRectangleElement += (s, e) => created = e;
                // The drag runs x from 120 to 20 and y from 40 to 100, so the expected rectangle
                // starts at (20, 40) and is 100 by 60.
                create.MouseDown(canvas, new MouseEventArgs(MouseButtons.Left, 1, 120, 40, 0));
                create.MouseMove(canvas, new MouseEventArgs(MouseButtons.Left, 0, 20, 100, 0));
                create.MouseUp(canvas, new MouseEventArgs(MouseButtons.Left, 1, 20, 100, 0));

                Assert.NotNull(created);
                Assert.Contains(created.Element, canvas.DrawElements);
                // The rectangle spans the drag whichever way it went.
                Assert.Equal(new RectangleF(20, 40, 100, 60), created.Rectangle);
            }
        }

        [Fact]
        public void APolygonClickedWithoutADragIsMadeUnturned()
        {
            using (var canvas = new AcGeneralCanvas { Size = new Size(400, 300) })
            {
                var create = new AcDrawToolRegularPolygonCreate(false);
                canvas.AddDrawTool(create);
                canvas.SetCurrentDrawTool(create);

                AcPolygonElementCreateEventArgs created = null;
                canvas.CreatePolygonElement += (s, e) => created = e;
                // Down and up at the same point make a click with no drag between them.
                create.MouseDown(canvas, new MouseEventArgs(MouseButtons.Left, 1, 120, 40, 0));
                create.MouseUp(canvas, new MouseEventArgs(MouseButtons.Left, 1, 120, 40, 0));

                Assert.Equal(0f, created.RotateDegree);
            }
        }
    }
}
