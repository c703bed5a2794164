/*
 * Dialog holding an AcSplineEditor with OK and Cancel buttons, laid out from resources. The editor
 * is public so the caller prepares it before ShowDialog and reads it afterwards. The buttons, or
 * Enter and Esc, close the dialog as OK or Cancel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Calrato.Japan.Windows.AcControls.CustomControls
{
    /// <summary>
    /// スプラインエディタを表示するダイアログ
    /// </summary>
    public class AcSplineEditorForm : Form
    {
        private IContainer components;
        public AcSplineEditor splineEditor;
        private Button okButton;
        private Button cancelButton;

        public AcSplineEditorForm()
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AcSplineEditorForm));
            this.splineEditor = new AcSplineEditor();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // splineEditor
            // 
            resources.ApplyResources(this.splineEditor, "splineEditor");
            this.splineEditor.Name = "splineEditor";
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
            // AcSplineEditorForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.splineEditor);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AcSplineEditorForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
