/*
 * Dialog that shows output text in a read-only box, which a caller-supplied ShowAction fills once
 * the form is displayed.
 */
using System;
using System.Windows.Forms;

namespace aktool {
    // 出力メッセージ表示フォーム
    public partial class AKOutputMessageForm : Form {
        // 表示メソッドコールバック
        public Action<TextBox> ShowAction { get; set; }

        public AKOutputMessageForm() {
            ShowAction = null;
            InitializeComponent();
            // Close stays disabled until OnShown has run ShowAction.
            closeButton.Enabled = false;
        }

        protected override void OnShown(EventArgs e) {
            base.OnShown(e);
            // メッセージ更新コールバック
            if (ShowAction != null) {
                ShowAction(outputTextBox);
            }
            closeButton.Enabled = true;

        }
    }
}
