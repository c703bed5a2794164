/*
 * Holds a list of strings plus the index of the chosen one, and plugs that pair into a property
 * grid. The nested converter shows the chosen string as the property's text. The nested editor
 * opens a drop-down list box of all the strings and hands back a copy with the new choice. The
 * value-based Equals and Clone matter because the editor returns a new object instead of changing
 * the old one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Linq;

namespace Calrato.Japan.Windows.AcControls.CustomControls{

    /// <summary>
    /// プロパティとして用いる列挙型を保持するクラス
    /// </summary>
    [Editor(typeof(AcEnumTypeEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(AcEnumConverter))]
    public class AcEnumProperty : ICloneable {

        public class AcEnumConverter : TypeConverter {
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
                if (destinationType == typeof(AcEnumProperty)) {
                    return true;
                }
                return base.CanConvertTo(context, destinationType);
            }
            /// <summary>
            /// Any AcEnumProperty becomes its selected string, or null when the index is at or past
            /// the end of the list. Other values go to the base converter.
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
                if (value is AcEnumProperty) {
                    AcEnumProperty mode = value as AcEnumProperty;
                    return mode.GetSelectedValue();
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
            /// <summary>
            /// No source type is reported as convertible, though ConvertFrom, if called directly,
            /// passes a string back unchanged rather than building an AcEnumProperty.
            /// </summary>
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
                return false;
            }
            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
                if (value is string) {
                    return value;
                } else {
                    return base.ConvertFrom(context, culture, value);
                }
            }
        }

        public class AcEnumTypeEditor : UITypeEditor {
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
                return UITypeEditorEditStyle.DropDown;
            }
            /// <summary>
            /// Returns the new AcEnumProperty on a pick, the incoming value when the list closes
            /// with nothing selected, and null when no AcEnumProperty can be found to edit.
            /// </summary>
            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
                AcEnumProperty enumValue = value as AcEnumProperty;
                if (enumValue == null) {
                    // If the grid passes something other than AcEnumProperty, the property is
                    // found by display name in the first CustomClass of an array instance. A
                    // property matching that name but holding another value type ends the edit
                    // with null.
                    string propName = context.PropertyDescriptor.DisplayName;
                    AcRuntimePropertyGrid.CustomClass[] c = context.Instance as AcRuntimePropertyGrid.CustomClass[];
                    if (c != null) {
                        if (c.Length > 0) {
                            AcRuntimePropertyGrid.CustomClass customClass = c[0];
                            foreach (AcRuntimePropertyGrid.CustomProperty prop in customClass) {
                                if (prop.Name.Equals(propName)) {
                                    enumValue = prop.ObjectValue as AcEnumProperty;
                                    if (enumValue != null) {
                                        break;
                                    }
                                    return null;
                                }
                            }
                            
                        }
                    }
                }
                if (enumValue == null) {
                    return null;
                }
                
                IWindowsFormsEditorService es  = (IWindowsFormsEditorService) provider.GetService( typeof( IWindowsFormsEditorService ) );
                int measuredHeight = 0;
                // A click on the list closes the drop-down through the service, which lets
                // DropDownControl below return.
                var lb = new AcEnumListBox(() => es.CloseDropDown());
                Graphics tempGrfx = lb.CreateGraphics();
                enumValue.Enums.ForEach(s => {
                    lb.Items.Add(s);
                    // Each row adds its truncated text height plus 6 pixels of padding. For
                    // example, three strings measuring 15.6 pixels each give (15 + 6) * 3 = 63.
                    measuredHeight += (int)tempGrfx.MeasureString(s, lb.Font).Height + 6;
                });
                tempGrfx.Dispose();
                
                lb.Height = measuredHeight;
                // Preselects the current choice so the list opens on it.
                lb.SelectedIndex = enumValue.SelectedIndex;
                es.DropDownControl(lb);
                if (lb.SelectedIndex < 0) {
                    return value;
                }
                // The choice goes into a fresh clone, leaving the grid's current value as it was,
                // because the grid treats a value equal to the current one as no change and skips
                // its update.
                AcEnumProperty selected = enumValue.Clone() as AcEnumProperty;
                selected.Select(lb.SelectedIndex);
                return selected;
            }
        }
        /// <summary>
        /// Borderless list box that runs the given close action after every mouse click, so a
        /// single click both selects an item and dismisses the host.
        /// </summary>
        public class AcEnumListBox : ListBox {
            protected Action closeAction;
            public AcEnumListBox(Action closeAction) {
                this.closeAction = closeAction;
                this.BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.Width = 1;
            }
            protected override void OnMouseClick(MouseEventArgs e) {
                base.OnMouseClick(e);
                if (closeAction != null) {
                    closeAction();
                }
            }
        }
        /// <summary>
        /// The index is not tied to the list's contents, so code that changes Enums must keep it in
        /// range itself. A fresh instance has an empty list and index 0.
        /// </summary>
        protected List<string> enums = new List<string>();
        protected int selectedIndex;
        public List<string> Enums {
            get {
                return enums;
            }
        }
        public int SelectedIndex {
            get {
                return selectedIndex;
            }
        }
        public AcEnumProperty() {
        }
        /// <summary>
        /// Two instances are equal when they have the same strings in the same order and the same
        /// selected index.
        /// </summary>
        public override bool Equals(object obj) {
            AcEnumProperty eo = obj as AcEnumProperty;
            if (eo == null) {
                return base.Equals(obj);
            }
            if (enums.Count != eo.enums.Count || selectedIndex != eo.selectedIndex) {
                return false;
            }
            for (int i = 0; i < enums.Count; i++) {
                if (!enums[i].Equals(eo.enums[i])) {
                    return false;
                }
            }
            return true;
        }
        public override int GetHashCode() {
            return base.GetHashCode();
        }
        /// <summary>
        /// The copy gets its own list, so later changes to either list leave the other alone.
        /// </summary>
        public object Clone() {
            AcEnumProperty c = new AcEnumProperty();
            c.selectedIndex = this.selectedIndex;
            foreach (string str in this.enums) {
                c.enums.Add((string) str.Clone());
            }
            return c;
        }
        public string GetSelectedValue() {
            // An index at or past Count gives null, which is what happens for an empty list at
            // index 0.
            if (selectedIndex < enums.Count) {
                return enums[selectedIndex];
            } else {
                return null;
            }
        }
        /// <summary>
        /// Selects the first matching string. An unknown string returns false and keeps the old
        /// selection.
        /// </summary>
        public bool Select(string str) {
            int index = enums.IndexOf(str);
            if (index < 0) {
                return false;
            }
            selectedIndex = index;
            return true;
        }
        public bool Select(int index) {
            // Indices at or past Count are refused and leave the selection unchanged.
            if (index >= enums.Count) {
                return false;
            }
            selectedIndex = index;
            return true;
        }
    }
}
