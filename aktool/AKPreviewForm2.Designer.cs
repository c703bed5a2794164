using System.Drawing;
using System.Windows.Forms;

namespace aktool
{
    public partial class AKPreviewForm2 : Form
    {
        ToolStrip toolStrip1;
        ToolStripButton toolStripButton_lock;
        ToolStripSeparator toolStripSeparator1;
        ToolStripSeparator toolStripSeparator4;
        ToolStripLabel toolStripLabel2;
        ToolStripComboBox toolStripComboBox_indicatorPos;
        ToolStripButton toolStripButton_home;
        ToolStripButton toolStripButton_trash;
        public AKPreviewPageCtrl toolStripLabel_page;
        WelteVikControl playerControl1;
        ToolStripSeparator toolStripSeparator2;
        ToolStripButton toolStripButton_log;
        ToolStripButton toolStripButton_time;
        MenuStrip menuStrip1;
        ToolStripMenuItem ファイルFToolStripMenuItem;
        ToolStripMenuItem ToolStripMenuItem_MenuClose;
        ToolStripMenuItem ToolStripMenuItem_KisekaeSetting;
        ToolStripMenuItem ToolStripMenuItem_View;
        ToolStripMenuItem ToolStripMenuItem_ScreenNum;
        ToolStripMenuItem ToolStripMenuItem_MenuLock;
        ToolStripMenuItem ToolStripMenuItem_MenuTrash;
        ToolStripMenuItem ToolStripMenuItem_MenuHome;
        ToolStripMenuItem ToolStripMenuItem_MenuIndicator;
        ToolStripMenuItem ToolStripMenuItem_MenuIndicatorTop;
        ToolStripMenuItem ToolStripMenuItem_MenuIndicatorBottom;
        ToolStripMenuItem ToolStripMenuItem_MenuIndicatorDisable;
        ToolStripMenuItem ToolStripMenuItem_Tool;
        ToolStripMenuItem ToolStripMenuItem_MenuLog;
        ToolStripMenuItem ToolStripMenuItem_MenuTime;

      /// <summary>
      /// 必要なデザイナ変数です。
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary>
      /// 使用中のリソースをすべてクリーンアップします。
      /// </summary>
      /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Windows フォーム デザイナで生成されたコード

      /// <summary>
      /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
      /// コード エディタで変更しないでください。
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AKPreviewForm2));
         this.toolStrip1 = new System.Windows.Forms.ToolStrip();
         this.toolStripButton_home = new System.Windows.Forms.ToolStripButton();
         this.toolStripButton_trash = new System.Windows.Forms.ToolStripButton();
         this.toolStripButton_lock = new System.Windows.Forms.ToolStripButton();
         this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
         this.toolStripLabel_page = new aktool.AKPreviewPageCtrl();
         this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
         this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
         this.toolStripComboBox_indicatorPos = new System.Windows.Forms.ToolStripComboBox();
         this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
         this.toolStripButton_log = new System.Windows.Forms.ToolStripButton();
         this.toolStripButton_time = new System.Windows.Forms.ToolStripButton();
         this.menuStrip1 = new System.Windows.Forms.MenuStrip();
         this.ファイルFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.ToolStripMenuItem_MenuClose = new System.Windows.Forms.ToolStripMenuItem();
         this.ToolStripMenuItem_View = new System.Windows.Forms.ToolStripMenuItem();
         this.ToolStripMenuItem_MenuHome = new System.Windows.Forms.ToolStripMenuItem();
         this.ToolStripMenuItem_MenuTrash = new System.Windows.Forms.ToolStripMenuItem();
         this.ToolStripMenuItem_MenuLock = new System.Windows.Forms.ToolStripMenuItem();
         this.ToolStripMenuItem_Tool = new System.Windows.Forms.ToolStripMenuItem();
         this.ToolStripMenuItem_MenuLog = new System.Windows.Forms.ToolStripMenuItem();
         this.ToolStripMenuItem_MenuTime = new System.Windows.Forms.ToolStripMenuItem();
         this.ToolStripMenuItem_KisekaeSetting = new System.Windows.Forms.ToolStripMenuItem();
         this.ToolStripMenuItem_ScreenNum = new System.Windows.Forms.ToolStripMenuItem();
         this.ToolStripMenuItem_MenuIndicator = new System.Windows.Forms.ToolStripMenuItem();
         this.ToolStripMenuItem_MenuIndicatorDisable = new System.Windows.Forms.ToolStripMenuItem();
         this.ToolStripMenuItem_MenuIndicatorTop = new System.Windows.Forms.ToolStripMenuItem();
         this.ToolStripMenuItem_MenuIndicatorBottom = new System.Windows.Forms.ToolStripMenuItem();
         this.playerControl1 = new WelteVikControl();
         this.toolStrip1.SuspendLayout();
         this.menuStrip1.SuspendLayout();
         this.SuspendLayout();
         // 
         // toolStrip1
         // 
         resources.ApplyResources(this.toolStrip1, "toolStrip1");
         this.toolStrip1.BackgroundImage = null;
         this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
         this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_home,
            this.toolStripButton_trash,
            this.toolStripButton_lock,
            this.toolStripSeparator1,
            this.toolStripLabel_page,
            this.toolStripSeparator4,
            this.toolStripLabel2,
            this.toolStripComboBox_indicatorPos,
            this.toolStripSeparator2,
            this.toolStripButton_log,
            this.toolStripButton_time});
         this.toolStrip1.Name = "toolStrip1";
         // 
         // toolStripButton_home
         // 
         resources.ApplyResources(this.toolStripButton_home, "toolStripButton_home");
         this.toolStripButton_home.BackgroundImage = null;
         this.toolStripButton_home.CheckOnClick = true;
         this.toolStripButton_home.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.toolStripButton_home.Image = global::aktool.Properties.Resources.EmuHomeButton32;
         this.toolStripButton_home.Name = "toolStripButton_home";
         this.toolStripButton_home.CheckedChanged += new System.EventHandler(this.OnCheckedChanged_Mode);
         // 
         // toolStripButton_trash
         // 
         resources.ApplyResources(this.toolStripButton_trash, "toolStripButton_trash");
         this.toolStripButton_trash.BackgroundImage = null;
         this.toolStripButton_trash.CheckOnClick = true;
         this.toolStripButton_trash.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.toolStripButton_trash.Image = global::aktool.Properties.Resources.EmuDustboxButton32;
         this.toolStripButton_trash.Name = "toolStripButton_trash";
         this.toolStripButton_trash.CheckedChanged += new System.EventHandler(this.OnCheckedChanged_Mode);
         // 
         // toolStripButton_lock
         // 
         resources.ApplyResources(this.toolStripButton_lock, "toolStripButton_lock");
         this.toolStripButton_lock.BackgroundImage = null;
         this.toolStripButton_lock.CheckOnClick = true;
         this.toolStripButton_lock.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.toolStripButton_lock.Image = global::aktool.Properties.Resources.EmuLockButton32;
         this.toolStripButton_lock.Name = "toolStripButton_lock";
         this.toolStripButton_lock.CheckedChanged += new System.EventHandler(this.OnCheckedChanged_Mode);
         // 
         // toolStripSeparator1
         // 
         resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
         this.toolStripSeparator1.Name = "toolStripSeparator1";
         // 
         // toolStripLabel_page
         // 
         resources.ApplyResources(this.toolStripLabel_page, "toolStripLabel_page");
         this.toolStripLabel_page.BackgroundImage = null;
         this.toolStripLabel_page.Current = 1;
         this.toolStripLabel_page.Desktop = 1;
         this.toolStripLabel_page.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
         this.toolStripLabel_page.Name = "toolStripLabel_page";
         this.toolStripLabel_page.PageCount = 5;
         this.toolStripLabel_page.PageMax = 3;
         this.toolStripLabel_page.Click += new System.EventHandler(this.toolStripLabel_page_Click);
         // 
         // toolStripSeparator4
         // 
         resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
         this.toolStripSeparator4.Name = "toolStripSeparator4";
         // 
         // toolStripLabel2
         // 
         resources.ApplyResources(this.toolStripLabel2, "toolStripLabel2");
         this.toolStripLabel2.BackgroundImage = null;
         this.toolStripLabel2.Name = "toolStripLabel2";
         // 
         // toolStripComboBox_indicatorPos
         // 
         resources.ApplyResources(this.toolStripComboBox_indicatorPos, "toolStripComboBox_indicatorPos");
         this.toolStripComboBox_indicatorPos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.toolStripComboBox_indicatorPos.Name = "toolStripComboBox_indicatorPos";
         this.toolStripComboBox_indicatorPos.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged_indicatorPos);
         // 
         // toolStripSeparator2
         // 
         resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
         this.toolStripSeparator2.Name = "toolStripSeparator2";
         // 
         // toolStripButton_log
         // 
         resources.ApplyResources(this.toolStripButton_log, "toolStripButton_log");
         this.toolStripButton_log.BackgroundImage = null;
         this.toolStripButton_log.CheckOnClick = true;
         this.toolStripButton_log.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.toolStripButton_log.Image = global::aktool.Properties.Resources.EmuLogButton32;
         this.toolStripButton_log.Name = "toolStripButton_log";
         this.toolStripButton_log.CheckedChanged += new System.EventHandler(this.OnCheckedChanged_log);
         // 
         // toolStripButton_time
         // 
         resources.ApplyResources(this.toolStripButton_time, "toolStripButton_time");
         this.toolStripButton_time.BackgroundImage = null;
         this.toolStripButton_time.CheckOnClick = true;
         this.toolStripButton_time.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.toolStripButton_time.Image = global::aktool.Properties.Resources.EmuDateTimeButton32;
         this.toolStripButton_time.Name = "toolStripButton_time";
         this.toolStripButton_time.CheckedChanged += new System.EventHandler(this.OnCheckedChanged_time);
         // 
         // menuStrip1
         // 
         resources.ApplyResources(this.menuStrip1, "menuStrip1");
         this.menuStrip1.BackgroundImage = null;
         this.menuStrip1.Font = null;
         this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルFToolStripMenuItem,
            this.ToolStripMenuItem_View,
            this.ToolStripMenuItem_Tool,
            this.ToolStripMenuItem_KisekaeSetting});
         this.menuStrip1.Name = "menuStrip1";
         // 
         // ファイルFToolStripMenuItem
         // 
         resources.ApplyResources(this.ファイルFToolStripMenuItem, "ファイルFToolStripMenuItem");
         this.ファイルFToolStripMenuItem.BackgroundImage = null;
         this.ファイルFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_MenuClose});
         this.ファイルFToolStripMenuItem.Name = "ファイルFToolStripMenuItem";
         // 
         // ToolStripMenuItem_MenuClose
         // 
         resources.ApplyResources(this.ToolStripMenuItem_MenuClose, "ToolStripMenuItem_MenuClose");
         this.ToolStripMenuItem_MenuClose.BackgroundImage = null;
         this.ToolStripMenuItem_MenuClose.Name = "ToolStripMenuItem_MenuClose";
         // 
         // ToolStripMenuItem_View
         // 
         resources.ApplyResources(this.ToolStripMenuItem_View, "ToolStripMenuItem_View");
         this.ToolStripMenuItem_View.BackgroundImage = null;
         this.ToolStripMenuItem_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_MenuHome,
            this.ToolStripMenuItem_MenuTrash,
            this.ToolStripMenuItem_MenuLock});
         this.ToolStripMenuItem_View.Name = "ToolStripMenuItem_View";
         // 
         // ToolStripMenuItem_MenuHome
         // 
         resources.ApplyResources(this.ToolStripMenuItem_MenuHome, "ToolStripMenuItem_MenuHome");
         this.ToolStripMenuItem_MenuHome.BackgroundImage = null;
         this.ToolStripMenuItem_MenuHome.Image = global::aktool.Properties.Resources.EmuHomeButton32;
         this.ToolStripMenuItem_MenuHome.Name = "ToolStripMenuItem_MenuHome";
         this.ToolStripMenuItem_MenuHome.Click += new System.EventHandler(this.OnCheckedChanged_Mode);
         // 
         // ToolStripMenuItem_MenuTrash
         // 
         resources.ApplyResources(this.ToolStripMenuItem_MenuTrash, "ToolStripMenuItem_MenuTrash");
         this.ToolStripMenuItem_MenuTrash.BackgroundImage = null;
         this.ToolStripMenuItem_MenuTrash.Image = global::aktool.Properties.Resources.EmuDustboxButton32;
         this.ToolStripMenuItem_MenuTrash.Name = "ToolStripMenuItem_MenuTrash";
         this.ToolStripMenuItem_MenuTrash.Click += new System.EventHandler(this.OnCheckedChanged_Mode);
         // 
         // ToolStripMenuItem_MenuLock
         // 
         resources.ApplyResources(this.ToolStripMenuItem_MenuLock, "ToolStripMenuItem_MenuLock");
         this.ToolStripMenuItem_MenuLock.BackgroundImage = null;
         this.ToolStripMenuItem_MenuLock.Image = global::aktool.Properties.Resources.EmuLockButton32;
         this.ToolStripMenuItem_MenuLock.Name = "ToolStripMenuItem_MenuLock";
         this.ToolStripMenuItem_MenuLock.Click += new System.EventHandler(this.OnCheckedChanged_Mode);
         // 
         // ToolStripMenuItem_Tool
         // 
         resources.ApplyResources(this.ToolStripMenuItem_Tool, "ToolStripMenuItem_Tool");
         this.ToolStripMenuItem_Tool.BackgroundImage = null;
         this.ToolStripMenuItem_Tool.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_MenuLog,
            this.ToolStripMenuItem_MenuTime});
         this.ToolStripMenuItem_Tool.Name = "ToolStripMenuItem_Tool";
         // 
         // ToolStripMenuItem_MenuLog
         // 
         resources.ApplyResources(this.ToolStripMenuItem_MenuLog, "ToolStripMenuItem_MenuLog");
         this.ToolStripMenuItem_MenuLog.BackgroundImage = null;
         this.ToolStripMenuItem_MenuLog.Image = global::aktool.Properties.Resources.EmuLogButton32;
         this.ToolStripMenuItem_MenuLog.Name = "ToolStripMenuItem_MenuLog";
         this.ToolStripMenuItem_MenuLog.Click += new System.EventHandler(this.OnCheckedChanged_log);
         // 
         // ToolStripMenuItem_MenuTime
         // 
         resources.ApplyResources(this.ToolStripMenuItem_MenuTime, "ToolStripMenuItem_MenuTime");
         this.ToolStripMenuItem_MenuTime.BackgroundImage = null;
         this.ToolStripMenuItem_MenuTime.Image = global::aktool.Properties.Resources.EmuDateTimeButton32;
         this.ToolStripMenuItem_MenuTime.Name = "ToolStripMenuItem_MenuTime";
         this.ToolStripMenuItem_MenuTime.Click += new System.EventHandler(this.OnCheckedChanged_time);
         // 
         // ToolStripMenuItem_KisekaeSetting
         // 
         resources.ApplyResources(this.ToolStripMenuItem_KisekaeSetting, "ToolStripMenuItem_KisekaeSetting");
         this.ToolStripMenuItem_KisekaeSetting.BackgroundImage = null;
         this.ToolStripMenuItem_KisekaeSetting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_ScreenNum,
            this.ToolStripMenuItem_MenuIndicator});
         this.ToolStripMenuItem_KisekaeSetting.Name = "ToolStripMenuItem_KisekaeSetting";
         // 
         // ToolStripMenuItem_ScreenNum
         // 
         resources.ApplyResources(this.ToolStripMenuItem_ScreenNum, "ToolStripMenuItem_ScreenNum");
         this.ToolStripMenuItem_ScreenNum.BackgroundImage = null;
         this.ToolStripMenuItem_ScreenNum.Image = global::aktool.Properties.Resources.EmuPageButton32;
         this.ToolStripMenuItem_ScreenNum.Name = "ToolStripMenuItem_ScreenNum";
         // 
         // ToolStripMenuItem_MenuIndicator
         // 
         resources.ApplyResources(this.ToolStripMenuItem_MenuIndicator, "ToolStripMenuItem_MenuIndicator");
         this.ToolStripMenuItem_MenuIndicator.BackgroundImage = null;
         this.ToolStripMenuItem_MenuIndicator.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_MenuIndicatorDisable,
            this.ToolStripMenuItem_MenuIndicatorTop,
            this.ToolStripMenuItem_MenuIndicatorBottom});
         this.ToolStripMenuItem_MenuIndicator.Image = global::aktool.Properties.Resources.EmuIndicatorButton32;
         this.ToolStripMenuItem_MenuIndicator.Name = "ToolStripMenuItem_MenuIndicator";
         // 
         // ToolStripMenuItem_MenuIndicatorDisable
         // 
         resources.ApplyResources(this.ToolStripMenuItem_MenuIndicatorDisable, "ToolStripMenuItem_MenuIndicatorDisable");
         this.ToolStripMenuItem_MenuIndicatorDisable.BackgroundImage = null;
         this.ToolStripMenuItem_MenuIndicatorDisable.Name = "ToolStripMenuItem_MenuIndicatorDisable";
         this.ToolStripMenuItem_MenuIndicatorDisable.Click += new System.EventHandler(this.OnSelectedIndexChanged_indicatorPos);
         // 
         // ToolStripMenuItem_MenuIndicatorTop
         // 
         resources.ApplyResources(this.ToolStripMenuItem_MenuIndicatorTop, "ToolStripMenuItem_MenuIndicatorTop");
         this.ToolStripMenuItem_MenuIndicatorTop.BackgroundImage = null;
         this.ToolStripMenuItem_MenuIndicatorTop.Name = "ToolStripMenuItem_MenuIndicatorTop";
         this.ToolStripMenuItem_MenuIndicatorTop.Click += new System.EventHandler(this.OnSelectedIndexChanged_indicatorPos);
         // 
         // ToolStripMenuItem_MenuIndicatorBottom
         // 
         resources.ApplyResources(this.ToolStripMenuItem_MenuIndicatorBottom, "ToolStripMenuItem_MenuIndicatorBottom");
         this.ToolStripMenuItem_MenuIndicatorBottom.BackgroundImage = null;
         this.ToolStripMenuItem_MenuIndicatorBottom.Name = "ToolStripMenuItem_MenuIndicatorBottom";
         this.ToolStripMenuItem_MenuIndicatorBottom.Click += new System.EventHandler(this.OnSelectedIndexChanged_indicatorPos);
         // 
         // playerControl1
         // 
         resources.ApplyResources(this.playerControl1, "playerControl1");
         this.playerControl1.BackgroundImage = null;
         this.playerControl1.Font = null;
         this.playerControl1.Name = "playerControl1";
         this.playerControl1.Load += new System.EventHandler(this.OnLoad);
         // 
         // AKPreviewForm2
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.BackgroundImage = null;
         this.Controls.Add(this.playerControl1);
         this.Controls.Add(this.toolStrip1);
         this.Controls.Add(this.menuStrip1);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.Icon = null;
         this.MainMenuStrip = this.menuStrip1;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "AKPreviewForm2";
         this.ShowInTaskbar = false;
         this.toolStrip1.ResumeLayout(false);
         this.toolStrip1.PerformLayout();
         this.menuStrip1.ResumeLayout(false);
         this.menuStrip1.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      #endregion

   }
}
