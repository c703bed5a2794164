/*
 * Wraps a string for a property grid, together with an optional translucent highlight. The
 * converter maps the wrapper to and from its plain Text. The editor edits the text in a modal
 * AcTextInputForm. It paints a red cross for empty text and, when IsMarked is set, fills a band in
 * MarkColor. Clone copies Text, IsMarked and MarkColor, so an edited copy keeps the highlight of
 * the original.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Globalization;

namespace Calrato.Japan.Windows.AcControls.CustomControls {
	[TypeConverter(typeof(AcTextInputConverter))]
	[Editor(typeof(AcTextInputTypeEditor), typeof(UITypeEditor))]
	public class AcTextInputProperty : ICloneable{

		public class AcTextInputConverter : TypeConverter {
			    
			public override bool CanConvertTo(ITypeDescriptorContext context , Type destinationType) {
				if (destinationType == typeof(AcTextInputProperty)) {
					return true;
				}
				return base.CanConvertTo(context, destinationType);
        	}
			
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
				if (value is AcTextInputProperty) {
					AcTextInputProperty	od = value as AcTextInputProperty;
					// The Text is returned as it stands, whatever destination type was asked for.
					return od.Text;
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
			
			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
        		if (sourceType == typeof(string)) {
        		    return true;
        		}
        		return base.CanConvertFrom(context, sourceType);
        	}

			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
				
				if (value is string) {
					// A value built from text gets the constructor defaults: not marked, with a
					// half-transparent red mark colour.
					return new AcTextInputProperty(value as string);
				}
				return base.ConvertFrom(context, culture, value);
			}
			
		}

		public class AcTextInputTypeEditor : UITypeEditor {
			
			public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
				return UITypeEditorEditStyle.Modal;
			}
			
			public override bool GetPaintValueSupported(ITypeDescriptorContext context) {
				// The grid asks this without a value, so the property is read from the grid's
				// instance; only an empty Text turns the paint box on.
				AcTextInputProperty ti = context.PropertyDescriptor.GetValue(context.Instance) as AcTextInputProperty;
				return ti != null && ti.Text.Equals(string.Empty);
			}
			
			public override void PaintValue(PaintValueEventArgs e) {
				AcTextInputProperty value = e.Value as AcTextInputProperty;
				if (value != null) {
					Graphics g = e.Graphics;
					int left		= e.Bounds.Left;
					int top			= e.Bounds.Top;
					int right		= e.Bounds.Right;
					int bottom		= e.Bounds.Bottom;
					
					System.Drawing.Drawing2D.SmoothingMode sm = g.SmoothingMode;
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					if (value.Text.Equals(string.Empty)) {
						Pen p = new Pen(Color.Red);
						g.DrawLine(p, left, top, right - 1, bottom - 1);
        				g.DrawLine(p, left, bottom - 1, right - 1, top);
					}
					g.SmoothingMode = sm;
					
					if (value.IsMarked) {
						// The band runs from the origin across the whole clip width and two pixels
						// past the box height. With the default alpha of 128, the cross drawn
						// before it shows through.
						g.FillRectangle(new SolidBrush(value.MarkColor), 0, 0, g.ClipBounds.Width, e.Bounds.Height + 1 + 1);
					}

				} else {
					base.PaintValue(e);
				}
			}
			
			public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
				AcTextInputProperty ti			= value as AcTextInputProperty;
				IWindowsFormsEditorService edSvc= (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				AcTextInputForm form			= new AcTextInputForm();
				form.inputTextBox.Text			= ti.Text;
				form.StartPosition				= FormStartPosition.CenterParent;
				// A new object is returned only when the dialog is confirmed and the text really
				// differs. The clone carries over the mark state, and the original instance is
				// never changed.
				if (edSvc.ShowDialog(form) == DialogResult.OK && !ti.Text.Equals(form.inputTextBox.Text)) {
					AcTextInputProperty rti		= ti.Clone() as AcTextInputProperty;
					rti.Text					= form.inputTextBox.Text;
					return rti;
				}
				return ti;
			}
		}
		
		public string Text {
			get;
			set;
		}
		
		public bool IsMarked{
			get;
			set;
		}
		
		public Color MarkColor{ 
			get;
			set;
		}
		

		public AcTextInputProperty(string text) {
			Text		= text;
			IsMarked	= false;
			// Alpha 128 makes the default mark half transparent.
			MarkColor	= Color.FromArgb(128, Color.Red);
		}
		
		/// <summary>
		/// Only Text is copied here. Clone sets IsMarked and MarkColor right after calling this
		/// constructor.
		/// </summary>
		public AcTextInputProperty(AcTextInputProperty aTextInputProperty) {
			this.Text	= aTextInputProperty.Text;
		}
		
		public object Clone() {
			AcTextInputProperty ati = new AcTextInputProperty(this) {IsMarked = this.IsMarked, MarkColor = this.MarkColor};
			return ati;
		}


	}
}
