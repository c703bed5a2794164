using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace aktool
{
    /// <summary>
    /// 言語別のプリセットプロバイダ名・URLとプロバイダIDを編集するダイアログ
    /// </summary>
    public class AKProviderPresetForm : Form
    {
        /// <summary>
        /// The edited providers by language (ja_JP, en_US), filled when OK is pressed.
        /// </summary>
        public Dictionary<string, AKMeta.AKProvider> LangAndProviders { get; private set; }
        /// <summary>
        /// The edited provider ID, filled when OK is pressed.
        /// </summary>
        public string ID { get; private set; }

        private TextBox japaneseNameTextBox;
        private TextBox japaneseURLTextBox;
        private TextBox englishNameTextBox;
        private TextBox englishURLTextBox;
        private TextBox idTextBox;
        private Button okButton;
        private Button cancelButton;

        public AKProviderPresetForm()
        {
            InitializeComponent();

            LangAndProviders = new Dictionary<string, AKMeta.AKProvider>();
            ID = string.Empty;
            AKToolForm form = AKToolForm.Form;
            if (form != null)
            {
                AKMeta.AKProvider provider;
                if (form.LangAndPresetProviders.TryGetValue(AKToolForm.XML_JAPANESE_STRING, out provider))
                {
                    japaneseNameTextBox.Text = provider.Name.String;
                    japaneseURLTextBox.Text = provider.URL.String;
                }
                if (form.LangAndPresetProviders.TryGetValue(AKToolForm.XML_ENGLISH_STRING, out provider))
                {
                    englishNameTextBox.Text = provider.Name.String;
                    englishURLTextBox.Text = provider.URL.String;
                }
                if (form.PresetProviderID != null)
                {
                    idTextBox.Text = form.PresetProviderID.String;
                }
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            LangAndProviders[AKToolForm.XML_JAPANESE_STRING] = new AKMeta.AKProvider(japaneseNameTextBox.Text, japaneseURLTextBox.Text);
            LangAndProviders[AKToolForm.XML_ENGLISH_STRING] = new AKMeta.AKProvider(englishNameTextBox.Text, englishURLTextBox.Text);
            ID = idTextBox.Text;
        }

        private TextBox addRow(string text, int row)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(12, 15 + row * 30);
            label.Text = text;
            this.Controls.Add(label);

            TextBox textBox = new TextBox();
            textBox.Location = new Point(170, 12 + row * 30);
            textBox.Size = new Size(300, 20);
            textBox.TabIndex = row;
            this.Controls.Add(textBox);
            return textBox;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.japaneseNameTextBox = addRow("Provider name (Japanese):", 0);
            this.japaneseURLTextBox = addRow("Provider URL (Japanese):", 1);
            this.englishNameTextBox = addRow("Provider name (English):", 2);
            this.englishURLTextBox = addRow("Provider URL (English):", 3);
            this.idTextBox = addRow("Provider ID:", 4);
            // 
            // okButton
            // 
            this.okButton = new Button();
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(314, 165);
            this.okButton.Size = new Size(75, 25);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton = new Button();
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(395, 165);
            this.cancelButton.Size = new Size(75, 25);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "Cancel";
            // 
            // AKProviderPresetForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(482, 202);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Name = "AKProviderPresetForm";
            this.Text = "Preset provider info";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
