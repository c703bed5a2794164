/*
 * Dialog prefilled from the main form's preset providers for Japanese and English and its preset
 * provider ID. Pressing OK builds a new AKProvider for each language from the text boxes and
 * stores the ID, and the caller reads both properties after ShowDialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace aktool
{
    /// <summary>
    /// 言語別のプリセットプロバイダ名・URLとプロバイダIDを編集するダイアログ
    /// </summary>
    public partial class AKProviderPresetForm : Form
    {
        /// <summary>
        /// The edited providers by language (ja_JP, en_US), filled when OK is pressed.
        /// </summary>
        public Dictionary<string, AKMeta.AKProvider> LangAndProviders { get; private set; }
        /// <summary>
        /// The edited provider ID, filled when OK is pressed.
        /// </summary>
        public string ID { get; private set; }

        public AKProviderPresetForm()
        {
            InitializeComponent();

            // Starting empty means a cancelled dialog leaves an empty dictionary and ID rather
            // than null.
            LangAndProviders = new Dictionary<string, AKMeta.AKProvider>();
            ID = string.Empty;
            // Without a main form, every box stays empty.
            AKToolForm form = AKToolForm.Form;
            if (form != null)
            {
                AKMeta.AKProvider provider;
                // A language missing from the presets leaves its name and URL boxes empty.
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

        /// <summary>
        /// Runs as OK closes the dialog and always writes both languages, even from empty boxes,
        /// replacing any earlier result.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            LangAndProviders[AKToolForm.XML_JAPANESE_STRING] = new AKMeta.AKProvider(japaneseNameTextBox.Text, japaneseURLTextBox.Text);
            LangAndProviders[AKToolForm.XML_ENGLISH_STRING] = new AKMeta.AKProvider(englishNameTextBox.Text, englishURLTextBox.Text);
            ID = idTextBox.Text;
        }
    }
}
