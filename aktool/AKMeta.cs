/*
 * Holds the metadata of one piece of content and moves it between a property grid and XML. The
 * metadata covers per-language titles, explanations and provider name/URL, a thumbnail, IDs,
 * expiry, and display capability. initialize fills defaults, taking provider values from the
 * form's presets when a form exists. It then registers getter/setter pairs that the grid reads and
 * writes; the language-dependent rows go through currentLanguage to pick a dictionary entry.
 * XMLSerialize appends child elements to a caller-supplied element, and its output differs between
 * project XML and export XML. XMLDeserialize calls initialize first and then overwrites only the
 * values it finds, so absent or unparsable items keep their defaults. The nested types supply grid
 * editing and display: MyDateTime is an optional expiry with its converter and editor, and
 * AcSimpleStringProperty is a string that paints a red cross when empty and an optional mark fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using static Calrato.Japan.Windows.AcControls.AcUtils;
using Calrato.Japan.Windows.AcControls.CustomControls;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using aktool.Properties;

namespace aktool
{
    /// <summary>
    /// メタ情報設定用クラス
    /// </summary>
    public class AKMeta : AKObjectBase
    {
        /// <summary>
        /// XMLSerialize writes these names lowercased ("landscape", "portrait"), and XMLDeserialize
        /// matches exactly those lowercase strings.
        /// </summary>
        public enum ROTATION_TYPE
        {
            Landscape,
            Portrait
        }

        /// <summary>
        /// Written lowercased as "auto" or "fixed" in the resolution element and read back only on
        /// an exact lowercase match.
        /// </summary>
        public enum FIT_TYPE
        {
            Auto,
            Fixed
        }

        /// <summary>
        /// Provider name and URL for one language; initialize clones presets into this type, so
        /// editing a document's provider leaves the form's preset untouched.
        /// </summary>
        public class AKProvider : ICloneable
        {
            public AcSimpleStringProperty Name { get; set; }
            public AcSimpleStringProperty URL { get; set; }

            public AKProvider(string name, string url)
            {
                // The explicit string conversion builds a new property, so both values start
                // unmarked with the default half-transparent red mark color.
                this.Name = (AcSimpleStringProperty)name;
                this.URL = (AcSimpleStringProperty)url;
            }

            public AKProvider(AKProvider aProvider)
            {
                // Requires a source whose Name and URL are non-null; each is cloned through
                // AcSimpleStringProperty.Clone, which also copies the mark flag and color, so the
                // copy shares no property objects with the source.
                this.Name = (AcSimpleStringProperty)aProvider.Name.Clone();
                this.URL = (AcSimpleStringProperty)aProvider.URL.Clone();
            }

            // ICloneable を実装します。
            public object Clone()
            {
                // Deep copy via the copy constructor above.
                return new AKProvider(this);
            }
        }

        #region 日時コンバータ
        /// <summary>
        /// Optional date-time for the grid: when IsNoneValue is true, the converter shows the
        /// "none" resource text and XMLSerialize writes no time, whatever DT holds.
        /// </summary>
        [TypeConverter(typeof(MyDateTimeConverter))]
        [Editor(typeof(MyDateTimeEditor), typeof(UITypeEditor))]
        public class MyDateTime
        {
            public DateTime DT { get; set; }
            public bool IsNoneValue { get; set; }

            // 「なし」
            public MyDateTime()
            {
                // DT keeps default(DateTime), i.e. DateTime.MinValue, which is what the editor
                // hands to the picker when the value is "none".
                this.IsNoneValue = true;
            }

            // 「日付」「時刻」
            public MyDateTime(DateTime dt)
            {
                this.DT = dt;
                this.IsNoneValue = false;
            }
        }

        // 文字列変換用コンバータ
        public class MyDateTimeConverter : TypeConverter
        {
            // 引数で渡されたデータタイプが可能な変換を示します。
            public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
            {
                // Declares conversion to MyDateTime; the display conversion itself is in ConvertTo
                // below.
                if (destinationType == typeof(MyDateTime))
                {
                    return true;
                }
                return base.CanConvertTo(context, destinationType);
            }

            // プログラムの表示画面に表示する値を指定します。
            public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
            {
                // Any MyDateTime is turned into its display string regardless of destinationType;
                // a set value uses DT.ToString(), which formats with the current thread culture,
                // not the culture argument.
                if (value is MyDateTime)
                {
                    MyDateTime mydt = value as MyDateTime;
                    if (mydt.IsNoneValue)
                    {
                        return aktool.Properties.Resources.NoneValue;
                    }
                    else
                    {
                        return mydt.DT.ToString();
                    }
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }

            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                // Only strings are accepted as input, which is what the grid passes when the user
                // types into the cell.
                if (sourceType == typeof(string))
                {
                    return true;
                }
                return base.CanConvertFrom(context, sourceType);
            }

            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                if (value is string)
                {
                    DateTime dt;
                    // Parsing uses the current culture; any text that fails to parse, including an
                    // empty cell, yields a "none" value rather than an error, so typing unparsable
                    // text clears the expiry date.
                    if (DateTime.TryParse(value as string, out dt))
                        return new MyDateTime(dt);
                    else
                        return new MyDateTime(){ IsNoneValue = true };
                }
                return base.ConvertFrom(context, culture, value);
            }
        }

        // エディタでの編集
        public class MyDateTimeEditor : System.ComponentModel.Design.DateTimeEditor
        {
            /// エディタ
            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                MyDateTime originalMyDT = value as MyDateTime;
                if (originalMyDT != null)
                {
                    // The picker returns a date whose time part is midnight here (the original
                    // value's time is not carried over), so adding 23:59:59 makes the expiry fall
                    // at the last second of the chosen day. Example: picking 2030-03-10 gives
                    // 2030-03-10T23:59:59. Closing without a pick gives the value back, which is
                    // kept as it is. A null or non-MyDateTime value skips this and goes to the
                    // base editor unchanged.
                    DateTime picked = (DateTime)base.EditValue(context, provider, originalMyDT.DT);
                    // The comparison is exact to the tick, and returning the same instance avoids
                    // adding another 23:59:59 to a value that was not changed.
                    if (picked.Equals(originalMyDT.DT))
                    {
                        return originalMyDT;
                    }
                    return new MyDateTime(picked.Add(new TimeSpan(23, 59, 59)));  // 時刻は23時59分59秒に
                }
                else
                {
                    return base.EditValue(context, provider, value);
                }
            }
        }
        #endregion

        #region 特殊な文字列
        /// <summary>
        /// The attributes tie this type to the converter and paint-only editor nested below, so the
        /// grid edits it as plain text but can draw a marker box beside it.
        /// </summary>
        [Editor(typeof(AcSimpleStringTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(AcSimpleStringConverter))]
        public class AcSimpleStringProperty : ICloneable
        {
            public string String { get; set; }

            /// <summary>
            /// IsMarked and MarkColor are only read by PaintValue, which fills the value area with
            /// MarkColor when IsMarked is set.
            /// </summary>
            public bool IsMarked { get; set; }
            public Color MarkColor { get; set; }

            /// <summary>
            /// AcSimpleStringProperty型から文字列への明示的な変換を可能にする
            /// </summary>
            public static explicit operator string(AcSimpleStringProperty strProp)
            {
                // Returns the wrapped string as it is, which may be null; converting a null
                // property reference throws NullReferenceException because the member is read
                // without a check.
                return strProp.String;
            }

            /// <summary>
            /// 文字列からAcSimpleStringPropertyへの明示的な変換を可能にする
            /// </summary>
            public static explicit operator AcSimpleStringProperty(string str)
            {
                return new AcSimpleStringProperty(str);
            }

            public AcSimpleStringProperty(string str)
            {
                this.String = str;
                this.IsMarked = false;
                // Alpha 128 of 255 makes the default mark fill about half opaque.
                this.MarkColor = Color.FromArgb(128, Color.Red);
            }

            /// <summary>
            /// Copies only String; IsMarked is left false and MarkColor left as default(Color), so
            /// callers wanting a full copy use Clone, which sets both afterwards.
            /// </summary>
            public AcSimpleStringProperty(AcSimpleStringProperty aSimpleStringProperty)
            {
                this.String = aSimpleStringProperty.String;
            }

            // ICloneable を実装します。
            public object Clone()
            {
                AcSimpleStringProperty cloned = new AcSimpleStringProperty(this);
                cloned.IsMarked = this.IsMarked;
                cloned.MarkColor = this.MarkColor;
                return cloned;
            }

            // コンボボックスで表示する文字列
            public override string ToString()
            {
                // The grid shows the raw string, so a null String shows as nothing.
                return this.String;
            }

            #region 文字列変換用コンバータ
            /// <summary>
            /// Converts between the property and plain text for the grid cell; text typed by the
            /// user becomes a new instance.
            /// </summary>
            public class AcSimpleStringConverter : TypeConverter
            {
                // 引数で渡されたデータタイプが可能な変換を示します。
                public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
                {
                    if (destinationType == typeof(AcSimpleStringProperty))
                    {
                        return true;
                    }
                    return base.CanConvertTo(context, destinationType);
                }

                // プログラムの表示画面に表示する値を指定します。
                public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
                {
                    if (value is AcSimpleStringProperty)
                    {
                        AcSimpleStringProperty str = value as AcSimpleStringProperty;
                        // Returns the inner string whatever destinationType asks for.
                        return str.String;
                    }
                    return base.ConvertTo(context, culture, value, destinationType);
                }

                public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
                {
                    if (sourceType == typeof(string))
                    {
                        return true;
                    }
                    return base.CanConvertFrom(context, sourceType);
                }

                public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
                {
                    if (value is string)
                    {
                        // A fresh instance is created, so an edited value comes back unmarked with
                        // the default mark color, whatever the previous instance had.
                        return new AcSimpleStringProperty(value as string);
                    }
                    return base.ConvertFrom(context, culture, value);
                }
            }
            #endregion

            #region エディタ
            /// <summary>
            /// Edit style None gives the cell no dropdown or dialog button; the editor exists only
            /// to paint the small value box.
            /// </summary>
            public class AcSimpleStringTypeEditor : UITypeEditor
            {
                /// アプリケーションが UI の必須条件としてドロップダウンを持っている UITypeEditor を参照するために要求するオーバーライド可能なメソッド
                public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
                {
                    return UITypeEditorEditStyle.None;
                }

                // 値のペイントがサポートされているかを知らせる
                public override bool GetPaintValueSupported(ITypeDescriptorContext context)
                {
                    {
                        // Reads the current value from the row's descriptor, passing null as the
                        // component, and enables painting only when the value is an
                        // AcSimpleStringProperty with an empty string, so only empty values get
                        // the red-cross box.
                        AcSimpleStringProperty strProp = context.PropertyDescriptor.GetValue(null) as AcSimpleStringProperty;
                        return (strProp != null) && strProp.String.Equals(string.Empty);
                    }
                }

                // ペイントの実際の動作
                public override void PaintValue(PaintValueEventArgs e)
                {
                    {
                        AcSimpleStringProperty strProp = e.Value as AcSimpleStringProperty;
                        if (strProp != null)
                        {
	                        Graphics graphics = e.Graphics;
	                        int left        = e.Bounds.Left;
	                        int top         = e.Bounds.Top;
	                        int right       = e.Bounds.Right;
	                        int bottom      = e.Bounds.Bottom;
	                        SmoothingMode s = graphics.SmoothingMode;
	                        // The previous smoothing mode is saved here and restored before the
	                        // mark fill, so the grid's later drawing is not left anti-aliased.
	                        graphics.SmoothingMode = SmoothingMode.AntiAlias;
	                        if (strProp.String.Equals(string.Empty))
	                        {
	                            Pen pen = new Pen(Color.Red);
	                            // The two diagonals draw a red X across the box; Right and Bottom
	                            // lie one pixel past the last pixel inside the bounds, hence the
	                            // minus one. Example: bounds at (0,0) of size 20x14 give lines
	                            // (0,0)-(19,13) and (0,13)-(19,0).
	                            graphics.DrawLine(pen, left, top, right - 1, bottom - 1);
	                            graphics.DrawLine(pen, left, bottom - 1, right - 1, top);
	                        }
	                        graphics.SmoothingMode = s;
	
	                        if (strProp.IsMarked)
	                        {
	                            // The fill starts at the graphics origin rather than at e.Bounds
	                            // and spans the whole clip width and two pixels more than the box
	                            // height; with a box height of 14 it covers a 16-pixel band.
	                            graphics.FillRectangle(new SolidBrush(strProp.MarkColor), 0, 0, graphics.ClipBounds.Width, e.Bounds.Height + 2);
	                        }
                        }
                        else
                        {
                            // Values of any other type fall back to the base editor's painting.
                            base.PaintValue(e);
                        }
                    }
                }
            }
            #endregion
        }

        #endregion

        /// <summary>
        /// Public so other code can address the content ID row by the same name that initialize
        /// registers it under.
        /// </summary>
        public const string PROP_NAME_CONTENT_ID        = "ContentId";

        // 言語ごとのタイトルとテキスト
        public Dictionary<string, AcTuple<AcSimpleStringProperty, AcTextInputProperty>> LangAndTitleTexts
        {
            get { return langAndTitleTexts; }
        }

        // 言語ごとのプロバイダ名とURL
        public Dictionary<string, AKProvider> LangAndProviders
        {
            get { return langAndProviders; }
        }

        // サムネイルファイル
        public AcResourceImageProperty ThumbnailImage { get; set; }

        // コンテンツ ID
        public AcSimpleStringProperty ContentId { get; set; }

        // コンテンツバージョン
        public AcSimpleStringProperty ContentVersion { get; set; }

        // プロバイダ ID
        public AcSimpleStringProperty ProviderID { get; set; }

        // 有効期限の日時
        public MyDateTime ExpireDateTime { get; set; }

        // 有効期限の日付（日単位）
        public string ExpireDays { get; set; }

        // 表示の向き
        public ROTATION_TYPE Rotation { get; set; }

        // 推奨解像度の幅
        public int CapabilityResolutionWidth { get; set; }

        // 推奨解像度の高さ
        public int CapabilityResolutionHeight { get; set; }

        // フィットタイプ
        public FIT_TYPE CapabilityResolutionFit { get; set; }

        /// <summary>
        /// Both dictionaries are cleared and refilled with Japanese and English entries by
        /// initialize; XMLDeserialize replaces entries per language it finds.
        /// </summary>
        protected Dictionary<string, AcTuple<AcSimpleStringProperty, AcTextInputProperty>> langAndTitleTexts = new Dictionary<string, AcTuple<AcSimpleStringProperty, AcTextInputProperty>>();
        protected Dictionary<string, AKProvider> langAndProviders = new Dictionary<string, AKProvider>();

        /// <summary>
        /// Its choices are the localized Japanese and English display strings;
        /// convertLanguageString maps the selected one to a dictionary key.
        /// </summary>
        protected AcEnumProperty currentLanguage = new AcEnumProperty();

        // 一つのカテゴリにするかどうか
        public override bool IsOneCategory
        {
            // Returns false; each row carries its own category (general, language-dependent or
            // spec) set in initialize.
            get { return false; }
        }

        // ctor
        public AKMeta()
        {
            // At construction time AKToolForm.Form may still be null, in which case initialize
            // falls back to the hard-coded provider values and leaves the language unselected.
            initialize();
        }

        // 初期化
        public void initialize()
        {
            // Clearing first lets initialize run again from XMLDeserialize without leaving entries
            // from an earlier load.
            langAndTitleTexts.Clear();
            langAndTitleTexts[AKToolForm.XML_JAPANESE_STRING] = new AcTuple<AcSimpleStringProperty, AcTextInputProperty>((AcSimpleStringProperty)"コンテンツのタイトル", new AcTextInputProperty("コンテンツの説明文"));
            langAndTitleTexts[AKToolForm.XML_ENGLISH_STRING]  = new AcTuple<AcSimpleStringProperty, AcTextInputProperty>((AcSimpleStringProperty)"Contents Title", new AcTextInputProperty("Contents Explanation"));
            ThumbnailImage = new AcResourceImageProperty();
            // Placeholder defaults; an empty ExpireDays means no day-based expiry and adds no days
            // attribute on save.
            ContentId = (AcSimpleStringProperty)"123456";
            ContentVersion = (AcSimpleStringProperty)"1";
            ExpireDateTime = new MyDateTime();
            ExpireDateTime.IsNoneValue = true;
            ExpireDays = "";

            langAndProviders.Clear();
            // Uses the form's preset for the language when the form exists and has one, cloned so
            // later edits stay local; otherwise a placeholder provider is used.
            langAndProviders[AKToolForm.XML_JAPANESE_STRING] = AKToolForm.Form != null && AKToolForm.Form.LangAndPresetProviders.ContainsKey(AKToolForm.XML_JAPANESE_STRING) ? (AKProvider)AKToolForm.Form.LangAndPresetProviders[AKToolForm.XML_JAPANESE_STRING].Clone() : new AKProvider("プロバイダ名", "http://provider-jp.example");
            langAndProviders[AKToolForm.XML_ENGLISH_STRING]  = AKToolForm.Form != null && AKToolForm.Form.LangAndPresetProviders.ContainsKey(AKToolForm.XML_ENGLISH_STRING) ? (AKProvider)AKToolForm.Form.LangAndPresetProviders[AKToolForm.XML_ENGLISH_STRING].Clone() : new AKProvider("Provider Name", "http://provider.example");
            // Same rule for the provider ID: a cloned preset if the form has one, otherwise a
            // placeholder.
            ProviderID = AKToolForm.Form != null && AKToolForm.Form.PresetProviderID != null ? (AcSimpleStringProperty)AKToolForm.Form.PresetProviderID.Clone() : new AcSimpleStringProperty("0001");

            Rotation = ROTATION_TYPE.Landscape;
            // Default recommended resolution is 480 wide by 800 tall; XMLDeserialize keeps these
            // when the file lacks or misstates them.
            CapabilityResolutionWidth = 480;
            CapabilityResolutionHeight = 800;
            CapabilityResolutionFit = FIT_TYPE.Auto;
            // The choices are rebuilt in a fixed order, Japanese at index 0 and English at index
            // 1, which the Select calls below rely on.
            currentLanguage.Enums.Clear();
		    currentLanguage.Enums.Add(aktool.Properties.Resources.JapaneseString);
		    currentLanguage.Enums.Add(aktool.Properties.Resources.EnglishString);
            if (AKToolForm.Form != null)
            {
    		    // Only the exact culture name "ja-JP" selects Japanese; any other, such as "en-US"
    		    // or plain "ja", selects English.
    		    if ( AKToolForm.Form.Culture.Name.Equals("ja-JP") )
    		    {
    			    currentLanguage.Select( 0 );
    		    }
    		    else
    		    {
    			    currentLanguage.Select( 1 );
    		    }
            }

            // プロパティグリッドを表示するための情報
            this.propertyInfos.Clear();

            // サムネイル画像用
            this.propertyInfos.Add(new AKPropertyInfo("Thumbnail",             aktool.Properties.Resources.DescMetaThumbnail,              aktool.Properties.Resources.PropCategGeneral, () => { return this.ThumbnailImage; },     o => { this.ThumbnailImage = (AcResourceImageProperty)o; }, null));

            // Each entry pairs a row name, description and category with a getter and a setter
            // lambda; the setters cast the incoming object, so the grid must hand back a value of
            // the property's own type.
            this.propertyInfos.Add(new AKPropertyInfo("ExpireDate",            aktool.Properties.Resources.DescMetaContentExpireData,      aktool.Properties.Resources.PropCategGeneral, () => { return this.ExpireDateTime; },      o => { this.ExpireDateTime = (MyDateTime)o; }, null));
            this.propertyInfos.Add(new AKPropertyInfo("ExpireDays",            aktool.Properties.Resources.DescMetaContentExpireDays,      aktool.Properties.Resources.PropCategGeneral, () => { return this.ExpireDays; },          o => { this.ExpireDays = (string)o; }, null));
            // The row exposes the currentLanguage object itself; OnPropertyGridValueChanged swaps
            // it and refreshes the grid rather than letting the base handler act.
            this.propertyInfos.Add(new AKPropertyInfo("Language",              aktool.Properties.Resources.DescMetaLanguage,               aktool.Properties.Resources.PropCategLanguageDependency, () => { return this.currentLanguage; }, o => { this.currentLanguage = (AcEnumProperty)o; }, null));
            // These four lambdas look up the selected language on every call, so the same Title,
            // Explanation, ProviderName and ProviderURL rows read and write whichever language
            // entry is currently chosen.
            this.propertyInfos.Add(new AKPropertyInfo("Title",                 aktool.Properties.Resources.DescMetaContentTitle,           aktool.Properties.Resources.PropCategLanguageDependency, () => { return getCurrentTitleText().Value0; }, o => { getCurrentTitleText().Value0 = (AcSimpleStringProperty)o; }, null));
            this.propertyInfos.Add(new AKPropertyInfo("Explanation",           aktool.Properties.Resources.DescMetaContentExplanation,     aktool.Properties.Resources.PropCategLanguageDependency, () => { return getCurrentTitleText().Value1; }, o => { getCurrentTitleText().Value1 = (AcTextInputProperty)o; }, null));
            this.propertyInfos.Add(new AKPropertyInfo("ProviderName",          aktool.Properties.Resources.DescMetaContentProviderName,    aktool.Properties.Resources.PropCategLanguageDependency, () => { return getCurrentProvider().Name; },       o => { getCurrentProvider().Name = (AcSimpleStringProperty)o; }, null));
            this.propertyInfos.Add(new AKPropertyInfo("ProviderURL",           aktool.Properties.Resources.DescMetaContentURL,             aktool.Properties.Resources.PropCategLanguageDependency, () => { return getCurrentProvider().URL; },        o => { getCurrentProvider().URL = (AcSimpleStringProperty)o; }, null));
            // The content ID row is registered under the shared constant name so it can be looked
            // up from outside.
            this.PropertyInfos.Add(new AKPropertyInfo(PROP_NAME_CONTENT_ID,     aktool.Properties.Resources.DescMetaContentId,              aktool.Properties.Resources.PropCategGeneral,            () => { return ContentId; },                    o => { ContentId = (AcSimpleStringProperty)o; }, null));
            this.PropertyInfos.Add(new AKPropertyInfo("ProviderID",            aktool.Properties.Resources.DataMetaContentProviderID,      aktool.Properties.Resources.PropCategGeneral,            () => { return ProviderID; },                   o => { ProviderID = (AcSimpleStringProperty)o; }, null));
            this.propertyInfos.Add(new AKPropertyInfo("Rotation",              aktool.Properties.Resources.DataMetaContentRotation,        aktool.Properties.Resources.PropCategSpec,               () => { return this.Rotation; }, o => { this.Rotation = (ROTATION_TYPE)o; }, null));
            // The setters unbox to int, so the grid must supply an int for width and height.
            this.PropertyInfos.Add(new AKPropertyInfo("ResolutionWidth",       aktool.Properties.Resources.DataMetaContentResolutionWidth, aktool.Properties.Resources.PropCategSpec, () => { return this.CapabilityResolutionWidth; }, o => { this.CapabilityResolutionWidth = (int)o; }, null));
            this.PropertyInfos.Add(new AKPropertyInfo("ResolutionHeight",      aktool.Properties.Resources.DataMetaContentResolutionHeight,aktool.Properties.Resources.PropCategSpec, () => { return this.CapabilityResolutionHeight; }, o => { this.CapabilityResolutionHeight = (int)o; }, null));
            this.propertyInfos.Add(new AKPropertyInfo("ResolutionFit",         aktool.Properties.Resources.DataMetaContentResolutionFit,   aktool.Properties.Resources.PropCategSpec,               () => { return this.CapabilityResolutionFit; }, o => { this.CapabilityResolutionFit = (FIT_TYPE)o; }, null));
        }

        // XML への書き出し
        public override void XMLSerialize(XElement element, string baseDirectory, bool isProjectXml, AKFileInfos fileInfos)
        {
            // info
            foreach (var t in this.langAndTitleTexts)
            {
                // Only keys that exactly match a name of XML_LANGUAGE_TYPE are written; any other
                // key is skipped without output.
                if (!System.Enum.GetNames(typeof(AKToolForm.XML_LANGUAGE_TYPE)).Contains(t.Key))
                    continue;
                // One info element per language carrying lang, title and text; the title object is
                // written through its ToString, which yields the inner string.
                XElement xmlThumbnail = new XElement("info");
                element.Add(xmlThumbnail);
                xmlThumbnail.SetAttributeValue("lang", t.Key);
                xmlThumbnail.SetAttributeValue("title", t.Value.Value0);
                xmlThumbnail.SetAttributeValue("text", t.Value.Value1.Text);
            }

            // thumbnail
            {
                XElement xmlThumbnail = new XElement("thumbnail");
                element.Add(xmlThumbnail);
                {
                    // The thumbnail element is always added, but the file attribute appears only
                    // when the resolved file exists on disk.
                    string file = ThumbnailImage.GetFullPath();
                    
                    if (System.IO.File.Exists(file))
                    {
                        if (isProjectXml)
                        {
                            // Project XML stores the path relative to baseDirectory, which
                            // XMLDeserialize turns back into an absolute path against the
                            // document's folder.
                            xmlThumbnail.SetAttributeValue("file", AKUtils.ToRelativePath(baseDirectory, file));
                        }
                        else
	                    {
                            // Export XML uses a fixed name plus the source extension, e.g. a
                            // source file cover.png is written as "thumbnail.png".
                            xmlThumbnail.SetAttributeValue("file", "thumbnail" + System.IO.Path.GetExtension(file));
	                    }
                    }
                }
                
                {
                    {
                        XElement element_ = new XElement("content_id");
                        element.Add(element_);
                        element_.SetAttributeValue("id", (string)ContentId);
                    }
                    
                    {
                        XElement element_ = new XElement("content_version");
                        element.Add(element_);
                        element_.SetAttributeValue("version", (string)ContentVersion);
                    }
                    
                    // application_version is written only for export XML, with the fixed value
                    // "1".
                    if (!isProjectXml)
                    {
                        XElement element_ = new XElement("application_version");
                        element.Add(element_);
                        element_.SetAttributeValue("version", "1");
                    }
                        
                    {
                        XElement element_ = new XElement("provider_id");
                        element.Add(element_);
                        element_.SetAttributeValue("id", (string)ProviderID);
                    }

                    // Providers are filtered by the same language-name rule as the info elements.
                    foreach (var p in this.langAndProviders)
                    {
                        if (!System.Enum.GetNames(typeof(AKToolForm.XML_LANGUAGE_TYPE)).Contains(p.Key))
                            continue;
                        XElement xmlProvider = new XElement("provider");
                        element.Add(xmlProvider);
                        xmlProvider.SetAttributeValue("lang", p.Key);
                        xmlProvider.SetAttributeValue("name", p.Value.Name);
                        xmlProvider.SetAttributeValue("url", p.Value.URL);
                    }

                    // lastupdate is export-only and uses the local current time in the sortable
                    // "s" pattern (year-month-day, 'T', then hours:minutes:seconds).
                    if (!isProjectXml)
                    {
                        XElement element_ = new XElement("lastupdate");
                        element.Add(element_);
	                    System.DateTime dt;
	                    dt = System.DateTime.Now;
                        element_.SetAttributeValue("time", dt.ToString("s"));
                    }
                    
                    // A single expire element is shared: the date adds a time attribute and the
                    // day count adds a days attribute, so both can sit on one element. Example: no
                    // date and ExpireDays "30" give an expire element with only days="30".
                    XElement date = null;
                    if (!ExpireDateTime.IsNoneValue)
                    {
                        date = new XElement("expire");
                        element.Add(date);
                        date.SetAttributeValue("time", ExpireDateTime.DT.ToString("s"));
                    }

                    if (ExpireDays.Length > 0 )
                    {
                        int days = 0;
                        // A non-numeric ExpireDays is skipped without a days attribute or an
                        // error.
                        if ( int.TryParse(ExpireDays, out days))
                        {
                            if (date == null)
                            {
                                date = new XElement("expire");
                                element.Add(date);
                            }
                            date.SetAttributeValue("days", days);
                        }
                    }

                    {
                        // Rotation and resolution are children of capability, their enum values
                        // written lowercased to match what XMLDeserialize expects.
                        XElement capability = new XElement("capability");
                        element.Add(capability);
                        {
                            {
                                XElement element_ = new XElement("rotation");
                                capability.Add(element_);
                                element_.SetAttributeValue("rotation", Rotation.ToString().ToLower());
                            }
                            
                            {
                                XElement element_ = new XElement("resolution");
                                capability.Add(element_);
                                element_.SetAttributeValue("width", CapabilityResolutionWidth);
                                element_.SetAttributeValue("height", CapabilityResolutionHeight);
                                element_.SetAttributeValue("fit", CapabilityResolutionFit.ToString().ToLower());
                            }
                            
                            // Resource entries are export-only and are appended to the outer
                            // element, not to capability; each carries the file key and its bool
                            // flag, written by XAttribute as "true" or "false".
                            if (!isProjectXml)
                            {
                                Dictionary<string, bool> fileInfoList = fileInfos.GetResourceFileInfos();

                                if (fileInfoList.Count > 0)
                                {
                                    foreach (var fileInfo in fileInfoList)
                                    {
                                        XElement element_ = new XElement("resource");
                                        element.Add(element_);
                                        element_.SetAttributeValue("file", fileInfo.Key );
                                        element_.SetAttributeValue("archive", fileInfo.Value );
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // XML からの読み込み
        public override void XMLDeserialize(XElement element)
        {
            // 初期化
            initialize();

            // Without an open document there is no base directory for relative paths, so loading
            // stops here and the object keeps the defaults set by initialize.
            AKToolDocument document = AKToolForm.Document;
            if (document == null)
            {
                return;
            }
            // Relative thumbnail paths in the file are resolved against this folder, matching how
            // XMLSerialize made them relative for project XML.
            string baseDirectory = System.IO.Path.GetDirectoryName(document.DocumentFilePath);   // xml ファイルが位置しているディレクトリ
            
            XAttribute attribute = null;
            
            // info
            IEnumerable<XElement> xmlTextElements = element.Elements().Where(n => n.Name.ToString().Equals("info"));
            // An info element without lang, or with a language outside XML_LANGUAGE_TYPE, is
            // ignored; a missing title or text becomes an empty string, and the new entry replaces
            // that language's default.
            foreach (XElement xmlInfo in xmlTextElements)
            {
                if ((attribute = xmlInfo.Attribute("lang")) != null) 
                {
                    string language = attribute.Value;
                    if (!System.Enum.GetNames(typeof(AKToolForm.XML_LANGUAGE_TYPE)).Contains(language))
                        continue;

                    string title = string.Empty;
                    string text = string.Empty;
                    if ((attribute = xmlInfo.Attribute("title")) != null) 
                    {
                        title = attribute.Value;
                    }
                    if ((attribute = xmlInfo.Attribute("text")) != null) 
                    {
                        text = attribute.Value;
                    }
                    this.langAndTitleTexts[language] = new AcTuple<AcSimpleStringProperty, AcTextInputProperty>((AcSimpleStringProperty)title, new AcTextInputProperty( text ));
                }
            }

            // thumbnail
            XElement xmlThumbnail = element.Element("thumbnail");
            if (xmlThumbnail != null)
            {
                if ((attribute = xmlThumbnail.Attribute("file")) != null) 
                {
                    // The stored path is made absolute and then split into directory and file name
                    // for the image property.
                    string filePath = AKUtils.ToAbsolutePath(baseDirectory, attribute.Value);
                    ThumbnailImage = new AcResourceImageProperty(System.IO.Path.GetDirectoryName(filePath), System.IO.Path.GetFileName(filePath));
                }
            }
                
            // provider_id
            XElement xmlProviderId = element.Element("provider_id");
            if (xmlProviderId != null)
            {
                if ((attribute = xmlProviderId.Attribute("id")) != null) 
                {
                    // A provider_id element takes priority; its presence blocks the legacy id
                    // attribute read in the provider loop below.
                    ProviderID = (AcSimpleStringProperty)attribute.Value;
                }
            }

            // content_id, content_version
            XElement xmlContentId = element.Element("content_id");
            if (xmlContentId != null && (attribute = xmlContentId.Attribute("id")) != null)
            {
                ContentId = (AcSimpleStringProperty)attribute.Value;
            }
            XElement xmlContentVersion = element.Element("content_version");
            if (xmlContentVersion != null && (attribute = xmlContentVersion.Attribute("version")) != null)
            {
                ContentVersion = (AcSimpleStringProperty)attribute.Value;
            }

            // provider
            IEnumerable<XElement> xmlProviderElements = element.Elements().Where(n => n.Name.ToString().Equals("provider"));
            // Each accepted provider element replaces the language's entry wholesale, so preset
            // values from initialize are lost for that language even when name or url is absent
            // (they become empty strings).
            foreach (XElement xmlProvider in xmlProviderElements)
            {
                if ((attribute = xmlProvider.Attribute("lang")) != null) 
                {
                    string language = attribute.Value;
                    if (!System.Enum.GetNames(typeof(AKToolForm.XML_LANGUAGE_TYPE)).Contains(language))
                        continue;

                    string name = string.Empty;
                    string url = string.Empty;
                    string id = string.Empty; 
                    if ((attribute = xmlProvider.Attribute("name")) != null) 
                    {
                        name = attribute.Value;
                    }
                    if ((attribute = xmlProvider.Attribute("url")) != null) 
                    {
                        url = attribute.Value;
                    }
                    if ((attribute = xmlProvider.Attribute("id")) != null)
                    {
                        // id is always empty at this point, so the provider's legacy id attribute
                        // is used only when the file has no provider_id element.
                        if (id.Equals(string.Empty) && xmlProviderId == null)
                        {
                            id = attribute.Value;
                            // Sets the string on the existing ProviderID object, which initialize
                            // created or cloned, so the form's preset is not changed.
                            ProviderID.String = id;
                        }
                    }
                    langAndProviders[language] = new AKProvider(name, url);
                }
            }
            
            // expire
            XElement xmlExpireDate = element.Element("expire");
            if (xmlExpireDate != null)
            {
                // The time attribute is used when present, and date only when time is absent; a
                // time that fails to parse does not fall back to date and leaves the expiry as
                // "none".
                if ((attribute = xmlExpireDate.Attribute("time")) != null || (attribute = xmlExpireDate.Attribute("date")) != null) 
                {
                    DateTime exDate;
                    if (DateTime.TryParse(attribute.Value, out exDate ))
                    {
                        ExpireDateTime = new MyDateTime(exDate);
                    }
                }
                // The day count is parsed and reformatted, so whitespace and leading zeros are
                // normalized, e.g. " 007" becomes "7"; unparsable text leaves ExpireDays empty.
                if ((attribute = xmlExpireDate.Attribute("days")) != null) 
                {
                    int exDays;
                    if (int.TryParse(attribute.Value, out exDays))
                    {
                        ExpireDays = string.Format("{0}", exDays);
                    }
                }
            }

            // rotation
            XElement capablility = element.Element("capability");
            if (capablility != null)
            {
                XElement xmlRotation = capablility.Element("rotation");
                if (xmlRotation != null)
                {
	                if ((attribute = xmlRotation.Attribute("rotation")) != null) 
	                {
                        string input = attribute.Value;
                        // Matching is exact and case-sensitive; any other text, e.g. "Landscape",
                        // keeps the Landscape default from initialize.
                        if ( input.Equals("landscape") )
                            Rotation = ROTATION_TYPE.Landscape;
                        else if ( input.Equals("portrait") )
                            Rotation = ROTATION_TYPE.Portrait;
	                }
                }

                XElement xmlResolution = capablility.Element("resolution");
                if (xmlResolution != null)
                {
	                // Width and height that fail to parse keep the 480 and 800 defaults.
	                if ((attribute = xmlResolution.Attribute("width")) != null) 
	                {
	                    int width;
	                    if (int.TryParse(attribute.Value, out width))
	                    {
	                        CapabilityResolutionWidth = width;
	                    }
	                }
	                if ((attribute = xmlResolution.Attribute("height")) != null) 
	                {
	                    int height;
	                    if (int.TryParse(attribute.Value, out height))
	                    {
	                        CapabilityResolutionHeight = height;
	                    }
	                }
	                if ((attribute = xmlResolution.Attribute("fit")) != null) 
	                {
                        string input = attribute.Value;
                        // Fit follows the same exact lowercase rule, with Auto kept for anything
                        // unrecognized.
                        if ( input.Equals("auto") )
                            CapabilityResolutionFit = FIT_TYPE.Auto;
                        else if ( input.Equals("fixed") )
                            CapabilityResolutionFit = FIT_TYPE.Fixed;
	                }
                }
            }
        }
            
        // プロパティグリッドの値が変更された場合の動作
        public override void OnPropertyGridValueChanged(GridItem changedItem, object oldItem)
        {
            // Changing the language only takes the chosen value and redraws the grid so the
            // language-dependent rows show the other entries; it is not passed to the base handler.
            if (changedItem.Label.Equals("Language"))
            {
                // The new language object replaces the old one, and the language-dependent getters
                // use it from the next grid refresh.
                this.currentLanguage = (AcEnumProperty)changedItem.Value;
                AKToolDocument document = AKToolForm.Document;
                if (document != null)
                {
                    document.UpdateAllViews(null, AKToolDocument.UpdateViewParam.PropertyGrid, this);
                }
            }
            else
            {
                // Every other row goes to the base class, which handles the general value-change
                // behavior.
                base.OnPropertyGridValueChanged(changedItem, oldItem);
            }
        }

        // 選択している言語のタイトルとテキストの情報
        protected AcTuple<AcSimpleStringProperty, AcTextInputProperty> getCurrentTitleText()
        {
            // The selected display string is mapped to a dictionary key; if that key is missing,
            // the first value the dictionary enumerates is used, and null comes back only when the
            // dictionary is empty.
            string language = convertLanguageString(currentLanguage.GetSelectedValue());
            if (langAndTitleTexts.ContainsKey(language))
            {
                return langAndTitleTexts[language];
            }
            else if (langAndTitleTexts.Count > 0)
            {
                return langAndTitleTexts.Values.ElementAt(0);
            }
            return null;
        }

        /// <summary>
        /// Same lookup and fallback as getCurrentTitleText, over the provider dictionary.
        /// </summary>
        protected AKProvider getCurrentProvider()
        {
            string language = convertLanguageString(currentLanguage.GetSelectedValue());
            if (langAndProviders.ContainsKey(language))
            {
                return langAndProviders[language];
            }
            else if (langAndProviders.Count > 0)
            {
                return langAndProviders.Values.ElementAt(0);
            }
            return null;
        }

        // 言語のenumに合わせた文字列に変換
        protected string convertLanguageString(string enumString)
        {
            // Only an exact match with the Japanese resource string yields the Japanese key; every
            // other value, the English string included, maps to the English key.
            if (enumString.Equals(aktool.Properties.Resources.JapaneseString))
            {
                return AKToolForm.XML_JAPANESE_STRING;
            }
            return AKToolForm.XML_ENGLISH_STRING;
        }

        // プロパティグリッドの設定
        public override void SetPropertyGrid(AKRuntimePropertyGrid propertyGrid)
        {
            // After the base setup, ExpireDate and ExpireDays are made mutually exclusive in the
            // grid: a non-empty ExpireDays locks the date row, and a set date locks the days row.
            // Example: ExpireDays "30" with no date leaves days editable and the date read-only,
            // and when both are empty both stay editable.
            base.SetPropertyGrid(propertyGrid);

            foreach (var p in this.propertyInfos)
            {
                if (p.Name.Equals("ExpireDate"))
                {
                    propertyGrid.SetReadOnly(p.Name, ExpireDays.Length == 0 ? false : true);
                }
                else if (p.Name.Equals("ExpireDays"))
                {
                    propertyGrid.SetReadOnly(p.Name, ExpireDateTime.IsNoneValue ? false: true);
                }
            }
        }
    }
}
