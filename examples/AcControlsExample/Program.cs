// Example of the AcControls parts that aktool does not use: a property grid over one property of
// each Ac*Property type, an AcGeneralCanvas with its draw tools, an AcSplineEditor, and
// AcShellUtils on a file the user picks.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Calrato.Japan.Windows.AcControls;
using Calrato.Japan.Windows.AcControls.CustomControls;
using Calrato.Japan.Windows.AcControls.StructuredGraphics;

namespace AcControlsExample
{
    public class Sample
    {
        public AcColorProperty Color { get; set; }
        public AcEnumProperty Choice { get; set; }
        public AcImageProperty Image { get; set; }
        public AcResourceImageProperty ResourceImage { get; set; }
        public AcFilePathProperty FilePath { get; set; }
        public AcTextInputProperty Text { get; set; }
        public AcSplineProperty Spline { get; set; }

        public Sample()
        {
            Color = new AcColorProperty(System.Drawing.Color.SteelBlue);
            Choice = new AcEnumProperty();
            Choice.Enums.AddRange(new[] { "First", "Second", "Third" });
            Choice.Select(0);
            Image = new AcImageProperty("image", new Bitmap(16, 16));
            ResourceImage = new AcResourceImageProperty();
            FilePath = new AcFilePathProperty(".txt", string.Empty, null);
            Text = new AcTextInputProperty("Hello");
            Spline = new AcSplineProperty(false);
            Spline.KeyData.Add(new AcSplineProperty.AcSplineKeyData(0, 0, 0, 0, true));
            Spline.KeyData.Add(new AcSplineProperty.AcSplineKeyData(1000, 1, 0, 0, true));
        }
    }

    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            var form = new Form { Text = "AcControls example", ClientSize = new Size(1100, 700) };

            var grid = new PropertyGrid { Dock = DockStyle.Left, Width = 340, SelectedObject = new Sample() };

            var canvas = new AcGeneralCanvas { Dock = DockStyle.Fill, BackColor = Color.White };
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
                canvas.AddDrawTool(t.Value);
                toolStrip.Items.Add(t.Key, null, (s, e) => canvas.SetCurrentDrawTool(t.Value));
            });
            canvas.SetCurrentDrawTool(tools[0].Value);
            // The create tools add an empty element; the canvas' owner gives it its shape.
            canvas.CreateRectangleElement += (s, e) => Shape(e.Element, path => path.AddRectangle(e.Rectangle));
            canvas.CreateEllipseElement += (s, e) => Shape(e.Element, path => path.AddEllipse(e.Rectangle));
            canvas.CreatePolygonElement += (s, e) => Shape(e.Element, path => path.AddPolygon(e.Vertices.ConvertAll(v => (PointF)v).ToArray()));

            toolStrip.Items.Add(new ToolStripSeparator());
            toolStrip.Items.Add("Move a file to the trash...", null, (s, e) =>
            {
                using (var dialog = new OpenFileDialog())
                {
                    if (dialog.ShowDialog(form) == DialogResult.OK)
                    {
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
                        AcShellUtils.AddToRecentDocs(dialog.FileName);
                    }
                }
            });

            var splineEditor = new AcSplineEditor { Dock = DockStyle.Bottom, Height = 330 };
            var points = new List<AcSplinePoint>
            {
                AcSplinePoint.CreateLinearHermiteFrom(splineEditor.splineCanvas, -10, 500, 0, 0, 0, 0),
                AcSplinePoint.CreateLinearHermiteFrom(splineEditor.splineCanvas, 0, 1000, 500, 0.8, 0, 0),
                AcSplinePoint.CreateLinearHermiteFrom(splineEditor.splineCanvas, 500, 1010, 1000, 1, 0, 0),
            };
            splineEditor.splineCanvas.CreateSpline("Spline", new Pen(Color.Red, 2), AcSplineSegment.CurveKind.Bezier, points, true, true);

            form.Controls.Add(canvas);
            form.Controls.Add(splineEditor);
            form.Controls.Add(toolStrip);
            form.Controls.Add(grid);
            Application.Run(form);
        }

        static void Shape(AcDrawElement element, Action<GraphicsPath> build)
        {
            var path = new GraphicsPath();
            build(path);
            element.PaintProcess = g => { g.FillPath(Brushes.LightSkyBlue, path); g.DrawPath(Pens.Navy, path); };
            element.SelectPaintProcess = g => g.DrawPath(new Pen(Color.Red, 2), path);
            element.GetRegionProcess = () => new Region(path);
        }
    }
}
