/*
 * Options dialog for two output folder paths and a wallpaper choice. Each path has a text box with
 * two buttons: a browse button opens a folder picker that starts at the box's current text, and a
 * reset button writes a default path containing the literal $(projectfolder) placeholder. The text
 * boxes and combo box are public, so code outside the form fills them before showing the dialog
 * and reads them afterwards.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using aktool;

namespace aktool
{
    public partial class AKOptionForm : Form
    {
        public AKOptionForm()
        {
            InitializeComponent();
        }

        //! パック出力フォルダフォルダブラウズボタンをクリック
        private void outputPackageBrowseButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();

            // フォルダを指定する際に表示されるメッセージを設定
            folderBrowser.Description = aktool.Properties.Resources.SelectOutputFolderMessage;

            // 初期選択序フォルダを設定
            folderBrowser.SelectedPath = outputPackageFolderTextBox.Text;

            // ダイアログを表示
            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                // The box is written only when the picker returns OK, so cancelling keeps the
                // previous text.
                outputPackageFolderTextBox.Text = folderBrowser.SelectedPath;
            }
        }

        //! アーカイブ出力フォルダブラウズボタンをクリック
        private void outputArchiveFolderBrowseButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();

            // フォルダを指定する際に表示されるメッセージを設定
            folderBrowser.Description = aktool.Properties.Resources.SelectOutputFolderMessage;

            // 初期選択序フォルダを設定
            folderBrowser.SelectedPath = outputArchiveFolderTextBox.Text;

            // ダイアログを表示
            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                // As with the package folder, cancelling leaves the existing text unchanged.
                outputArchiveFolderTextBox.Text = folderBrowser.SelectedPath;
            }
        }

        //! パック出力フォルダを初期化
        private void initializeOutputPackageFolderButton_Click(object sender, EventArgs e)
        {
            // The placeholder is stored as plain text; nothing in this form expands it.
            outputPackageFolderTextBox.Text = @"$(projectfolder)\output";
        }

        //! アーカイブ出力フォルダを初期化
        private void initializeOutputArchiveFolderButton_Click(object sender, EventArgs e)
        {
            // Resets to the bare placeholder, without the output subfolder used for packages.
            outputArchiveFolderTextBox.Text = @"$(projectfolder)";
        }
    }
}
