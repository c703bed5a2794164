using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Calrato.Japan.Windows.AcControls.CustomControls;

namespace aktool
{
    /// <summary>
    /// リソースパッケージの各アイテムの相対パスを編集するダイアログ
    /// </summary>
    public class AKResourcePackageInputForm : Form
    {
        public AcRuntimePropertyGrid settingPathPropertyGrid;
        private Button okButton;
        private Button cancelButton;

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

        private void InitializeComponent()
        {
            this.settingPathPropertyGrid = new AcRuntimePropertyGrid();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // settingPathPropertyGrid
            // 
            this.settingPathPropertyGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.settingPathPropertyGrid.Location = new Point(12, 12);
            this.settingPathPropertyGrid.Name = "settingPathPropertyGrid";
            this.settingPathPropertyGrid.Size = new Size(476, 430);
            this.settingPathPropertyGrid.TabIndex = 0;
            this.settingPathPropertyGrid.ToolbarVisible = false;
            this.settingPathPropertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(this.settingPathPropertyGrid_PropertyValueChanged);
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(332, 452);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 25);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(413, 452);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 25);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            // 
            // AKResourcePackageInputForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(500, 489);
            this.Controls.Add(this.settingPathPropertyGrid);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Name = "AKResourcePackageInputForm";
            this.Text = "Resource package paths";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
