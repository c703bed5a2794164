/*
 * Tests AcRuntimePropertyGrid by reading its rows back through TypeDescriptor from SelectedObject,
 * the object the grid builds from the values added to it. Each test adds values with AddValue and
 * then checks the resulting property descriptors: name, description, category, read-only state,
 * value, converter, editor and change notification.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Calrato.Japan.Windows.AcControls.CustomControls;
using Xunit;

namespace Tests.AcControls
{
    public class AcRuntimePropertyGridTests
    {
        /// <summary>
        /// Each test calls this again after every grid change, so each lookup sees the rows as they
        /// stand after the latest call.
        /// </summary>
        private static PropertyDescriptorCollection Rows(AcRuntimePropertyGrid grid)
        {
            return TypeDescriptor.GetProperties(grid.SelectedObject);
        }

        [Fact]
        public void AddedRowsShowNameDescriptionCategoryAndValue()
        {
            using (var grid = new AcRuntimePropertyGrid())
            {
                grid.AddValue("abc", "Title", "The title", "Meta", false, true, true);
                // The sixth argument false keeps Secret out of the rows, and the next call reuses
                // the name Title. The count of 1 and the value abc show that only the first Title
                // row is listed.
                grid.AddValue("hidden", "Secret", "", "Meta", false, false, true);
                grid.AddValue("second", "Title", "", "Other", false, true, true);

                PropertyDescriptorCollection rows = Rows(grid);
                Assert.Equal(1, rows.Count);
                PropertyDescriptor row = rows["Title"];
                Assert.Equal("The title", row.Description);
                Assert.Equal("Meta", row.Category);
                Assert.Equal("abc", row.GetValue(grid.SelectedObject));
            }
        }

        [Fact]
        public void RemoveReadOnlySetAndClearActOnTheNamedRow()
        {
            using (var grid = new AcRuntimePropertyGrid())
            {
                grid.AddValue("a", "A", "", "", false, true, true);
                grid.AddValue("b", "B", "", "", false, true, true);

                grid.SetReadOnly("A", true);
                grid.SetObjectValue("B", "changed");
                Assert.True(Rows(grid)["A"].IsReadOnly);
                Assert.False(Rows(grid)["B"].IsReadOnly);
                Assert.Equal("changed", Rows(grid)["B"].GetValue(grid.SelectedObject));

                grid.RemoveValue("A");
                // The PropertyDescriptorCollection indexer returns null for a name it does not
                // hold, so a removed row is detected without an exception.
                Assert.Null(Rows(grid)["A"]);
                Assert.NotNull(Rows(grid)["B"]);

                grid.Clear();
                Assert.Equal(0, Rows(grid).Count);
            }
        }

        [Fact]
        public void RowsEditWithTheValuesOwnConverterAndEditor()
        {
            using (var grid = new AcRuntimePropertyGrid())
            {
                var text = new AcTextInputProperty("x");
                grid.AddValue(text, "Text", "", "", false, true, true);
                PropertyDescriptor row = Rows(grid)["Text"];
                // The converter and editor are the nested types of AcTextInputProperty, so the row
                // edits through the value's own class.
                Assert.IsType<AcTextInputProperty.AcTextInputConverter>(row.Converter);
                Assert.IsType<AcTextInputProperty.AcTextInputTypeEditor>(row.GetEditor(typeof(UITypeEditor)));

                // The grid's value-changed event hands the edit back to the owner.
                bool changed = false;
                row.AddValueChanged(grid.SelectedObject, (s, e) => changed = true);
                // A fresh instance with the same text is enough to raise the handler, so the event
                // does not depend on the value differing.
                row.SetValue(grid.SelectedObject, new AcTextInputProperty("x"));
                Assert.True(changed);
            }
        }
    }
}
