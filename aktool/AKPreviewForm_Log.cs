/*
 * Collects log lines in a list and shows them in a virtual-mode ListView inside a tool window. Add
 * only appends rows to the backing list. A 200 ms timer started in OnLoad copies the row count
 * into the view and, with auto-scroll on, scrolls to the newest row; with it off, it keeps the top
 * row where the user left it. When the user closes the window, it calls the close delegate and
 * hides the form, so the same instance and its log stay alive to be shown again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace aktool
{
    /// <summary>
    /// プレビューの追加パーツ、ログ
    /// </summary>
    public class AKPreviewForm_Log : Form
    {
        /// <summary>
        /// Invoked from OnFormClosing each time the user closes the window, before the form hides
        /// itself.
        /// </summary>
        private CloseNotify _closeNotify;           // 閉じるとき通知するデリゲート
        public delegate void CloseNotify();

        //-------------------------------------------------------------------
        // ListViewEX.DoubleBufferedプロパティを設定するためのWindowsAPI
        //-------------------------------------------------------------------
        private const int LVM_FIRST = 0x1000;
        private const int LVM_SETEXTENDEDLISTVIEWSTYLE = LVM_FIRST + 54;
        private const int LVM_GETEXTENDEDLISTVIEWSTYLE = LVM_FIRST + 55;
        private const int LVS_EX_DOUBLEBUFFER = 0;
        private const int WM_HSCROLL = 0x0114;
        private const int WM_VSCROLL = 0x0115;
        [System.Runtime.InteropServices.ComVisible(false)]
        internal class NativeMethods
        {
            [System.Runtime.InteropServices.DllImport("user32.dll")]
            public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);
        }

        //-------------------------------------------------------------------
        // メンバ
        //-------------------------------------------------------------------
        System.Windows.Forms.Timer _timer = null;
        /// <summary>
        /// Backing store for the virtual ListView. Rows added here are not shown until a timer tick
        /// or the auto-scroll checkbox copies Count into VirtualListSize.
        /// </summary>
        private List<ListViewItem> _logItems = new List<ListViewItem>();
        /// <summary>
        /// Mirrors checkBox_autoScroll and is read on every timer tick to choose between following
        /// the newest row and holding the current scroll position.
        /// </summary>
        private bool _autoScroll = true;

        // コントロール
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.Button button_clear;
        private System.Windows.Forms.CheckBox checkBox_autoScroll;
        private System.Windows.Forms.Button button_Close;

        //-------------------------------------------------------------------
        // コンストラクタ
        //-------------------------------------------------------------------
        public AKPreviewForm_Log(CloseNotify closeNotify)
        {
            InitializeComponent();
            _closeNotify = closeNotify;
        }
        //-------------------------------------------------------------------
        // デストラクタ
        //-------------------------------------------------------------------
        ~AKPreviewForm_Log()
        {
        }

        //-------------------------------------------------------------------
        // ロード完了時
        //-------------------------------------------------------------------
        private void OnLoad(object sender, EventArgs e)
        {
            int exstyle = NativeMethods.SendMessage(listView1.Handle, LVM_GETEXTENDEDLISTVIEWSTYLE, 0, IntPtr.Zero);
            exstyle = exstyle;  // 今は使用しない
            NativeMethods.SendMessage(listView1.Handle, LVM_SETEXTENDEDLISTVIEWSTYLE, 0, new IntPtr(exstyle));

            // カラムの追加
            listView1.Columns.Add(Properties.Resources.LogColumn_Num, 50);
            listView1.Columns.Add(Properties.Resources.LogColumn_Time, 60);
            // A width of -2 sizes the last column to fill the rest of the view. OnResize sets it
            // again so the column keeps filling the width.
            listView1.Columns.Add(Properties.Resources.LogColumn_Message, -2);  // 此れからが末端＆自動サイズ

            // In virtual mode the ListView keeps no items of its own and asks
            // OnRetrieveVirtualItem_listview for each visible row by index.
            listView1.VirtualMode = true;       // ログをサポートします

            // チェックを入れる
            checkBox_autoScroll.Checked = true;

            // The timer is created in OnLoad, so rows added before the form first loads just build
            // up in _logItems until the first tick.
            _timer = new System.Windows.Forms.Timer();
            _timer.Interval = 200;
            _timer.Enabled = true;
            _timer.Tick += new EventHandler(delegate (System.Object o, EventArgs arg)
            {
                if (_autoScroll)
                {
                    // The view only scrolls when the count has changed. For example, with 10 rows
                    // shown and 3 added, the size becomes 13 and EnsureVisible(12) shows the last
                    // one.
                    if (listView1.VirtualListSize != _logItems.Count)
                    {
                        listView1.VirtualListSize = _logItems.Count;
                        if (_logItems.Count > 0)        // 複数の呼び出しでも問題ない
                        {
                            listView1.EnsureVisible(_logItems.Count - 1);
                        }
                    }
                }
                else
                {
                    // Saving TopItem and setting it back after the size grows keeps the rows the
                    // user is reading in place while new rows are appended below.
                    ListViewItem item = listView1.TopItem;
                    listView1.VirtualListSize = _logItems.Count;
                    listView1.TopItem = item;
                }
            });
        }

        //-------------------------------------------------------------------
        // インタフェース
        //-------------------------------------------------------------------
        public void Add(String text)
        {
            DateTime day = DateTime.Now;
            // The number is taken before the add, so the first row reads 00000. After Clear, Count
            // is 0 again and numbering restarts from 00000.
            int num = _logItems.Count;
            // {0:00000} pads to five digits, so 42 becomes 00042. Numbers above 99999 are simply
            // printed wider.
            String[] cells = { String.Format("{0:00000}", num), day.ToString(Properties.Resources.LogTimeFormat), String.Format("{0}", text) };
            _logItems.Add(new ListViewItem(cells));
        }

        /// <summary>
        /// Empties both the view and the backing list. It is also used by the Clear button.
        /// </summary>
        public void Clear()
        {
            // The size is set to zero before the list is emptied, so the view never asks for a row
            // that the cleared list no longer has.
            listView1.VirtualListSize = 0;
            _logItems.Clear();
        }

        //-------------------------------------------------------------------
        // ListView仮想モードでのアイテム送出
        //-------------------------------------------------------------------
        private void OnRetrieveVirtualItem_listview(object sender, RetrieveVirtualItemEventArgs e)
        {
            // The index is always in range. VirtualListSize is only ever set to _logItems.Count or
            // to 0, and the list only shrinks in Clear, after the size has been zeroed.
            e.Item = _logItems[e.ItemIndex];
        }
        //-------------------------------------------------------------------
        // 自動スクロールが変更されたら
        //-------------------------------------------------------------------
        private void OnCheckedChanged_autoScroll(object sender, EventArgs e)
        {
            if (checkBox_autoScroll.Checked) {
                // Turning auto-scroll back on jumps to the newest row at once, without waiting for
                // a tick, so the list first takes the rows added since the last tick.
                if (_logItems.Count > 0)        // 複数の呼び出しでも問題ない
                {
                    listView1.VirtualListSize = _logItems.Count;
                    listView1.EnsureVisible(_logItems.Count - 1);
                }
                _autoScroll = true;
            } else {
                _autoScroll = false;
            }

        }
        //-------------------------------------------------------------------
        // クリアボタンクリック
        //-------------------------------------------------------------------
        private void OnClick_clear(object sender, EventArgs e)
        {
            Clear();
        }

        //-------------------------------------------------------------------
        // リサイズ
        //-------------------------------------------------------------------
        private void OnResize(object sender, EventArgs e)
        {
            // サイズにフィットさせ続ける
            if (listView1.Columns.Count > 2)
            {
                // Resize can fire before OnLoad has added the three columns, hence the count
                // check. Index 2 is the message column.
                listView1.Columns[2].Width = -2;
            }
        }

        //-------------------------------------------------------------------
        // プレビュー表示中はすぐ隠す
        //-------------------------------------------------------------------
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // ユーザー操作によるウィンドウのクローズのみキャンセル
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Only a user close is cancelled. Other close reasons, such as shutdown, let the
                // form close normally. Owner must be set, because it is activated before the form
                // hides.
                _closeNotify();
                e.Cancel = true;
                Owner.Activate();
                this.Hide();
            }
        }

        //-------------------------------------------------------------------
        // 閉じる
        //-------------------------------------------------------------------
        private void button_Close_Click(object sender, EventArgs e)
        {
            // Goes through OnFormClosing just like the window's own close box.
            Close();
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The timer is created in code and not added to components, so it has to be disposed
            // separately here.
            if (disposing && (_timer != null))
            {
                _timer.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AKPreviewForm_Log));
            this.listView1 = new System.Windows.Forms.ListView();
            this.button_clear = new System.Windows.Forms.Button();
            this.checkBox_autoScroll = new System.Windows.Forms.CheckBox();
            this.button_Close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listView1
            // 
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.FullRowSelect = true;
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.OnRetrieveVirtualItem_listview);
            // 
            // button_clear
            // 
            resources.ApplyResources(this.button_clear, "button_clear");
            this.button_clear.Name = "button_clear";
            this.button_clear.UseVisualStyleBackColor = true;
            this.button_clear.Click += new System.EventHandler(this.OnClick_clear);
            // 
            // checkBox_autoScroll
            // 
            resources.ApplyResources(this.checkBox_autoScroll, "checkBox_autoScroll");
            this.checkBox_autoScroll.Name = "checkBox_autoScroll";
            this.checkBox_autoScroll.UseVisualStyleBackColor = true;
            this.checkBox_autoScroll.CheckedChanged += new System.EventHandler(this.OnCheckedChanged_autoScroll);
            // 
            // button_Close
            // 
            resources.ApplyResources(this.button_Close, "button_Close");
            this.button_Close.Name = "button_Close";
            this.button_Close.UseVisualStyleBackColor = true;
            this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
            // 
            // AKPreviewForm_Log
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.button_Close);
            this.Controls.Add(this.checkBox_autoScroll);
            this.Controls.Add(this.button_clear);
            this.Controls.Add(this.listView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AKPreviewForm_Log";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Load += new System.EventHandler(this.OnLoad);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.Resize += new System.EventHandler(this.OnResize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
