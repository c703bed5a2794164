/*
 * Dialog for entering text, with OK and Cancel, laid out from resources. The text box is public so
 * the caller sets and reads its Text around ShowDialog. Because it accepts Return, Enter in a
 * multiline box adds a line instead of pressing OK, while Esc still cancels.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Calrato.Japan.Windows.AcControls.CustomControls
{
    /// <summary>
    /// 複数行テキストを入力するダイアログ
    /// </summary>
    public class AcTextInputForm : Form
    {
        private IContainer components;
        public TextBox inputTextBox;
        private Button okButton;
        private Button cancelButton;

        public AcTextInputForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AcTextInputForm));
            this.inputTextBox = new TextBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // inputTextBox
            // 
            this.inputTextBox.AcceptsReturn = true;
            resources.ApplyResources(this.inputTextBox, "inputTextBox");
            this.inputTextBox.Name = "inputTextBox";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // AcTextInputForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.inputTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AcTextInputForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
