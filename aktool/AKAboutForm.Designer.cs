namespace aktool
{
    partial class AKAboutForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AKAboutForm));
            this.okButton = new System.Windows.Forms.Button();
            this.bottomLine = new System.Windows.Forms.Label();
            this.productLabel = new System.Windows.Forms.Label();
            this.productVersionLabel = new System.Windows.Forms.Label();
            this.copyrightLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.AccessibleDescription = null;
            this.okButton.AccessibleName = null;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.BackgroundImage = null;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Font = null;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // bottomLine
            // 
            this.bottomLine.AccessibleDescription = null;
            this.bottomLine.AccessibleName = null;
            resources.ApplyResources(this.bottomLine, "bottomLine");
            this.bottomLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.bottomLine.Font = null;
            this.bottomLine.Name = "bottomLine";
            // 
            // productLabel
            // 
            this.productLabel.AccessibleDescription = null;
            this.productLabel.AccessibleName = null;
            resources.ApplyResources(this.productLabel, "productLabel");
            this.productLabel.Font = null;
            this.productLabel.Name = "productLabel";
            // 
            // productVersionLabel
            // 
            this.productVersionLabel.AccessibleDescription = null;
            this.productVersionLabel.AccessibleName = null;
            resources.ApplyResources(this.productVersionLabel, "productVersionLabel");
            this.productVersionLabel.Font = null;
            this.productVersionLabel.Name = "productVersionLabel";
            // 
            // copyrightLabel
            // 
            this.copyrightLabel.AccessibleDescription = null;
            this.copyrightLabel.AccessibleName = null;
            resources.ApplyResources(this.copyrightLabel, "copyrightLabel");
            this.copyrightLabel.Font = null;
            this.copyrightLabel.Name = "copyrightLabel";
            // 
            // AKAboutForm
            // 
            this.AcceptButton = this.okButton;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = null;
            this.CancelButton = this.okButton;
            this.Controls.Add(this.productVersionLabel);
            this.Controls.Add(this.copyrightLabel);
            this.Controls.Add(this.productLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.bottomLine);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AKAboutForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button okButton;
        public System.Windows.Forms.Label productLabel;
        public System.Windows.Forms.Label productVersionLabel;
        public System.Windows.Forms.Label copyrightLabel;
        private System.Windows.Forms.Label bottomLine;
    }
}
