using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace aktool
{
    /// <summary>
    /// リソースパッケージの各アイテムの相対パスを編集するダイアログ
    /// </summary>
    public partial class AKResourcePackageInputForm : Form
    {
        /// <summary>
        /// The item name and new relative path of each row the user changed.
        /// </summary>
        public Dictionary<string, string> PropChanges { get; private set; }

        public AKResourcePackageInputForm()
        {
            PropChanges = new Dictionary<string, string>();
            InitializeComponent();
        }

        private void settingPathPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            PropChanges[e.ChangedItem.Label] = e.ChangedItem.Value as string;
        }
    }
}
