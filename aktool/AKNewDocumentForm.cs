using System;
using System.IO;
using System.Windows.Forms;

namespace aktool
{
    /// <summary>
    /// 新規プロジェクトの親フォルダ、名前、画面数を入力するダイアログ
    /// </summary>
    public partial class AKNewDocumentForm : Form
    {
        public AKNewDocumentForm()
        {
            InitializeComponent();

            // The counts the screen selector offers: 1, 3, 5 and 7, with 7 selected.
            for (int i = 1; i <= AKToolForm.SCREEN_MAX; i += 2)
            {
                screenNumComboBox.Items.Add(i.ToString());
            }
            screenNumComboBox.SelectedIndex = screenNumComboBox.Items.Count - 1;
            updateOkButton(this, EventArgs.Empty);
        }

        /// <summary>
        /// OK is enabled once a parent folder and a name are given.
        /// </summary>
        private void updateOkButton(object sender, EventArgs e)
        {
            okButton.Enabled = documentFolderPathTextBox.Text.Trim().Length > 0 && documentNameTextBox.Text.Trim().Length > 0;
        }

        /// <summary>
        /// OK closes the dialog only for a name that is a file name and whose
        /// &lt;parent&gt;/&lt;name&gt;/&lt;name&gt;.akproj does not exist yet. Otherwise a message says
        /// why and the dialog stays open.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            string documentName = documentNameTextBox.Text;
            string message = null;
            if (documentName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                message = string.Format(Properties.Resources.InvalidProjectNameMessage, documentName);
            }
            else if (File.Exists(Path.Combine(Path.Combine(documentFolderPathTextBox.Text, documentName), documentName + ".akproj")))
            {
                message = string.Format(Properties.Resources.ProjectExistsMessage, documentName);
            }
            if (message != null)
            {
                MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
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
    }
}
