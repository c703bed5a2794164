/*
 * Holds the settings of one home-screen page and converts them to and from XML. The settings are a
 * page number, a drawer flag, start-effect and menu VUI paths, and the wallpaper, drawer, trash
 * and page-indicator images. initialize creates fresh property objects and registers one property
 * info per setting, holding a getter, a setter and in some cases a marking callback.
 * XMLDeserialize uses that registry to route each file entry in the XML back to a property by
 * name. Page 0 is special throughout: only it writes and reads the effect, drawer and trash items,
 * while only pages above 0 write the menu. SetPropertyGrid applies the same page rules in the
 * editor, and initialize, XMLSerialize and XMLDeserialize stop early when AKToolForm.Document is
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using Calrato.Japan.Windows.AcControls.CustomControls;
using System.Windows.Forms;
using static Calrato.Japan.Windows.AcControls.AcUtils;
using System.Drawing;

namespace aktool
{
    /// <summary>
    /// スクリーンページの管理
    /// </summary>
    public class AKScreen : AKObjectBase
    {
        #region プロパティ名定義
        /// <summary>
        /// 効果VUI
        /// </summary>
        public const string PROP_NAME_EFFECT                    = "Effect";
        /// <summary>
        /// 壁紙
        /// </summary>
        public const string PROP_NAME_WALLPAPER                 = "WallPaper";
        /// <summary>
        /// メニューVUI
        /// </summary>
        public const string PROP_NAME_MENU                      = "Menu";
        /// <summary>
        /// ドロワーの表示・非表示フラグ
        /// </summary>
        public const string PROP_NAME_DRAWER_FLAG               = "DrawerFlag";
        /// <summary>
        /// ドロワー通常
        /// </summary>
        public const string PROP_NAME_DRAWER_NORMAL             = "DrawerNormal";
        /// <summary>
        /// ドロワー押下中
        /// </summary>
        public const string PROP_NAME_DRAWER_SELECT             = "DrawerSelect";
        /// <summary>
        /// ドロワー背景
        /// </summary>
        public const string PROP_NAME_DRAWER_BACKGROUND         = "DrawerBackground";
        /// <summary>
        /// ドロワー停止中
        /// </summary>
        public const string PROP_NAME_DRAWER_RUN                = "DrawerRun";
        /// <summary>
        /// ドロワー格納
        /// </summary>
        public const string PROP_NAME_DRAWER_FURL               = "DrawerFurl";
        /// <summary>
        /// ドロワー展開
        /// </summary>
        public const string PROP_NAME_DRAWER_EXTEND             = "DrawerExtend";
        /// <summary>
        /// ページ・インジケータ通常
        /// </summary>
        public const string PROP_NAME_INDICATOR_NORMAL          = "IndicatorNormal";
        /// <summary>
        /// ページ・インジケータ押下中
        /// </summary>
        public const string PROP_NAME_INDICATOR_SELECT          = "IndicatorSelect";
        /// <summary>
        /// ゴミ箱：通常
        /// </summary>
        public const string PROP_NAME_TRASH_NORMAL              = "TrashNormal";
        /// <summary>
        /// ゴミ箱：押下中
        /// </summary>
        public const string PROP_NAME_TRASH_SELECT              = "TrashSelect";
        /// <summary>
        /// ゴミ箱背景：通常
        /// </summary>
        public const string PROP_NAME_TRASH_BG_NORMAL           = "TrashboxBGNormal";
        /// <summary>
        /// ゴミ箱背景：押下中
        /// </summary>
        public const string PROP_NAME_TRASH_BG_SELECT           = "TrashboxBGSelect";
        #endregion

        /// <summary>
        /// 上書き設定されたプロパティのマーカー色
        /// </summary>
        public static Color OVERRIDE_MARK_COLOR                 = Color.FromArgb(42, Color.Blue);

        /// <summary>
        /// ページ番号
        /// </summary>
        public int PageNum { get; set; }

        /// <summary>
        /// ドロワーの状態フラグ
        /// </summary>
        public bool IsDrawer { get; set; }

        /// <summary>
        /// スタート効果Vuiファイルパス
        /// PageNum = 0の時のみ効果を有効化
        /// </summary>
        public AcFilePathProperty EffectVui { get; set; }

        /// <summary>
        /// 壁紙
        /// </summary>
        public AcResourceImageProperty WallPaper { get; set; }
        
        /// <summary>
        /// Vuiメニュー
        /// </summary>
        public AcFilePathProperty MenuVui { get; set; }

        /// <summary>
        /// ドロワー背景
        /// </summary>
        public AcResourceImageProperty DrawerBackgroundImage { get; set; }
        /// <summary>
        /// ドロワー通常
        /// </summary>
        public AcResourceImageProperty DrawerNormalImage { get; set; }
        /// <summary>
        /// ドロワー押下中
        /// </summary>
        public AcResourceImageProperty DrawerSelectImage { get; set; }

        /// <summary>
        /// ドロワー停止中
        /// </summary>
        public AcResourceImageProperty DrawerRunImage { get; set; }
        
        /// <summary>
        /// ドロワー格納
        /// </summary>
        public AcResourceImageProperty DrawerFurlImage { get; set; }
        
        /// <summary>
        /// ドロワー展開
        /// </summary>
        public AcResourceImageProperty DrawerExtendImage { get; set; }
        
        /// <summary>
        /// ゴミ箱通常
        /// </summary>
        public AcResourceImageProperty TrashNormalImage { get; set; }
        
        /// <summary>
        /// ゴミ箱押下中
        /// </summary>
        public AcResourceImageProperty TrashSelectImage { get; set; }
        
        /// <summary>
        /// ゴミ箱背景押下通常
        /// </summary>
        public AcResourceImageProperty TrashboxBackgroundNormalImage { get; set; }
        
        /// <summary>
        /// ゴミ箱背景押下中
        /// </summary>
        public AcResourceImageProperty TrashboxBackgroundSelectImage { get; set; }

        /// <summary>
        /// ページインジケータ通常
        /// </summary>
        public AcResourceImageProperty ScreenIndicatorNormalImage { get; set; }
        /// <summary>
        /// ページインジケータ押下中
        /// </summary>
        public AcResourceImageProperty ScreenIndicatorSelectImage { get; set; }


        /// <summary>
        /// 1カテゴリー1種類か
        /// </summary>
        public override bool IsOneCategory
        {
            // Fixed for this type: screens report false whatever their state, unlike subclasses
            // that may compute the value.
            get
            {
                // Constant result; no field or page number is consulted.
                return false;
            }
        }

        /// <summary>
        ///コンストラクタ
        /// </summary>
        public AKScreen()
        {
            #region プロパティーの初期化
            // All property objects and the property info list are built here, so a screen created
            // while no document is open keeps them unset until initialize runs again.
            initialize();
            #endregion
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void initialize()
        {
            // The marking callbacks below capture this document reference, so they look up page 0
            // in the document that was current when initialize ran.
            AKToolDocument doc = AKToolForm.Document;
            if (doc == null)
            {
                // Returning here leaves every property object and propertyInfos untouched, so
                // later code that dereferences them expects a document to have existed.
                return;
            }

            // プロパティ初期化
            PageNum = 0;
            // A new screen starts with the drawer shown; XMLDeserialize overrides this only when
            // the drawer attribute parses as a bool.
            IsDrawer = true;
            // Both VUI properties are created with the ".vui" extension, an empty path and the VUI
            // icon, the same shape that XMLDeserialize uses when it loads a path.
            EffectVui = new AcFilePathProperty(".vui", String.Empty, Properties.Resources.VuiIconImage);
            // Each image property starts empty; File.Exists is false for an empty path, so every
            // file check on these images fails until a file is chosen.
            WallPaper = new AcResourceImageProperty();
            MenuVui = new AcFilePathProperty(".vui", String.Empty, Properties.Resources.VuiIconImage);
            DrawerBackgroundImage = new AcResourceImageProperty();
            DrawerNormalImage = new AcResourceImageProperty();
            DrawerSelectImage = new AcResourceImageProperty();
            DrawerRunImage = new AcResourceImageProperty();
            DrawerFurlImage = new AcResourceImageProperty();
            DrawerExtendImage = new AcResourceImageProperty();
            TrashNormalImage = new AcResourceImageProperty();
            TrashSelectImage = new AcResourceImageProperty();
            TrashboxBackgroundNormalImage = new AcResourceImageProperty();
            TrashboxBackgroundSelectImage = new AcResourceImageProperty();
            ScreenIndicatorNormalImage = new AcResourceImageProperty();
            ScreenIndicatorSelectImage = new AcResourceImageProperty();

            // プロパティ情報を初期化
            propertyInfos.Clear();

            // 壁紙
            propertyInfos.Add(new AKObjectBase.AKPropertyInfo(PROP_NAME_WALLPAPER, Properties.Resources.DescHomeWallpaper, Properties.Resources.PropCategScreen,
                () => { return WallPaper; }, (o) => { WallPaper = (AcResourceImageProperty)o; },
                (o) =>
                {
                    // The mark is cleared first so that page 0 itself, or a document with no page
                    // 0, always ends up unmarked.
                    WallPaper.IsMarked = false;
                    // Looks up the screen whose PageNum is 0; that screen is the source whose
                    // wallpaper other pages inherit.
                    AKScreen target = doc.Screens.Find(s => s.PageNum == 0);
                    // Comparing with this keeps page 0 from being marked as overriding itself.
                    if (target != null && target != this)
                    {
                        // 現在の値が無効で、Page0が有効な状態ならば、上書き設定となる
                        WallPaper.IsMarked = File.Exists(WallPaper.GetFullPath()) == false && File.Exists(target.WallPaper.GetFullPath()) == true;
                        // Example: page 2 has no wallpaper file but page 0 has one, so IsMarked is
                        // true and the field is tinted with the translucent blue override colour
                        // (alpha 42 of 255).
                        WallPaper.MarkColor = OVERRIDE_MARK_COLOR;
                    }
                }));

            // 効果VUI
            propertyInfos.Add(new AKObjectBase.AKPropertyInfo(PROP_NAME_EFFECT, Properties.Resources.DescHomeEffect, Properties.Resources.PropCategScreen,
                () => { return EffectVui; }, (o) => { EffectVui = (AcFilePathProperty)o; }, 
                (o) =>
                {
                    // Unlike the image marks, this checks FilePath directly and marks whenever the
                    // file is missing, on any page; SetPropertyGrid hides the effect entry on
                    // pages other than 0.
                    EffectVui.IsMarked = File.Exists(EffectVui.FilePath) == false;
                    // Uses the form's required-field colour rather than the override colour, so a
                    // missing effect is shown as something to fill in rather than as inherited.
                    EffectVui.MarkColor = AKToolForm.REQUIRED_MARK_COLOR;
                }));
            // メニュー
            propertyInfos.Add(new AKObjectBase.AKPropertyInfo(PROP_NAME_MENU, Properties.Resources.DescHomeMenu, Properties.Resources.PropCategScreen,
                () => { return MenuVui; }, (o) => { MenuVui = (AcFilePathProperty)o; }, null));

            // ドロワー表示
             propertyInfos.Add(new AKObjectBase.AKPropertyInfo(PROP_NAME_DRAWER_FLAG, 
                 Properties.Resources.DescHomeDrawerFlag, Properties.Resources.PropCategDrawer,
                () => { return IsDrawer; }, (o) => { IsDrawer = ((bool)o); }, 
                 null));
             // 通常
             propertyInfos.Add(new AKObjectBase.AKPropertyInfo(PROP_NAME_DRAWER_NORMAL, Properties.Resources.DescHomeDrawerNormal, Properties.Resources.PropCategDrawer,
                 () => { return DrawerNormalImage; }, (o) => { DrawerNormalImage = (AcResourceImageProperty)o; }, null));
            // セレクト
             propertyInfos.Add(new AKObjectBase.AKPropertyInfo(PROP_NAME_DRAWER_SELECT, Properties.Resources.DescHomeDrawerSelect, Properties.Resources.PropCategDrawer,
                 () => { return DrawerSelectImage; }, (o) => { DrawerSelectImage = (AcResourceImageProperty)o; }, null));
            // 背景
            propertyInfos.Add(new AKObjectBase.AKPropertyInfo(PROP_NAME_DRAWER_BACKGROUND, Properties.Resources.DescHomeDrawerBackground, Properties.Resources.PropCategDrawer,
                () => { return DrawerBackgroundImage; }, (o) => { DrawerBackgroundImage = (AcResourceImageProperty)o; }, null));
            // 実行中
            propertyInfos.Add(new AKObjectBase.AKPropertyInfo(PROP_NAME_DRAWER_RUN, Properties.Resources.DescHomeDrawerRun, Properties.Resources.PropCategDrawer,
                () => { return DrawerRunImage; }, (o) => { DrawerRunImage = (AcResourceImageProperty)o; }, null));
            // 格納完了
            propertyInfos.Add(new AKObjectBase.AKPropertyInfo(PROP_NAME_DRAWER_FURL, Properties.Resources.DescHomeDrawerFurl, Properties.Resources.PropCategDrawer,
                () => { return DrawerFurlImage; }, (o) => { DrawerFurlImage = (AcResourceImageProperty)o; }, null));
            // 展開完了
            propertyInfos.Add(new AKObjectBase.AKPropertyInfo(PROP_NAME_DRAWER_EXTEND, Properties.Resources.DescHomeDrawerExtend, Properties.Resources.PropCategDrawer,
                () => { return DrawerExtendImage; }, (o) => { DrawerExtendImage = (AcResourceImageProperty)o; }, null));

            // ゴミ箱:通常
            propertyInfos.Add(new AKObjectBase.AKPropertyInfo(PROP_NAME_TRASH_NORMAL, Properties.Resources.DescHomeTrashNormal, Properties.Resources.PropCategTrash,
                () => { return TrashNormalImage; }, (o) => { TrashNormalImage = (AcResourceImageProperty)o; }, null));
            // ゴミ箱:押下中
            propertyInfos.Add(new AKObjectBase.AKPropertyInfo(PROP_NAME_TRASH_SELECT, Properties.Resources.DescHomeTrashSelect, Properties.Resources.PropCategTrash,
                () => { return TrashSelectImage; }, (o) => { TrashSelectImage = (AcResourceImageProperty)o; }, null));
            // ゴミ箱背景:通常
            propertyInfos.Add(new AKObjectBase.AKPropertyInfo(PROP_NAME_TRASH_BG_NORMAL, Properties.Resources.DescHomeTrashboxBGNormal, Properties.Resources.PropCategTrash,
                () => { return TrashboxBackgroundNormalImage; }, (o) => { TrashboxBackgroundNormalImage = (AcResourceImageProperty)o; }, null));
            // ゴミ箱背景:押下中
            propertyInfos.Add(new AKObjectBase.AKPropertyInfo(PROP_NAME_TRASH_BG_SELECT, Properties.Resources.DescHomeTrashboxBGSelect, Properties.Resources.PropCategTrash,
                () => { return TrashboxBackgroundSelectImage; }, (o) => { TrashboxBackgroundSelectImage = (AcResourceImageProperty)o; }, null));

            // インジケータ：通常
            propertyInfos.Add(new AKObjectBase.AKPropertyInfo(PROP_NAME_INDICATOR_NORMAL, Properties.Resources.DescHomeScreenIndicatorNormal, Properties.Resources.PropCategIndicator,
                () => { return ScreenIndicatorNormalImage; }, (o) => { ScreenIndicatorNormalImage = (AcResourceImageProperty)o; },
                (o) =>
                {
                    // Same inheritance rule as the wallpaper: the mark is reset, then set only
                    // when this page lacks the image and page 0 has it.
                    ScreenIndicatorNormalImage.IsMarked = false;
                    // Resolved each time the callback runs, so renumbering or adding page 0 later
                    // changes the result.
                    AKScreen target = doc.Screens.Find(s => s.PageNum == 0);
                    // Page 0 and documents without a page 0 skip the check and stay unmarked.
                    if (target != null && target != this)
                    {
                        // 現在の値が無効で、Page0が有効な状態ならば、上書き設定となる
                        ScreenIndicatorNormalImage.IsMarked = File.Exists(ScreenIndicatorNormalImage.GetFullPath()) == false && File.Exists(target.ScreenIndicatorNormalImage.GetFullPath()) == true;
                        // The colour is assigned only in this branch; when the branch is skipped,
                        // MarkColor keeps its previous value while IsMarked is false.
                        ScreenIndicatorNormalImage.MarkColor = OVERRIDE_MARK_COLOR;
                    }
                }));
            // インジケータ：押下中
            propertyInfos.Add(new AKObjectBase.AKPropertyInfo(PROP_NAME_INDICATOR_SELECT, Properties.Resources.DescHomeScreenIndicatorSelect, Properties.Resources.PropCategIndicator,
                () => { return ScreenIndicatorSelectImage; }, (o) => { ScreenIndicatorSelectImage = (AcResourceImageProperty)o; },
                (o) =>
                {
                    // Same rule for the pressed indicator image, checked against page 0's pressed
                    // indicator rather than its normal one.
                    ScreenIndicatorSelectImage.IsMarked = false;
                    // The first screen with PageNum 0 is the reference page for the override
                    // check.
                    AKScreen target = doc.Screens.Find(s => s.PageNum == 0);
                    // Only screens other than page 0 can be marked as overriding.
                    if (target != null && target != this)
                    {
                        // 現在の値が無効で、Page0が有効な状態ならば、上書き設定となる
                        ScreenIndicatorSelectImage.IsMarked = File.Exists(ScreenIndicatorSelectImage.GetFullPath()) == false && File.Exists(target.ScreenIndicatorSelectImage.GetFullPath()) == true;
                        // Translucent blue tells the user this page falls back to page 0's pressed
                        // indicator.
                        ScreenIndicatorSelectImage.MarkColor = OVERRIDE_MARK_COLOR;
                    }
                }));
        }

        /// <summary>
        /// Writes this page as attributes on element plus child item elements; a file is written
        /// only when it exists, and isProjectXml relaxes several group-level conditions.
        /// </summary>
        public override void XMLSerialize(XElement element, String baseDirectory, Boolean isProjectXml, AKFileInfos fileInfos)
        {
            // The document is needed to decide the default attribute; with no document nothing is
            // written.
            AKToolDocument doc = AKToolForm.Document;
            if (doc == null)
            {
                return;
            }

            // The index, drawer and default attributes are written before any children, and
            // XMLDeserialize reads them back by these names.
            element.SetAttributeValue("index", PageNum);
            element.SetAttributeValue("drawer", IsDrawer);
            // True only for the one screen the document holds as DefaultScreen, so at most one
            // screen in a document is written with default set to true.
            element.SetAttributeValue("default", doc.DefaultScreen == this);

            // Shared helper: it calls the supplied factory to create and attach a child only when
            // the file exists, so a missing file leaves no element at all, not an empty one.
            Action<Func<XElement>, String, String, AKFileInfo.FileType> addElement = (addElementFunc, nameAttr, fullPath, fileType) =>
            {
                // File.Exists returns false for null or empty paths, so unset properties are
                // skipped here without a separate check.
                if (File.Exists(fullPath) == true)
                {
                    XElement readElement = addElementFunc.Invoke();
                    // The name attribute is the key XMLDeserialize matches, case-insensitively,
                    // against its tables, so these strings must stay in step with the tables
                    // there.
                    readElement.SetAttributeValue("name", nameAttr);
                    // The last argument is true only for the wallpaper entry; the file type and
                    // other arguments are passed through unchanged to fileInfos.
                    fileInfos.SetFileAttribute(readElement, fullPath, baseDirectory, isProjectXml, fileType, nameAttr.Equals("wallpaper"));
                }
            };

            // Default factory for top-level entries: each call appends a new screen_item directly
            // under element.
            Func<XElement> addElemFunc = () =>
            {
                // Created and attached in one step, so an item exists in the tree even before its
                // attributes are set.
                XElement readElement = new XElement("screen_item");
                element.Add(readElement);
                // The caller fills in name and file attributes on this returned element.
                return readElement;
            };

            // ページ0はエフェクト
            if (PageNum == 0)
            {
                // The effect is taken from FilePath as stored, while images below go through
                // GetFullPath.
                addElement(addElemFunc, "effect", EffectVui.FilePath, AKFileInfo.FileType.Vui);
            }

            // 壁紙
            addElement(addElemFunc, "wallpaper", WallPaper.GetFullPath(), AKFileInfo.FileType.Wallpaper);

            // Page1以上はMenu画面
            if (PageNum > 0)
            {
                // Menu entries are written only for pages 1 and above; page 0 writes the effect
                // instead.
                addElement(addElemFunc, "menu", MenuVui.FilePath, AKFileInfo.FileType.Vui);
            }

            // ドロワー
            if (isProjectXml == true || IsDrawer == true)
            {
                // Even with the drawer flag on, pages other than 0 never get a drawer element.
                if (PageNum == 0)
                {
                    // ドロワー[PageNum=0のみ利用可能]
                    XElement drawerElement = new XElement("drawer");
                    // The drawer type is always written as sliding; no property in this class
                    // changes it.
                    drawerElement.SetAttributeValue("type", "sliding");
                    // The drawer element is attached before its items, so in project XML it can be
                    // written empty when no drawer file exists.
                    element.Add(drawerElement);

                    // Item factory for the drawer group; items go under drawerElement, not under
                    // the screen element.
                    Func<XElement> addDrawerElemFunc = () =>
                    {
                        XElement readElement = new XElement("drawer_item");
                        drawerElement.Add(readElement);
                        return readElement;
                    };

                    // Without project XML, the whole drawer item set depends on the normal drawer
                    // image. Example: background set but normal missing writes an empty drawer
                    // element and no items.
                    if (isProjectXml == true || File.Exists(DrawerNormalImage.GetFullPath()) == true)
                    {
                        // Each image is still checked on its own by addElement, so only existing
                        // files appear.
                        addElement(addDrawerElemFunc, "drawer_background", DrawerBackgroundImage.GetFullPath(), AKFileInfo.FileType.Picture);
                        addElement(addDrawerElemFunc, "drawer_normal", DrawerNormalImage.GetFullPath(), AKFileInfo.FileType.Picture);
                        addElement(addDrawerElemFunc, "drawer_select", DrawerSelectImage.GetFullPath(), AKFileInfo.FileType.Picture);
                        addElement(addDrawerElemFunc, "drawer_run", DrawerRunImage.GetFullPath(), AKFileInfo.FileType.Picture);
                        addElement(addDrawerElemFunc, "drawer_furl", DrawerFurlImage.GetFullPath(), AKFileInfo.FileType.Picture);
                        addElement(addDrawerElemFunc, "drawer_extend", DrawerExtendImage.GetFullPath(), AKFileInfo.FileType.Picture);
                    }
                }
            }

            // ゴミ箱の画像
            if (PageNum == 0)
            {
                // Page 0 always gets a trash element, even when none of its item files exist.
                XElement trashElement = new XElement("trash");
                element.Add(trashElement);
                // Item factory that appends trash_item children to the trash element.
                Func<XElement> addTrashElemFunc = () =>
                {
                    XElement readElement = new XElement("trash_item");
                    trashElement.Add(readElement);
                    return readElement;
                };
                // As with the drawer, the normal trash image gates the group unless writing
                // project XML.
                if (isProjectXml == true || File.Exists(TrashNormalImage.GetFullPath()) == true)
                {
                    // The four names here must match the trash table in XMLDeserialize.
                    addElement(addTrashElemFunc, "trash_normal", TrashNormalImage.GetFullPath(), AKFileInfo.FileType.Picture);
                    addElement(addTrashElemFunc, "trash_select", TrashSelectImage.GetFullPath(), AKFileInfo.FileType.Picture);
                    addElement(addTrashElemFunc, "trashbox_bg_normal", TrashboxBackgroundNormalImage.GetFullPath(), AKFileInfo.FileType.Picture);
                    addElement(addTrashElemFunc, "trashbox_bg_select", TrashboxBackgroundSelectImage.GetFullPath(), AKFileInfo.FileType.Picture);
                }
            }

            // ページ・インジケータの画像
            if (isProjectXml == true || File.Exists(ScreenIndicatorNormalImage.GetFullPath()) == true)
            {
                // Unlike trash, the indicator container is created only after the gate passes, so
                // it is absent when not writing project XML and the normal image is missing.
                XElement screenIndicatorElement = new XElement("screen_indicator");
                element.Add(screenIndicatorElement);
                // Item factory that appends screen_indicator_item children.
                Func<XElement> addIndicatorElemFunc = () =>
                {
                    XElement readElement = new XElement("screen_indicator_item");
                    screenIndicatorElement.Add(readElement);
                    return readElement;
                };
                // Indicator entries are written for every page number, not just page 0.
                addElement(addIndicatorElemFunc, "normal", ScreenIndicatorNormalImage.GetFullPath(), AKFileInfo.FileType.Picture);
                addElement(addIndicatorElemFunc, "select", ScreenIndicatorSelectImage.GetFullPath(), AKFileInfo.FileType.Picture);
            }
        }

        /// <summary>
        /// Rebuilds this screen from an element written by XMLSerialize. It resets all properties
        /// first, then applies attributes and file entries it can parse, so anything missing or
        /// unparsable keeps its default.
        /// </summary>
        public override void XMLDeserialize(XElement element)
        {
            #region プロパティーの初期化
            // The reset happens before the document check, so a screen loaded with no open
            // document is reset but not filled.
            initialize();
            #endregion

            // The document supplies the base directory for relative file paths and receives the
            // default-screen choice.
            AKToolDocument doc = AKToolForm.Document;
            if (doc == null)
            {
                return;
            }
            // Relative file attributes are resolved against the folder of the document file, not
            // the process working directory.
            String baseDir = Path.GetDirectoryName(doc.DocumentFilePath);

            // ページ番号
            XAttribute attrib = null;
            // An index that fails to parse leaves PageNum at 0 from initialize, which turns on the
            // page-0-only sections below.
            if ((attrib = element.Attribute("index")) != null)
            {
                // The TryParse guard keeps a malformed index from overwriting PageNum with the 0
                // it outputs on failure.
                int index = 0;
                if (int.TryParse(attrib.Value, out index))
                {
                    PageNum = index;
                }
            }

            // ドロワー
            if ((attrib = element.Attribute("drawer")) != null)
            {
                // On a parse failure IsDrawer keeps the true set by initialize.
                bool flag = true;
                if (bool.TryParse(attrib.Value, out flag))
                {
                    // Only a value parsed as a bool, such as "true" or "False", reaches this line.
                    IsDrawer = flag;
                }
            }

            // バックアップ時による標準画面の指定
            if ((attrib = element.Attribute("default")) != null)
            {
                // Only a parsed true changes anything; false or garbage leaves the document's
                // current default screen as it is.
                bool isDef = false;
                if (bool.TryParse(attrib.Value, out isDef))
                {
                    if (isDef == true)
                    {
                        // If several elements carry default set to true, the screen read last
                        // becomes the default.
                        doc.DefaultScreen = this;
                    }
                }
            }

            // Generic reader: for each child tagged itemNameTag, it takes the name and file
            // attributes and maps the name through the table of name to property-info name pairs.
            Action<XElement, String, List<AcTuple<String, String>>> readItemFile = (readElement, itemNameTag, nameAndPropName) =>
            {
                // Matches on the full element name string, so a tag with a namespace would not
                // match the plain tag.
                var items = readElement.Elements().Where(n => n.Name.ToString().Equals(itemNameTag));
                foreach (var item in items)
                {

                    // The attrib variable is captured from the outer method and reused; an item
                    // without a name is skipped.
                    if ((attrib = item.Attribute("name")) != null)
                    {
                        String itemName = attrib.Value;

                        // An item with a name but no file attribute is also skipped, leaving the
                        // property at its initialized value.
                        if ((attrib = item.Attribute("file")) != null)
                        {
                            String itemFile = attrib.Value;

                            // Every pair is checked, so duplicate names in one table would set
                            // several properties from the same file.
                            nameAndPropName.ForEach(np =>
                            {
                                // Case-insensitive, so "Wallpaper" in the XML still matches
                                // "wallpaper".
                                if (itemName.Equals(np.Value0, StringComparison.OrdinalIgnoreCase) == true)
                                {

                                    // The property name match is exact; it finds entries
                                    // registered in initialize, so it depends on initialize having
                                    // run with a document.
                                    AKObjectBase.AKPropertyInfo pi = propertyInfos.Find(pi2 => pi2.Name.Equals(np.Value1));
                                    if (pi != null)
                                    {

                                        // The current value's type decides how the path is
                                        // rebuilt, so a new property kind needs a branch here or
                                        // it is silently ignored.
                                        if (pi.Getter() is AcFilePathProperty)
                                        {
                                            // VUI
                                            pi.Setter(new AcFilePathProperty(".vui", AKUtils.ToAbsolutePath(baseDir, itemFile), Properties.Resources.VuiIconImage));
                                        }
                                        else if (pi.Getter() is AcResourceImageProperty)
                                        {
                                            // 画像
                                            String fullPath = AKUtils.ToAbsolutePath(baseDir, itemFile);
                                            // The absolute path is split into directory and file
                                            // name, the form the image property constructor takes.
                                            // Example: base "C:\proj" and file "img\a.png" become
                                            // "C:\proj\img" and "a.png".
                                            pi.Setter(new AcResourceImageProperty(Path.GetDirectoryName(fullPath), Path.GetFileName(fullPath)));
                                        }

                                    }
                                }
                            }
                            );
                        }
                    }
                }
            };

            // Effect, wallpaper and menu are read on any page, even though XMLSerialize writes
            // effect only for page 0 and menu only for other pages.
            readItemFile(element, "screen_item", new List<AcTuple<String, String>> { 
                new AcTuple<String, String>("effect", PROP_NAME_EFFECT),
                new AcTuple<String, String>("wallpaper", PROP_NAME_WALLPAPER), 
                new AcTuple<String, String>("menu", PROP_NAME_MENU) } );

            // PageNum has already been read above, so this test uses the index from the XML.
            if (PageNum == 0)
            {
                // Element returns only the first drawer child; further drawer elements are
                // ignored.
                var drawerElement = element.Element("drawer");
                if (drawerElement != null)
                {
                    // These names mirror the drawer names used in XMLSerialize.
                    readItemFile(drawerElement, "drawer_item", new List<AcTuple<String, String>> { 
                        new AcTuple<String, String>("drawer_background", PROP_NAME_DRAWER_BACKGROUND), 
                        new AcTuple<String, String>("drawer_normal", PROP_NAME_DRAWER_NORMAL), 
                        new AcTuple<String, String>("drawer_select", PROP_NAME_DRAWER_SELECT), 
                        new AcTuple<String, String>("drawer_run", PROP_NAME_DRAWER_RUN), 
                        new AcTuple<String, String>("drawer_furl", PROP_NAME_DRAWER_FURL), 
                        new AcTuple<String, String>("drawer_extend", PROP_NAME_DRAWER_EXTEND) }); 
                }

                // A page 0 element without a trash child keeps every trash image empty.
                var trashElement = element.Element("trash");
                if (trashElement != null)
                {
                    // These names mirror the trash item names used in XMLSerialize.
                    readItemFile(trashElement, "trash_item", new List<AcTuple<String, String>> { 
                        new AcTuple<String, String>("trash_normal", PROP_NAME_TRASH_NORMAL), 
                        new AcTuple<String, String>("trash_select", PROP_NAME_TRASH_SELECT), 
                        new AcTuple<String, String>("trashbox_bg_normal", PROP_NAME_TRASH_BG_NORMAL), 
                        new AcTuple<String, String>("trashbox_bg_select", PROP_NAME_TRASH_BG_SELECT) }); 
                }
            }

            // Indicator images are read for every page, matching XMLSerialize.
            var screenIndicatorElement = element.Element("screen_indicator");
            if (screenIndicatorElement != null)
            {
                // Keys "normal" and "select" map to the two indicator properties.
                readItemFile(screenIndicatorElement, "screen_indicator_item", new List<AcTuple<String, String>>{
                    new AcTuple<String, String>("normal", PROP_NAME_INDICATOR_NORMAL),
                    new AcTuple<String, String>("select", PROP_NAME_INDICATOR_SELECT)});
            }
        }

        /// <summary>
        /// プロパティグリッドに値をセットする
        /// </summary>
        /// <param name="propertyGrid">プロパティ</param>
        public override void SetPropertyGrid(AKRuntimePropertyGrid propertyGrid)
        {
            // The base fills the grid first; the code below only removes entries or changes
            // read-only state according to page number and which files exist.
            base.SetPropertyGrid(propertyGrid);

            // The effect entry stays only on page 0, where XMLSerialize writes it.
            if (PageNum != 0)
            {
                // 効果画面は消去
                propertyGrid.RemoveValue(PROP_NAME_EFFECT);
            }

            // Each registered property is classified by its category string.
            propertyInfos.ForEach(pi =>
            {
                // The drawer flag shares this category but is excluded next, so it stays editable
                // on every page.
                if (pi.Category.Equals(Properties.Resources.PropCategDrawer))
                {
                    // Only the drawer images go through the page and flag rules below.
                    if (pi.Name.Equals(PROP_NAME_DRAWER_FLAG) == false)
                    {
                        // On pages above 0 every drawer image entry is removed, matching
                        // XMLSerialize, which writes no drawer there.
                        if (this.PageNum > 0)
                        {
                            // 他画面はドロワー関係は全部消去
                            propertyGrid.RemoveValue(pi.Name);
                        }
                        else
                        {
                            // With the drawer hidden, all drawer images on page 0 are locked, the
                            // normal image included.
                            if (IsDrawer == false)
                            {
                                // ドロワー表示がfalseの場合は変更不可
                                propertyGrid.SetReadOnly(pi.Name, true);
                            }
                            else
                            {
                                // ドロワー通常がないと選択不可
                                if (pi.Name.Equals(PROP_NAME_DRAWER_NORMAL) == false)
                                {
                                    // Until the normal drawer image exists, the other drawer
                                    // images stay locked. Example: after a normal image is chosen,
                                    // the grid must be set again for this check to unlock them.
                                    propertyGrid.SetReadOnly(pi.Name, !File.Exists(DrawerNormalImage.GetFullPath()));
                                }
                            }
                        }
                    }
                }
                else if (pi.Category.Equals(Properties.Resources.PropCategTrash))
                {
                    // Trash entries, like drawer entries, are removed on pages above 0.
                    if (PageNum > 0)
                    {
                        // 他画面はゴミ箱関係も消去
                        propertyGrid.RemoveValue(pi.Name);
                    }
                    else
                    {
                        // ゴミ箱通常がないと選択不可
                        if (pi.Name.Equals(PROP_NAME_TRASH_NORMAL) == false)
                        {
                            // Trash images other than the normal one are editable only once the
                            // normal trash image file exists.
                            propertyGrid.SetReadOnly(pi.Name, !File.Exists(TrashNormalImage.GetFullPath()));
                        }
                    }
                }
                else
                {
                    // This branch also receives wallpaper, effect, menu and normal indicator; only
                    // the pressed indicator is locked, until the normal indicator image exists.
                    if (pi.Name.Equals(PROP_NAME_INDICATOR_SELECT))
                    {
                        // Read-only is recomputed from the file on disk each time the grid is set.
                        propertyGrid.SetReadOnly(pi.Name, !File.Exists(ScreenIndicatorNormalImage.GetFullPath()));
                    }
                    else
                    {
                        // Page 0 has no menu, because XMLSerialize writes the menu only for pages
                        // above 0.
                        if (pi.Name.Equals(PROP_NAME_MENU) && PageNum == 0)
                        {
                            // Removes the menu entry from page 0's grid, so only the effect entry
                            // appears there.
                            propertyGrid.RemoveValue(pi.Name);
                        }
                    }
                }
            });
        }
    }
}
