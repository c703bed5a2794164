using System.Windows.Forms;

namespace Tests
{
    internal static class Forms
    {
        /// <summary>
        /// The control of the given name anywhere inside the form, as its type.
        /// </summary>
        internal static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }
    }
}
