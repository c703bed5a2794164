/*
 * Puts a holder object into a real PropertyGrid and calls its rows' converters with the row as
 * context, as the grid does when text is typed. It also checks that a cloned spline compares equal
 * until one key changes. Last, it traces one HLS to RGB conversion through a color picker
 * subclass.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calrato.Japan.Windows.AcControls.CustomControls;
using Xunit;

namespace Tests.AcControls
{
    public class AcPropertyTypeTests
    {
        /// <summary>
        /// Each property becomes one grid row labelled with the property's name, which Row looks
        /// up.
        /// </summary>
        public class Holder
        {
            public AcImageProperty Image { get; set; }
            public AcFilePathProperty Path { get; set; }
            public AcResourceImageProperty Resource { get; set; }
            public AcTextInputProperty Text { get; set; }
        }

        private class Picker : AcColorPicker
        {
            /// <summary>
            /// The base gets black and an empty callback; only the conversion is used.
            /// </summary>
            public Picker() : base(Color.Black, () => { }) { }

            /// <summary>
            /// Makes HLStoRGB callable from the test, returning the color it writes out.
            /// </summary>
            public Color FromHls(double h, double l, double s)
            {
                Color color;
                HLStoRGB(h, l, s, out color);
                return color;
            }
        }

        /// <summary>
        /// The grid's row for the property, which is the context its converter and editor get.
        /// </summary>
        private static ITypeDescriptorContext Row(PropertyGrid grid, string label)
        {
            // The walk starts at the selected row and climbs to the root, since only the root
            // reaches every row.
            GridItem root = grid.SelectedGridItem;
            while (root.Parent != null) root = root.Parent;
            // The search covers the root's children and their children; First throws if no row
            // carries the label.
            return (ITypeDescriptorContext)root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>().Concat(new[] { c })).First(item => item.Label == label);
        }

        [Fact]
        public void TextTypedIntoAGridRowConvertsFromTheRowsCurrentValue()
        {
            // A fresh folder for each run, named with a 32-digit Guid, keeps the files of other
            // runs apart.
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "acprop" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string png = System.IO.Path.Combine(dir, "typed.png");
            string txt = System.IO.Path.Combine(dir, "typed.txt");
            using (var bitmap = new Bitmap(4, 4)) bitmap.Save(png, ImageFormat.Png);
            File.WriteAllText(txt, "x");
            var holder = new Holder
            {
                Image = new AcImageProperty("old.png", null),
                Path = new AcFilePathProperty(".txt", "", null),
                Resource = new AcResourceImageProperty(dir, "none.png"),
                Text = new AcTextInputProperty(""),
            };
            // The finally block removes the folder and its files even when an assert fails.
            try
            {
                using (var form = new Form())
                using (var grid = new PropertyGrid { Parent = form })
                {
                    grid.SelectedObject = holder;

                    ITypeDescriptorContext image = Row(grid, "Image");
                    // Same proves the converter changes the row's current value in place rather
                    // than building a new one.
                    Assert.Same(holder.Image, image.PropertyDescriptor.Converter.ConvertFrom(image, null, "new.png"));
                    Assert.Equal("new.png", holder.Image.Name);
                    // A wrapper with no image paints nothing.
                    using (var target = new Bitmap(8, 8))
                    using (var g = Graphics.FromImage(target))
                    {
                        // The test passes only if painting a wrapper with a null image throws
                        // nothing.
                        new AcImageProperty.AcImageTypeEditor().PaintValue(new PaintValueEventArgs(image, holder.Image, g, new Rectangle(0, 0, 8, 8)));
                    }

                    ITypeDescriptorContext path = Row(grid, "Path");
                    Assert.Equal(txt, ((AcFilePathProperty)path.PropertyDescriptor.Converter.ConvertFrom(path, null, txt)).FilePath);

                    ITypeDescriptorContext resource = Row(grid, "Resource");
                    // The typed path names the PNG written into the folder the resource was made
                    // with.
                    Assert.Equal(png, ((AcResourceImageProperty)resource.PropertyDescriptor.Converter.ConvertFrom(resource, null, png)).GetFullPath());

                    // An empty text paints the red cross.
                    ITypeDescriptorContext text = Row(grid, "Text");
                    Assert.True(((UITypeEditor)text.PropertyDescriptor.GetEditor(typeof(UITypeEditor))).GetPaintValueSupported(text));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void SplinePropertiesWithEqualKeysAreEqual()
        {
            var spline = new AcSplineProperty(false);
            spline.KeyData.Add(new AcSplineProperty.AcSplineKeyData(0, 0, 0, 0, true));
            spline.KeyData.Add(new AcSplineProperty.AcSplineKeyData(1000, 1, 0, 0, true));
            var copy = (AcSplineProperty)spline.Clone();
            Assert.True(spline.Equals(copy));
            // For the two to differ after this, the clone must hold its own key objects, not the
            // original's.
            copy.KeyData[1].P0 = 2;
            Assert.False(spline.Equals(copy));
        }

        [Fact]
        public void HlsGivesEachChannelItsPlaceOnTheHueCircle()
        {
            // In the common HLS formula, lightness 0.5 and saturation 0.5 give a high value of 0.5
            // × 1.5 = 0.75 and a low of 2 × 0.5 − 0.75 = 0.25; times 255 these are 191.25 and
            // 63.75, which round to 191 and 64.
            using (var picker = new Picker())
            {
                // Hue 0, half lightness, half saturation: red is the largest channel, green and
                // blue the smallest.
                Assert.Equal(Color.FromArgb(191, 64, 64).ToArgb(), picker.FromHls(0, 0.5, 0.5).ToArgb());
            }
        }
    }
}
