/*
 * Shows a list of named values in a PropertyGrid, where entries can be added and removed at run
 * time. The grid's SelectedObject is one CustomClass holding CustomProperty entries. As an
 * ICustomTypeDescriptor, it hands the grid one CustomPropertyDescriptor per visible entry. Each
 * descriptor reads and writes its entry's ObjectValue directly and takes its type, converter and
 * editor from that value. Adding, removing and clearing change the list and then go through
 * Refresh, which sets SelectedObject again so the grid asks for the properties anew.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Calrato.Japan.Windows.AcControls.CustomControls
{
    /// <summary>
    /// 実行時にプロパティを追加・削除できるプロパティグリッド
    /// </summary>
    public class AcRuntimePropertyGrid : PropertyGrid
    {
        /// <summary>
        /// グリッドに表示するプロパティ一つ分
        /// </summary>
        public class CustomProperty
        {
            public string Name { get; private set; }
            public string Description { get; private set; }
            public string Category { get; private set; }
            /// <summary>
            /// ReadOnly and ObjectValue can change after construction, but Visible, Name,
            /// Description and Category cannot, so hiding or renaming an entry means removing it
            /// and adding a new one.
            /// </summary>
            public bool ReadOnly { get; set; }
            public bool Visible { get; private set; }
            public object ObjectValue { get; set; }

            public CustomProperty(string name, object value, string description, string category, bool readOnly, bool visible)
            {
                Name = name;
                ObjectValue = value;
                Description = description;
                Category = category;
                ReadOnly = readOnly;
                Visible = visible;
            }
        }

        /// <summary>
        /// グリッドに表示するオブジェクト。プロパティの並びを自身の型記述として返す。
        /// </summary>
        public class CustomClass : ICustomTypeDescriptor, IEnumerable
        {
            /// <summary>
            /// Kept in insertion order, which GetProperties passes on to the grid; changes made
            /// through Properties skip the duplicate-name check in AddValue.
            /// </summary>
            protected List<CustomProperty> properties = new List<CustomProperty>();

            public List<CustomProperty> Properties
            {
                get { return properties; }
            }

            /// <summary>
            /// string.Equals is case-sensitive and ordinal; this returns the first match, or null
            /// when no entry has the name.
            /// </summary>
            public CustomProperty Find(string name)
            {
                return properties.Find(p => p.Name.Equals(name));
            }

            public IEnumerator GetEnumerator()
            {
                return properties.GetEnumerator();
            }

            /// <summary>
            /// Entries with Visible false get no descriptor, so they never reach the grid; the
            /// grid's attributes are passed to each descriptor rather than used to filter.
            /// </summary>
            public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                List<PropertyDescriptor> descriptors = new List<PropertyDescriptor>();
                properties.ForEach(p =>
                {
                    if (p.Visible)
                    {
                        descriptors.Add(new CustomPropertyDescriptor(p, attributes));
                    }
                });
                return new PropertyDescriptorCollection(descriptors.ToArray());
            }

            public PropertyDescriptorCollection GetProperties()
            {
                return GetProperties(new Attribute[0]);
            }

            public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
            public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
            public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
            public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
            public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
            public PropertyDescriptor GetDefaultProperty() { return null; }
            public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
            public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
            public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
            /// <summary>
            /// Every descriptor's component is this object, but the descriptors read and write
            /// their own entry regardless.
            /// </summary>
            public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
        }

        /// <summary>
        /// The one object the grid shows for its whole life: Clear empties it but keeps the
        /// instance, and Refresh assigns it again.
        /// </summary>
        protected CustomClass customClass = new CustomClass();

        public AcRuntimePropertyGrid()
        {
            this.SelectedObject = customClass;
        }

        /// <summary>
        /// プロパティを追加する。同じ名前のプロパティが既にあるときは最初のものを残す。
        /// </summary>
        /// <param name="isRefresh">true のとき、すぐにグリッドへ反映する</param>
        public void AddValue(object value, string name, string description, string category, bool readOnly, bool visible, bool isRefresh)
        {
            // A name already present is ignored without error, so after AddValue(5, "Width", …)
            // and AddValue(10, "Width", …) the entry still holds 5; the refresh below runs either
            // way.
            if (customClass.Find(name) == null)
            {
                customClass.Properties.Add(new CustomProperty(name, value, description, category, readOnly, visible));
            }
            // Passing false lets a caller add several entries and refresh once at the end.
            if (isRefresh)
            {
                this.Refresh();
            }
        }

        public void RemoveValue(string name)
        {
            // Removes every entry with this name, and refreshes even when none matched.
            customClass.Properties.RemoveAll(p => p.Name.Equals(name));
            this.Refresh();
        }

        /// <summary>
        /// An unknown name does nothing here, as in SetObjectValue; neither method calls Refresh,
        /// so the caller does that to show the change.
        /// </summary>
        public void SetReadOnly(string name, bool readOnly)
        {
            CustomProperty prop = customClass.Find(name);
            if (prop != null)
            {
                prop.ReadOnly = readOnly;
            }
        }

        public void SetObjectValue(string name, object value)
        {
            CustomProperty prop = customClass.Find(name);
            if (prop != null)
            {
                prop.ObjectValue = value;
            }
        }

        public void Clear()
        {
            customClass.Properties.Clear();
            this.Refresh();
        }

        /// <summary>
        /// 追加・削除されたプロパティを読み直すため、表示オブジェクトを設定し直す。
        /// </summary>
        public override void Refresh()
        {
            this.SelectedObject = customClass;
            base.Refresh();
        }
    }

    /// <summary>
    /// CustomProperty を値の型のコンバータとエディタで編集させる記述子
    /// </summary>
    public class CustomPropertyDescriptor : PropertyDescriptor
    {
        protected AcRuntimePropertyGrid.CustomProperty property;

        public CustomPropertyDescriptor(AcRuntimePropertyGrid.CustomProperty property, Attribute[] attributes)
            : base(property.Name, attributes)
        {
            this.property = property;
        }

        public override string Description { get { return property.Description; } }
        public override string Category { get { return property.Category; } }
        public override string DisplayName { get { return property.Name; } }
        public override bool IsReadOnly { get { return property.ReadOnly; } }
        public override Type ComponentType { get { return typeof(AcRuntimePropertyGrid.CustomClass); } }
        public override Type PropertyType
        {
            // Follows the current value: an entry holding 3 is Int32 and one holding null is
            // object, and after SetValue stores another type the reported type changes with it.
            get { return property.ObjectValue == null ? typeof(object) : property.ObjectValue.GetType(); }
        }
        public override TypeConverter Converter
        {
            // For 3 this is the Int32 converter, so grid input is converted to that type; with
            // null the base converter is used, and GetEditor below chooses the same way.
            get { return property.ObjectValue == null ? base.Converter : TypeDescriptor.GetConverter(property.ObjectValue); }
        }
        public override object GetEditor(Type editorBaseType)
        {
            return property.ObjectValue == null ? base.GetEditor(editorBaseType) : TypeDescriptor.GetEditor(property.ObjectValue, editorBaseType);
        }
        public override bool CanResetValue(object component) { return false; }
        public override void ResetValue(object component) { }
        public override bool ShouldSerializeValue(object component) { return false; }
        public override object GetValue(object component) { return property.ObjectValue; }
        /// <summary>
        /// Raises ValueChanged after storing, so handlers registered with AddValueChanged see the
        /// new value.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            property.ObjectValue = value;
            OnValueChanged(component, EventArgs.Empty);
        }
    }
}
