// Example of AcControls: the property types that aktool's grid does not show (AcImageProperty,
// and AcSplineProperty with its editor dialog) in an AcRuntimePropertyGrid, an AcGeneralCanvas
// with its draw tools, an AcSplineEditor, and AcShellUtils on a file the user picks.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Calrato.Japan.Windows.AcControls;
using Calrato.Japan.Windows.AcControls.CustomControls;
using Calrato.Japan.Windows.AcControls.StructuredGraphics;

namespace AcControlsExample
{
    static class Program
    {
        /// <summary>
        /// [STAThread] puts the main thread in a single-threaded apartment, which Windows Forms and
        /// the open-file dialogs below need.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            var form = new Form { Text = "AcControls example", ClientSize = new Size(1100, 700) };

            var grid = new AcRuntimePropertyGrid { Dock = DockStyle.Left, Width = 340 };
            var spline = new AcSplineProperty(false);
            spline.KeyData.Add(new AcSplineProperty.AcSplineKeyData(0, 0, 0, 0, true));
            spline.KeyData.Add(new AcSplineProperty.AcSplineKeyData(1000, 1, 0, 0, true));
            // The two rows take name, description and category in the same order and differ only
            // in the last flag, which is true for the spline alone.
            grid.AddValue(new AcImageProperty("image", new Bitmap(16, 16)), "Image", "An image; typing renames it.", "Example", false, true, false);
            grid.AddValue(spline, "Spline", "A spline, edited in its dialog.", "Example", false, true, true);

            var canvas = new AcGeneralCanvas { Dock = DockStyle.Fill, BackColor = Color.White };
            // Each entry pairs a button label with its tool, and the same list drives both the
            // registration and the buttons.
            var tools = new List<KeyValuePair<string, AcDrawTool>>
            {
                new KeyValuePair<string, AcDrawTool>("Select", new AcDrawToolSelect()),
                new KeyValuePair<string, AcDrawTool>("Rectangle", new AcDrawToolRectangleCreate()),
                new KeyValuePair<string, AcDrawTool>("Ellipse", new AcDrawToolEllipseCreate()),
                new KeyValuePair<string, AcDrawTool>("Polygon", new AcDrawToolRegularPolygonCreate(false)),
            };
            var toolStrip = new ToolStrip { Dock = DockStyle.Top };
            tools.ForEach(t =>
            {
                // A tool must be added to the canvas before SetCurrentDrawTool accepts it, so
                // registration comes before any button can select it.
                canvas.AddDrawTool(t.Value);
                // Each button's handler closes over its own t, so clicking it selects that entry's
                // tool.
                toolStrip.Items.Add(t.Key, null, (s, e) => canvas.SetCurrentDrawTool(t.Value));
            });
            // Select, the first entry, stays active until a button is pressed.
            canvas.SetCurrentDrawTool(tools[0].Value);
            // The create tools add an empty element; the canvas' owner gives it its shape.
            canvas.CreateRectangleElement += (s, e) => Shape(e.Element, path => path.AddRectangle(e.Rectangle));
            // An ellipse uses the same dragged rectangle as its bounds.
            canvas.CreateEllipseElement += (s, e) => Shape(e.Element, path => path.AddEllipse(e.Rectangle));
            canvas.CreatePolygonElement += (s, e) => Shape(e.Element, path =>
            {
                // The vertices come upright; the drawn turn is applied around their centre, as
                // the tool's preview does.
                PointF[] vertices = e.Vertices.ConvertAll(v => (PointF)v).ToArray();
                // AddPolygon closes the figure back to its first vertex.
                path.AddPolygon(vertices);
                var turn = new Matrix();
                // The mean of the vertices is the point it turns around: for a square at (0,0),
                // (10,0), (10,10), (0,10) that is (5,5), so a 90-degree turn leaves the square in
                // place; at 0 degrees the matrix is the identity and the path is unchanged.
                turn.RotateAt(e.RotateDegree, new PointF(vertices.Average(v => v.X), vertices.Average(v => v.Y)));
                path.Transform(turn);
            });

            // The separator parts the draw tools from the two shell actions.
            toolStrip.Items.Add(new ToolStripSeparator());
            toolStrip.Items.Add("Move a file to the trash...", null, (s, e) =>
            {
                // The using block disposes the dialog once the handler ends, whether or not a file
                // was picked.
                using (var dialog = new OpenFileDialog())
                {
                    // With the form as owner the dialog is modal to it; Cancel leaves everything
                    // as it was.
                    if (dialog.ShowDialog(form) == DialogResult.OK)
                    {
                        // The one picked file goes into a list, with the form as the first
                        // argument.
                        AcShellUtils.DeleteRecycleTo(form, new List<string> { dialog.FileName });
                    }
                }
            });
            toolStrip.Items.Add("Add a file to recent documents...", null, (s, e) =>
            {
                using (var dialog = new OpenFileDialog())
                {
                    if (dialog.ShowDialog(form) == DialogResult.OK)
                    {
                        // Only the path string is passed here, with no owner window.
                        AcShellUtils.AddToRecentDocs(dialog.FileName);
                    }
                }
            });

            var splineEditor = new AcSplineEditor { Dock = DockStyle.Bottom, Height = 330 };
            // The points are made against the editor's own splineCanvas, the same canvas that then
            // receives the spline.
            var points = new List<AcSplinePoint>
            {
                AcSplinePoint.CreateLinearHermiteFrom(splineEditor.splineCanvas, -10, 500, 0, 0, 0, 0),
                AcSplinePoint.CreateLinearHermiteFrom(splineEditor.splineCanvas, 0, 1000, 500, 0.8, 0, 0),
                AcSplinePoint.CreateLinearHermiteFrom(splineEditor.splineCanvas, 500, 1010, 1000, 1, 0, 0),
            };
            // The spline is named Spline and drawn with a red two-pixel pen as Bezier segments
            // through the three points.
            splineEditor.splineCanvas.CreateSpline("Spline", new Pen(Color.Red, 2), AcSplineSegment.CurveKind.Bezier, points, true, true);

            // The order of adding sets the docking: Windows Forms docks the last-added control
            // first, so the grid takes the full left edge, the tool strip the top of what remains,
            // the spline editor the bottom, and the canvas fills the rest.
            form.Controls.Add(canvas);
            form.Controls.Add(splineEditor);
            form.Controls.Add(toolStrip);
            form.Controls.Add(grid);
            // Run returns when the form is closed.
            Application.Run(form);
        }

        /// <summary>
        /// Shape gives an empty element its look: build fills one path, and all three delegates
        /// close over that same path, so the paint, the selection outline and the region always
        /// match.
        /// </summary>
        static void Shape(AcDrawElement element, Action<GraphicsPath> build)
        {
            var path = new GraphicsPath();
            build(path);
            // Filling before drawing keeps the navy outline on top of the fill.
            element.PaintProcess = g => { g.FillPath(Brushes.LightSkyBlue, path); g.DrawPath(Pens.Navy, path); };
            element.SelectPaintProcess = g => g.DrawPath(new Pen(Color.Red, 2), path);
            // Each call makes a new Region from the path.
            element.GetRegionProcess = () => new Region(path);
        }
    }
}
