/*
 * Holds one lock-screen image setting and exposes it as a single editable property entry.
 * XMLSerialize writes an other_item element named lock_screen_image, but only when the image file
 * exists, and lets fileInfos attach the file reference to it. XMLDeserialize first resets
 * everything through initialize. It then scans the other_item children and rebuilds the image from
 * the file attribute of the matching item, resolved against the project file's directory.
 */
using System;
using System.Xml.Linq;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace aktool {
    public class AKOther : AKObjectBase {

        public Calrato.Japan.Windows.AcControls.CustomControls.AcResourceImageProperty LockScreenImage {
            get;
            set;
        }

        /// <summary>
        /// Always true here, and the single registered entry uses the "Other" category.
        /// </summary>
        public override bool IsOneCategory {
            get {
                return true;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AKOther() {
            // The image property and its entry must exist before any get, set or serialize call,
            // so they are created here.
            initialize();
        }
        /// <summary>
        /// 初期化
        /// </summary>
        protected void initialize() {
            // プロパティ変数初期化
            LockScreenImage = new Calrato.Japan.Windows.AcControls.CustomControls.AcResourceImageProperty();
            // プロパティ情報初期化
            PropertyInfos.Clear();
            // The getter and setter capture this instance, so edits through the entry replace
            // LockScreenImage directly. The setter casts, so a value of any other type throws
            // InvalidCastException.
            PropertyInfos.Add(new AKPropertyInfo("LockScreen"
                , Properties.Resources.DescOtherLockScreenImage
                , "Other"
                , ()=> { return LockScreenImage; }
                , o=> { LockScreenImage=(Calrato.Japan.Windows.AcControls.CustomControls.AcResourceImageProperty)o; }
                , null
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
            // ロック画面のファイル存在確認
            bool isLockScreenImage = File.Exists(LockScreenImage.GetFullPath());
            // When the file is missing, including an unset path, nothing is written, so the saved
            // project carries no lock-screen entry at all.
            if (isLockScreenImage) {
                // ロック画面が設定されていれば
                // other_itemエレメント作成
                XElement shoppingItemElement = new XElement("other_item");
                // This name must match the string XMLDeserialize compares against, or the image
                // will not load back.
                shoppingItemElement.SetAttributeValue("name", "lock_screen_image");
                // ファイルリストに登録
                fileInfos.SetFileAttribute(
                    shoppingItemElement
                    , LockScreenImage.GetFullPath()
                    , baseDirectory, isProjectXml
                    , AKFileInfo.FileType.Picture
                    , false
                    );
                // 親に追加
                element.Add(shoppingItemElement);
            }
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
            // Without a current document there is no base directory for relative paths, so loading
            // stops here and keeps the empty image that initialize set.
            if (doc == null) {
                return; // 万一なにか不都合があっても処理を続行
            } else {
                // ドキュメントファイルの絶対位置
                string projectFilePath = Path.GetDirectoryName(doc.DocumentFilePath);

                // プロジェクトXMLからオブジェクト取得
                IEnumerable<XElement> itemElements = 
                    from n in element.Elements()
                    where n.Name.ToString().Equals("other_item")
                    select n;
                // attrib is reused for the name lookup and then the file lookup. An item lacking
                // either attribute is skipped silently.
                XAttribute attrib = null;
                foreach (XElement itemElement in itemElements) {
                    if ((attrib = itemElement.Attribute("name")) != null) {
                        string elementName = attrib.Value;
                        if ((attrib = itemElement.Attribute("file")) != null) {
                            string elementPath = attrib.Value;
                            // ロック画面設定
                            if (elementName.Equals("lock_screen_image")) {
                                // The image is rebuilt from the directory and file name of the
                                // absolute path. If several lock_screen_image items exist, the
                                // last one wins.
                                string lockScreenImagePath = AKUtils.ToAbsolutePath(projectFilePath, elementPath);
                                LockScreenImage = new Calrato.Japan.Windows.AcControls.CustomControls.AcResourceImageProperty(
                                    Path.GetDirectoryName(lockScreenImagePath), 
                                    Path.GetFileName(lockScreenImagePath)
                                    );
                            }
                        }
                    }
                }
            }
            return;
        }
    }
}
