using System;
using System.Drawing;
using System.Windows.Forms;

namespace aktool
{
    /// <summary>
    /// 新規プロジェクトの親フォルダ、名前、画面数を入力するダイアログ
    /// </summary>
    public class AKNewDocumentForm : Form
    {
        public TextBox documentFolderPathTextBox;
        public TextBox documentNameTextBox;
        public ComboBox screenNumComboBox;
        private Label documentFolderPathLabel;
        private Label documentNameLabel;
        private Label screenNumLabel;
        private Button browseButton;
        private Button okButton;
        private Button cancelButton;

        public AKNewDocumentForm()
        {
            InitializeComponent();

            for (int i = 1; i <= AKToolForm.SCREEN_MAX; ++i)
            {
                screenNumComboBox.Items.Add(i.ToString());
            }
            screenNumComboBox.SelectedIndex = AKToolForm.SCREEN_MAX - 1;
            updateOkButton(this, EventArgs.Empty);
        }

        /// <summary>
        /// OK is enabled once a parent folder and a name are given.
        /// </summary>
        private void updateOkButton(object sender, EventArgs e)
        {
            okButton.Enabled = documentFolderPathTextBox.Text.Trim().Length > 0 && documentNameTextBox.Text.Trim().Length > 0;
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folderBrowser = new FolderBrowserDialog())
            {
                folderBrowser.SelectedPath = documentFolderPathTextBox.Text;
                if (folderBrowser.ShowDialog(this) == DialogResult.OK)
                {
                    documentFolderPathTextBox.Text = folderBrowser.SelectedPath;
                }
            }
        }

        private void InitializeComponent()
        {
            this.documentFolderPathLabel = new Label();
            this.documentFolderPathTextBox = new TextBox();
            this.browseButton = new Button();
            this.documentNameLabel = new Label();
            this.documentNameTextBox = new TextBox();
            this.screenNumLabel = new Label();
            this.screenNumComboBox = new ComboBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // documentFolderPathLabel
            // 
            this.documentFolderPathLabel.AutoSize = true;
            this.documentFolderPathLabel.Location = new Point(12, 15);
            this.documentFolderPathLabel.Name = "documentFolderPathLabel";
            this.documentFolderPathLabel.Text = "Folder:";
            // 
            // documentFolderPathTextBox
            // 
            this.documentFolderPathTextBox.Location = new Point(110, 12);
            this.documentFolderPathTextBox.Name = "documentFolderPathTextBox";
            this.documentFolderPathTextBox.Size = new Size(260, 20);
            this.documentFolderPathTextBox.TabIndex = 0;
            this.documentFolderPathTextBox.TextChanged += new EventHandler(this.updateOkButton);
            // 
            // browseButton
            // 
            this.browseButton.Location = new Point(376, 10);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new Size(30, 23);
            this.browseButton.TabIndex = 1;
            this.browseButton.Text = "...";
            this.browseButton.Click += new EventHandler(this.browseButton_Click);
            // 
            // documentNameLabel
            // 
            this.documentNameLabel.AutoSize = true;
            this.documentNameLabel.Location = new Point(12, 45);
            this.documentNameLabel.Name = "documentNameLabel";
            this.documentNameLabel.Text = "Project name:";
            // 
            // documentNameTextBox
            // 
            this.documentNameTextBox.Location = new Point(110, 42);
            this.documentNameTextBox.Name = "documentNameTextBox";
            this.documentNameTextBox.Size = new Size(296, 20);
            this.documentNameTextBox.TabIndex = 2;
            this.documentNameTextBox.TextChanged += new EventHandler(this.updateOkButton);
            // 
            // screenNumLabel
            // 
            this.screenNumLabel.AutoSize = true;
            this.screenNumLabel.Location = new Point(12, 75);
            this.screenNumLabel.Name = "screenNumLabel";
            this.screenNumLabel.Text = "Screens:";
            // 
            // screenNumComboBox
            // 
            this.screenNumComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.screenNumComboBox.Location = new Point(110, 72);
            this.screenNumComboBox.Name = "screenNumComboBox";
            this.screenNumComboBox.Size = new Size(60, 21);
            this.screenNumComboBox.TabIndex = 3;
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(250, 108);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 25);
            this.okButton.TabIndex = 4;
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(331, 108);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 25);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";
            // 
            // AKNewDocumentForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(418, 145);
            this.Controls.Add(this.documentFolderPathLabel);
            this.Controls.Add(this.documentFolderPathTextBox);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.documentNameLabel);
            this.Controls.Add(this.documentNameTextBox);
            this.Controls.Add(this.screenNumLabel);
            this.Controls.Add(this.screenNumComboBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Name = "AKNewDocumentForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
