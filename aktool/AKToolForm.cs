/*
 * Main window of the theme builder: it keeps one current document in the static Document property,
 * which new, open and close replace, so commands read it afresh each time. CreateNewDocument gives
 * the document's command processor a callback that refreshes the title and enables or checks
 * controls after each command. A resource package table pairs item names with relative file names.
 * Dropping a folder fills the matching document properties in one grouped command, and dropping a
 * project file opens it. Settings live under the current user's registry key: culture is read in
 * the constructor, the rest in OnLoad, and all of it is written back on close or exit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace aktool
{
    /// <summary>
    /// Androidキセカエ作成ツール メインウィンドウ
    /// </summary>
    public class AKToolForm : Form
    {
        /// <summary>レジストリ：Formキー</summary>
        public const string REG_FORM_KEY              = "Form";
        /// <summary>レジストリ：Settingキー</summary>
        public const string REG_SETTING_KEY           = "Setting";
        /// <summary>デフォルトの画面数</summary>
        public const int    SCREEN_MAX                = 7;
        /// <summary>最大ドキュメント記憶数</summary>
        public const int    MRU_MAX                   = 24;
        /// <summary>最大ドキュメント表示数</summary>
        public const int    MRU_DISP_MAX              = 6;
        /// <summary>レジストリ：最近使ったファイルキー</summary>
        public const string REG_MRU_KEY               = "MRU";
        /// <summary>レジストリ：プロバイダキー</summary>
        public const string REG_PROVIDER_KEY          = "Provider";
        /// <summary>レジストリ：リソースパッケージキー</summary>
        public const string REG_RESOURCE_PACKAGE_KEY  = "ResourcePackage";
        /// <summary>レジストリ：システムキー</summary>
        public const string REG_SYSTEM_KEY            = "System";
        /// <summary>ショートカットの数</summary>
        public const int    SHORTCUT_MAX              = 30;
        /// <summary>マクロ：プロジェクトフォルダのパス</summary>
        public const string MACRO_PROJECTFOLDER       = "$(projectfolder)";
        /// <summary>デフォルトの出力フォルダパス</summary>
        public const string DEFAULT_OUTPUT_PACKAGE_FOLDER = MACRO_PROJECTFOLDER + @"\output";

        /// <summary>必須リソースマークのカラー</summary>
        public static Color REQUIRED_MARK_COLOR = Color.FromArgb(64, Color.Red);
        
        /// <summary>リソースパッケージ：サムネイル</summary>
        public const string RPS_META_THUMBNAIL                  = "Thumbnail";

        /// <summary>リソースパッケージ：共通エフェクト</summary>
        public const string RPS_HOME_EFFECT                     = "{0}-Effect";
        /// <summary>リソースパッケージ：壁紙</summary>
        public const string RPS_HOME_WALLPAPER                  = "{0}-Wallpaper";
        /// <summary>リソースパッケージ：メニューレイアウト</summary>
        public const string RPS_HOME_MENU                       = "{0}-Menu";
        /// <summary>リソースパッケージ：ドロワーの背景画像</summary>
        public const string RPS_HOME_DRAWER_BACKGROUND          = "{0}-DrawerBackground";
        /// <summary>リソースパッケージ：ドロワーの通常画像</summary>
        public const string RPS_HOME_DRAWER_NORMAL              = "{0}-DrawerNormal";
        /// <summary>リソースパッケージ：ドロワーの選択画像</summary>
        public const string RPS_HOME_DRAWER_SELECT              = "{0}-DrawerSelect";
        /// <summary>リソースパッケージ：ドロワーの拡げる画像</summary>
        public const string RPS_HOME_DRAWER_RUN                 = "{0}-FrawerRun";
        /// <summary>リソースパッケージ：ドロワーの閉じる画像</summary>
        public const string RPS_HOME_DRAWER_FURL                = "{0}-DrawerFurl";
        /// <summary>リソースパッケージ：ドロワーの伸びた画像</summary>
        public const string RPS_HOME_DRAWER_EXTEND              = "{0}-DrawerExtend";
        /// <summary>リソースパッケージ：ゴミ箱の通常画像</summary>
        public const string RPS_HOME_TRASH_NORMAL               = "{0}-TrashNormal";
        /// <summary>リソースパッケージ：ゴミ箱の選択画像</summary>
        public const string RPS_HOME_TRASH_SELECT               = "{0}-TrashSelect";
        /// <summary>リソースパッケージ：ゴミ箱背景の通常画像</summary>
        public const string RPS_HOME_TRASHBOX_BG_NORMAL         = "{0}-TrashboxBGNormal";
        /// <summary>リソースパッケージ：ゴミ箱背景の選択画像</summary>
        public const string RPS_HOME_TRASHBOX_BG_SELECT         = "{0}-TrashboxBGSelect";
        /// <summary>リソースパッケージ：スクリーンインジケーター通常画像</summary>
        public const string RPS_HOME_SCREEN_INDICATOR_NORMAL    = "{0}-IndicatorNormal";
        /// <summary>リソースパッケージ：スクリーンインジケーター選択画像</summary>
        public const string RPS_HOME_SCREEN_INDICATOR_SELECT    = "{0}-IndicatorSelect";
        /// <summary>リソースパッケージ：スクリーンインジケーターフォーカス画像</summary>
        public const string RPS_HOME_SCREEN_INDICATOR_FOCUS     = "{0}-IndicatorFocus";

        /// <summary>リソースパッケージ：アラームクロック画像</summary>
        public const string RPS_APP_ALARMCLOCK                  = "Alarmclock";
        /// <summary>リソースパッケージ：ブラウザ画像</summary>
        public const string RPS_APP_BROWSER                     = "Browser";
        /// <summary>リソースパッケージ：計算機画像</summary>
        public const string RPS_APP_CALCULATOR                  = "Calculator";
        /// <summary>リソースパッケージ：カメラ画像</summary>
        public const string RPS_APP_CAMERA                      = "Camera";
        /// <summary>リソースパッケージ：連絡先画像</summary>
        public const string RPS_APP_CONTACTS                    = "Contacts";
        /// <summary>リソースパッケージ：ダイヤル画像</summary>
        public const string RPS_APP_DIALER                      = "Dialer";
        /// <summary>リソースパッケージ：E-mail画像</summary>
        public const string RPS_APP_EMAIL                       = "Email";
        /// <summary>リソースパッケージ：フォルダクローズ画像</summary>
        public const string RPS_APP_FOLDER_CLOSE                = "FolderClose";
        /// <summary>リソースパッケージ：フォルダオープン画像</summary>
        public const string RPS_APP_FOLDER_OPEN                 = "FolderOpen";
        /// <summary>リソースパッケージ：ギャラリー画像</summary>
        public const string RPS_APP_GALLERY                     = "Gallery";
        /// <summary>リソースパッケージ：マップ画像</summary>
        public const string RPS_APP_MAPS                        = "Maps";
        /// <summary>リソースパッケージ：マーケット画像</summary>
        public const string RPS_APP_MARKET                      = "Market";
        /// <summary>リソースパッケージ：メッセージング画像</summary>
        public const string RPS_APP_MESSAGING                   = "Mssaging";
        /// <summary>リソースパッケージ：ミュージック画像</summary>
        public const string RPS_APP_MUSIC                       = "Music";
        /// <summary>リソースパッケージ：設定画像</summary>
        public const string RPS_APP_SETTINGS                    = "Settings";
        /// <summary>リソースパッケージ：ビデオカメラ画像</summary>
        public const string RPS_APP_VIDEO_CAMERA                = "VideoCamera";
        /// <summary>リソースパッケージ：音声ダイヤル画像</summary>
        public const string RPS_APP_VOICE_DIALER                = "VoiceDialer";
        /// <summary>リソースパッケージ：音声検索画像</summary>
        public const string RPS_APP_VOICE_SEARCH                = "VoiceSearch";
        /// <summary>リソースパッケージ：Gmail画像</summary>
        public const string RPS_APP_GMAIL                       = "Gmail";
        /// <summary>リソースパッケージ：Youtube画像</summary>
        public const string RPS_APP_YOUTUBE                     = "Youtube";

        /// <summary>リソースパッケージ：ショートカットアイコン画像接頭辞</summary>
        public const string RPS_SHORTCUT                        = "ShortcutIcon-{0,0:D2}";

        /// <summary>リソースパッケージ：クレジットリンクアイコン画像</summary>
        public const string RPS_MENU_PROVIDER_LINK              = "ProviderLink";
        /// <summary>リソースパッケージ：キセカエアイコン画像</summary>
        public const string RPS_MENU_KISEKAE                    = "Kisekae";
        /// <summary>リソースパッケージ：キセカエ設定アイコン画像</summary>
        public const string RPS_MENU_KISEKAE_SETTING            = "KisekaeSetting";
        /// <summary>リソースパッケージ：検索アイコン画像</summary>
        public const string RPS_MENU_SEARCH                     = "Search";
        /// <summary>リソースパッケージ：キセカエポータルアイコン画像</summary>
        public const string RPS_MENU_KISEKAE_PORTAL             = "KisekaePortal";
        /// <summary>リソースパッケージ：設定アイコン画像</summary>
        public const string RPS_MENU_SETTING                    = "Setting";

        /// <summary>リソースパッケージ：ロック画面画像</summary>
        public const string RPS_OTHER_LOCK_SCREEN_IMAGE         = "LockScreen";

        /// <summary>
        /// Formオブジェクトを取得/設定します
        /// </summary>
        public static AKToolForm Form { get; set; }
        /// <summary>
        /// ドキュメントオブジェクトを取得/設定します
        /// </summary>
        public static AKToolDocument Document { get; set; }
        /// <summary>
        /// テンポラリフォルダのパスを取得します
        /// </summary>
        /// <param name="subFolderName">サブフォルダの名前</param>
        public static string GetAppTempFolderPath(string subFolderName)
        {
            // The root is the user's temp folder joined with the product name. A null or empty
            // subfolder returns that root, which OnFormClosing deletes as a whole; any other name
            // is joined below it, so "preview" gives <temp>\<product>\preview. Nothing is created
            // on disk here.
            string appTemp = Path.Combine(Path.GetTempPath(), Application.ProductName);
            return (subFolderName == null || subFolderName.Equals(String.Empty)) ?
                appTemp
                : Path.Combine(appTemp, subFolderName);
        }
        /// <summary>
        /// 言語の種類
        /// </summary>
        public enum XML_LANGUAGE_TYPE
        {
            /// <summary>日本語</summary>
            ja_JP,
            /// <summary>英語</summary>
            en_US
        }
        /// <summary>
        /// 日本語のXMLの言語文字列
        /// </summary>
        public static string XML_JAPANESE_STRING
        {
            // Enum.GetName returns the member name, so this is "ja_JP" with an underscore. It keys
            // langAndPresetProviders and names the Provider registry subkey, unlike the hyphenated
            // culture name "ja-JP" kept in cultureName.
            get { return Enum.GetName(typeof(XML_LANGUAGE_TYPE), XML_LANGUAGE_TYPE.ja_JP); }
        }
        /// <summary>
        /// 英語のXMLの言語文字列
        /// </summary>
        public static string XML_ENGLISH_STRING
        {
            // Likewise "en_US", the English key for the provider dictionary and its registry
            // subkey.
            get { return Enum.GetName(typeof(XML_LANGUAGE_TYPE), XML_LANGUAGE_TYPE.en_US); }
        }
        /// <summary>
        /// 使用している画像の補正の種類
        /// </summary>
        public enum IMAGE_CORRECT_TYPE
        {
            /// <summary>高品質</summary>
            quality,
            /// <summary>経済的</summary>
            economy,
            /// <summary>最高品質</summary>
            best
        }
        /// <summary>
        /// The members have values 0, 1 and 2 in declaration order. saveRegistry stores the value
        /// as a DWORD, and OptionMenuItem_Click maps combo box indices 0, 1 and 2 to quality,
        /// economy and best, so reordering the enum changes what saved settings mean.
        /// </summary>
        public IMAGE_CORRECT_TYPE WallpaperCorrectType = IMAGE_CORRECT_TYPE.quality;
        /// <summary>リソースパッケージ</summary>
        public class AKResourcePackage
        {
            /// <summary>アイテム名を取得/設定します</summary>
            public string ItemName { get; set; }
            /// <summary>相対パスを取得/設定します</summary>
            public string RelativePath { get; set; }
            /// <summary>説明を取得/設定します</summary>
            public string Description { get; set; }
            /// <summary>カテゴリを取得/設定します</summary>
            public string Category { get; set; }
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="itemName">アイテム名</param>
            /// <param name="relativePath">相対パス</param>
            /// <param name="description">説明</param>
            /// <param name="category">カテゴリ</param>
            public AKResourcePackage(string itemName, string relativePath, string description, string category)
            {
                // The values are stored as given, with no checks. RelativePath stays settable
                // because loadRegistry and the resource package dialog overwrite it by item name.
                ItemName = itemName;
                RelativePath = relativePath;
                Description = description;
                Category = category;
            }
        }
        /// <summary>
        /// リソースパッケージを初期化します
        /// </summary>
        public static void InitializeResourcePackages(List<AKResourcePackage> rps)
        {
            // Entries are appended without clearing the list, so a second call on the same list
            // would add duplicates; the constructor calls it once on the empty list. The order set
            // here is the row order of the resource package dialog and the order in which
            // LoadResourcePackage applies files. Names with {0} take a screen number, with 0
            // standing for the common screen. The category text joins a group name and a property
            // category with " / ".
            rps.Add(new AKResourcePackage(RPS_META_THUMBNAIL, @"./Thumbnail.png", Properties.Resources.DescMetaThumbnail, Properties.Resources.MetaInformation + " / " + Properties.Resources.PropCategGeneral));
            // Only the common screen 0 gets an effect entry.
            rps.Add(new AKResourcePackage(String.Format(RPS_HOME_EFFECT, 0), @"./s0-Effect.vui", Properties.Resources.DescHomeEffect, Properties.Resources.ScreenCommon + " / " + Properties.Resources.PropCategScreen));
            rps.Add(new AKResourcePackage(String.Format(RPS_HOME_WALLPAPER, 0), @"./s0-Wallpaper.png", Properties.Resources.DescHomeWallpaper, Properties.Resources.ScreenCommon + " / " + Properties.Resources.PropCategScreen));
            // The loop runs from 1 to SCREEN_MAX inclusive, so with 7 it adds four entries for
            // each of seven screens, 28 in all. For i = 3 the wallpaper entry is item
            // "3-Wallpaper" with file "./s3-Wallpaper.png", and its category is ScreenIndividual
            // followed by "3 / " and the screen category.
            for (int i = 1; i <= SCREEN_MAX; ++i)
            {
                rps.Add(new AKResourcePackage(String.Format(RPS_HOME_WALLPAPER, i), @"./s" + i.ToString() + "-Wallpaper.png", Properties.Resources.DescHomeWallpaper, Properties.Resources.ScreenIndividual + i.ToString() + " / " + Properties.Resources.PropCategScreen));
                rps.Add(new AKResourcePackage(String.Format(RPS_HOME_MENU, i), @"./s" + i.ToString() + "-Menu.vui", Properties.Resources.DescHomeMenu, Properties.Resources.ScreenIndividual + i.ToString() + " / " + Properties.Resources.PropCategScreen));
                rps.Add(new AKResourcePackage(String.Format(RPS_HOME_SCREEN_INDICATOR_NORMAL, i), @"./s" + i.ToString() + "-IndicatorNormal.png", Properties.Resources.DescHomeScreenIndicatorNormal, Properties.Resources.ScreenIndividual + i.ToString() + " / " + Properties.Resources.PropCategIndicator));
                rps.Add(new AKResourcePackage(String.Format(RPS_HOME_SCREEN_INDICATOR_SELECT, i), @"./s" + i.ToString() + "-IndicatorSelect.png", Properties.Resources.DescHomeScreenIndicatorSelect, Properties.Resources.ScreenIndividual + i.ToString() + " / " + Properties.Resources.PropCategIndicator));
            }
            // Drawer, trash and the remaining indicator entries exist only for the common screen
            // 0.
            rps.Add(new AKResourcePackage(String.Format(RPS_HOME_DRAWER_BACKGROUND, 0), @"./s0-DrawerBackground.png", Properties.Resources.DescHomeDrawerBackground, Properties.Resources.ScreenCommon + " / " + Properties.Resources.PropCategDrawer));
            rps.Add(new AKResourcePackage(String.Format(RPS_HOME_DRAWER_NORMAL, 0), @"./s0-DrawerNormal.png", Properties.Resources.DescHomeDrawerNormal, Properties.Resources.ScreenCommon + " / " + Properties.Resources.PropCategDrawer));
            rps.Add(new AKResourcePackage(String.Format(RPS_HOME_DRAWER_SELECT, 0), @"./s0-DrawerSelect.png", Properties.Resources.DescHomeDrawerSelect, Properties.Resources.ScreenCommon + " / " + Properties.Resources.PropCategDrawer));
            // The item name comes from the constant while the relative path is written out here,
            // so changing one of them does not change the other.
            rps.Add(new AKResourcePackage(String.Format(RPS_HOME_DRAWER_RUN, 0), @"./s0-DrawerRun.png", Properties.Resources.DescHomeDrawerRun, Properties.Resources.ScreenCommon + " / " + Properties.Resources.PropCategDrawer));
            rps.Add(new AKResourcePackage(String.Format(RPS_HOME_DRAWER_FURL, 0), @"./s0-DrawerFurl.png", Properties.Resources.DescHomeDrawerFurl, Properties.Resources.ScreenCommon + " / " + Properties.Resources.PropCategDrawer));
            rps.Add(new AKResourcePackage(String.Format(RPS_HOME_DRAWER_EXTEND, 0), @"./s0-DrawerExtend.png", Properties.Resources.DescHomeDrawerExtend, Properties.Resources.ScreenCommon + " / " + Properties.Resources.PropCategDrawer));
            rps.Add(new AKResourcePackage(String.Format(RPS_HOME_TRASH_NORMAL, 0), @"./s0-TrashNormal.png", Properties.Resources.DescHomeTrashNormal, Properties.Resources.ScreenCommon + " / " + Properties.Resources.PropCategTrash));
            rps.Add(new AKResourcePackage(String.Format(RPS_HOME_TRASH_SELECT, 0), @"./s0-TrashSelect.png", Properties.Resources.DescHomeTrashSelect, Properties.Resources.ScreenCommon + " / " + Properties.Resources.PropCategTrash));
            rps.Add(new AKResourcePackage(String.Format(RPS_HOME_TRASHBOX_BG_NORMAL, 0), @"./s0-TrashboxBGNormal.png", Properties.Resources.DescHomeTrashboxBGNormal, Properties.Resources.ScreenCommon + " / " + Properties.Resources.PropCategTrash));
            rps.Add(new AKResourcePackage(String.Format(RPS_HOME_TRASHBOX_BG_SELECT, 0), @"./s0-TrashboxBGSelect.png", Properties.Resources.DescHomeTrashboxBGSelect, Properties.Resources.ScreenCommon + " / " + Properties.Resources.PropCategTrash));
            rps.Add(new AKResourcePackage(String.Format(RPS_HOME_SCREEN_INDICATOR_NORMAL, 0), @"./s0-IndicatorNormal.png", Properties.Resources.DescHomeScreenIndicatorNormal, Properties.Resources.ScreenCommon + " / " + Properties.Resources.PropCategIndicator));
            rps.Add(new AKResourcePackage(String.Format(RPS_HOME_SCREEN_INDICATOR_SELECT, 0), @"./s0-IndicatorSelect.png", Properties.Resources.DescHomeScreenIndicatorSelect, Properties.Resources.ScreenCommon + " / " + Properties.Resources.PropCategIndicator));
            // The app constants hold no {0} placeholder, so String.Format returns them unchanged
            // and ignores the extra 0. The item name is the bare app name, which
            // LoadResourcePackage compares without formatting.
            rps.Add(new AKResourcePackage(String.Format(RPS_APP_ALARMCLOCK, 0), @"./Alarmclock.png", Properties.Resources.DescAppAlarmclock, Properties.Resources.ApplicationIcon));
            rps.Add(new AKResourcePackage(String.Format(RPS_APP_BROWSER, 0), @"./Browser.png", Properties.Resources.DescAppBrowser, Properties.Resources.ApplicationIcon));
            rps.Add(new AKResourcePackage(String.Format(RPS_APP_CALCULATOR, 0), @"./Calculator.png", Properties.Resources.DescAppCalculator, Properties.Resources.ApplicationIcon));
            rps.Add(new AKResourcePackage(String.Format(RPS_APP_CAMERA, 0), @"./Camera.png", Properties.Resources.DescAppCamera, Properties.Resources.ApplicationIcon));
            rps.Add(new AKResourcePackage(String.Format(RPS_APP_CONTACTS, 0), @"./Contacts.png", Properties.Resources.DescAppContacts, Properties.Resources.ApplicationIcon));
            rps.Add(new AKResourcePackage(String.Format(RPS_APP_DIALER, 0), @"./Dialer.png", Properties.Resources.DescAppDialer, Properties.Resources.ApplicationIcon));
            rps.Add(new AKResourcePackage(String.Format(RPS_APP_EMAIL, 0), @"./Email.png", Properties.Resources.DescAppEMail, Properties.Resources.ApplicationIcon));
            rps.Add(new AKResourcePackage(String.Format(RPS_APP_FOLDER_CLOSE, 0), @"./FolderClose.png", Properties.Resources.DescAppFolderClose, Properties.Resources.ApplicationIcon));
            rps.Add(new AKResourcePackage(String.Format(RPS_APP_FOLDER_OPEN, 0), @"./FolderOpen.png", Properties.Resources.DescAppFolderOpen, Properties.Resources.ApplicationIcon));
            rps.Add(new AKResourcePackage(String.Format(RPS_APP_GALLERY, 0), @"./Gallery.png", Properties.Resources.DescAppGallery, Properties.Resources.ApplicationIcon));
            rps.Add(new AKResourcePackage(String.Format(RPS_APP_MAPS, 0), @"./Maps.png", Properties.Resources.DescAppMaps, Properties.Resources.ApplicationIcon));
            rps.Add(new AKResourcePackage(String.Format(RPS_APP_MARKET, 0), @"./Market.png", Properties.Resources.DescAppMarket, Properties.Resources.ApplicationIcon));
            rps.Add(new AKResourcePackage(String.Format(RPS_APP_MESSAGING, 0), @"./Messaging.png", Properties.Resources.DescAppMessaging, Properties.Resources.ApplicationIcon));
            rps.Add(new AKResourcePackage(String.Format(RPS_APP_MUSIC, 0), @"./Music.png", Properties.Resources.DescAppMusic, Properties.Resources.ApplicationIcon));
            rps.Add(new AKResourcePackage(String.Format(RPS_APP_SETTINGS, 0), @"./Settings.png", Properties.Resources.DescAppSettings, Properties.Resources.ApplicationIcon));
            rps.Add(new AKResourcePackage(String.Format(RPS_APP_VIDEO_CAMERA, 0), @"./VideoCamera.png", Properties.Resources.DescAppVideoCamera, Properties.Resources.ApplicationIcon));
            rps.Add(new AKResourcePackage(String.Format(RPS_APP_VOICE_DIALER, 0), @"./VoiceDialer.png", Properties.Resources.DescAppVoiceDialer, Properties.Resources.ApplicationIcon));
            rps.Add(new AKResourcePackage(String.Format(RPS_APP_VOICE_SEARCH, 0), @"./VoiceSearch.png", Properties.Resources.DescAppVoiceSearch, Properties.Resources.ApplicationIcon));
            rps.Add(new AKResourcePackage(String.Format(RPS_APP_GMAIL, 0), @"./Gmail.png", Properties.Resources.DescAppGmail, Properties.Resources.ApplicationIcon));
            rps.Add(new AKResourcePackage(String.Format(RPS_APP_YOUTUBE, 0), @"./Youtube.png", Properties.Resources.DescAppYoutube, Properties.Resources.ApplicationIcon));
            // These are the thirty shortcut entries. The format "{0,0:D2}" pads the number to two
            // digits, so i = 5 gives item "ShortcutIcon-05" while the default file is the unpadded
            // "./ShortcutIcon-5.png". LoadResourcePackage turns item number i into list index i -
            // 1.
            for (int i = 1; i <= SHORTCUT_MAX; ++i)
            {
                rps.Add(new AKResourcePackage(String.Format(RPS_SHORTCUT, i), @"./ShortcutIcon-" + i.ToString() + ".png", Properties.Resources.DescShortcut, Properties.Resources.ShortcutIcon));
            }
            // Menu icons are grouped with the common screen; the lock screen image goes in its own
            // Other category.
            rps.Add(new AKResourcePackage(RPS_MENU_PROVIDER_LINK, @"./ProviderLink.png", Properties.Resources.DescMenuProviderLink, Properties.Resources.ScreenCommon + " / " + Properties.Resources.PropCategMenu));
            rps.Add(new AKResourcePackage(RPS_MENU_KISEKAE, @"./Kisekae.png", Properties.Resources.DescMenuKisekae, Properties.Resources.ScreenCommon + " / " + Properties.Resources.PropCategMenu));
            rps.Add(new AKResourcePackage(RPS_MENU_KISEKAE_SETTING, @"./KisekaeSetting.png", Properties.Resources.DescMenuKisekaeSetting, Properties.Resources.ScreenCommon + " / " + Properties.Resources.PropCategMenu));
            rps.Add(new AKResourcePackage(RPS_MENU_SEARCH, @"./Search.png", Properties.Resources.DescMenuSearch, Properties.Resources.ScreenCommon + " / " + Properties.Resources.PropCategMenu));
            rps.Add(new AKResourcePackage(RPS_MENU_KISEKAE_PORTAL, @"./KisekaePortal.png", Properties.Resources.DescMenuKisekaePortal, Properties.Resources.ScreenCommon + " / " + Properties.Resources.PropCategMenu));
            rps.Add(new AKResourcePackage(RPS_MENU_SETTING, @"./Setting.png", Properties.Resources.DescMenuSetting, Properties.Resources.ScreenCommon + " / " + Properties.Resources.PropCategMenu));
            rps.Add(new AKResourcePackage(RPS_OTHER_LOCK_SCREEN_IMAGE, @"./LockScreen.png", Properties.Resources.DescOtherLockScreenImage, Properties.Resources.Other));
        }
        /// <summary>
        /// プリセットプロバイダを取得します
        /// </summary>
        public AKMeta.AcSimpleStringProperty PresetProviderID { get; set; }
        /// <summary>
        /// カルチャを取得します
        /// </summary>
        public CultureInfo Culture
        {
            // Returns the field set in the constructor. If creating the saved culture threw there,
            // the field was never assigned and this returns null.
            get { return culture; }
        }
        /// <summary>
        /// カルチャ
        /// </summary>
        protected CultureInfo culture;
        /// <summary>
        /// ドキュメントを新規に保存する時のデフォルトパス
        /// </summary>
        protected string defaultNewDocumentFolderPath = string.Empty;
        /// <summary>
        /// MostRecentlyUsed
        /// </summary>
        protected List<string> mostRecentlyUsedFiles = new System.Collections.Generic.List<string>();
        /// <summary>
        /// 言語別プロバイダの辞書を取得します
        /// </summary>
        public Dictionary<string, AKMeta.AKProvider> LangAndPresetProviders
        {
            // Exposes the live dictionary, keyed by XML_JAPANESE_STRING and XML_ENGLISH_STRING. It
            // holds the constructor defaults until loadRegistry or the provider preset dialog
            // replaces entries.
            get { return langAndPresetProviders; }
        }
        /// <summary>
        /// 言語別プロバイダの辞書
        /// </summary>
        protected Dictionary<string, AKMeta.AKProvider> langAndPresetProviders
            = new Dictionary<string, AKMeta.AKProvider>();
        /// <summary>
        /// カルチャ設定（空文字列、英語、日本語）を取得します
        /// </summary>
        protected string cultureName = string.Empty;
        /// <summary>
        /// リソースパッケージリストを取得します
        /// </summary>
        public List<AKResourcePackage> ResourcePackages
        {
            // Exposes the live list that the constructor fills and that loadRegistry and the
            // resource package dialog edit in place.
            get { return resourcePackages; }
        }
        /// <summary>
        /// リソースパッケージリスト
        /// </summary>
        protected List<AKResourcePackage> resourcePackages = new List<AKResourcePackage>();
        /// <summary>
        /// 出力パッケージフォルダパスを取得/設定します
        /// </summary>
        public string OutputPackageFolderPath
        {
            get
            {
                // The stored value may hold the $(projectfolder) macro, which is replaced here by
                // the folder of the current document file. For example, "$(projectfolder)\output"
                // with a document at C:\work\a\a.akproj reads back as C:\work\a\output. With no
                // document the result is empty.
                if (Document != null)
                {
                    return outputPackageFolderPath.Replace(MACRO_PROJECTFOLDER, Path.GetDirectoryName(Document.DocumentFilePath));
                }
                return string.Empty;
            }
            // The setter stores the text as given, macro included. Only the getter expands it, and
            // saveRegistry writes the unexpanded form.
            set { outputPackageFolderPath = value; }
        }
        /// <summary>
        /// 出力アーカイブフォルダパスを取得/設定します
        /// </summary>
        public string OutputArchiveFolderPath
        {
            get
            {
                // Same expansion as the package path. The default is the bare macro, which
                // resolves to the project folder itself.
                if (Document != null)
                {
                    return outputArchiveFolderPath.Replace(MACRO_PROJECTFOLDER, Path.GetDirectoryName(Document.DocumentFilePath));
                }
                return string.Empty;
            }
            set { outputArchiveFolderPath = value; }
        }
        /// <summary>
        /// 出力パッケージフォルダのパス
        /// </summary>
        protected string outputPackageFolderPath = string.Empty;
        /// <summary>
        /// 出力アーカイブフォルダのパス
        /// </summary>
        protected string outputArchiveFolderPath = string.Empty;
        /// <summary> 1P Preview Thread</summary>
        private static Thread previewThread = null;

        #region [Methods]
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AKToolForm()
        {
            // Form is set first so other code can reach this window through the static property.
            // CreateNewDocument then installs the update callback, which touches controls only
            // when invoked, after InitializeComponent has created them.
            Form = this;
            CreateNewDocument();

            // The defaults put packages in an output subfolder of the project and archives in the
            // project folder. loadRegistry in OnLoad replaces them with saved values.
            outputPackageFolderPath = DEFAULT_OUTPUT_PACKAGE_FOLDER;
            outputArchiveFolderPath = MACRO_PROJECTFOLDER;

            // Settings sit under HKCU\Software\<company>\<product>. Only the System subkey, which
            // holds the language choice, is read this early, because the culture must be set
            // before InitializeComponent loads localized resources.
            string softwareKey = "Software\\" + Application.CompanyName + "\\" + Application.ProductName + "\\";
            RegistryKey systemRegKey = Registry.CurrentUser.OpenSubKey(softwareKey + REG_SYSTEM_KEY, false);
            if (systemRegKey != null)
            {
                // An empty CultureName means system default: the local name takes the current UI
                // culture while the field stays empty, which checks the system default language
                // item. A saved name is accepted only if it is "en" or "ja-JP"; anything else,
                // such as "fr-FR", becomes "en" in both the local and the field.
                string cultureName =(string)systemRegKey.GetValue("CultureName", string.Empty);
                if (cultureName.Equals(string.Empty))
                {
                    CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
                    if (culture != null)
                    {
                        cultureName = culture.Name;
                    }
                    this.cultureName = string.Empty;
                }
                else
                {
                    cultureName = this.cultureName = ((cultureName.Equals("en") || cultureName.Equals("ja-JP")) ? cultureName : "en");
                }

                // The culture is set on the thread before InitializeComponent, since
                // ApplyResources reads the current UI culture to pick localized text. If
                // CultureInfo rejects the name, the exception is swallowed, leaving the thread
                // culture unchanged and the field unassigned.
                try
                {
                    this.culture = new CultureInfo(cultureName);
                    Thread.CurrentThread.CurrentUICulture = this.culture;
                }
                catch { }
            }
            else
            {
                // With no System key yet, the running UI culture is kept and cultureName stays
                // empty, which is the system default choice.
                this.culture = Thread.CurrentThread.CurrentUICulture;
            }
            // Creates the controls. It must come before the handler wiring below, which attaches
            // to them.
            InitializeComponent();

            // Attaches shared handlers so that each menu item and its tool button run the same
            // code.
            setDuplicateMenuButtonHandlers();

            // These are the built-in preset providers for both languages; loadRegistry replaces
            // them with saved ones when present.
            langAndPresetProviders[XML_JAPANESE_STRING] = new AKMeta.AKProvider("プロバイダ名", "http://jp.provider.example");
            langAndPresetProviders[XML_ENGLISH_STRING] = new AKMeta.AKProvider("Provider Name", "http://www.provider.example");
            PresetProviderID = new AKMeta.AcSimpleStringProperty("0001");

            // The table is filled with defaults here, then overridden per item name by
            // loadRegistry during OnLoad.
            InitializeResourcePackages(resourcePackages);

            WallpaperCorrectType = IMAGE_CORRECT_TYPE.quality;
        }
        /// <summary>
        /// ドキュメントオブジェクトを新しく生成します
        /// 旧データを引き継げるように注意します
        /// </summary>
        public void CreateNewDocument()
        {
            // When a document already exists, the new one is built from it through its copy
            // constructor, which decides what carries over; otherwise a blank one is made. Every
            // caller reads Document again afterwards because this method replaces it.
            AKToolDocument oldDocument = Document;
            if (oldDocument != null)
            {
                Document = new AKToolDocument(oldDocument);
            }
            else
            {
                Document = new AKToolDocument();
            }
            // The preview shows the previous document, so it is hidden rather than left showing
            // it.
            if (previewForm != null)
            {
                previewForm.Hide();
            }

            // The callback is installed only when the processor lacks one, so a document built
            // from the previous one may already carry it.
            if (Document.CommandProcessor.UpdateCommandProcess == null)
            {
                // The callback reads the static Document each time it runs, not the document
                // current at installation, so it reflects whichever document is in place. It is
                // the single place where the title and the enabled and checked states are
                // computed.
                Document.CommandProcessor.UpdateCommandProcess = new Action(() =>
                {
                    // A document counts as opened once it has a file path. Save, close, build,
                    // preview, undo and redo are all gated on it.
                    bool opened = !Document.DocumentFilePath.Equals(string.Empty);
                    // The title is the product name alone for an unnamed document, otherwise "name
                    // - product". The modified mark is appended while there are unsaved changes.
                    Text = (Document.DocumentName.Equals(string.Empty)) ? 
                        Application.ProductName : Document.DocumentName + " - " + Application.ProductName;
                    if (Document.CommandProcessor.IsModified()) Text += Properties.Resources.ModifyDocumentMark;
                    saveProjectMenuItem.Enabled = saveProjectToolButton.Enabled
                        = closeProjectMenuItem.Enabled = opened;
                    undoMenuItem.Enabled = undoToolButton.Enabled = (opened && Document.CommandProcessor.CanUndo());
                    redoMenuItem.Enabled = redoToolButton.Enabled = (opened && Document.CommandProcessor.CanRedo());
                    // The language checks follow the cultureName field, not the running culture.
                    // The field only takes effect through the registry, when the constructor runs
                    // on the next start.
                    systemDefaultLangMenuItem.Checked = cultureName.Equals(string.Empty);
                    englishLangMenuItem.Checked = cultureName.Equals("en");
                    japaneseLangMenuItem.Checked = cultureName.Equals("ja-JP");
                    packageBuildMenuItem.Enabled = packageBuildToolButton.Enabled = opened;
                    previewMenuItem.Enabled = previewButton.Enabled = opened;
                    // The screen selector shows only when a screen is selected, and the shortcut
                    // panel only when the shortcut object is selected.
                    screenSelector.Visible = Document.SelectedObject is AKScreen;
                    // Add is enabled while there are fewer than SHORTCUT_MAX icons, delete when an
                    // icon is current, up when it is not first, and down when it is not last. With
                    // three icons and CurrentIndex 2, delete and up are enabled and down is not.
                    // With no shortcut object, all four are disabled.
                    addShortcutButton.Enabled = Document.Shortcut != null ?
                        Document.Shortcut.ShortcutIconImages.Count < SHORTCUT_MAX : false;
                    shortcutPanel.Visible = Document.SelectedObject is AKShortcut;
                    deleteShortcutButton.Enabled = Document.Shortcut != null ?
                        Document.Shortcut.CurrentIndex >= 0 : false;
                    upShortcutButton.Enabled = Document.Shortcut != null ?
                        Document.Shortcut.CurrentIndex > 0 : false;
                    downShortcutButton.Enabled = Document.Shortcut != null ?
                        Document.Shortcut.CurrentIndex >= 0 && Document.Shortcut.CurrentIndex < Document.Shortcut.ShortcutIconImagesCount - 1 : false;
                });
            }
        }
        /// <summary>
        /// ファイル名と保存ダイアログを表示して存在しないファイル名を取得します
        /// </summary>
        /// <returns>成功したらfalse</returns>
        public bool AskForDocumentFilePath()
        {
            // Returns true once a project has been created and saved, and false when the dialog is
            // cancelled or no document results.
            AKNewDocumentForm newDocument = new AKNewDocumentForm();
            newDocument.Text = Properties.Resources.FormTitleNewProject;
            newDocument.StartPosition = FormStartPosition.Manual;
            // Centres the dialog on this window by halving the size difference with >> 1: a
            // 1000-wide window and a 400-wide dialog give a left offset of 300.
            newDocument.Left = Left + ((Width - newDocument.Width) >> 1);
            newDocument.Top = Top + ((Height - newDocument.Height) >> 1);
            // The last used parent folder is offered only if it still exists.
            if (Directory.Exists(defaultNewDocumentFolderPath))
            {
                newDocument.documentFolderPathTextBox.Text = defaultNewDocumentFolderPath;
            }

            DialogResult result = newDocument.ShowDialog();
            if (result != DialogResult.OK)
            {
                return false;
            }
            // The parent folder is remembered as soon as the dialog is confirmed, and saveRegistry
            // persists it.
            defaultNewDocumentFolderPath = newDocument.documentFolderPathTextBox.Text;

            //フォルダパスを取得
            string documentName = newDocument.documentNameTextBox.Text;
            // Each project gets its own subfolder named after it, so the file ends up as
            // <folder>\<name>\<name>.akproj.
            string documentFolderPath = Path.Combine(newDocument.documentFolderPathTextBox.Text, documentName);

            //フォルダの作成
            if (!Directory.Exists(documentFolderPath)) Directory.CreateDirectory(documentFolderPath);

            //画面数を取得
            int screenNum = SCREEN_MAX;
            // TryParse sets screenNum to 0 when the selected text is not a number, replacing the
            // SCREEN_MAX starting value.
            int.TryParse(newDocument.screenNumComboBox.SelectedItem.ToString(), out screenNum);

            // The new document is made only after the dialog succeeds, so cancelling leaves the
            // current one untouched.
            CreateNewDocument();
            AKToolDocument doc = Document;
            if (doc == null) return false;

            //ドキュメント名をセット
            doc.DocumentFilePath = Path.Combine(documentFolderPath, documentName + ".akproj");

            // The loop includes screenNum itself, creating screenNum + 1 screens: page 0, the
            // common screen, then pages 1 to screenNum. Choosing 7 gives 8 screens.
            for (int i = 0; i <= screenNum; ++i)
            {
                AKScreen screen = new AKScreen();
                screen.PageNum = i;
                doc.Screens.Add(screen);
            }
            // Page 1 becomes the default. With screenNum 0 there is no page 1, and Find returns
            // null.
            AKScreen defaultScreen = doc.Screens.Find(s => s.PageNum == 1);
            doc.DefaultScreen = defaultScreen;

            // The sections are assigned directly rather than through ModifyPropertyParameter, so
            // this set-up is not recorded as editing commands.
            doc.MetaData = new AKMeta();
            doc.Setting = new AKSetting();
            doc.Permission = new AKPermission();
            doc.App = new AKApp();
            doc.Shortcut = new AKShortcut();
            doc.Menu = new AKMenu();
            doc.Other = new AKOther();

            // Saving at once writes the file and leaves a non-empty path, which the update
            // callback treats as opened.
            SaveDocument();
            return true;
        }
        /// <summary>
        /// ドキュメントをファイルに保存します
        /// </summary>
        public void SaveAsDocument()
        {
            // Serializes into memory first and creates the target only if SaveTo reports success,
            // so a failed serialization leaves an existing file untouched. The document path
            // switches to the chosen file whenever the dialog is confirmed.
            AKToolDocument doc = Document;
            if (doc == null) return;

            SaveFileDialog saveFileDlg = new SaveFileDialog();
            // The dialog starts in the folder of the current file and suggests the document name
            // plus .akproj.
            saveFileDlg.InitialDirectory = Path.GetDirectoryName(doc.DocumentFilePath);
            saveFileDlg.FileName = doc.DocumentName + ".akproj";
            saveFileDlg.Filter = AKToolDocument.FILE_FILTER;
            saveFileDlg.Title = Properties.Resources.FormTitleSaveProject;
            if (saveFileDlg.ShowDialog() == DialogResult.OK)
            {
                MemoryStream mstream = new MemoryStream();
                if (doc.SaveTo(mstream))
                {
                    mstream.Position = 0;
                    // FileMode.Create replaces any existing file. Bytes are copied one at a time
                    // from the memory stream, which was rewound first.
                    FileStream fstream = new FileStream(saveFileDlg.FileName, FileMode.Create);
                    int value = 0;
                    while ((value = mstream.ReadByte()) != -1)
                    {
                        fstream.WriteByte((byte)value);
                    }
                    fstream.Close();
                }
                mstream.Close();

                doc.DocumentFilePath = saveFileDlg.FileName;
            }
        }
        /// <summary>
        /// ドキュメントをファイルに保存します
        /// </summary>
        public void SaveDocument()
        {
            // Shares the memory-first write with SaveAsDocument. A document without a path is sent
            // to SaveAsDocument so the user can pick one.
            AKToolDocument doc = Document;
            if (doc == null) return;

            if (doc.DocumentFilePath.Equals(string.Empty))
            {
                SaveAsDocument();
                return;
            }

            MemoryStream mstream = new MemoryStream();
            if (doc.SaveTo(mstream))
            {
                mstream.Position = 0;
                // Overwrites the document's own file with the fully serialized content.
                FileStream fstream = new FileStream(doc.DocumentFilePath, FileMode.Create);
                int value = 0;
                while ((value = mstream.ReadByte()) != -1)
                {
                    fstream.WriteByte((byte)value);
                }
                fstream.Close();
            }
            mstream.Close();
        }
        /// <summary>
        /// ドキュメントファイルから読み込みます
        /// </summary>
        public void LoadDocument()
        {
            // Passes confirm as false because the open handler has already asked about unsaved
            // changes before calling this.
            AKToolDocument doc = Document;
            if (doc == null) return;

            OpenFileDialog openFileDlg = new OpenFileDialog();
            // Suggests the current document's name as the file name, or nothing for an unnamed
            // document.
            openFileDlg.FileName = doc.DocumentName.Equals(string.Empty) ? string.Empty : doc.DocumentName + ".akproj";
            openFileDlg.Filter = AKToolDocument.FILE_FILTER;
            openFileDlg.Title = Properties.Resources.FormTitleOpenProject;
            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                LoadDocumentFile(openFileDlg.FileName, false);
            }
        }
        /// <summary>
        /// 指定したファイルを読み込みます
        /// </summary>
        /// <param name="confirm">確認メッセージを出す</param>
        /// <returns></returns>
        public bool LoadDocumentFile(string documentFilePath, bool confirm)
        {
            // Only .akproj files are accepted, compared case-insensitively. Anything else returns
            // false before the current document is touched.
            if (!Path.GetExtension(documentFilePath).Equals(".akproj", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            // With confirm set, a Cancel answer to the unsaved-changes prompt ends the load.
            if (confirm && !confirmDocumentModified()) return false;

            // The blank document replaces the current one before the file is opened, so an open
            // failure returns with that blank document in place.
            CreateNewDocument();
            AKToolDocument doc = Document;
            if (doc == null) return false;

            FileStream fstream = null;
            try
            {
                fstream = new FileStream(documentFilePath, FileMode.Open);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // The path is set before LoadFrom reads the stream.
            doc.DocumentFilePath = documentFilePath;
            bool loaded = doc.LoadFrom(fstream);
            fstream.Close();
            // A file that fails part way is not shown half read: a new empty document takes its
            // place, as when the project is closed.
            if (!loaded)
            {
                MessageBox.Show(Properties.Resources.FailureLoadFile, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                CreateNewDocument();
                Document.UpdateAllViews(null, AKToolDocument.UpdateViewParam.All, null);
                Document.CommandProcessor.UpdateCommand();
                return false;
            }

            // After a good load every view is refreshed, then the second screen in the list is
            // selected, which for documents made by AskForDocumentFilePath is page 1. Files
            // lacking a default screen get page 1 as their default.
            doc.UpdateAllViews(null, AKToolDocument.UpdateViewParam.All, null);
            if (doc.Screens.Count > 1)
            {
                doc.SelectItem(doc.Screens[1], true);
            }
            if (doc.DefaultScreen == null)
            {
                doc.DefaultScreen = doc.Screens.Find(s => s.PageNum == 1);
            }
            return true;
        }
        /// <summary>
        /// プレビュー画面
        /// </summary>
        protected AKPreviewForm2 previewForm;
        /// <summary>
        /// レイアウトをプレビューします
        /// </summary>
        public void PreviewLayout()
        {
            // Unsaved edits are saved before previewing, then RequiredCheck must pass. On failure,
            // the property names it returns are shown with the abort message and nothing is built.
            AKToolDocument doc = Document;
            if (doc == null) return;

            if (doc.CommandProcessor.IsModified()) SaveDocument();

            string failedProperties = string.Empty;
            if (!doc.RequiredCheck(out failedProperties))
            {
                MessageBox.Show(failedProperties + "\r\n" + Properties.Resources.AbortPreviewMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The preview window is created once and reused. Its size comes from the document's
            // capability resolution only at creation, so later resolution changes do not resize
            // it.
            if (previewForm == null)
            {
                previewForm = new AKPreviewForm2();

                if (Document != null && Document.MetaData != null)
                {
                    previewForm.Width = Document.MetaData.CapabilityResolutionWidth;
                    previewForm.Height = Document.MetaData.CapabilityResolutionHeight;
                }
                previewForm.StartPosition = FormStartPosition.CenterScreen;
                previewForm.Owner = this;
            }
            //Play中ならストップ
            if (previewThread != null)
            {
                // 新しく再生スレッドを開始するので、Playが途中だった場合は中止させる
                previewThread.Abort();
                // Join waits for the previous playback thread to end, so only one playback thread
                // started here is alive at a time.
                previewThread.Join();
                previewThread = null;
            }

            // The window is shown on the UI thread before the worker starts.
            previewForm.Show();
            // The worker only marshals. viewerProc sees InvokeRequired on the worker and
            // re-invokes itself through previewForm.Invoke, so the build and Play run on the
            // preview window's UI thread while the worker waits for Invoke to return.
            previewThread = new Thread(() =>
            {
                MethodInvoker viewerProc = null;
                viewerProc = new MethodInvoker(
                    () =>
                    {
                        if (previewForm.InvokeRequired)
                        {
                            previewForm.Invoke(viewerProc);
                        }
                        else
                        {
                            if (Document != null)
                            {
                                AKToolDocument previewDoc = Document;
                                // Builds into the fixed preview subfolder of the temp root, which
                                // is reused for every preview and removed when the main window
                                // closes.
                                string path = GetAppTempFolderPath("preview");
                                previewDoc.PackageBuild(path, true, true, null, false);
                                // Play is given the meta.xml, layout.xml and resource.xml paths
                                // inside that folder.
                                string metaXmlPath = Path.Combine(path, "meta.xml");
                                string layoutXmlPath = Path.Combine(path, "layout.xml");
                                string resourceXmlPath = Path.Combine(path, "resource.xml");

                                previewForm.Play(metaXmlPath, layoutXmlPath, resourceXmlPath, 0);
                            }
                        }
                    });
                viewerProc.Invoke();
            });
            // As a background thread, it does not keep the process alive after the main window
            // closes.
            previewThread.IsBackground = true;
            previewThread.Start();
        }
        /// <summary>
        /// リソースパッケージから読み込み
        /// </summary>
        /// <param name="resourceFolder">リソースパッケージフォルダのパス</param>
        public void LoadResourcePackage(string resourceFolder)
        {
            // Needs a saved project and a Yes answer. Every table entry is tried: its relative
            // path is resolved against the dropped folder and, if that file exists, its item name
            // is compared against the document's properties.
            AKToolDocument doc = Document;
            if (doc == null) return;
            if (doc.DocumentFilePath.Equals(string.Empty)) return;
            if (MessageBox.Show(Properties.Resources.DropResourcePackageFolderMessage, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            // All changes go between BeginMultiCommands and EndMultiCommands so they form one
            // group in the command processor.
            doc.CommandProcessor.BeginMultiCommands();
            resourcePackages.ForEach(rp =>
           {
               // Relative paths from the table, possibly changed through the registry or the
               // resource package dialog, are resolved against the dropped folder. Missing files
               // are skipped without a message.
               string itemPath = AKUtils.ToAbsolutePath(resourceFolder, rp.RelativePath);
               if (File.Exists(itemPath))
               {
                   AKMeta meta = doc.MetaData;
                   if (meta != null && rp.ItemName.Equals(RPS_META_THUMBNAIL))
                   {
                       // Each change passes a setter lambda, a getter lambda and the new path;
                       // every property below uses this form.
                       doc.ModifyPropertyParameter(o => meta.ThumbnailImage.FilePath = (string)o, () => meta.ThumbnailImage.FilePath, itemPath, true);
                   }

                   // Every page from 0 to SCREEN_MAX is tried, with names formatted using the page
                   // number, so "3-Menu" matches only when i is 3 and the document has page 3.
                   // Pages the document lacks are skipped.
                   for (int i = 0; i <= SCREEN_MAX; ++i)
                   {
                       // screen is declared inside the loop body, so each lambda passed to
                       // ModifyPropertyParameter keeps its own screen.
                       AKScreen screen = doc.Screens.Find(s => s.PageNum == i);
                       if (screen != null)
                       {
                           if (rp.ItemName.Equals(String.Format(RPS_HOME_EFFECT, i)))
                           {
                               doc.ModifyPropertyParameter(o => screen.EffectVui.FilePath = (string)o, () => screen.EffectVui.FilePath, itemPath, true);
                           }
                           else if (rp.ItemName.Equals(String.Format(RPS_HOME_WALLPAPER, i)))
                           {
                               doc.ModifyPropertyParameter(o => screen.WallPaper.FilePath = (string)o, () => screen.WallPaper.FilePath, itemPath, true);
                           }
                           else if (rp.ItemName.Equals(String.Format(RPS_HOME_MENU, i)))
                           {
                               doc.ModifyPropertyParameter(o => screen.MenuVui.FilePath = (string)o, () => screen.MenuVui.FilePath, itemPath, true);
                           }
                           else if (rp.ItemName.Equals(String.Format(RPS_HOME_DRAWER_BACKGROUND, i)))
                           {
                               doc.ModifyPropertyParameter(o => screen.DrawerBackgroundImage.FilePath = (string)o, () => screen.DrawerBackgroundImage.FilePath, itemPath, true);
                           }
                           else if (rp.ItemName.Equals(String.Format(RPS_HOME_DRAWER_NORMAL, i)))
                           {
                               doc.ModifyPropertyParameter(o => screen.DrawerNormalImage.FilePath = (string)o, () => screen.DrawerNormalImage.FilePath, itemPath, true);
                           }
                           else if (rp.ItemName.Equals(String.Format(RPS_HOME_DRAWER_SELECT, i)))
                           {
                               doc.ModifyPropertyParameter(o => screen.DrawerSelectImage.FilePath = (string)o, () => screen.DrawerSelectImage.FilePath, itemPath, true);
                           }
                           else if (rp.ItemName.Equals(String.Format(RPS_HOME_DRAWER_RUN, i)))
                           {
                               doc.ModifyPropertyParameter(o => screen.DrawerRunImage.FilePath = (string)o, () => screen.DrawerRunImage.FilePath, itemPath, true);
                           }
                           else if (rp.ItemName.Equals(String.Format(RPS_HOME_DRAWER_FURL, i)))
                           {
                               doc.ModifyPropertyParameter(o => screen.DrawerFurlImage.FilePath = (string)o, () => screen.DrawerFurlImage.FilePath, itemPath, true);
                           }
                           else if (rp.ItemName.Equals(String.Format(RPS_HOME_DRAWER_EXTEND, i)))
                           {
                               doc.ModifyPropertyParameter(o => screen.DrawerExtendImage.FilePath = (string)o, () => screen.DrawerExtendImage.FilePath, itemPath, true);
                           }
                           else if (rp.ItemName.Equals(String.Format(RPS_HOME_TRASH_NORMAL, i)))
                           {
                               doc.ModifyPropertyParameter(o => screen.TrashNormalImage.FilePath = (string)o, () => screen.TrashNormalImage.FilePath, itemPath, true);
                           }
                           else if (rp.ItemName.Equals(String.Format(RPS_HOME_TRASH_SELECT, i)))
                           {
                               doc.ModifyPropertyParameter(o => screen.TrashSelectImage.FilePath = (string)o, () => screen.TrashSelectImage.FilePath, itemPath, true);
                           }
                           else if (rp.ItemName.Equals(String.Format(RPS_HOME_TRASHBOX_BG_NORMAL, i)))
                           {
                               doc.ModifyPropertyParameter(o => screen.TrashboxBackgroundNormalImage.FilePath = (string)o, () => screen.TrashboxBackgroundNormalImage.FilePath, itemPath, true);
                           }
                           else if (rp.ItemName.Equals(String.Format(RPS_HOME_TRASHBOX_BG_SELECT, i)))
                           {
                               doc.ModifyPropertyParameter(o => screen.TrashboxBackgroundSelectImage.FilePath = (string)o, () => screen.TrashboxBackgroundSelectImage.FilePath, itemPath, true);
                           }
                           else if (rp.ItemName.Equals(String.Format(RPS_HOME_SCREEN_INDICATOR_NORMAL, i)))
                           {
                               doc.ModifyPropertyParameter(o => screen.ScreenIndicatorNormalImage.FilePath = (string)o, () => screen.ScreenIndicatorNormalImage.FilePath, itemPath, true);
                           }
                           else if (rp.ItemName.Equals(String.Format(RPS_HOME_SCREEN_INDICATOR_SELECT, i)))
                           {
                               doc.ModifyPropertyParameter(o => screen.ScreenIndicatorSelectImage.FilePath = (string)o, () => screen.ScreenIndicatorSelectImage.FilePath, itemPath, true);
                           }
                       }
                   }

                   // App names are fixed strings, compared as they are.
                   AKApp app = doc.App;
                   if (app != null)
                   {
                       if (rp.ItemName.Equals(RPS_APP_ALARMCLOCK))
                       {
                           doc.ModifyPropertyParameter(o => app.AppAlarmClockImage.FilePath = (string)o, () => app.AppAlarmClockImage.FilePath, itemPath, true);
                       }
                       else if (rp.ItemName.Equals(RPS_APP_BROWSER))
                       {
                           doc.ModifyPropertyParameter(o => app.AppBrowserImage.FilePath = (string)o, () => app.AppBrowserImage.FilePath, itemPath, true);
                       }
                       else if (rp.ItemName.Equals(RPS_APP_CALCULATOR))
                       {
                           doc.ModifyPropertyParameter(o => app.AppCalculatorImage.FilePath = (string)o, () => app.AppCalculatorImage.FilePath, itemPath, true);
                       }
                       else if (rp.ItemName.Equals(RPS_APP_CAMERA))
                       {
                           doc.ModifyPropertyParameter(o => app.AppCameraImage.FilePath = (string)o, () => app.AppCameraImage.FilePath, itemPath, true);
                       }
                       else if (rp.ItemName.Equals(RPS_APP_CONTACTS))
                       {
                           doc.ModifyPropertyParameter(o => app.AppContactsImage.FilePath = (string)o, () => app.AppContactsImage.FilePath, itemPath, true);
                       }
                       else if (rp.ItemName.Equals(RPS_APP_DIALER))
                       {
                           doc.ModifyPropertyParameter(o => app.AppDialerImage.FilePath = (string)o, () => app.AppDialerImage.FilePath, itemPath, true);
                       }
                       else if (rp.ItemName.Equals(RPS_APP_EMAIL))
                       {
                           doc.ModifyPropertyParameter(o => app.AppEmailImage.FilePath = (string)o, () => app.AppEmailImage.FilePath, itemPath, true);
                       }
                       else if (rp.ItemName.Equals(RPS_APP_FOLDER_CLOSE))
                       {
                           doc.ModifyPropertyParameter(o => app.AppFolderCloseImage.FilePath = (string)o, () => app.AppFolderCloseImage.FilePath, itemPath, true);
                       }
                       else if (rp.ItemName.Equals(RPS_APP_FOLDER_OPEN))
                       {
                           doc.ModifyPropertyParameter(o => app.AppFolderOpenImage.FilePath = (string)o, () => app.AppFolderOpenImage.FilePath, itemPath, true);
                       }
                       else if (rp.ItemName.Equals(RPS_APP_GALLERY))
                       {
                           doc.ModifyPropertyParameter(o => app.AppGalleryImage.FilePath = (string)o, () => app.AppGalleryImage.FilePath, itemPath, true);
                       }
                       else if (rp.ItemName.Equals(RPS_APP_MAPS))
                       {
                           doc.ModifyPropertyParameter(o => app.AppMapsImage.FilePath = (string)o, () => app.AppMapsImage.FilePath, itemPath, true);
                       }
                       else if (rp.ItemName.Equals(RPS_APP_MARKET))
                       {
                           doc.ModifyPropertyParameter(o => app.AppMarketImage.FilePath = (string)o, () => app.AppMarketImage.FilePath, itemPath, true);
                       }
                       else if (rp.ItemName.Equals(RPS_APP_MESSAGING))
                       {
                           doc.ModifyPropertyParameter(o => app.AppMessagingImage.FilePath = (string)o, () => app.AppMessagingImage.FilePath, itemPath, true);
                       }
                       else if (rp.ItemName.Equals(RPS_APP_MUSIC))
                       {
                           doc.ModifyPropertyParameter(o => app.AppMusicImage.FilePath = (string)o, () => app.AppMusicImage.FilePath, itemPath, true);
                       }
                       else if (rp.ItemName.Equals(RPS_APP_SETTINGS))
                       {
                           doc.ModifyPropertyParameter(o => app.AppSettingsImage.FilePath = (string)o, () => app.AppSettingsImage.FilePath, itemPath, true);
                       }
                       else if (rp.ItemName.Equals(RPS_APP_VIDEO_CAMERA))
                       {
                           doc.ModifyPropertyParameter(o => app.AppVideoCameraImage.FilePath = (string)o, () => app.AppVideoCameraImage.FilePath, itemPath, true);
                       }
                       else if (rp.ItemName.Equals(RPS_APP_VOICE_DIALER))
                       {
                           doc.ModifyPropertyParameter(o => app.AppVoiceDialerImage.FilePath = (string)o, () => app.AppVoiceDialerImage.FilePath, itemPath, true);
                       }
                       else if (rp.ItemName.Equals(RPS_APP_VOICE_SEARCH))
                       {
                           doc.ModifyPropertyParameter(o => app.AppVoiceSearchImage.FilePath = (string)o, () => app.AppVoiceSearchImage.FilePath, itemPath, true);
                       }
                       else if (rp.ItemName.Equals(RPS_APP_GMAIL))
                       {
                           doc.ModifyPropertyParameter(o => app.AppGmailImage.FilePath = (string)o, () => app.AppGmailImage.FilePath, itemPath, true);
                       }
                       else if (rp.ItemName.Equals(RPS_APP_YOUTUBE))
                       {
                           doc.ModifyPropertyParameter(o => app.AppYoutubeImage.FilePath = (string)o, () => app.AppYoutubeImage.FilePath, itemPath, true);
                       }
                   }

                   AKShortcut shortcut = doc.Shortcut;
                   if (shortcut != null)
                   {
                       // Tries the padded shortcut item name for each number from 1 to
                       // SHORTCUT_MAX.
                       for (int i = 1; i <= SHORTCUT_MAX; ++i)
                       {
                           if (rp.ItemName.Equals(String.Format(RPS_SHORTCUT, i)))
                           {
                               // If the list is shorter than i, empty entries are pushed until it
                               // holds i - 1 items, and the path goes in last, landing at index i
                               // - 1. With two icons, item 05 adds two empties at indices 2 and 3
                               // and the file at 4. Otherwise the existing entry at i - 1 is
                               // changed.
                               if (doc.Shortcut.ShortcutIconImages.Count < i)
                               {
                                   while (doc.Shortcut.ShortcutIconImages.Count < i - 1)
                                   {
                                       doc.PushBackShortcut(string.Empty);
                                   }
                                   doc.PushBackShortcut(itemPath);
                               }
                               else
                               {
                                   // These lambdas capture the for variable i itself, which all
                                   // iterations share. The break that follows leaves i at the
                                   // matched value, so later calls through the lambdas still
                                   // address index i - 1.
                                   doc.ModifyPropertyParameter(o => doc.Shortcut.ShortcutIconImages[i-1].FilePath = (string)o, () => doc.Shortcut.ShortcutIconImages[i - 1].FilePath, itemPath, true);
                               }
                               break;
                           }
                       }
                   }

                   AKMenu menu = doc.Menu;
                   if (menu != null && rp.ItemName.Equals(RPS_MENU_PROVIDER_LINK))
                   {
                       doc.ModifyPropertyParameter(o => menu.ProviderLinkIconImage.FilePath = (string)o, () => menu.ProviderLinkIconImage.FilePath, itemPath, true);
                   }

                   AKOther other = doc.Other;
                   if (other != null && rp.ItemName.Equals(RPS_OTHER_LOCK_SCREEN_IMAGE))
                   {
                       doc.ModifyPropertyParameter(o => other.LockScreenImage.FilePath = (string)o, () => other.LockScreenImage.FilePath, itemPath, true);
                   }
               }
           });

            // Closes the group opened above.
            doc.CommandProcessor.EndMultiCommands();
        }
        #endregion //[Methods]

        #region [Methods-Private]
        /// <summary>
        /// 複製メニューのボタンを設定します
        /// </summary>
        protected void setDuplicateMenuButtonHandlers()
        {
            // New project runs in this order: ask about unsaved changes, then create and save the
            // project through AskForDocumentFilePath, refresh every view, select the second
            // screen, update commands, save again if anything is still modified, and finally put
            // the file at the top of the recent list.
            EventHandler newProjectHandler = (sender, e) =>
            {
                if (!confirmDocumentModified()) return;
                if (!AskForDocumentFilePath()) return;

                AKToolDocument doc = Document;
                if (doc == null) return;
                doc.UpdateAllViews(null, AKToolDocument.UpdateViewParam.All, null);
                if (doc.Screens.Count > 1)
                {
                    doc.SelectItem(doc.Screens[1], true);
                }

                doc.CommandProcessor.UpdateCommand();
                if (doc.CommandProcessor.IsModified())
                {
                    SaveDocument();
                }
                RegistMRUList(doc.DocumentFilePath);
            };
            newProjectMenuItem.Click += newProjectHandler;
            newProjectToolButton.Click += newProjectHandler;

            // doc is read before LoadDocument replaces Document, so UpdateCommand here goes to the
            // earlier document's command processor. The installed callback itself reads the static
            // Document.
            EventHandler openProjectHandler = (sender, e) =>
            {
                AKToolDocument doc = Document;
                if (doc == null) return;
                if (!confirmDocumentModified()) return;

                LoadDocument();
                doc.CommandProcessor.UpdateCommand();
            };
            openProjectMenuItem.Click += openProjectHandler;
            openProjectToolButton.Click += openProjectHandler;

            EventHandler saveProjectHandler = (sender, e) =>
            {
                SaveDocument();
            };
            saveProjectMenuItem.Click += saveProjectHandler;
            saveProjectToolButton.Click += saveProjectHandler;

            // Undo and redo act on the current document's processor. The callback keeps them
            // disabled until a project is opened and the processor allows the step.
            EventHandler undoHandler = (sender, e) =>
            {
                AKToolDocument doc = Document;
                if (doc == null) return;
                doc.CommandProcessor.Undo();
            };
            undoMenuItem.Click += undoHandler;
            undoToolButton.Click += undoHandler;

            EventHandler redoHandler = (sender, e) =>
            {
                AKToolDocument doc = Document;
                if (doc == null) return;
                doc.CommandProcessor.Redo();
            };
            redoMenuItem.Click += redoHandler;
            redoToolButton.Click += redoHandler;

            // Saves pending edits first, then expands the output folder at click time. ShowAction
            // runs PackageBuild, writing its progress into the dialog's text box, and ends with a
            // success or abort line.
            EventHandler buildPackageHandler = (sender, e) =>
            {
                AKToolDocument doc = Document;
                if (doc == null) return;

                if (doc.CommandProcessor.IsModified()) SaveDocument();

                string outputFolderPath = OutputPackageFolderPath;
                new AKOutputMessageForm()
                {
                    StartPosition = FormStartPosition.CenterParent,
                    ShowAction = (textBox) =>
                    {
                        textBox.AppendText(String.Format(Properties.Resources.OutputPackageMessage, Path.GetDirectoryName(doc.DocumentFilePath)) + "\r\n\r\n");
                        bool result = doc.PackageBuild(outputFolderPath, false, false, textBox, true);
                        textBox.AppendText("\r\n" + (result ? String.Format(Properties.Resources.PackageOutputSuccessMessage, outputFolderPath) : Properties.Resources.AbortPackageOutputMessage));
                    }
                }.ShowDialog();
            };
            packageBuildMenuItem.Click += buildPackageHandler;
            packageBuildToolButton.Click += buildPackageHandler;

            // Both preview controls call PreviewLayout.
            EventHandler previewHandler = (sender, e) =>
            {
                PreviewLayout();
            };
            previewButton.Click += previewHandler;
            previewMenuItem.Click += previewHandler;
        }
        /// <summary>
        /// ドキュメントの保存の確認
        /// </summary>
        /// <returns></returns>
        protected bool confirmDocumentModified()
        {
            // Returns false only when there is no document or the user cancels. Yes saves, No
            // discards without saving, and an unmodified document passes with no prompt.
            AKToolDocument doc = Document;
            if (doc == null) return false;

            if (doc.CommandProcessor.IsModified())
            {
                DialogResult dialogRet = MessageBox.Show(String.Format(Properties.Resources.AskAboutSaveChanges, doc.DocumentName), Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dialogRet == DialogResult.Cancel) return false;
                if (dialogRet == DialogResult.Yes) SaveDocument();
            }

            return true;
        }
        #endregion //[Methods-Private]

        #region [Registry]
        /// <summary>
        /// レジストリから設定を読み込みます
        /// </summary>
        protected void loadRegistry()
        {
            // Each subkey is optional, and each missing value falls back to the current setting.
            // The int casts expect DWORD values, which is how saveRegistry writes them.
            string softwareKey = "Software\\" + Application.CompanyName + "\\" + Application.ProductName + "\\";
            RegistryKey formRegKey = Registry.CurrentUser.OpenSubKey(softwareKey + REG_FORM_KEY, false);
            if (formRegKey != null)
            {
                int locX = (int)formRegKey.GetValue("LocationX", Location.X);
                int locY = (int)formRegKey.GetValue("LocationY", Location.Y);
                Location = new Point(locX, locY);
                int width = (int)formRegKey.GetValue("Width", Size.Width);
                int height = (int)formRegKey.GetValue("Height", Size.Height);
                Size = new Size(width, height);
                int pgSplitWidth = (int)formRegKey.GetValue("PropertyGridSplitterWidth", 160);
                // The splitter width defaults to 160 when none is saved.
                propertyGrid.MoveSplitterTo(pgSplitWidth);
                // The stored DWORD unboxes directly to FormWindowState and is applied after size
                // and location.
                WindowState = (FormWindowState)formRegKey.GetValue("WindowState", WindowState);

                formRegKey.Close();
            }

            RegistryKey settingRegKey = Registry.CurrentUser.OpenSubKey(softwareKey + REG_SETTING_KEY, false);
            if (settingRegKey != null)
            {
                defaultNewDocumentFolderPath = (string)settingRegKey.GetValue("DefaultNewDocumentFolderPath", defaultNewDocumentFolderPath);
                outputPackageFolderPath = (string)settingRegKey.GetValue("OutputPackageFolderPath", outputPackageFolderPath);
                outputArchiveFolderPath = (string)settingRegKey.GetValue("OutputArchiveFolderPath", outputArchiveFolderPath);
                // A missing value falls back to a boxed quality, while a saved one is a boxed int;
                // both unbox to the enum.
                WallpaperCorrectType = (IMAGE_CORRECT_TYPE)settingRegKey.GetValue("WallpaperCorrectType", IMAGE_CORRECT_TYPE.quality);
                settingRegKey.Close();
            }

            RegistryKey mruRegKey = Registry.CurrentUser.OpenSubKey(softwareKey + REG_MRU_KEY, false);
            if (mruRegKey != null)
            {
                // Reads slots file0 to file23. Empty slots are skipped, so gaps close up and the
                // order is kept.
                mostRecentlyUsedFiles.Clear();
                for (int m = 0; m < MRU_MAX; ++m)
                {
                    string value = "file" + m.ToString();
                    string filePath = (string)mruRegKey.GetValue(value, string.Empty);
                    if (!filePath.Equals(string.Empty))
                    {
                        mostRecentlyUsedFiles.Add(filePath);
                    }
                }
                mruRegKey.Close();
            }

            RegistryKey providerRegKey = Registry.CurrentUser.OpenSubKey(softwareKey + REG_PROVIDER_KEY, false);
            if (providerRegKey != null)
            {
                // The preset ID is applied only when it is non-empty. Per-language Name and URL
                // come from the Provider\ja_JP and Provider\en_US subkeys, and a missing value
                // passes null to AKProvider.
                string presetID = (string)providerRegKey.GetValue("ID");
                if (presetID != null && !presetID.Equals(string.Empty))
                {
                    PresetProviderID.String = presetID;
                }
                Action<string> getProvider = (lang) =>
                {
                    RegistryKey lpKey = Registry.CurrentUser.OpenSubKey(softwareKey + "Provider\\" + lang, false);
                    if (lpKey != null)
                    {
                        string providerName = (string)lpKey.GetValue("Name");
                        string providerURL = (string)lpKey.GetValue("URL");
                        langAndPresetProviders[lang] = new AKMeta.AKProvider(providerName, providerURL);
                        lpKey.Close();
                    }
                };
                getProvider(XML_JAPANESE_STRING);
                getProvider(XML_ENGLISH_STRING);
                providerRegKey.Close();
            }

            RegistryKey resPackRegKey = Registry.CurrentUser.OpenSubKey(softwareKey + REG_RESOURCE_PACKAGE_KEY, false);
            if (resPackRegKey != null)
            {
                // Each table entry takes the path saved under its item name, keeping its default
                // when none is saved.
                resourcePackages.ForEach(rp =>
                {
                    rp.RelativePath = (string)resPackRegKey.GetValue(rp.ItemName, rp.RelativePath);
                });
                resPackRegKey.Close();
            }
        }
        /// <summary>
        /// レジストリに設定を保存します
        /// </summary>
        protected void saveRegistry()
        {
            // CreateSubKey opens or creates each subkey, and each is closed after writing.
            string softwareKey = "Software\\" + Application.CompanyName + "\\" + Application.ProductName + "\\";
            RegistryKey formRegKey = Registry.CurrentUser.CreateSubKey(softwareKey + REG_FORM_KEY);
            // A minimized window is saved as normal so the next start is not minimized. When the
            // window is not normal, RestoreBounds supplies the normal-state rectangle, so a
            // maximized window later restores to its earlier size and place.
            formRegKey.SetValue("WindowState", (WindowState == FormWindowState.Minimized) ? FormWindowState.Normal : WindowState, RegistryValueKind.DWord);
            formRegKey.SetValue("LocationX", (WindowState == FormWindowState.Normal) ? Location.X : RestoreBounds.X, RegistryValueKind.DWord);
            formRegKey.SetValue("LocationY", (WindowState == FormWindowState.Normal) ? Location.Y : RestoreBounds.Y, RegistryValueKind.DWord);
            // Saved without a kind, so the int is stored as a DWORD, as the loader expects.
            formRegKey.SetValue("PropertyGridSplitterWidth", propertyGrid.GetSplitterWidth());
            formRegKey.SetValue("Width", (WindowState == FormWindowState.Normal) ? Size.Width : RestoreBounds.Width, RegistryValueKind.DWord);
            formRegKey.SetValue("Height", (WindowState == FormWindowState.Normal) ? Size.Height : RestoreBounds.Height, RegistryValueKind.DWord);
            formRegKey.Close();

            RegistryKey settingRegKey = Registry.CurrentUser.CreateSubKey(softwareKey + REG_SETTING_KEY);
            settingRegKey.SetValue("DefaultNewDocumentFolderPath", defaultNewDocumentFolderPath, RegistryValueKind.String);
            settingRegKey.SetValue("OutputPackageFolderPath", outputPackageFolderPath, RegistryValueKind.String);
            settingRegKey.SetValue("OutputArchiveFolderPath", outputArchiveFolderPath, RegistryValueKind.String);
            settingRegKey.SetValue("WallpaperCorrectType", (int)WallpaperCorrectType, RegistryValueKind.DWord);
            settingRegKey.Close();

            RegistryKey mruRegKey = Registry.CurrentUser.CreateSubKey(softwareKey + REG_MRU_KEY);
            // All MRU_MAX slots are written, with empty values beyond the list, so stale entries
            // from a longer earlier list are cleared. Entries past the 24th in memory are not
            // saved.
            for (int m = 0; m < MRU_MAX; ++m)
            {
                string value = "file" + m.ToString();
                string filePath = m < mostRecentlyUsedFiles.Count  ? mostRecentlyUsedFiles[m] : string.Empty;
                mruRegKey.SetValue(value, filePath, RegistryValueKind.String);
            }
            mruRegKey.Close();

            RegistryKey providerRegKey = Registry.CurrentUser.CreateSubKey(softwareKey + REG_PROVIDER_KEY);
            // The preset ID is written as a string.
            providerRegKey.SetValue("ID", PresetProviderID.String, RegistryValueKind.String);
            // Writes only languages present in the dictionary, so languages dropped through the
            // preset dialog keep their earlier registry values.
            Action<string> setProvider = (lang) =>
            {
                if (langAndPresetProviders.ContainsKey(lang))
                {
                    AKMeta.AKProvider provider = langAndPresetProviders[lang];
                    RegistryKey lpKey = Registry.CurrentUser.CreateSubKey(softwareKey + "Provider\\" + lang);
                    lpKey.SetValue("Name", provider.Name.String, RegistryValueKind.String);
                    lpKey.SetValue("URL", provider.URL.String, RegistryValueKind.String);
                    lpKey.Close();
                }
            };
            setProvider(XML_JAPANESE_STRING);
            setProvider(XML_ENGLISH_STRING);
            providerRegKey.Close();

            RegistryKey resPackRegKey = Registry.CurrentUser.CreateSubKey(softwareKey + REG_RESOURCE_PACKAGE_KEY);
            resourcePackages.ForEach(rp =>
            {
                // Each item's current path is saved under its item name for loadRegistry to
                // restore.
                resPackRegKey.SetValue(rp.ItemName, rp.RelativePath);
            });
            resPackRegKey.Close();

            RegistryKey systemRegKey = Registry.CurrentUser.CreateSubKey(softwareKey + REG_SYSTEM_KEY);
            // Stores the language field, which is empty for system default; the constructor reads
            // it on the next start.
            systemRegKey.SetValue("CultureName", cultureName, RegistryValueKind.String);
            systemRegKey.Close();
        }
        #endregion //[Registry]

        #region [EventHandlers]
        /// <summary>
        /// OnLoad
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // args[0] is the program, args[1] a project file, and args[2] "/so" or "-so" in either
            // case for silent output. Silent mode hides the window and skips registry loading.
            string[] args = Environment.GetCommandLineArgs();
            bool silentOutput = args.Length > 2 && (args[2].Equals("/so", StringComparison.OrdinalIgnoreCase)
                || args[2].Equals("-so", StringComparison.OrdinalIgnoreCase));
            if (silentOutput)
            {
                Visible = false;
            }
            else
            {
                loadRegistry();
                Show();
                if (Document != null)
                {
                    // Passes this window as the update source, unlike the other callers, which
                    // pass null.
                    Document.UpdateAllViews(this, AKToolDocument.UpdateViewParam.All, null);
                    Document.CommandProcessor.UpdateCommand();
                }
            }

            if (args.Length > 1 && !args[1].Equals(string.Empty))
            {
                string relPath = args[1];
                // Combining with a Uri for the current directory resolves a relative argument.
                // UnescapeDataString reverses the percent-encoding the Uri applies, so spaces come
                // back.
                Uri currentDir = new Uri(Environment.CurrentDirectory + "\\");
                Uri fileUri = new Uri(currentDir, relPath);
                string filePath = Uri.UnescapeDataString(fileUri.AbsolutePath);
                // confirm is true, but a fresh document is normally unmodified, so no prompt
                // appears.
                LoadDocumentFile(filePath, true);
            }
            if (silentOutput)
            {
                // Builds only if the load left an existing file. The output always goes to the
                // project's output subfolder rather than the configured package folder, and no
                // text box is passed.
                if (Document != null && File.Exists(Document.DocumentFilePath))
                {
                    if (Document.CommandProcessor.IsModified()) SaveDocument();
                    string outputFolderPath = Path.Combine(Path.GetDirectoryName(Document.DocumentFilePath), "output");
                    Document.PackageBuild(outputFolderPath, false, false, null, true);
                }
                // Environment.Exit ends the process here, so in silent mode base.OnLoad never runs
                // and the Load event is not raised.
                Environment.Exit(0);
            }
            base.OnLoad(e);
        }
        /// <summary>
        /// OnFormClosing
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // A Cancel answer keeps the window open; otherwise settings are written first.
            if (!confirmDocumentModified())
            {
                e.Cancel = true;
            }
            else
            {
                saveRegistry();
            }
            // The temp cleanup runs only when the close goes ahead, so a cancelled close keeps the
            // preview's files.
            string appTempFolder = GetAppTempFolderPath(string.Empty);
            if (!e.Cancel && Directory.Exists(appTempFolder))
            {

                // Attributes are reset to Normal before deleting, so read-only files do not block
                // removal; the tree is then removed.
                string[] files = Directory.GetFiles(appTempFolder, "*.*", SearchOption.AllDirectories);
                foreach (var file in files)
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                }
                Directory.Delete(appTempFolder, true);
            }
            base.OnFormClosing(e);
        }
        /// <summary>
        /// OnDragEnter
        /// </summary>
        /// <param name="drgevent"></param>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            // Only the first dropped path counts. A .akproj file or an existing folder gets the
            // All effect, while other drops keep the default effect and are refused.
            if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] filePaths = (string[])drgevent.Data.GetData(DataFormats.FileDrop);
                if (filePaths.Length > 0)
                {
                    string filePath = filePaths[0];
                    string fileExt = Path.GetExtension(filePath);
                    if (fileExt.Equals(".akproj", StringComparison.OrdinalIgnoreCase))
                    {
                        drgevent.Effect = DragDropEffects.All;
                    }
                    else if (Directory.Exists(filePath))
                    {
                        drgevent.Effect = DragDropEffects.All;
                    }
                }
            }
            base.OnDragEnter(drgevent);
        }
        /// <summary>
        /// OnDragDrop
        /// </summary>
        /// <param name="drgevent"></param>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            // A project file opens with the unsaved-changes prompt, and a folder is treated as a
            // resource package.
            if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] filePaths = (string[])drgevent.Data.GetData(DataFormats.FileDrop);
                if (filePaths.Length > 0)
                {
                    string filePath = filePaths[0];
                    string fileExt = Path.GetExtension(filePath);
                    if (fileExt.Equals(".akproj", StringComparison.OrdinalIgnoreCase))
                    {
                        LoadDocumentFile(filePath, true);
                    }
                    else if (Directory.Exists(filePath))
                    {
                        LoadResourcePackage(filePath);
                    }
                }
            }
            base.OnDragDrop(drgevent);

        }
        #endregion//[EventHandlers]

        #region [EventHandlers:Menu]
        /// <summary>
        /// プロジェクトを閉じるメニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void closeProjectMenuItem_Click(object sender, EventArgs e)
        {
            // Closing replaces the document through CreateNewDocument, then refreshes views and
            // commands so the controls follow the new document.
            if (confirmDocumentModified())
            {
                CreateNewDocument();
                AKToolDocument doc = Document;
                if (doc == null) return;

                doc.UpdateAllViews(null, AKToolDocument.UpdateViewParam.All, null);
                doc.CommandProcessor.UpdateCommand();
            }
        }
        /// <summary>
        /// 終了メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            if (confirmDocumentModified())
            {
                // Settings are saved here because Environment.Exit ends the process without the
                // normal closing sequence.
                saveRegistry();	 //レジストリに保存
                Environment.Exit(0);//プロセスの強制終了
            }
        }
        /// <summary>
        /// MRUプロジェクト登録
        /// </summary>
        /// <param name="filePath"></param>
        public void RegistMRUList(string filePath)
        {
            // A case-insensitive match moves an existing entry to the front instead of duplicating
            // it: registering b in [a, b, c] gives [b, a, c]. The list is not trimmed here;
            // saveRegistry writes only the first MRU_MAX entries.
            int findIndex = mostRecentlyUsedFiles.FindIndex(m => m.Equals(filePath, StringComparison.OrdinalIgnoreCase));
            if (findIndex >= 0)
            {
                mostRecentlyUsedFiles.RemoveAt(findIndex);
            }
            mostRecentlyUsedFiles.Insert(0, filePath);
        }
        /// <summary>
        /// ファイルメニュー：MRU
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFileMenuDropDownOpening(object sender, EventArgs e)
        {
            // The submenu is rebuilt each time the File menu opens. It is disabled when the list
            // is empty and otherwise lists at most MRU_DISP_MAX entries, numbered from 1.
            MruProjectToolStripMenuItem.DropDownItems.Clear();
            if (mostRecentlyUsedFiles.Count == 0)
            {
                MruProjectToolStripMenuItem.Enabled = false;
                return;
            }
            MruProjectToolStripMenuItem.Enabled = true;

            for (int i = 0; i < mostRecentlyUsedFiles.Count; ++i)
            {
                if (i >= MRU_DISP_MAX) return;

                string menuItemName = ((i + 1).ToString()) + " " + mostRecentlyUsedFiles[i];
                ToolStripMenuItem mruMenuItem = new ToolStripMenuItem(menuItemName);
                // index is a per-iteration copy, so each item's handler keeps its own position in
                // the list as it stood when the menu opened.
                int index = i;
                mruMenuItem.Click += (o, arg) =>
                {
                    string filePath = mostRecentlyUsedFiles[index];
                    // A file that no longer exists is offered for removal instead of being loaded.
                    if (!File.Exists(filePath))
                    {
                        if (MessageBox.Show(String.Format(Properties.Resources.AskDeleteMRU, filePath), Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            mostRecentlyUsedFiles.RemoveAt(index);
                        }
                        return;
                    }
                    // Loads with the unsaved-changes prompt; LoadDocumentFile itself rejects
                    // non-.akproj paths.
                    LoadDocumentFile(filePath, true);
                };
                MruProjectToolStripMenuItem.DropDownItems.Add(mruMenuItem);
            }
        }
        /// <summary>
        /// バージョン情報メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void aboutMenuItem_Click(object sender, EventArgs e)
        {
            new AKAboutForm()
            {
                Text = System.Windows.Forms.Application.ProductName,
                productLabel = { Text = System.Windows.Forms.Application.ProductName },
                copyrightLabel = { Text = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute))).Copyright },
                productVersionLabel = { Text = "Product Version " + Application.ProductVersion },
                StartPosition = FormStartPosition.CenterParent
            }.ShowDialog();
        }
        /// <summary>
        /// ショートカット追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addShortcutButton_Click(object sender, EventArgs e)
        {
            AKToolDocument doc = Document;
            if (doc == null) return;
            // Appends an empty icon entry. The update callback disables this button once there are
            // SHORTCUT_MAX icons.
            doc.PushBackShortcut(string.Empty);
        }

        private void deleteShortcutButton_Click(object sender, EventArgs e)
        {
            AKToolDocument doc = Document;
            if (doc == null) return;
            // Acts on the current icon. The callback keeps this button enabled only while an icon
            // is current.
            doc.DeleteShortcut(doc.Shortcut.CurrentIndex);
        }

        private void upShortcutButton_Click(object sender, EventArgs e)
        {
            AKToolDocument doc = Document;
            if (doc == null) return;
            // Moves the current icon up one place; enabled only when it is not first.
            doc.DecrementShortcutIndex(doc.Shortcut.CurrentIndex);
        }

        private void downShortcutButton_Click(object sender, EventArgs e)
        {
            AKToolDocument doc = Document;
            if (doc == null) return;
            // Moves the current icon down one place; enabled only when it is not last.
            doc.IncrementShortcutIndex(doc.Shortcut.CurrentIndex);
        }

        private void presetProviderInfoMenuItem_Click(object sender, EventArgs e)
        {
            AKProviderPresetForm form = new AKProviderPresetForm();
            form.StartPosition = FormStartPosition.CenterParent;
            if (form.ShowDialog() == DialogResult.OK)
            {
                // The presets are replaced wholesale, so languages the dialog does not return are
                // dropped from memory.
                langAndPresetProviders.Clear();
                foreach (var kvp in form.LangAndProviders)
                {
                    langAndPresetProviders[kvp.Key] = kvp.Value;
                }
                PresetProviderID.String = form.ID;
                AKToolDocument doc = Document;
                if (doc != null)
                {
                    AKMeta meta = doc.MetaData;
                    if (meta != null)
                    {
                        // After confirmation, the preset is copied into the open document's meta
                        // only for languages the meta already has, along with the provider ID, all
                        // in one grouped command.
                        if (MessageBox.Show(Properties.Resources.ReflectProviderPresetMessage, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            doc.CommandProcessor.BeginMultiCommands();
                            foreach (var kvp in form.LangAndProviders)
                            {
                                if (meta.LangAndProviders.ContainsKey(kvp.Key))
                                {
                                    AKMeta.AKProvider srcProvider = kvp.Value;
                                    AKMeta.AKProvider dstProvider = meta.LangAndProviders[kvp.Key];
                                    doc.ModifyPropertyParameter(o => dstProvider.Name = (AKMeta.AcSimpleStringProperty)o, () => dstProvider.Name, srcProvider.Name, true);
                                    doc.ModifyPropertyParameter(o => dstProvider.URL = (AKMeta.AcSimpleStringProperty)o, () => dstProvider.URL, srcProvider.URL, true);
                                }
                            }
                            doc.ModifyPropertyParameter(o => meta.ProviderID = (AKMeta.AcSimpleStringProperty)o, () => meta.ProviderID, new AKMeta.AcSimpleStringProperty(form.ID), true);
                            doc.CommandProcessor.EndMultiCommands();
                        }
                    }
                }
            }
        }

        private void systemDefaultLangMenuItem_Click(object sender, EventArgs e)
        {
            // Choosing the already checked language does nothing. Otherwise the message is shown,
            // the field changes, and UpdateCommand moves the check mark. The field reaches the
            // registry on close and takes effect on the next start.
            if (systemDefaultLangMenuItem.Checked) return;

            AKToolDocument doc = Document;
            if (doc == null) return;

            MessageBox.Show(Properties.Resources.CultureChangeMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            cultureName = string.Empty;
            doc.CommandProcessor.UpdateCommand();
        }

        private void englishLangMenuItem_Click(object sender, EventArgs e)
        {
            // Same flow, setting "en".
            if (englishLangMenuItem.Checked) return;

            AKToolDocument doc = Document;
            if (doc == null) return;

            MessageBox.Show(Properties.Resources.CultureChangeMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            cultureName = "en";
            doc.CommandProcessor.UpdateCommand();
        }

        private void japaneseLangMenuItem_Click(object sender, EventArgs e)
        {
            // Same flow, setting "ja-JP", the hyphenated culture name the constructor accepts.
            if (japaneseLangMenuItem.Checked) return;

            AKToolDocument doc = Document;
            if (doc == null) return;

            MessageBox.Show(Properties.Resources.CultureChangeMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            cultureName = "ja-JP";
            doc.CommandProcessor.UpdateCommand();
        }

        private void resPackInputMenuItem_Click(object sender, EventArgs e)
        {
            // Shows one row per table entry. On OK, each change, keyed by item name, updates the
            // matching entry, and unknown keys are ignored. Changes stay in memory until
            // saveRegistry writes them.
            AKResourcePackageInputForm form = new AKResourcePackageInputForm();
            form.StartPosition = FormStartPosition.CenterParent;
            resourcePackages.ForEach(rp =>
                    {
                        form.settingPathPropertyGrid.AddValue(rp.RelativePath, rp.ItemName, rp.Description, rp.Category, false, true, false);
                    });
            form.settingPathPropertyGrid.Refresh();
            if (form.ShowDialog() == DialogResult.OK)
            {
                foreach (KeyValuePair<string, string> kvp in form.PropChanges)
                {
                    AKResourcePackage rp = resourcePackages.Find(r => r.ItemName.Equals(kvp.Key));
                    if (rp != null)
                    {
                        rp.RelativePath = kvp.Value;
                    }
                }
            }
        }

        private void OptionMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog edits the stored forms of the paths, with the macro unexpanded.
            AKOptionForm form = new AKOptionForm();
            form.StartPosition = FormStartPosition.CenterParent;

            form.outputPackageFolderTextBox.Text = outputPackageFolderPath;
            form.outputArchiveFolderTextBox.Text = outputArchiveFolderPath;
            form.wallpaperCorrectComboBox.Items.Add(Properties.Resources.ImageCorrectQuality);
            form.wallpaperCorrectComboBox.Items.Add(Properties.Resources.ImageCorrectEconomy);
            form.wallpaperCorrectComboBox.Items.Add(Properties.Resources.ImageCorrectBest);
            // Maps the enum to an index: quality is 0, economy 1, and any other value 2.
            if (WallpaperCorrectType == IMAGE_CORRECT_TYPE.quality)
            {
                form.wallpaperCorrectComboBox.SelectedIndex = 0;
            }
            else if (WallpaperCorrectType == IMAGE_CORRECT_TYPE.economy)
            {
                form.wallpaperCorrectComboBox.SelectedIndex = 1;
            }
            else
            {
                form.wallpaperCorrectComboBox.SelectedIndex = 2;
            }

            if (form.ShowDialog() == DialogResult.OK)
            {
                outputPackageFolderPath = form.outputPackageFolderTextBox.Text;
                outputArchiveFolderPath = form.outputArchiveFolderTextBox.Text;

                // Maps the index back to the enum. With no selection (-1), the type is left as it
                // was.
                if (form.wallpaperCorrectComboBox.SelectedIndex == 0)
                {
                    WallpaperCorrectType = IMAGE_CORRECT_TYPE.quality;
                }
                else if (form.wallpaperCorrectComboBox.SelectedIndex == 1)
                {
                    WallpaperCorrectType = IMAGE_CORRECT_TYPE.economy;
                }
                else if (form.wallpaperCorrectComboBox.SelectedIndex == 2)
                {
                    WallpaperCorrectType = IMAGE_CORRECT_TYPE.best;
                }
            }
        }
        #endregion//[EventHandlers:Menu]

        #region [Designer]
        /// <summary>コンポーネント</summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Its splitter width is restored and saved through the Form registry key.
        /// </summary>
        private AKRuntimePropertyGrid propertyGrid;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileMenuItem;
        private ToolStripMenuItem newProjectMenuItem;
        private ToolStripMenuItem openProjectMenuItem;
        private ToolStripMenuItem saveProjectMenuItem;
        private ToolStripMenuItem closeProjectMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem exitMenuItem;
        private ToolStripMenuItem editMenuItem;
        private ToolStripMenuItem undoMenuItem;
        private ToolStripMenuItem redoMenuItem;
        private AKItemSelector selectItemListBox;
        private ToolStripMenuItem MruProjectToolStripMenuItem;
        private ToolStripMenuItem projectMenuItem;
        private ToolStripMenuItem packageBuildMenuItem;
        private ToolStripMenuItem helpMenuItem;
        private ToolStripMenuItem aboutMenuItem;
        private ToolStrip mainToolStrip;
        private ToolStripButton newProjectToolButton;
        private ToolStripButton openProjectToolButton;
        private ToolStripButton saveProjectToolButton;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton undoToolButton;
        private ToolStripButton redoToolButton;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton packageBuildToolButton;
        /// <summary>
        /// Shown only when a screen is selected, as set by the update callback.
        /// </summary>
        private AKScreenSelector screenSelector;
        /// <summary>
        /// Holds the four shortcut buttons and is shown only when the shortcut object is selected.
        /// </summary>
        private Panel shortcutPanel;
        private Button upShortcutButton;
        private Button deleteShortcutButton;
        private Button addShortcutButton;
        private Button downShortcutButton;
        private ToolStripMenuItem toolMenuItem;
        private ToolStripMenuItem presetProviderInfoMenuItem;
        private Panel panel1;
        private StatusStrip statusStrip1;
        private ToolStripButton previewButton;
        private ToolStripMenuItem previewMenuItem;
        private ToolStripMenuItem viewMenuItem;
        private ToolStripMenuItem languageMenuItem;
        private ToolStripMenuItem systemDefaultLangMenuItem;
        private ToolStripMenuItem englishLangMenuItem;
        private ToolStripMenuItem japaneseLangMenuItem;
        private ToolStripMenuItem resPackInputMenuItem;
        private ToolStripMenuItem OptionMenuItem;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Releases the components container when disposing explicitly, then lets the base form
            // release the controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// コントロールを初期化します
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AKToolForm));
            menuStrip1 = new MenuStrip();
            fileMenuItem = new ToolStripMenuItem();
            newProjectMenuItem = new ToolStripMenuItem();
            openProjectMenuItem = new ToolStripMenuItem();
            saveProjectMenuItem = new ToolStripMenuItem();
            closeProjectMenuItem = new ToolStripMenuItem();
            MruProjectToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            exitMenuItem = new ToolStripMenuItem();
            editMenuItem = new ToolStripMenuItem();
            undoMenuItem = new ToolStripMenuItem();
            redoMenuItem = new ToolStripMenuItem();
            viewMenuItem = new ToolStripMenuItem();
            languageMenuItem = new ToolStripMenuItem();
            systemDefaultLangMenuItem = new ToolStripMenuItem();
            englishLangMenuItem = new ToolStripMenuItem();
            japaneseLangMenuItem = new ToolStripMenuItem();
            projectMenuItem = new ToolStripMenuItem();
            packageBuildMenuItem = new ToolStripMenuItem();
            previewMenuItem = new ToolStripMenuItem();
            toolMenuItem = new ToolStripMenuItem();
            presetProviderInfoMenuItem = new ToolStripMenuItem();
            resPackInputMenuItem = new ToolStripMenuItem();
            OptionMenuItem = new ToolStripMenuItem();
            helpMenuItem = new ToolStripMenuItem();
            aboutMenuItem = new ToolStripMenuItem();
            shortcutPanel = new Panel();
            downShortcutButton = new Button();
            upShortcutButton = new Button();
            deleteShortcutButton = new Button();
            addShortcutButton = new Button();
            mainToolStrip = new ToolStrip();
            newProjectToolButton = new ToolStripButton();
            openProjectToolButton = new ToolStripButton();
            saveProjectToolButton = new ToolStripButton();
            toolStripSeparator2 = new ToolStripSeparator();
            undoToolButton = new ToolStripButton();
            redoToolButton = new ToolStripButton();
            toolStripSeparator3 = new ToolStripSeparator();
            packageBuildToolButton = new ToolStripButton();
            previewButton = new ToolStripButton();
            panel1 = new Panel();
            propertyGrid = new AKRuntimePropertyGrid();
            screenSelector = new AKScreenSelector();
            statusStrip1 = new StatusStrip();
            selectItemListBox = new AKItemSelector();
            menuStrip1.SuspendLayout();
            shortcutPanel.SuspendLayout();
            mainToolStrip.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // menuStrip1
            // 
            menuStrip1.AccessibleDescription = null;
            menuStrip1.AccessibleName = null;
            resources.ApplyResources(menuStrip1, "menuStrip1");
            menuStrip1.BackgroundImage = null;
            menuStrip1.Items.AddRange(new ToolStripItem[] { fileMenuItem, editMenuItem, viewMenuItem, projectMenuItem, toolMenuItem, helpMenuItem });
            menuStrip1.Name = "menuStrip1";
            // 
            // fileMenuItem
            // 
            fileMenuItem.AccessibleDescription = null;
            fileMenuItem.AccessibleName = null;
            resources.ApplyResources(fileMenuItem, "fileMenuItem");
            fileMenuItem.BackgroundImage = null;
            fileMenuItem.DropDownItems.AddRange(new ToolStripItem[] { newProjectMenuItem, openProjectMenuItem, saveProjectMenuItem, closeProjectMenuItem, MruProjectToolStripMenuItem, toolStripSeparator1, exitMenuItem });
            fileMenuItem.Name = "fileMenuItem";
            fileMenuItem.ShortcutKeyDisplayString = null;
            fileMenuItem.DropDownOpening += new EventHandler(OnFileMenuDropDownOpening);
            // 
            // newProjectMenuItem
            // 
            newProjectMenuItem.AccessibleDescription = null;
            newProjectMenuItem.AccessibleName = null;
            resources.ApplyResources(newProjectMenuItem, "newProjectMenuItem");
            newProjectMenuItem.BackgroundImage = null;
            newProjectMenuItem.Image = Properties.Resources.NewDocumentButton32;
            newProjectMenuItem.Name = "newProjectMenuItem";
            newProjectMenuItem.ShortcutKeyDisplayString = null;
            // 
            // openProjectMenuItem
            // 
            openProjectMenuItem.AccessibleDescription = null;
            openProjectMenuItem.AccessibleName = null;
            resources.ApplyResources(openProjectMenuItem, "openProjectMenuItem");
            openProjectMenuItem.BackgroundImage = null;
            openProjectMenuItem.Image = Properties.Resources.OpenDocumentButton32;
            openProjectMenuItem.Name = "openProjectMenuItem";
            openProjectMenuItem.ShortcutKeyDisplayString = null;
            // 
            // saveProjectMenuItem
            // 
            saveProjectMenuItem.AccessibleDescription = null;
            saveProjectMenuItem.AccessibleName = null;
            resources.ApplyResources(saveProjectMenuItem, "saveProjectMenuItem");
            saveProjectMenuItem.BackgroundImage = null;
            saveProjectMenuItem.Image = Properties.Resources.SaveDocumentButton32;
            saveProjectMenuItem.Name = "saveProjectMenuItem";
            saveProjectMenuItem.ShortcutKeyDisplayString = null;
            // 
            // closeProjectMenuItem
            // 
            closeProjectMenuItem.AccessibleDescription = null;
            closeProjectMenuItem.AccessibleName = null;
            resources.ApplyResources(closeProjectMenuItem, "closeProjectMenuItem");
            closeProjectMenuItem.BackgroundImage = null;
            closeProjectMenuItem.Name = "closeProjectMenuItem";
            closeProjectMenuItem.ShortcutKeyDisplayString = null;
            closeProjectMenuItem.Click += new EventHandler(closeProjectMenuItem_Click);
            // 
            // MruProjectToolStripMenuItem
            // 
            MruProjectToolStripMenuItem.AccessibleDescription = null;
            MruProjectToolStripMenuItem.AccessibleName = null;
            resources.ApplyResources(MruProjectToolStripMenuItem, "MruProjectToolStripMenuItem");
            MruProjectToolStripMenuItem.BackgroundImage = null;
            MruProjectToolStripMenuItem.Name = "MruProjectToolStripMenuItem";
            MruProjectToolStripMenuItem.ShortcutKeyDisplayString = null;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.AccessibleDescription = null;
            toolStripSeparator1.AccessibleName = null;
            resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
            toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // exitMenuItem
            // 
            exitMenuItem.AccessibleDescription = null;
            exitMenuItem.AccessibleName = null;
            resources.ApplyResources(exitMenuItem, "exitMenuItem");
            exitMenuItem.BackgroundImage = null;
            exitMenuItem.Name = "exitMenuItem";
            exitMenuItem.ShortcutKeyDisplayString = null;
            exitMenuItem.Click += new EventHandler(exitMenuItem_Click);
            // 
            // editMenuItem
            // 
            editMenuItem.AccessibleDescription = null;
            editMenuItem.AccessibleName = null;
            resources.ApplyResources(editMenuItem, "editMenuItem");
            editMenuItem.BackgroundImage = null;
            editMenuItem.DropDownItems.AddRange(new ToolStripItem[] { undoMenuItem, redoMenuItem });
            editMenuItem.Name = "editMenuItem";
            editMenuItem.ShortcutKeyDisplayString = null;
            // 
            // undoMenuItem
            // 
            undoMenuItem.AccessibleDescription = null;
            undoMenuItem.AccessibleName = null;
            resources.ApplyResources(undoMenuItem, "undoMenuItem");
            undoMenuItem.BackgroundImage = null;
            undoMenuItem.Image = Properties.Resources.UndoButton32;
            undoMenuItem.Name = "undoMenuItem";
            undoMenuItem.ShortcutKeyDisplayString = null;
            // 
            // redoMenuItem
            // 
            redoMenuItem.AccessibleDescription = null;
            redoMenuItem.AccessibleName = null;
            resources.ApplyResources(redoMenuItem, "redoMenuItem");
            redoMenuItem.BackgroundImage = null;
            redoMenuItem.Image = Properties.Resources.RedoButton32;
            redoMenuItem.Name = "redoMenuItem";
            redoMenuItem.ShortcutKeyDisplayString = null;
            // 
            // viewMenuItem
            // 
            viewMenuItem.AccessibleDescription = null;
            viewMenuItem.AccessibleName = null;
            resources.ApplyResources(viewMenuItem, "viewMenuItem");
            viewMenuItem.BackgroundImage = null;
            viewMenuItem.DropDownItems.AddRange(new ToolStripItem[] { languageMenuItem });
            viewMenuItem.Name = "viewMenuItem";
            viewMenuItem.ShortcutKeyDisplayString = null;
            // 
            // languageMenuItem
            // 
            languageMenuItem.AccessibleDescription = null;
            languageMenuItem.AccessibleName = null;
            resources.ApplyResources(languageMenuItem, "languageMenuItem");
            languageMenuItem.BackgroundImage = null;
            languageMenuItem.DropDownItems.AddRange(new ToolStripItem[] { systemDefaultLangMenuItem, englishLangMenuItem, japaneseLangMenuItem });
            languageMenuItem.Name = "languageMenuItem";
            languageMenuItem.ShortcutKeyDisplayString = null;
            // 
            // systemDefaultLangMenuItem
            // 
            systemDefaultLangMenuItem.AccessibleDescription = null;
            systemDefaultLangMenuItem.AccessibleName = null;
            resources.ApplyResources(systemDefaultLangMenuItem, "systemDefaultLangMenuItem");
            systemDefaultLangMenuItem.BackgroundImage = null;
            systemDefaultLangMenuItem.Name = "systemDefaultLangMenuItem";
            systemDefaultLangMenuItem.ShortcutKeyDisplayString = null;
            systemDefaultLangMenuItem.Click += new EventHandler(systemDefaultLangMenuItem_Click);
            // 
            // englishLangMenuItem
            // 
            englishLangMenuItem.AccessibleDescription = null;
            englishLangMenuItem.AccessibleName = null;
            resources.ApplyResources(englishLangMenuItem, "englishLangMenuItem");
            englishLangMenuItem.BackgroundImage = null;
            englishLangMenuItem.Name = "englishLangMenuItem";
            englishLangMenuItem.ShortcutKeyDisplayString = null;
            englishLangMenuItem.Click += new EventHandler(englishLangMenuItem_Click);
            // 
            // japaneseLangMenuItem
            // 
            japaneseLangMenuItem.AccessibleDescription = null;
            japaneseLangMenuItem.AccessibleName = null;
            resources.ApplyResources(japaneseLangMenuItem, "japaneseLangMenuItem");
            japaneseLangMenuItem.BackgroundImage = null;
            japaneseLangMenuItem.Name = "japaneseLangMenuItem";
            japaneseLangMenuItem.ShortcutKeyDisplayString = null;
            japaneseLangMenuItem.Click += new EventHandler(japaneseLangMenuItem_Click);
            // 
            // projectMenuItem
            // 
            projectMenuItem.AccessibleDescription = null;
            projectMenuItem.AccessibleName = null;
            resources.ApplyResources(projectMenuItem, "projectMenuItem");
            projectMenuItem.BackgroundImage = null;
            projectMenuItem.DropDownItems.AddRange(new ToolStripItem[] { packageBuildMenuItem, previewMenuItem });
            projectMenuItem.Name = "projectMenuItem";
            projectMenuItem.ShortcutKeyDisplayString = null;
            // 
            // packageBuildMenuItem
            // 
            packageBuildMenuItem.AccessibleDescription = null;
            packageBuildMenuItem.AccessibleName = null;
            resources.ApplyResources(packageBuildMenuItem, "packageBuildMenuItem");
            packageBuildMenuItem.BackgroundImage = null;
            packageBuildMenuItem.Image = Properties.Resources.PackageBuildButton32;
            packageBuildMenuItem.Name = "packageBuildMenuItem";
            packageBuildMenuItem.ShortcutKeyDisplayString = null;
            // 
            // previewMenuItem
            // 
            previewMenuItem.AccessibleDescription = null;
            previewMenuItem.AccessibleName = null;
            resources.ApplyResources(previewMenuItem, "previewMenuItem");
            previewMenuItem.BackgroundImage = null;
            previewMenuItem.Image = Properties.Resources.PreviewButton32;
            previewMenuItem.Name = "previewMenuItem";
            previewMenuItem.ShortcutKeyDisplayString = null;
            // 
            // toolMenuItem
            // 
            toolMenuItem.AccessibleDescription = null;
            toolMenuItem.AccessibleName = null;
            resources.ApplyResources(toolMenuItem, "toolMenuItem");
            toolMenuItem.BackgroundImage = null;
            toolMenuItem.DropDownItems.AddRange(new ToolStripItem[] { presetProviderInfoMenuItem, resPackInputMenuItem, OptionMenuItem });
            toolMenuItem.Name = "toolMenuItem";
            toolMenuItem.ShortcutKeyDisplayString = null;
            // 
            // presetProviderInfoMenuItem
            // 
            presetProviderInfoMenuItem.AccessibleDescription = null;
            presetProviderInfoMenuItem.AccessibleName = null;
            resources.ApplyResources(presetProviderInfoMenuItem, "presetProviderInfoMenuItem");
            presetProviderInfoMenuItem.BackgroundImage = null;
            presetProviderInfoMenuItem.Name = "presetProviderInfoMenuItem";
            presetProviderInfoMenuItem.ShortcutKeyDisplayString = null;
            presetProviderInfoMenuItem.Click += new EventHandler(presetProviderInfoMenuItem_Click);
            // 
            // resPackInputMenuItem
            // 
            resPackInputMenuItem.AccessibleDescription = null;
            resPackInputMenuItem.AccessibleName = null;
            resources.ApplyResources(resPackInputMenuItem, "resPackInputMenuItem");
            resPackInputMenuItem.BackgroundImage = null;
            resPackInputMenuItem.Name = "resPackInputMenuItem";
            resPackInputMenuItem.ShortcutKeyDisplayString = null;
            resPackInputMenuItem.Click += new EventHandler(resPackInputMenuItem_Click);
            // 
            // OptionMenuItem
            // 
            OptionMenuItem.AccessibleDescription = null;
            OptionMenuItem.AccessibleName = null;
            resources.ApplyResources(OptionMenuItem, "OptionMenuItem");
            OptionMenuItem.BackgroundImage = null;
            OptionMenuItem.Name = "OptionMenuItem";
            OptionMenuItem.ShortcutKeyDisplayString = null;
            OptionMenuItem.Click += new EventHandler(OptionMenuItem_Click);
            // 
            // helpMenuItem
            // 
            helpMenuItem.AccessibleDescription = null;
            helpMenuItem.AccessibleName = null;
            resources.ApplyResources(helpMenuItem, "helpMenuItem");
            helpMenuItem.BackgroundImage = null;
            helpMenuItem.DropDownItems.AddRange(new ToolStripItem[] { aboutMenuItem });
            helpMenuItem.Name = "helpMenuItem";
            helpMenuItem.ShortcutKeyDisplayString = null;
            // 
            // aboutMenuItem
            // 
            aboutMenuItem.AccessibleDescription = null;
            aboutMenuItem.AccessibleName = null;
            resources.ApplyResources(aboutMenuItem, "aboutMenuItem");
            aboutMenuItem.BackgroundImage = null;
            aboutMenuItem.Name = "aboutMenuItem";
            aboutMenuItem.ShortcutKeyDisplayString = null;
            aboutMenuItem.Click += new EventHandler(aboutMenuItem_Click);
            // 
            // shortcutPanel
            // 
            shortcutPanel.AccessibleDescription = null;
            shortcutPanel.AccessibleName = null;
            resources.ApplyResources(shortcutPanel, "shortcutPanel");
            shortcutPanel.BackgroundImage = null;
            shortcutPanel.BorderStyle = BorderStyle.FixedSingle;
            shortcutPanel.Controls.Add(downShortcutButton);
            shortcutPanel.Controls.Add(upShortcutButton);
            shortcutPanel.Controls.Add(deleteShortcutButton);
            shortcutPanel.Controls.Add(addShortcutButton);
            shortcutPanel.Font = null;
            shortcutPanel.Name = "shortcutPanel";
            // 
            // downShortcutButton
            // 
            downShortcutButton.AccessibleDescription = null;
            downShortcutButton.AccessibleName = null;
            resources.ApplyResources(downShortcutButton, "downShortcutButton");
            downShortcutButton.BackgroundImage = null;
            downShortcutButton.Font = null;
            downShortcutButton.Name = "downShortcutButton";
            downShortcutButton.UseVisualStyleBackColor = true;
            downShortcutButton.Click += new EventHandler(downShortcutButton_Click);
            // 
            // upShortcutButton
            // 
            upShortcutButton.AccessibleDescription = null;
            upShortcutButton.AccessibleName = null;
            resources.ApplyResources(upShortcutButton, "upShortcutButton");
            upShortcutButton.BackgroundImage = null;
            upShortcutButton.Font = null;
            upShortcutButton.Name = "upShortcutButton";
            upShortcutButton.UseVisualStyleBackColor = true;
            upShortcutButton.Click += new EventHandler(upShortcutButton_Click);
            // 
            // deleteShortcutButton
            // 
            deleteShortcutButton.AccessibleDescription = null;
            deleteShortcutButton.AccessibleName = null;
            resources.ApplyResources(deleteShortcutButton, "deleteShortcutButton");
            deleteShortcutButton.BackgroundImage = null;
            deleteShortcutButton.Font = null;
            deleteShortcutButton.Name = "deleteShortcutButton";
            deleteShortcutButton.UseVisualStyleBackColor = true;
            deleteShortcutButton.Click += new EventHandler(deleteShortcutButton_Click);
            // 
            // addShortcutButton
            // 
            addShortcutButton.AccessibleDescription = null;
            addShortcutButton.AccessibleName = null;
            resources.ApplyResources(addShortcutButton, "addShortcutButton");
            addShortcutButton.BackgroundImage = null;
            addShortcutButton.Font = null;
            addShortcutButton.Name = "addShortcutButton";
            addShortcutButton.UseVisualStyleBackColor = true;
            addShortcutButton.Click += new EventHandler(addShortcutButton_Click);
            // 
            // mainToolStrip
            // 
            mainToolStrip.AccessibleDescription = null;
            mainToolStrip.AccessibleName = null;
            resources.ApplyResources(mainToolStrip, "mainToolStrip");
            mainToolStrip.BackgroundImage = null;
            mainToolStrip.Font = null;
            mainToolStrip.Items.AddRange(new ToolStripItem[] { newProjectToolButton, openProjectToolButton, saveProjectToolButton, toolStripSeparator2, undoToolButton, redoToolButton, toolStripSeparator3, packageBuildToolButton, previewButton });
            mainToolStrip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            mainToolStrip.Name = "mainToolStrip";
            // 
            // newProjectToolButton
            // 
            newProjectToolButton.AccessibleDescription = null;
            newProjectToolButton.AccessibleName = null;
            resources.ApplyResources(newProjectToolButton, "newProjectToolButton");
            newProjectToolButton.BackgroundImage = null;
            newProjectToolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            newProjectToolButton.Image = Properties.Resources.NewDocumentButton32;
            newProjectToolButton.Name = "newProjectToolButton";
            // 
            // openProjectToolButton
            // 
            openProjectToolButton.AccessibleDescription = null;
            openProjectToolButton.AccessibleName = null;
            resources.ApplyResources(openProjectToolButton, "openProjectToolButton");
            openProjectToolButton.BackgroundImage = null;
            openProjectToolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            openProjectToolButton.Image = Properties.Resources.OpenDocumentButton32;
            openProjectToolButton.Name = "openProjectToolButton";
            // 
            // saveProjectToolButton
            // 
            saveProjectToolButton.AccessibleDescription = null;
            saveProjectToolButton.AccessibleName = null;
            resources.ApplyResources(saveProjectToolButton, "saveProjectToolButton");
            saveProjectToolButton.BackgroundImage = null;
            saveProjectToolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            saveProjectToolButton.Image = Properties.Resources.SaveDocumentButton32;
            saveProjectToolButton.Name = "saveProjectToolButton";
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.AccessibleDescription = null;
            toolStripSeparator2.AccessibleName = null;
            resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
            toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // undoToolButton
            // 
            undoToolButton.AccessibleDescription = null;
            undoToolButton.AccessibleName = null;
            resources.ApplyResources(undoToolButton, "undoToolButton");
            undoToolButton.BackgroundImage = null;
            undoToolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            undoToolButton.Image = Properties.Resources.UndoButton32;
            undoToolButton.Name = "undoToolButton";
            // 
            // redoToolButton
            // 
            redoToolButton.AccessibleDescription = null;
            redoToolButton.AccessibleName = null;
            resources.ApplyResources(redoToolButton, "redoToolButton");
            redoToolButton.BackgroundImage = null;
            redoToolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            redoToolButton.Image = Properties.Resources.RedoButton32;
            redoToolButton.Name = "redoToolButton";
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.AccessibleDescription = null;
            toolStripSeparator3.AccessibleName = null;
            resources.ApplyResources(toolStripSeparator3, "toolStripSeparator3");
            toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // packageBuildToolButton
            // 
            packageBuildToolButton.AccessibleDescription = null;
            packageBuildToolButton.AccessibleName = null;
            resources.ApplyResources(packageBuildToolButton, "packageBuildToolButton");
            packageBuildToolButton.BackgroundImage = null;
            packageBuildToolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            packageBuildToolButton.Image = Properties.Resources.PackageBuildButton32;
            packageBuildToolButton.Name = "packageBuildToolButton";
            // 
            // previewButton
            // 
            previewButton.AccessibleDescription = null;
            previewButton.AccessibleName = null;
            resources.ApplyResources(previewButton, "previewButton");
            previewButton.BackgroundImage = null;
            previewButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            previewButton.Image = Properties.Resources.PreviewButton32;
            previewButton.Name = "previewButton";
            // 
            // panel1
            // 
            panel1.AccessibleDescription = null;
            panel1.AccessibleName = null;
            resources.ApplyResources(panel1, "panel1");
            panel1.BackgroundImage = null;
            panel1.Controls.Add(propertyGrid);
            panel1.Controls.Add(shortcutPanel);
            panel1.Controls.Add(screenSelector);
            panel1.Font = null;
            panel1.Name = "panel1";
            // 
            // propertyGrid
            // 
            propertyGrid.AccessibleDescription = null;
            propertyGrid.AccessibleName = null;
            propertyGrid.AllowDrop = true;
            resources.ApplyResources(propertyGrid, "propertyGrid");
            propertyGrid.BackgroundImage = null;
            propertyGrid.Name = "propertyGrid";
            propertyGrid.ToolbarVisible = false;
            // 
            // screenSelector
            // 
            screenSelector.AccessibleDescription = null;
            screenSelector.AccessibleName = null;
            resources.ApplyResources(screenSelector, "screenSelector");
            screenSelector.BackgroundImage = null;
            screenSelector.BorderStyle = BorderStyle.FixedSingle;
            screenSelector.Name = "screenSelector";
            // 
            // statusStrip1
            // 
            statusStrip1.AccessibleDescription = null;
            statusStrip1.AccessibleName = null;
            resources.ApplyResources(statusStrip1, "statusStrip1");
            statusStrip1.BackgroundImage = null;
            statusStrip1.Font = null;
            statusStrip1.Name = "statusStrip1";
            // 
            // selectItemListBox
            // 
            selectItemListBox.AccessibleDescription = null;
            selectItemListBox.AccessibleName = null;
            resources.ApplyResources(selectItemListBox, "selectItemListBox");
            selectItemListBox.BackgroundImage = null;
            selectItemListBox.BorderStyle = BorderStyle.FixedSingle;
            selectItemListBox.Font = null;
            selectItemListBox.FormattingEnabled = true;
            selectItemListBox.Name = "selectItemListBox";
            // 
            // AKToolForm
            // 
            AccessibleDescription = null;
            AccessibleName = null;
            AllowDrop = true;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Dpi;
            BackgroundImage = null;
            Controls.Add(panel1);
            Controls.Add(selectItemListBox);
            Controls.Add(mainToolStrip);
            Controls.Add(menuStrip1);
            Controls.Add(statusStrip1);
            MainMenuStrip = menuStrip1;
            Name = "AKToolForm";
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            shortcutPanel.ResumeLayout(false);
            mainToolStrip.ResumeLayout(false);
            mainToolStrip.PerformLayout();
            panel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion //[Designer]
    }
}
