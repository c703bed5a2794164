namespace aktool
{
    partial class AKNewDocumentForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナ で生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AKNewDocumentForm));
            this.documentFolderPathLabel = new System.Windows.Forms.Label();
            this.documentFolderPathTextBox = new System.Windows.Forms.TextBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.documentNameLabel = new System.Windows.Forms.Label();
            this.documentNameTextBox = new System.Windows.Forms.TextBox();
            this.screenNumLabel = new System.Windows.Forms.Label();
            this.screenNumComboBox = new System.Windows.Forms.ComboBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // documentFolderPathLabel
            // 
            resources.ApplyResources(this.documentFolderPathLabel, "documentFolderPathLabel");
            this.documentFolderPathLabel.Name = "documentFolderPathLabel";
            // 
            // documentFolderPathTextBox
            // 
            resources.ApplyResources(this.documentFolderPathTextBox, "documentFolderPathTextBox");
            this.documentFolderPathTextBox.Name = "documentFolderPathTextBox";
            this.documentFolderPathTextBox.TextChanged += new System.EventHandler(this.updateOkButton);
            // 
            // browseButton
            // 
            resources.ApplyResources(this.browseButton, "browseButton");
            this.browseButton.Name = "browseButton";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // documentNameLabel
            // 
            resources.ApplyResources(this.documentNameLabel, "documentNameLabel");
            this.documentNameLabel.Name = "documentNameLabel";
            // 
            // documentNameTextBox
            // 
            resources.ApplyResources(this.documentNameTextBox, "documentNameTextBox");
            this.documentNameTextBox.Name = "documentNameTextBox";
            this.documentNameTextBox.TextChanged += new System.EventHandler(this.updateOkButton);
            // 
            // screenNumLabel
            // 
            resources.ApplyResources(this.screenNumLabel, "screenNumLabel");
            this.screenNumLabel.Name = "screenNumLabel";
            // 
            // screenNumComboBox
            // 
            resources.ApplyResources(this.screenNumComboBox, "screenNumComboBox");
            this.screenNumComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.screenNumComboBox.Name = "screenNumComboBox";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // AKNewDocumentForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.documentFolderPathLabel);
            this.Controls.Add(this.documentFolderPathTextBox);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.documentNameLabel);
            this.Controls.Add(this.documentNameTextBox);
            this.Controls.Add(this.screenNumLabel);
            this.Controls.Add(this.screenNumComboBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AKNewDocumentForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public System.Windows.Forms.TextBox documentFolderPathTextBox;
        public System.Windows.Forms.TextBox documentNameTextBox;
        public System.Windows.Forms.ComboBox screenNumComboBox;
        private System.Windows.Forms.Label documentFolderPathLabel;
        private System.Windows.Forms.Label documentNameLabel;
        private System.Windows.Forms.Label screenNumLabel;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
