/*
 * User control that shows the document's screens on a canvas, with a screen-count combo box and a
 * checkbox that fixes the count. The constructor registers an observer on the document that
 * refreshes the canvas, syncs the checkbox and rebuilds the combo box whenever an update carries
 * the ScreenSelector flag. The two lock fields are raised while the observer sets control values,
 * so the change handlers return early instead of writing those values back to the document.
 * Changes made by the user go to ChangeScreenNum and SetScreenNumFix.
 */
using System;
using System.Windows.Forms;
using aktool;
using Calrato.Japan.Windows.AcControls.StructuredGraphics;

namespace aktool
{
    public partial class AKScreenSelector : UserControl
    {
        /// <summary>
        /// True only while the observer sets the combo box selection.
        /// </summary>
        protected bool isScreenNumComboBoxLocked;
        protected bool isScreenNumFixCheckBoxLocked;

        public AKScreenSelector()
        {
            InitializeComponent();

            //
            // ドキュメント初期化
            //
            AKToolDocument doc = AKToolForm.Document;

            // With no document at construction, no observer is added and the controls are never
            // synced.
            if (doc != null)
            {
                doc.AddUpdateObserver((sender, param, hint) =>
                {
                    // The document is read again at callback time rather than taken from the
                    // captured doc.
                    AKToolDocument d = AKToolForm.Document;

                    // Bit test: other update flags without ScreenSelector leave this control
                    // untouched.
                    if ((param & AKToolDocument.UpdateViewParam.ScreenSelector) == AKToolDocument.UpdateViewParam.ScreenSelector)
                    {
                        screenCanvas.RefreshScreens();

                        isScreenNumFixCheckBoxLocked = true;
                        screenNumFixCheckBox.Checked = d.IsFixedScreenNum;
                        isScreenNumFixCheckBoxLocked = false;

                        // The combo box is rebuilt unless the hint is
                        // UpdateCanvasParam.NoScreenNumCombobox.
                        bool   isUpdateScreenNumComboBox = true;
                        if (hint is UpdateCanvasParam)
                        {
                            UpdateCanvasParam n = (UpdateCanvasParam)hint;
                            if (n == UpdateCanvasParam.NoScreenNumCombobox)
                            {
                                isUpdateScreenNumComboBox = false;
                            }
                        }

                        if (isUpdateScreenNumComboBox)
                        {
                            screenNumComboBox.Items.Clear();
                            // Adds the items "1", "3", "5" and "7". The entry shown is the screen
                            // count minus one, so with 4 screens "3" at index 1 is selected.
                            // Counts other than 2, 4, 6 or 8 leave no item selected.
                            for(int i = 1 ; i <= 7 ; i += 2)
                            {
                                screenNumComboBox.Items.Add(i.ToString());
                                if (d.Screens.Count == i + 1)
                                {
                                    isScreenNumComboBoxLocked = true;
                                    screenNumComboBox.SelectedIndex = screenNumComboBox.Items.Count - 1;
                                    isScreenNumComboBoxLocked = false;
                                }
                            }
                        }
                    }
                });
            }
        }

        // UpdateView()のヒント用
        public enum UpdateCanvasParam
        {
            NoScreenNumCombobox    ///< スクリーン個数コンボボックスの更新無し
        }

        //! スクリーン個数が変化した
        private void screenNumComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isScreenNumComboBoxLocked)
            {
                return;
            }

            AKToolDocument d = AKToolForm.Document;
            if (d == null)
            {
                return;
            }

            // The initial value is overwritten by TryParse, and the branch runs only when parsing
            // succeeds.
            int screenNumPhone = d.Screens.Count - 1;
            if (int.TryParse(screenNumComboBox.SelectedItem.ToString(), out screenNumPhone))
            {
                // 変更前と変更後の個数が同じ
                if (screenNumPhone == (d.Screens.Count - 1))
                {
                    return;
                }

                // 減らした
                if (screenNumPhone < (d.Screens.Count - 1))
                {
                    // The message is informational only, and the reduction still goes ahead.
                    MessageBox.Show(
                        aktool.Properties.Resources.ChangeScreenWarningMessage,
                        Application.ProductName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }

                // Receives the selected number, for example 5 when "5" is chosen with 4 screens.
                d.ChangeScreenNum(screenNumPhone);
            }
        }

        //! スクリーン個数を編集できないようにする
        private void screenNumFixCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Ignores changes made by the observer while it mirrors IsFixedScreenNum.
            if (isScreenNumFixCheckBoxLocked)
            {
                return;
            }

            AKToolDocument d = AKToolForm.Document;
            if (d == null)
            {
                return;
            }

            d.SetScreenNumFix(screenNumFixCheckBox.Checked);
        }

    }
}
