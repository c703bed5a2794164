/*
 * Shows a layout preview: a player control with a toolbar and a menu bar, plus separate log and
 * time-setting windows owned by this form. Play stores the three file paths, loads them into the
 * player, rebuilds the indicator choices, reapplies the checked mode and resizes the window; the
 * page-count menus call Play again with a new page maximum. Toolbar buttons and their matching
 * menu items share handlers, which tell the two apart by sender. Two flags stop handlers from
 * re-entering when they set Checked or SelectedIndex themselves, and _stateLock is shared by the
 * indicator, log and time handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace aktool
{
   public partial class AKPreviewForm2 : Form
   {
      // Formにアクセスするスタティック変数
      public static AKPreviewForm2 _mainForm;
      // フォームクラス
      private bool _buttonLock;
      /// <summary>
      /// Created in the constructor with LogCloseNotify as its close callback, so closing the log
      /// window clears the toolbar check.
      /// </summary>
      private AKPreviewForm_Log _logForm;
      private AKPreviewForm_Time _timeForm;
      /// <summary>
      /// Holds the page context menu last built by toolStripLabel_page_Click.
      /// </summary>
      private ContextMenu _pageMenu;

      // ファイル名
      private string _metaFilePath;
      /// <summary>
      /// The paths are kept so that choosing a page count can call Play again with the same files.
      /// </summary>
      private string _layoutFilePath;
      private string _resourceFilePath;

      // メニュー
      private bool _stateLock;


      // 着せ替え画面用ファイルのパスを記憶する
      public AKPreviewForm2()
      {
         // メインウインドウ用スタティック変数設定
         _mainForm = this;

         // ログフォーム作成
         _logForm = new AKPreviewForm_Log(LogCloseNotify);
         // 時間設計フォーム作成
         _timeForm = new AKPreviewForm_Time(SetDatetimeCloseNotify, SetDatetimeNotify);


         this.InitializeComponent();

         // 初期化
         _metaFilePath = "";
			_layoutFilePath = "";
         _resourceFilePath = "";

         // 更新監視
			var document = AKToolForm.Document;
			// With no document, no observer is registered and the preview never refreshes on
			// document updates.
			if (document != null)
			{
				document.AddUpdateObserver((sender, param, hint) =>
				{
					// Only updates that carry the Previewer flag matter here; any other
					// combination of flags is ignored.
					if (!((param & AKToolDocument.UpdateViewParam.Previewer) == AKToolDocument.UpdateViewParam.Previewer))
					{
						return;
					}

               // A hidden preview is not refreshed.
               if (this.Visible == false)
                  return;

					if (AKToolForm.Form != null)
					{
						AKToolForm.Form.PreviewLayout();
					}
				});
			}
      }

      // ログクローズイベント
      public void LogCloseNotify()
      {
         // Setting this raises OnCheckedChanged_log, which takes its else branch and hides the log
         // window.
         toolStripButton_log.Checked = false;
      }

      // 時刻クローズイベント
      public void SetDatetimeCloseNotify()
      {
         toolStripButton_time.Checked = false;
      }

      // 時刻通知
      public void SetDatetimeNotify( DateTime dateTime )
      {
         playerControl1.SetDateTime(dateTime);
      }

      // プレビュー再生
      public void Play(string metaFilePath, string layoutFilePath, string resourceFilePath, int pageMax)
      {
			// レゾースファイルパス
			_metaFilePath = metaFilePath;
         _layoutFilePath = layoutFilePath;
         _resourceFilePath = resourceFilePath;

         // アップロードリソース読み込み
         if( playerControl1.LoadLayout(metaFilePath, layoutFilePath, resourceFilePath, _logForm, 
            _logForm.Add, pageMax) == false )
            return;

         // 表示モード設定
         toolStripComboBox_indicatorPos.Items.Clear();
         // Item order is "none", then "upper" if the top indicator is available, then "lower" if
         // the bottom one is. With only a bottom indicator the list is [none, lower], so index 1
         // means lower.
         toolStripComboBox_indicatorPos.Items.Add(Properties.Resources.IndicatorNonDisplay);
         if (playerControl1.EnableTopIndicator)
            toolStripComboBox_indicatorPos.Items.Add(Properties.Resources.IndicatorUpper);
         if (playerControl1.EnableBottomIndicator)
            toolStripComboBox_indicatorPos.Items.Add(Properties.Resources.IndicatorLower);

         // Index 1 is the first indicator the layout offers: upper when the top exists, otherwise
         // lower.
         if (playerControl1.EnableTopIndicator == false && playerControl1.EnableBottomIndicator == false)
            toolStripComboBox_indicatorPos.SelectedIndex = 0;
         else
            toolStripComboBox_indicatorPos.SelectedIndex = 1;

			// 各モードのチェックを反映
			if (toolStripButton_home.Checked)
            playerControl1.SetMode(WelteVik.Player.EnumMode.DRAWER);
			else if (toolStripButton_trash.Checked)
            playerControl1.SetMode(WelteVik.Player.EnumMode.TRASHBOX);
			else if (toolStripButton_lock.Checked)
            playerControl1.SetMode(WelteVik.Player.EnumMode.LOCK);

         // Pushes the combo's current text to the player so the player's indicator position
         // matches the selection.
         OnSelectedIndexChanged_indicatorPos(toolStripComboBox_indicatorPos, null);

         // The window height adds the toolbar and menu heights, so the player area is exactly the
         // layout size.
         this.ClientSize = new Size(playerControl1.GetWidth(), playerControl1.GetHeight() + toolStrip1.Height + menuStrip1.Height);
         _logForm.Clear();

         // ログフォーム座標
         _logForm.Left = Left + Width;
         // The companion windows are placed against the right edge of this window, top-aligned.
         _logForm.Top = Top;

         // 時刻フォーム座標
         _timeForm.Left = Left + Width;
         _timeForm.Top = Top;
      }


      // load
      void OnLoad(object sender, EventArgs e)
      {
			// ページ情報取得処理
			playerControl1.Set_SetPageInfoDelegate((int count, int current, int home, int max, int min) =>
			{
				// GUI情報更新
				toolStripLabel_page.Init(count, current, home, max, min);
			});

			// ドロップ許可
			this.AllowDrop = true;

			// ボタン初期化
			toolStripButton_lock.Checked = false;
			// This raises OnCheckedChanged_Mode with the home button as sender, which puts the
			// player into DRAWER mode.
			toolStripButton_home.Checked = true;
			toolStripButton_trash.Checked = false;

			// 別ウインドウにしているので開始位置をスタートじゃなくマニュアルにする
			_logForm.StartPosition = FormStartPosition.Manual;
			_logForm.Owner = this;

			// 別ウインドウにしているので開始位置をスタートじゃなくマニュアルにする
			_timeForm.StartPosition = FormStartPosition.Manual;
			_timeForm.Owner = this;

			// ログを表示
			_stateLock = true;
			// With _stateLock set, OnCheckedChanged_log returns at once, so only the check mark
			// changes; OnVisibleChanged shows the log window later.
			toolStripButton_log.Checked = true;
			_stateLock = false;

			//
			// メニュー設定
			//
			ToolStripMenuItem_MenuClose.Click += delegate(object obj, EventArgs arg) {
				this.Close();
            };

			// The menu items are not check-on-click, so their marks are copied from the player's
			// current mode each time the menu opens.
			ToolStripMenuItem_View.DropDownOpening += delegate(object obj, EventArgs arg) {
				switch (playerControl1.GetMode())
				{
					case WelteVik.Player.EnumMode.DRAWER:			// ホームボタンモード設定
						ToolStripMenuItem_MenuHome.Checked = true;
						ToolStripMenuItem_MenuTrash.Checked = false;
						ToolStripMenuItem_MenuLock.Checked = false;
						break;
					case WelteVik.Player.EnumMode.TRASHBOX:		// ゴミ箱モード
						ToolStripMenuItem_MenuHome.Checked = false;
						ToolStripMenuItem_MenuTrash.Checked = true;
						ToolStripMenuItem_MenuLock.Checked = false;
						break;
					case WelteVik.Player.EnumMode.LOCK:		// ロック
						ToolStripMenuItem_MenuHome.Checked = false;
						ToolStripMenuItem_MenuTrash.Checked = false;
						ToolStripMenuItem_MenuLock.Checked = true;
						break;
					default:						// なにもしない
						break;
				}
			};

			// Marks reflect whether each window is visible now, and OnCheckedChanged_log and
			// OnCheckedChanged_time read these marks on click.
			ToolStripMenuItem_Tool.DropDownOpening += delegate(object obj, EventArgs arg) {
				if( _timeForm.Visible )
					ToolStripMenuItem_MenuTime.Checked = true;
				else
					ToolStripMenuItem_MenuTime.Checked = false;

				if( _logForm.Visible )
					ToolStripMenuItem_MenuLog.Checked = true;
				else
					ToolStripMenuItem_MenuLog.Checked = false;
			};

			// The list is rebuilt on every opening and offers only odd counts. With PageCount 5 it
			// shows 1, 3 and 5. The entry equal to PageMax is checked, and entries below PageMin
			// are disabled.
			ToolStripMenuItem_KisekaeSetting.DropDownOpening += delegate(object obj, EventArgs arg) {
				ToolStripMenuItem_ScreenNum.DropDownItems.Clear();
				for( int i=0; i<toolStripLabel_page.PageCount; i++ )
				{
					if( ((i+1) % 2) == 1 )
					{
						ToolStripMenuItem tsmi = new ToolStripMenuItem(string.Format("{0}",i+1));
						if( toolStripLabel_page.PageMax == (i+1) )
							tsmi.Checked = true;
						if( toolStripLabel_page.PageMin > (i+1) )
							tsmi.Enabled = false;
						tsmi.Click += delegate(object o, EventArgs ev) {
							// ページ番号を取得
							int pageMax = int.Parse(((ToolStripMenuItem)o).Text);
							Play(_metaFilePath, _layoutFilePath, _resourceFilePath, pageMax);
						};
						ToolStripMenuItem_ScreenNum.DropDownItems.Add(tsmi);
					}
				}
			};

			// An indicator the loaded layout lacks cannot be chosen from the menu.
			ToolStripMenuItem_MenuIndicator.DropDownOpening += delegate(object obj, EventArgs arg) {
				if (playerControl1.EnableTopIndicator)
					ToolStripMenuItem_MenuIndicatorTop.Enabled = true;
				else
					ToolStripMenuItem_MenuIndicatorTop.Enabled = false;
				if (playerControl1.EnableBottomIndicator)
					ToolStripMenuItem_MenuIndicatorBottom.Enabled = true;
				else
					ToolStripMenuItem_MenuIndicatorBottom.Enabled = false;

				// Any position other than TOP or BOTTOM is shown as disabled.
				switch( playerControl1.GetIndicatorPos() )
				{
					case WelteVik.Player.EnumIndicatorPos.TOP:			// 上表示
						ToolStripMenuItem_MenuIndicatorTop.Checked = true;
						ToolStripMenuItem_MenuIndicatorBottom.Checked = false;
						ToolStripMenuItem_MenuIndicatorDisable.Checked = false;
						break;
					case WelteVik.Player.EnumIndicatorPos.BOTTOM:			// 下表示
						ToolStripMenuItem_MenuIndicatorTop.Checked = false;
						ToolStripMenuItem_MenuIndicatorBottom.Checked = true;
						ToolStripMenuItem_MenuIndicatorDisable.Checked = false;
						break;
					case WelteVik.Player.EnumIndicatorPos.DISABLE:	// なにもしない
					default:
						ToolStripMenuItem_MenuIndicatorTop.Checked = false;
						ToolStripMenuItem_MenuIndicatorBottom.Checked = false;
						ToolStripMenuItem_MenuIndicatorDisable.Checked = true;
						break;
				}
			};
      }

      // 開閉通知
      protected override void OnVisibleChanged( EventArgs e )
      {
         // When the window appears, each companion window is shown or hidden according to its
         // toolbar check. When the window is hidden, playback stops and both companions are
         // hidden.
         if (this.Visible)
         {
				if (toolStripButton_log.Checked)
            {
               // ログフォーム座標
               _logForm.Left = Left + Width;
               _logForm.Top = Top;
               _logForm.Show();
            }
            else
            {
               _logForm.Hide();
            }


            if (toolStripButton_time.Checked)
            {
               // 時刻フォーム座標
               _timeForm.Left = Left + Width;
               _timeForm.Top = Top;
               _timeForm.Show();
            }
            else
            {
               _timeForm.Hide();
            }
         }
         else
         {
            playerControl1.Stop();

            _logForm.Hide();
            _timeForm.Hide();
         }
         base.OnVisibleChanged(e);
      }

      // ボタンのチェック状態元変更処理
      private void OnCheckedChanged_Mode(object sender, EventArgs e)
      {
         // Setting Checked on the other buttons raises this handler again; the flag makes those
         // nested calls return at once.
         if (_buttonLock)
            return;
         _buttonLock = true;

			if (sender == toolStripButton_lock || sender == ToolStripMenuItem_MenuLock)
			{
            playerControl1.SetMode(WelteVik.Player.EnumMode.LOCK);
				toolStripButton_lock.Checked = true;
				toolStripButton_home.Checked = false;
				toolStripButton_trash.Checked = false;
			}
			else if (sender == toolStripButton_home || sender == ToolStripMenuItem_MenuHome)
			{
            playerControl1.SetMode(WelteVik.Player.EnumMode.DRAWER);
				toolStripButton_lock.Checked = false;
				toolStripButton_trash.Checked = false;
				// Home is set even when it was just unchecked by a click on the already-checked
				// button, so exactly one mode button stays checked after any click.
				toolStripButton_home.Checked = true;
			}
			else if (sender == toolStripButton_trash || sender == ToolStripMenuItem_MenuTrash)
			{
            playerControl1.SetMode(WelteVik.Player.EnumMode.TRASHBOX);
				toolStripButton_trash.Checked = true;
				toolStripButton_lock.Checked = false;
				toolStripButton_home.Checked = false;
			}
         _buttonLock = false;
      }

      // インジケータ切り替え
      private void OnSelectedIndexChanged_indicatorPos(object sender, EventArgs e)
      {
         // Setting SelectedIndex below raises SelectedIndexChanged again; the flag turns that
         // nested call into a no-op.
         if (_stateLock)
            return;
         _stateLock = true;

         // ローカル変数で参照
         string state = "";
         // Only the combo supplies text. Menu items leave state empty and are matched by sender
         // instead.
         if (sender.GetType() == typeof(ToolStripComboBox))
            state = ((ToolStripComboBox)sender).Text;

         if ((state.CompareTo(Properties.Resources.IndicatorUpper) == 0) ||
            (sender == ToolStripMenuItem_MenuIndicatorTop) )
         {
            toolStripComboBox_indicatorPos.SelectedIndex = 1;
            playerControl1.SetIndicatorPos(WelteVik.Player.EnumIndicatorPos.TOP);
         }
         else if ((state.CompareTo(Properties.Resources.IndicatorLower) == 0) ||
            (sender == ToolStripMenuItem_MenuIndicatorBottom) )
         {
            // Lower sits at index 2 only when an upper entry precedes it. Choosing Bottom in a
            // layout without a top indicator selects index 1.
            if (playerControl1.EnableTopIndicator)
               toolStripComboBox_indicatorPos.SelectedIndex = 2;
            else
               toolStripComboBox_indicatorPos.SelectedIndex = 1;

            playerControl1.SetIndicatorPos(WelteVik.Player.EnumIndicatorPos.BOTTOM);
         }
         else
         {
            // Any other text, including an empty one, and the Disable menu item select index 0 and
            // turn the indicator off.
            toolStripComboBox_indicatorPos.SelectedIndex = 0;
            playerControl1.SetIndicatorPos(WelteVik.Player.EnumIndicatorPos.DISABLE);
         }

         _stateLock = false;
      }

      // フォームクローズ処理
      protected override void OnFormClosing(FormClosingEventArgs e)
      {
         // When the user closes the window, it is hidden instead of closed and the owner is
         // activated, so the companion windows and player survive for the next preview. Owner is
         // dereferenced here, so the form needs an owner by then.
         if( e.CloseReason == CloseReason.UserClosing )
         {
            e.Cancel = true;
            Owner.Activate();
            Hide();
            return;
         }

         // Other close reasons close the form normally.
         base.OnFormClosing(e);
      }

      // ログボタンのチェック
      private void OnCheckedChanged_log(object sender, EventArgs e)
      {
         if (_stateLock)
            return;
         _stateLock = true;
         // The toolbar button passes its new state. The menu item still carries the mark set when
         // the Tool menu opened, so false there means the log is hidden and should be shown.
         if ((sender == toolStripButton_log && toolStripButton_log.Checked == true) ||
            (sender == ToolStripMenuItem_MenuLog && ToolStripMenuItem_MenuLog.Checked == false))
         {
            toolStripButton_log.Checked = true;
            _logForm.Show();
				// Focus returns to the preview after the log window is shown.
				Activate();
			}
         else
         {
            toolStripButton_log.Checked = false;
            _logForm.Hide();
         }
         _stateLock = false;
      }

      // 時刻設定ボタンのチェック
      private void OnCheckedChanged_time(object sender, EventArgs e)
      {
         if (_stateLock)
            return;
         _stateLock = true;
         // Uses the same rule as the log handler: the toolbar button's new state, or the inverse
         // of the menu mark set when the menu opened.
         if ((sender == toolStripButton_time && toolStripButton_time.Checked == true) ||
            ( sender == ToolStripMenuItem_MenuTime && ToolStripMenuItem_MenuTime.Checked == false ))
         {
            toolStripButton_time.Checked = true;
            _timeForm.Show();
				Activate();
			}
         else
         {
            toolStripButton_time.Checked = false;
            _timeForm.Hide();
         }
         _stateLock = false;
      }

      // デスクトップ数クリック時
      private void toolStripLabel_page_Click(object sender, EventArgs e)
      {
         // Only the menu last shown is kept; the one before it is released here.
         if (_pageMenu != null)
            _pageMenu.Dispose();
         // The entries match the page-count menu: odd counts only, the current maximum checked and
         // counts below the minimum disabled.
         ContextMenu m = new ContextMenu();
         _pageMenu = m;

         // The disabled first item serves as a title only.
         MenuItem mi = new MenuItem(Properties.Resources.PageCtrlMenuTitle);
         mi.Enabled = false;
         m.MenuItems.Add(mi);

         for (int i = 0; i < toolStripLabel_page.PageCount; i++)
         {
            if ((i + 1) % 2 == 1)
            {
               mi = new MenuItem(string.Format("{0}", i + 1));
               if (toolStripLabel_page.PageMax == (i + 1))
                  mi.Checked = true;
               if (toolStripLabel_page.PageMin > (i + 1))
                  mi.Enabled = false;
               mi.Click += delegate(object o, EventArgs ev) {
                  // ページ番号を取得
                  int pageMax = int.Parse(((MenuItem)o).Text);
                  Play(_metaFilePath, _layoutFilePath, _resourceFilePath, pageMax);
               };
               m.MenuItems.Add(mi);
            }
         }
         // The cursor's screen position is converted to client coordinates, so the menu opens at
         // the pointer.
         m.Show(this, this.PointToClient(new Point(Cursor.Position.X, Cursor.Position.Y)));
      }
   }
}
