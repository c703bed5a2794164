namespace aktool
{
    partial class AKOptionForm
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
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows フォーム デザイナ で生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AKOptionForm));
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.bottomLine = new System.Windows.Forms.Label();
            this.outputPackageBrowseButton = new System.Windows.Forms.Button();
            this.initializeOutputPackageFolderButton = new System.Windows.Forms.Button();
            this.outputPackageFolderTextBox = new System.Windows.Forms.TextBox();
            this.outputPackageFolderLabel = new System.Windows.Forms.Label();
            this.outputArchiveFolderBrowseButton = new System.Windows.Forms.Button();
            this.initializeOutputArchiveFolderButton = new System.Windows.Forms.Button();
            this.outputArchiveFolderTextBox = new System.Windows.Forms.TextBox();
            this.outputArchiveFolderLabel = new System.Windows.Forms.Label();
            this.wallPaperCorrectLabel = new System.Windows.Forms.Label();
            this.wallpaperCorrectComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.AccessibleDescription = null;
            this.cancelButton.AccessibleName = null;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.BackgroundImage = null;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.AccessibleDescription = null;
            this.okButton.AccessibleName = null;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.BackgroundImage = null;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // bottomLine
            // 
            this.bottomLine.AccessibleDescription = null;
            this.bottomLine.AccessibleName = null;
            resources.ApplyResources(this.bottomLine, "bottomLine");
            this.bottomLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.bottomLine.Name = "bottomLine";
            // 
            // outputPackageBrowseButton
            // 
            this.outputPackageBrowseButton.AccessibleDescription = null;
            this.outputPackageBrowseButton.AccessibleName = null;
            resources.ApplyResources(this.outputPackageBrowseButton, "outputPackageBrowseButton");
            this.outputPackageBrowseButton.BackgroundImage = null;
            this.outputPackageBrowseButton.Name = "outputPackageBrowseButton";
            this.outputPackageBrowseButton.UseVisualStyleBackColor = true;
            this.outputPackageBrowseButton.Click += new System.EventHandler(this.outputPackageBrowseButton_Click);
            // 
            // initializeOutputPackageFolderButton
            // 
            this.initializeOutputPackageFolderButton.AccessibleDescription = null;
            this.initializeOutputPackageFolderButton.AccessibleName = null;
            resources.ApplyResources(this.initializeOutputPackageFolderButton, "initializeOutputPackageFolderButton");
            this.initializeOutputPackageFolderButton.BackgroundImage = null;
            this.initializeOutputPackageFolderButton.Name = "initializeOutputPackageFolderButton";
            this.initializeOutputPackageFolderButton.UseVisualStyleBackColor = true;
            this.initializeOutputPackageFolderButton.Click += new System.EventHandler(this.initializeOutputPackageFolderButton_Click);
            // 
            // outputPackageFolderTextBox
            // 
            this.outputPackageFolderTextBox.AccessibleDescription = null;
            this.outputPackageFolderTextBox.AccessibleName = null;
            resources.ApplyResources(this.outputPackageFolderTextBox, "outputPackageFolderTextBox");
            this.outputPackageFolderTextBox.BackgroundImage = null;
            this.outputPackageFolderTextBox.Name = "outputPackageFolderTextBox";
            // 
            // outputPackageFolderLabel
            // 
            this.outputPackageFolderLabel.AccessibleDescription = null;
            this.outputPackageFolderLabel.AccessibleName = null;
            resources.ApplyResources(this.outputPackageFolderLabel, "outputPackageFolderLabel");
            this.outputPackageFolderLabel.Name = "outputPackageFolderLabel";
            // 
            // outputArchiveFolderBrowseButton
            // 
            this.outputArchiveFolderBrowseButton.AccessibleDescription = null;
            this.outputArchiveFolderBrowseButton.AccessibleName = null;
            resources.ApplyResources(this.outputArchiveFolderBrowseButton, "outputArchiveFolderBrowseButton");
            this.outputArchiveFolderBrowseButton.BackgroundImage = null;
            this.outputArchiveFolderBrowseButton.Name = "outputArchiveFolderBrowseButton";
            this.outputArchiveFolderBrowseButton.UseVisualStyleBackColor = true;
            this.outputArchiveFolderBrowseButton.Click += new System.EventHandler(this.outputArchiveFolderBrowseButton_Click);
            // 
            // initializeOutputArchiveFolderButton
            // 
            this.initializeOutputArchiveFolderButton.AccessibleDescription = null;
            this.initializeOutputArchiveFolderButton.AccessibleName = null;
            resources.ApplyResources(this.initializeOutputArchiveFolderButton, "initializeOutputArchiveFolderButton");
            this.initializeOutputArchiveFolderButton.BackgroundImage = null;
            this.initializeOutputArchiveFolderButton.Name = "initializeOutputArchiveFolderButton";
            this.initializeOutputArchiveFolderButton.UseVisualStyleBackColor = true;
            this.initializeOutputArchiveFolderButton.Click += new System.EventHandler(this.initializeOutputArchiveFolderButton_Click);
            // 
            // outputArchiveFolderTextBox
            // 
            this.outputArchiveFolderTextBox.AccessibleDescription = null;
            this.outputArchiveFolderTextBox.AccessibleName = null;
            resources.ApplyResources(this.outputArchiveFolderTextBox, "outputArchiveFolderTextBox");
            this.outputArchiveFolderTextBox.BackgroundImage = null;
            this.outputArchiveFolderTextBox.Name = "outputArchiveFolderTextBox";
            // 
            // outputArchiveFolderLabel
            // 
            this.outputArchiveFolderLabel.AccessibleDescription = null;
            this.outputArchiveFolderLabel.AccessibleName = null;
            resources.ApplyResources(this.outputArchiveFolderLabel, "outputArchiveFolderLabel");
            this.outputArchiveFolderLabel.Name = "outputArchiveFolderLabel";
            // 
            // wallPaperCorrectLabel
            // 
            this.wallPaperCorrectLabel.AccessibleDescription = null;
            this.wallPaperCorrectLabel.AccessibleName = null;
            resources.ApplyResources(this.wallPaperCorrectLabel, "wallPaperCorrectLabel");
            this.wallPaperCorrectLabel.Name = "wallPaperCorrectLabel";
            // 
            // wallpaperCorrectComboBox
            // 
            this.wallpaperCorrectComboBox.AccessibleDescription = null;
            this.wallpaperCorrectComboBox.AccessibleName = null;
            resources.ApplyResources(this.wallpaperCorrectComboBox, "wallpaperCorrectComboBox");
            this.wallpaperCorrectComboBox.BackgroundImage = null;
            this.wallpaperCorrectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.wallpaperCorrectComboBox.FormattingEnabled = true;
            this.wallpaperCorrectComboBox.Name = "wallpaperCorrectComboBox";
            // 
            // AKOptionForm
            // 
            this.AcceptButton = this.okButton;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = null;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.wallpaperCorrectComboBox);
            this.Controls.Add(this.wallPaperCorrectLabel);
            this.Controls.Add(this.outputArchiveFolderBrowseButton);
            this.Controls.Add(this.initializeOutputArchiveFolderButton);
            this.Controls.Add(this.outputArchiveFolderTextBox);
            this.Controls.Add(this.outputArchiveFolderLabel);
            this.Controls.Add(this.outputPackageBrowseButton);
            this.Controls.Add(this.initializeOutputPackageFolderButton);
            this.Controls.Add(this.outputPackageFolderTextBox);
            this.Controls.Add(this.outputPackageFolderLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.bottomLine);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AKOptionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Label bottomLine;
        private System.Windows.Forms.Button outputPackageBrowseButton;
        public System.Windows.Forms.TextBox outputPackageFolderTextBox;
        private System.Windows.Forms.Label outputPackageFolderLabel;
        private System.Windows.Forms.Button outputArchiveFolderBrowseButton;
        public System.Windows.Forms.TextBox outputArchiveFolderTextBox;
        private System.Windows.Forms.Label outputArchiveFolderLabel;
        private System.Windows.Forms.Button initializeOutputPackageFolderButton;
        private System.Windows.Forms.Button initializeOutputArchiveFolderButton;
        private System.Windows.Forms.Label wallPaperCorrectLabel;
        public System.Windows.Forms.ComboBox wallpaperCorrectComboBox;
    }
}
