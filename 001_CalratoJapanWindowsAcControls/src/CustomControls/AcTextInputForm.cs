using System;
using System.Drawing;
using System.Windows.Forms;

namespace Calrato.Japan.Windows.AcControls.CustomControls
{
    /// <summary>
    /// 複数行テキストを入力するダイアログ
    /// </summary>
    public class AcTextInputForm : Form
    {
        public TextBox inputTextBox;
        private Button okButton;
        private Button cancelButton;

        public AcTextInputForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.inputTextBox = new TextBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // inputTextBox
            // 
            this.inputTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.inputTextBox.Location = new Point(12, 12);
            this.inputTextBox.Multiline = true;
            this.inputTextBox.AcceptsReturn = true;
            this.inputTextBox.ScrollBars = ScrollBars.Vertical;
            this.inputTextBox.Name = "inputTextBox";
            this.inputTextBox.Size = new Size(360, 200);
            this.inputTextBox.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(216, 224);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 25);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(297, 224);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 25);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            // 
            // AcTextInputForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(384, 261);
            this.Controls.Add(this.inputTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.Name = "AcTextInputForm";
            this.Text = "Text";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
