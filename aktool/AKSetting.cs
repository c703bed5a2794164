using System;
using System.Drawing;
using System.Xml.Linq;

using Calrato.Japan.Windows.AcControls.CustomControls;

namespace aktool {
    /// <summary>
    /// Home setting section: the colours of the shortcut icon titles, stored as HTML colours on a
    /// single color element (home/setting/color in resource.xml).
    /// </summary>
    public class AKSetting : AKObjectBase {
        public AcColorProperty FontColorNormal { get; set; }
        public AcColorProperty FontColorSelect { get; set; }
        public AcColorProperty FontColorBackground { get; set; }

        public override bool IsOneCategory {
            get {
                return true;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AKSetting() {
            initialize();
        }
        /// <summary>
        /// 初期化
        /// </summary>
        protected void initialize() {
            // The defaults are the colours the preview uses when resource.xml gives none.
            FontColorNormal = new AcColorProperty(Color.White);
            FontColorSelect = new AcColorProperty(Color.Red);
            FontColorBackground = new AcColorProperty(Color.Black);
            // プロパティ情報初期化
            PropertyInfos.Clear();
            // The last argument is the XML attribute name.
            PropertyInfos.Add(new AKPropertyInfo("FontColorNormal"
                , Properties.Resources.DescSettingFontColorNormal
                , Properties.Resources.PropCategSetting
                , () => { return FontColorNormal; }
                , o => { FontColorNormal = (AcColorProperty)o; }
                , null
                , "font_color_normal"
                ));
            PropertyInfos.Add(new AKPropertyInfo("FontColorSelect"
                , Properties.Resources.DescSettingFontColorSelect
                , Properties.Resources.PropCategSetting
                , () => { return FontColorSelect; }
                , o => { FontColorSelect = (AcColorProperty)o; }
                , null
                , "font_color_select"
                ));
            PropertyInfos.Add(new AKPropertyInfo("FontColorBackground"
                , Properties.Resources.DescSettingFontColorBackground
                , Properties.Resources.PropCategSetting
                , () => { return FontColorBackground; }
                , o => { FontColorBackground = (AcColorProperty)o; }
                , null
                , "font_color_background"
                ));
        }
        /// <summary>
        /// プロジェクトXML保存・ビルド出力（どちらも同じ形式）
        /// </summary>
        /// <param name="element">親となるXMLエレメント</param>
        /// <param name="baseDirectory">プロジェクトファイル相対位置の基本となるパス</param>
        /// <param name="isProjectXml">プロジェクト出力時はtrue、ビルド出力時はfalse</param>
        /// <param name="fileInfos">ファイルリスト</param>
        public override void XMLSerialize(XElement element, string baseDirectory, bool isProjectXml, AKFileInfos fileInfos) {
            XElement colorElement = new XElement("color");
            element.Add(colorElement);
            propertyInfos.ForEach(pi => {
                Color c = ((AcColorProperty)pi.Getter()).Color;
                colorElement.SetAttributeValue(pi.Tag, String.Format("#{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B));
            });
        }
        /// <summary>
        /// プロジェクトXML読み込み
        /// </summary>
        /// <param name="element">親となるXMLエレメント</param>
        public override void XMLDeserialize(XElement element) {
            // プロパティ情報初期化
            initialize();
            XElement colorElement = element.Element("color");
            if (colorElement == null) {
                return;
            }
            propertyInfos.ForEach(pi => {
                XAttribute attr = colorElement.Attribute(pi.Tag);
                if (attr != null) {
                    // A colour that does not parse keeps its default.
                    try {
                        pi.Setter(new AcColorProperty(ColorTranslator.FromHtml(attr.Value)));
                    } catch (Exception) {
                    }
                }
            });
        }
    }
}
