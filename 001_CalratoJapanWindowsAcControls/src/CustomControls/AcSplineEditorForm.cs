using System;
using System.Drawing;
using System.Windows.Forms;

namespace Calrato.Japan.Windows.AcControls.CustomControls
{
    /// <summary>
    /// スプラインエディタを表示するダイアログ
    /// </summary>
    public class AcSplineEditorForm : Form
    {
        public AcSplineEditor splineEditor;
        private Button okButton;
        private Button cancelButton;

        public AcSplineEditorForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.splineEditor = new AcSplineEditor();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // splineEditor
            // 
            this.splineEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splineEditor.Location = new Point(0, 0);
            this.splineEditor.Name = "splineEditor";
            this.splineEditor.Size = new Size(560, 400);
            this.splineEditor.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(392, 408);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 25);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(473, 408);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 25);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            // 
            // AcSplineEditorForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(560, 445);
            this.Controls.Add(this.splineEditor);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.Name = "AcSplineEditorForm";
            this.Text = "Spline";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
