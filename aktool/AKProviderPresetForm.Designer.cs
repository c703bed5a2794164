namespace aktool
{
    partial class AKProviderPresetForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AKProviderPresetForm));
            this.japaneseNameLabel = new System.Windows.Forms.Label();
            this.japaneseURLLabel = new System.Windows.Forms.Label();
            this.englishNameLabel = new System.Windows.Forms.Label();
            this.englishURLLabel = new System.Windows.Forms.Label();
            this.idLabel = new System.Windows.Forms.Label();
            this.japaneseNameTextBox = new System.Windows.Forms.TextBox();
            this.japaneseURLTextBox = new System.Windows.Forms.TextBox();
            this.englishNameTextBox = new System.Windows.Forms.TextBox();
            this.englishURLTextBox = new System.Windows.Forms.TextBox();
            this.idTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // japaneseNameLabel
            // 
            resources.ApplyResources(this.japaneseNameLabel, "japaneseNameLabel");
            this.japaneseNameLabel.Name = "japaneseNameLabel";
            // 
            // japaneseNameTextBox
            // 
            resources.ApplyResources(this.japaneseNameTextBox, "japaneseNameTextBox");
            this.japaneseNameTextBox.Name = "japaneseNameTextBox";
            // 
            // japaneseURLLabel
            // 
            resources.ApplyResources(this.japaneseURLLabel, "japaneseURLLabel");
            this.japaneseURLLabel.Name = "japaneseURLLabel";
            // 
            // japaneseURLTextBox
            // 
            resources.ApplyResources(this.japaneseURLTextBox, "japaneseURLTextBox");
            this.japaneseURLTextBox.Name = "japaneseURLTextBox";
            // 
            // englishNameLabel
            // 
            resources.ApplyResources(this.englishNameLabel, "englishNameLabel");
            this.englishNameLabel.Name = "englishNameLabel";
            // 
            // englishNameTextBox
            // 
            resources.ApplyResources(this.englishNameTextBox, "englishNameTextBox");
            this.englishNameTextBox.Name = "englishNameTextBox";
            // 
            // englishURLLabel
            // 
            resources.ApplyResources(this.englishURLLabel, "englishURLLabel");
            this.englishURLLabel.Name = "englishURLLabel";
            // 
            // englishURLTextBox
            // 
            resources.ApplyResources(this.englishURLTextBox, "englishURLTextBox");
            this.englishURLTextBox.Name = "englishURLTextBox";
            // 
            // idLabel
            // 
            resources.ApplyResources(this.idLabel, "idLabel");
            this.idLabel.Name = "idLabel";
            // 
            // idTextBox
            // 
            resources.ApplyResources(this.idTextBox, "idTextBox");
            this.idTextBox.Name = "idTextBox";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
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
            // AKProviderPresetForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.japaneseNameLabel);
            this.Controls.Add(this.japaneseNameTextBox);
            this.Controls.Add(this.japaneseURLLabel);
            this.Controls.Add(this.japaneseURLTextBox);
            this.Controls.Add(this.englishNameLabel);
            this.Controls.Add(this.englishNameTextBox);
            this.Controls.Add(this.englishURLLabel);
            this.Controls.Add(this.englishURLTextBox);
            this.Controls.Add(this.idLabel);
            this.Controls.Add(this.idTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AKProviderPresetForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label japaneseNameLabel;
        private System.Windows.Forms.Label japaneseURLLabel;
        private System.Windows.Forms.Label englishNameLabel;
        private System.Windows.Forms.Label englishURLLabel;
        private System.Windows.Forms.Label idLabel;
        private System.Windows.Forms.TextBox japaneseNameTextBox;
        private System.Windows.Forms.TextBox japaneseURLTextBox;
        private System.Windows.Forms.TextBox englishNameTextBox;
        private System.Windows.Forms.TextBox englishURLTextBox;
        private System.Windows.Forms.TextBox idTextBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
