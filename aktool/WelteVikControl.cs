/*
 * Hosts a WelteVik PlayerTimer that loads a layout, draws it and takes mouse input. LoadLayout
 * builds a new player and hands it three callbacks. LoadLayout_Finish reads the page information,
 * reports it through the page-info delegate and starts the player. Update_Finish reports page
 * changes and repaints after each update, or stops everything when an update fails. Most public
 * accessors return defaults until a layout has been loaded, and the player is disposed when the
 * control is disposed.
 */
using WelteVik;
using System;
using System.Windows.Forms;

namespace aktool
{
    public class WelteVikControl : UserControl
    {
        private System.Windows.Forms.Timer _timer = null;
        // WelteVik
        private PlayerTimer _welteVik = null;
        // レイアウトのページ情報
        private int _currentPage = 0;   // 現在のページ番号
        /// <summary>
        /// The next four fields are filled in by LoadLayout_Finish and are passed together to the
        /// page-info delegate.
        /// </summary>
        private int _desktopPage = 0;   // デスクトップページ番号（家アイコン）
        private int _pageCount = 0;     // 現存ページ数
        /// <summary>
        /// A pageMax of 0 given to LoadLayout is replaced with the page count once loading
        /// finishes.
        /// </summary>
        private int _pageMax = 0;       // 実験用最高ページ規制番号
        private int _pageMin = 0;       // 実験用最低ページ規制番号
                                        // コンポーネントのデザイナを使用するために必要です。
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 設定ファイル用リードオンリー
        /// </summary>
        public bool EnableTopIndicator
        {
            // This property and EnableBottomIndicator read straight from the player without a null
            // check, so LoadLayout must have been called first.
            get { return _welteVik.EnableTopIndicator; }
        }
        /// <summary>
        /// 設定ファイル用リードオンリー
        /// </summary>
        public bool EnableBottomIndicator
        {
            get { return _welteVik.EnableBottomIndicator; }
        }

        // Pageインフォメーションを送る為デリゲート
        public delegate void SetPageInfoDelegate(int count, int current, int home, int max, int min);
        /// <summary>
        /// The default is an empty delegate, so callbacks can call it before
        /// Set_SetPageInfoDelegate has been used.
        /// </summary>
        private SetPageInfoDelegate _setPageInfoDelegate = delegate (int count, int current, int home, int max, int min) { };
        // マウスキャプチャのためのWindowsAPI
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        static extern IntPtr SetCapture(
            IntPtr hwnd
        );
        /// <summary>
        /// Pairs with SetCapture in OnMouseDown. It is called on mouse-up so the capture does not
        /// outlive the press.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        static extern bool ReleaseCapture();

        public WelteVikControl()
        {
            InitializeComponent();
        }
        //---------------------------------------------------
        // 解放
        //---------------------------------------------------
        void OnUnloadControl(object sender, EventArgs e)
        {
            // Attached to Disposed in OnLoad. Base Dispose does not release the player, so this is
            // where it gets disposed.
            if (_welteVik != null)
            {
                _welteVik.Dispose();
                _welteVik = null;
            }
        }
        //---------------------------------------------------
        // system.exec
        //---------------------------------------------------
        private void SystemExecDelg(String message)
        {
            // タイマー更新を止める
            if (_timer != null)
            {
                // If a timer is set, it is held off while the modal message box is open and
                // resumed once the box closes.
                _timer.Enabled = false;
            }
            MessageBox.Show(message, "system.exec");
            // タイマー更新再開
            if (_timer != null)
            {
                _timer.Enabled = true;
            }
        }
        //-------------------------------------------------------
        // 描画
        //-------------------------------------------------------
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_welteVik == null)
            {
                // OnPaintBackground draws nothing, so without a player this white fill is the only
                // thing that clears the control's area.
                e.Graphics.FillRectangle(System.Drawing.Brushes.White, 0, 0, Width, Height);
                return;
            }
            _welteVik.Paint(e.Graphics);
        }
        //-------------------------------------------------------
        // デフォルトの背景塗りを抑止する
        //-------------------------------------------------------
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
        //-------------------------------------------------------
        // コントロールの初期化時に通知するデリゲートを指定
        //-------------------------------------------------------
        public void Set_SetPageInfoDelegate(SetPageInfoDelegate dl)
        {
            // Call this before LoadLayout, because the delegate is first invoked when loading
            // finishes.
            _setPageInfoDelegate = dl;
        }
        //-------------------------------------------------------
        // 日時指定
        //-------------------------------------------------------
        public void SetDateTime(DateTime dateTime)
        {
            if (_welteVik == null)
            {
                return;
            }
            _welteVik.SetDateTime(dateTime);
        }
        //-------------------------------------------------------
        // レイアウトの幅、高さを得る
        // LoadLayout()後に使用可能
        //-------------------------------------------------------
        public int GetWidth()
        {
            // Returns 0 until a layout has been loaded. GetHeight works the same way.
            if (_welteVik == null)
            {
                return 0;
            }
            return _welteVik.Width;
        }
        public int GetHeight()
        {
            if (_welteVik == null)
            {
                return 0;
            }
            return _welteVik.Height;
        }
        //-------------------------------------------------------
        // 描画モードを得る
        //-------------------------------------------------------
        public WelteVik.Player.EnumMode GetMode()
        {
            if (_welteVik == null)
            {
                // Without a player, this returns the EnumMode value that has the number 0.
                return 0;
            }
            return _welteVik.Mode;
        }
        //-------------------------------------------------------
        // 描画モードを設定する
        //-------------------------------------------------------
        public void SetMode(WelteVik.Player.EnumMode mode)
        {
            if (_welteVik == null)
            {
                return;
            }
            _welteVik.Mode = mode;
        }
        //-------------------------------------------------------
        // インジケータの表示位置を得る
        //-------------------------------------------------------
        public WelteVik.Player.EnumIndicatorPos GetIndicatorPos()
        {
            if (_welteVik == null)
            {
                // Without a player, BOTTOM is reported as the indicator position.
                return WelteVik.Player.EnumIndicatorPos.BOTTOM;
            }
            return _welteVik.IndicatorPos;
        }
        //-------------------------------------------------------
        // インジケータの表示位置を設定する
        //-------------------------------------------------------
        public void SetIndicatorPos(WelteVik.Player.EnumIndicatorPos pos)
        {
            if (_welteVik == null)
            {
                return;
            }
            _welteVik.IndicatorPos = pos;
        }
        //-------------------------------------------------------
        // レイアウト更新完了
        //-------------------------------------------------------
        private void Update_Finish(bool ret)
        {
            // A false result from the player means the script failed, and the control is then
            // stopped. On success the page is compared first: for example, if the page goes from 2
            // to 3, the delegate gets (count, 3, home, max, min). Refresh then repaints at once.
            if (ret)
            {
                // ページの値が変わっていたら更新関数を呼びだす
                int p = _welteVik.GetCurrentPage();
                if (_currentPage != p)
                {
                    _currentPage = p;
                    _setPageInfoDelegate(_pageCount, _currentPage, _desktopPage, _pageMax, _pageMin);
                }
                Refresh();
            }
            else
            {
                // スクリプトで何かエラーが発生した場合は動作を停止する
                Stop();
            }
        }
        //-------------------------------------------------------
        // スキン読み込み完了
        //-------------------------------------------------------
        private void LoadLayout_Finish(bool ret)
        {
            // リソース登録完了
            if (ret)
            {
                // Runs only on success. On failure the fields keep their old values, nothing is
                // reported and the player is not started.
                _currentPage = _welteVik.GetCurrentPage();
                _desktopPage = _welteVik.GetDesktopPageIndex();
                _pageCount = _welteVik.GetPageCount();
                // For example, with pageMax 0 and 5 pages, _pageMax becomes 5. A non-zero value is
                // left as given.
                if (_pageMax == 0)      // 0は現存数を最大値にする
                {
                    _pageMax = _pageCount;
                }
                _pageMin = _welteVik.GetPageMin();
                // ページ数や現在のページ数（初期表示では最小ページ番号）を通知するデリゲートをコールする
                _setPageInfoDelegate(_pageCount, _currentPage, _desktopPage, _pageMax, _pageMin);
                // 実行（スクリプトに従ってレイアウト更新を開始する）
                _welteVik.Start();
                // The delegate is invoked and Start is called before this repaint is requested.
                Invalidate();
            }
        }

        /// <summary>
        /// pageMax is stored before the player is built, so LoadLayout_Finish can read it. Any
        /// earlier player is disposed first. On a false result, _welteVik still holds the new
        /// player whose Load failed.
        /// </summary>
        public bool LoadLayout(String meta, String layout, String resource, Control logControl, PlayerTimer.ScriptLogDelegate scriptLogDelg, int pageMax)
        {
            _pageMax = pageMax;
            if (_welteVik != null)
            {
                _welteVik.Dispose();
            }
            _welteVik = new PlayerTimer(this, LoadLayout_Finish, Update_Finish, SystemExecDelg, logControl, scriptLogDelg);
            if (!_welteVik.Load(meta, layout, resource, pageMax))
            {
                return false;
            }
            return true;
        }

        //-------------------------------------------------------
        // 停止
        //-------------------------------------------------------
        public void Stop()
        {
            // The timer is disposed and set to null, so SystemExecDelg has nothing to restart
            // afterwards. The player is only stopped here, not disposed.
            if (_timer != null)
            {
                _timer.Enabled = false;
                _timer.Dispose();
                _timer = null;
            }
            if (_welteVik != null)
            {
                _welteVik.Stop();
            }
        }

        //-------------------------------------------------------
        // コントロール生成
        //-------------------------------------------------------
        private void OnLoad(object sender, EventArgs e)
        {
            // Disposal of the player is hooked here, so it happens only for a control that has
            // been loaded.
            this.Disposed += new EventHandler(this.OnUnloadControl);
            AKPreviewForm2 p = AKPreviewForm2._mainForm;
        }

        //-------------------------------------------------------
        // マウスダウン
        //-------------------------------------------------------
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (_welteVik == null)
            {
                return;
            }
            // Capturing the mouse sends the matching mouse-up to this control even when the button
            // is released outside it.
            SetCapture(Handle);
            _welteVik.LButtonDown(e.X, e.Y);
        }
        //-------------------------------------------------------
        // マウスアップ
        //-------------------------------------------------------
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (_welteVik == null)
            {
                return;
            }
            ReleaseCapture();
            _welteVik.LButtonUp(e.X, e.Y);
        }
        //-------------------------------------------------------
        // マウスムーブ
        //-------------------------------------------------------
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_welteVik == null)
            {
                return;
            }
            _welteVik.MouseMove(e.X, e.Y);
        }
        //-------------------------------------------------------
        // マウスリーブ
        //-------------------------------------------------------
        protected override void OnMouseLeave(EventArgs e)
        {
            if (_welteVik == null)
            {
                return;
            }
            _welteVik.MouseLeave();
        }
        //
        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // The player is not released here. OnUnloadControl does that through the Disposed
            // event.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UserControl1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PlayerControl";
            this.Load += new System.EventHandler(OnLoad);


            this.ResumeLayout(false);

        }

        #endregion
    }
}
