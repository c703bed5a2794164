/*
 * Lets a named Image be edited in a Windows Forms property grid. The TypeConverter shows the Name
 * as the row text, and text typed into the row renames the current value in place. Its expandable
 * base turns the browsable properties, the image metadata and Tag, into child rows, because Name
 * and Image are hidden. The UITypeEditor paints the image as a swatch. Through a modal button it
 * loads a new image from a file chosen in an OpenFileDialog and names the value after that file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using System.IO;

namespace Calrato.Japan.Windows.AcControls.CustomControls
{
    /// <summary>
    /// These attributes are how the property grid finds the nested editor and converter for any
    /// property declared with this type.
    /// </summary>
    [Editor(typeof(AcImageProperty.AcImageTypeEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(AcImageProperty.AcImagePropertyConverter))]
    public class AcImageProperty : System.ICloneable
    {
        /// <summary>
        /// このエレメントの名前
        /// </summary>
        [Browsable(false)]
        public string Name { get; set; }

        [Browsable(false)]
        public Image Image { get; set; }

        /// <summary>
        /// Each read-only property below forwards to the matching property of the current Image
        /// with no cache, so after an edit it reflects the new image.
        /// </summary>
        public System.Drawing.Imaging.PixelFormat PixelFormat
        {
            get { return this.Image.PixelFormat; }
        }

        public System.Drawing.Imaging.ImageFormat RawFormat
        {
            get { return this.Image.RawFormat; }
        }

        public Size Size
        {
            get { return this.Image.Size; }
        }

        public float HorizontalResolution
        {
            get { return this.Image.HorizontalResolution; }
        }

        public float VerticalResolution
        {
            get { return this.Image.VerticalResolution; }
        }

        public SizeF PhysicalDimension
        {
            get { return this.Image.PhysicalDimension; }
        }

        public string Tag
        {
            // Tag is stored on the Image object itself, so an image loaded through the editor
            // starts without the previous tag.
            get { return (string)this.Image.Tag; }
            set { this.Image.Tag = value; }
        }

        /// <summary>
        /// 名前とイメージを指定して初期化します。
        /// </summary>
        /// <param name="name">リスト表示上の名前</param>
        /// <param name="image">イメージ</param>
        public AcImageProperty(string name, Image image)
        {
            this.Name = name;
            this.Image = image;
        }

        public object Clone()
        {
            // The image is duplicated through Image.Clone when present; string.Clone returns the
            // same instance, which is harmless because strings are immutable.
            return new AcImageProperty((string)this.Name.Clone(), this.Image != null ? (Image)this.Image.Clone() : null);
        }

        /// <summary>
        /// Stateは表示名を指定
        /// </summary>
        public class AcImagePropertyConverter : ExpandableObjectConverter
        {
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                // AcImageProperty is reported as a target on top of the base targets; conversion
                // to string reaches ConvertTo below through the base check.
                if (destinationType == typeof(AcImageProperty))
                {
                    return true;
                }
                return base.CanConvertTo(context, destinationType);
            }

            public override object ConvertTo(ITypeDescriptorContext context, 
                System.Globalization.CultureInfo culture, 
                object value, Type destinationType)
            {
                // The collapsed row shows only the Name, so a value named "photo.jpg" displays as
                // that text whatever the image is.
                if (value is AcImageProperty && destinationType == typeof(string))
                {
                    AcImageProperty state = (AcImageProperty)value;
                    return state.Name;
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }

            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                // Accepting string is what makes the row text editable in the grid.
                if (sourceType == typeof(string))
                {
                    return true;
                }
                return base.CanConvertFrom(context, sourceType);
            }

            public override object ConvertFrom(ITypeDescriptorContext context, 
                System.Globalization.CultureInfo culture, 
                object value)
            {
                // The current value is read from the grid's instance; a null context or descriptor
                // would throw here.
                AcImageProperty state = context.PropertyDescriptor.GetValue(context.Instance) as AcImageProperty;

                // Typed text renames the existing value and returns that same instance, so the
                // Image is kept; with no current value, the string goes to the base conversion.
                if (value is string && state != null)
                {
                    state.Name = value as string;
                    return state;
                }
                return base.ConvertFrom(context, culture, value);
            }

            
        }

        public class AcImageTypeEditor : UITypeEditor
        {
            public override bool GetPaintValueSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override void PaintValue(PaintValueEventArgs e)
            {
                AcImageProperty image = e.Value as AcImageProperty;
                // With no value or no image, the base painting is used instead of a thumbnail.
                if (image != null && image.Image != null)
                {
                    // The thumbnail draws the image scaled to the grid swatch bounds.
                    e.Graphics.DrawImage(image.Image, e.Bounds);
                }
                else
                {
                    base.PaintValue(e);
                }
            }

            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                PropertyDescriptor d = context.PropertyDescriptor;
                // A read-only property gets no button; any other property, including one with no
                // descriptor, gets the modal button that leads to EditValue.
                if (d != null && d.IsReadOnly)
                {
                    return UITypeEditorEditStyle.None;
                }
                else
                {
                    return UITypeEditorEditStyle.Modal;
                }
            }

            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                AcImageProperty imageProp = value as AcImageProperty;
                if(imageProp != null)
                {
                    OpenFileDialog o = new OpenFileDialog();
                    o.Filter = AcUtils.GetImageFileFilter();
                    o.CheckFileExists = true;
                    o.CheckPathExists = true;
                    o.Multiselect = false;
                    // Cancelling leaves the value unchanged, but a copy is still returned below.
                    if (o.ShowDialog() == DialogResult.OK)
                    {
                        // The image keeps a memory copy of the file as its stream, so the file is
                        // not held open.
                        imageProp.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(o.FileName)));
                        // The name becomes the file name without its folder, e.g. a chosen file
                        // "photo.jpg" renames the value to "photo.jpg".
                        imageProp.Name = Path.GetFileName(o.FileName);
                    }
                    // A new instance copied from the edited value is returned after both OK and
                    // cancel.
                    return imageProp.Clone();
                }

                return base.EditValue(context, provider, value);
            }
        }
    }
}
