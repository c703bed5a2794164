/*
 * Wraps a Color so a property grid can show and edit it. The converter turns the value into
 * "#AARRGGBB" hex text and parses such text back into a new wrapper. The editor paints a small
 * swatch and opens a drop-down picker. The swatch is laid over a checkerboard when the colour is
 * not fully opaque, and a red cross is drawn when there is no value. Equality compares only the
 * wrapped colour, so the grid can tell whether an edit changed anything.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

namespace Calrato.Japan.Windows.AcControls.CustomControls {
	[TypeConverter(typeof(AcColorPropertyConverter))]
	[Editor(typeof(AcImageTypeEditor), typeof(UITypeEditor))]
	public class AcColorProperty : ICloneable {
	#region TypeConverterクラス
        public class AcColorPropertyConverter : TypeConverter {
            public override bool CanConvertTo(ITypeDescriptorContext context , Type destinationType) {
            	if (destinationType == typeof(AcColorProperty)) {
            	    return true;
            	}
            	return base.CanConvertTo(context, destinationType);
			}
			
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
				if (value is AcColorProperty) {
					AcColorProperty ie	= (AcColorProperty)value;
					
					// X8 pads the ARGB integer to eight hex digits, alpha first: opaque red gives
					// 0xFFFF0000, written as "#FFFF0000".
					return string.Format("#{0,0:X8}" ,ie.Color.ToArgb());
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
					// Trim strips '#' from both ends. Base-16 ToInt32 reads eight digits as two's
					// complement, so "FFFF0000" becomes -65536 and FromArgb restores opaque red.
					// Text that is not hex throws.
					string Hex		= (value as string).Trim(new char[]{'#'});
					int argb		= Convert.ToInt32(Hex, 16);
					Color Clr		= Color.FromArgb(argb);
					AcColorProperty ie= new AcColorProperty(Clr);
					return ie;
				}
				return base.ConvertFrom(context, culture, value);
			}
        }
	#endregion
	
	#region TypeEditorクラス

	    public class AcImageTypeEditor : ColorEditor {
			
			public override bool GetPaintValueSupported(ITypeDescriptorContext context) {
				return true;
			}
			
			public override void PaintValue(PaintValueEventArgs e) {
				AcColorProperty value		= e.Value as AcColorProperty;
				
				Graphics g					= e.Graphics;
				int left					= e.Bounds.Left;
				int top						= e.Bounds.Top;
				int right					= e.Bounds.Right;
				int bottom					= e.Bounds.Bottom;
				
				SolidBrush gcDark			= new SolidBrush(Color.FromArgb(186, 186, 186));
				SolidBrush gcLight			= new SolidBrush(Color.White);
				int gridCellSize			= 4;
				
				if (value == null) {
					Pen p = new Pen(Color.Red);
					System.Drawing.Drawing2D.SmoothingMode sm = g.SmoothingMode;
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					g.DrawLine(p, left, top, right - 1, bottom - 1);
					g.DrawLine(p, left, bottom - 1, right - 1, top);
					g.SmoothingMode = sm;
					p.Dispose();
					gcDark.Dispose();
					gcLight.Dispose();
        			return;
				}
				// The checkerboard is drawn only for translucent colours, so the swatch painted
				// over it shows its alpha. Opaque colours simply cover the box.
				if (value.Color.A != 255) {
					bool dark = true;
					for (int y = top; y < bottom; y += gridCellSize) {
						bool oldFirstColorAtThisRow = dark;
						for (int x = left; x < right; x += gridCellSize) {
							// Cells are clipped at the right and bottom edges. With a
							// 19-pixel-wide box, the fifth cell starts 16 pixels in and gets w =
							// 3.
							int w = ((x + gridCellSize) > right) ? right - x : gridCellSize;
							int h = ((y + gridCellSize) > bottom) ? bottom - y : gridCellSize;

							g.FillRectangle(dark ? gcDark : gcLight, new Rectangle(x, y, w, h));
							dark = !dark;
						}
						// Each row starts with the opposite shade to the row above, which gives a
						// checkerboard rather than stripes.
						dark = !oldFirstColorAtThisRow;
					}
				}
				using (SolidBrush swatch = new SolidBrush(value.Color)) {
					g.FillRectangle(swatch, e.Bounds);
				}
				gcDark.Dispose();
				gcLight.Dispose();
			}

			public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
				return UITypeEditorEditStyle.DropDown;
			}
			
			public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
				AcColorProperty ie			= value as AcColorProperty;
				IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)
				provider.GetService(typeof(IWindowsFormsEditorService));
				// The picker starts at white when there is no value. It is handed an action that
				// closes the drop-down, so it can end the edit itself.
				AcColorPicker ucrom			= new AcColorPicker(ie == null ? Color.White : ie.Color, new Action(() => { edSvc.CloseDropDown(); }));
				edSvc.DropDownControl(ucrom);
				// Returning the same instance when the colour is unchanged lets the grid see no
				// modification.
				if (ie != null && ie.Color.Equals(ucrom.Color)) {
					return ie;
				}
				return new AcColorProperty(ucrom.Color);
			}
	    }
	#endregion
	
		public AcColorProperty(Color color) {
			Color = color;
		}
		
		[Browsable(false)]
		public Color Color { 
			get;
			set;
		}
		
		public object Clone() {
			return new AcColorProperty(this.Color);
		}
		
		/// <summary>
		/// Two wrappers are equal when their colours are equal. Any other object falls back to the
		/// base comparison.
		/// </summary>
		public override bool Equals(object obj) {
			AcColorProperty ie = obj as AcColorProperty;
			if (ie == null) {
				return base.Equals(obj);
			}
			return this.Color.Equals(ie.Color);
		}
		
		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}
}
