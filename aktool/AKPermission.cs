/*
 * Holds two boolean flags, for the top and bottom indicators. Each flag is registered as a
 * property entry whose tag doubles as its XML attribute name. XMLSerialize writes one
 * permission_indicator element with an attribute per entry. XMLDeserialize resets both flags to
 * their defaults, then matches each attribute to an entry by tag, ignoring case.
 */
using System;
using System.Xml.Linq;
using System.IO;

namespace aktool {
    public class AKPermission : AKObjectBase {
        public bool IndicatorTop { get; set; }
        public bool IndicatorBottom { get; set; }

        public override bool IsOneCategory {
            get {
                return true;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AKPermission() {
            initialize();
        }
        /// <summary>
        /// 初期化
        /// </summary>
        protected void initialize() {
            // プロパティ変数初期化
            IndicatorTop = true;
            // Both default to true. They also stay true when loading finds no element or a value
            // that cannot be parsed.
            IndicatorBottom = true;
            // プロパティ情報初期化
            PropertyInfos.Clear();
            // The trailing "top" is the tag. Changing it renames the XML attribute, and files
            // saved under the old name would fall back to the default.
            PropertyInfos.Add(new AKPropertyInfo("IndicatorTop"
                , Properties.Resources.DescPermissionIndicatorTop
                , Properties.Resources.PropCategIndicator
                , ()=> { return IndicatorTop; }
                , o=> { IndicatorTop=(bool)o; }
                , null
                , "top"
                ));
            PropertyInfos.Add(new AKPropertyInfo("IndicatorBottom"
                , Properties.Resources.DescPermissionIndicatorBottom
                , Properties.Resources.PropCategIndicator
                , () => { return IndicatorBottom; }
                , o => { IndicatorBottom = (bool)o; }
                , null
                , "bottom"
                ));
        }
        /// <summary>
        /// プロジェクトXML保存
        /// </summary>
        /// <param name="element">親となるXMLエレメント</param>
        /// <param name="baseDirectory">プロジェクトファイル相対位置の基本となるパス</param>
        /// <param name="isProjectXml">プロジェクト出力時はtrue、ビルド出力時はfalse</param>
        /// <param name="fileInfos">ファイルリスト</param>
        public override void XMLSerialize(XElement element, string baseDirectory, bool isProjectXml, AKFileInfos fileInfos) {
            // The element is always written, even at the defaults. For example, defaults produce
            // top="true" and bottom="true".
            XElement permissionIndicatorElement = new XElement("permission_indicator");
            element.Add(permissionIndicatorElement);
            propertyInfos.ForEach(pi => {
                permissionIndicatorElement.SetAttributeValue(pi.Tag, pi.Getter());
            });
        }
        /// <summary>
        /// プロジェクトXML読み込み
        /// </summary>
        /// <param name="element">親となるXMLエレメント</param>
        public override void XMLDeserialize(XElement element) {
            // プロパティ情報初期化
            initialize();
            // プロパティ変数読み込み
            AKToolDocument doc = AKToolForm.Document;
            // With no current document, both flags keep the defaults that initialize just set.
            if (doc == null) {
                return; // 万一なにか不都合があっても処理を続行
            } else {
                // ドキュメントファイルの絶対位置
                string projectFilePath = Path.GetDirectoryName(doc.DocumentFilePath);

                // プロジェクトXMLからオブジェクト取得
                XElement permissionIndicatorElement = element.Element("permission_indicator");
                // If the element is absent, both flags stay true.
                if (permissionIndicatorElement != null) {
                    AKPropertyInfo pi = null;
                    bool outValue = true;
                    foreach (XAttribute permissionIndicatorAttrib in permissionIndicatorElement.Attributes()) {
                        // Attribute names are compared ignoring case, so "TOP" matches the "top"
                        // entry. Attributes matching no entry are ignored.
                        if ((pi = propertyInfos.Find(pi_ => {
                            return permissionIndicatorAttrib.Name.ToString().Equals(pi_.Tag, StringComparison.OrdinalIgnoreCase);
                        })) != null) {
                            outValue = true;
                            // TryParse accepts "true" or "false" in any letter case. Any other
                            // text, such as "1", leaves that flag at its default.
                            if (Boolean.TryParse(permissionIndicatorAttrib.Value, out outValue)) {
                                pi.Setter(outValue);
                            }
                        }
                    }
                }
            }
            return;
        }
    }
}
