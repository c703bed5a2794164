/*
 * Holds the application menu's one editable property, the provider link icon image, and maps it to
 * and from "menu_icon" XML elements. initialize puts in a new image and rebuilds the property list
 * with a single entry tagged "provider_link". That entry's getter and setter read and write
 * ProviderLinkIconImage. Serializing writes an element for each image property whose file exists.
 * Deserializing resets the state first, then restores images by matching each element's name
 * attribute to a property tag.
 */
using System;
using System.Linq;
using System.IO;

using Ionic.Zip;

using System.Xml.Linq;

using Calrato.Japan.Windows.AcControls.CustomControls;

namespace aktool
{
    /// <summary>
    /// アプリケーションメニュー
    /// AKMenu.xml に記述される。
    /// </summary>
    public class AKMenu : AKObjectBase
    {
        #region プロパティー
        public AcResourceImageProperty ProviderLinkIconImage { get; set; }
        #endregion

        #region プロパティ定義
        public override bool IsOneCategory { get { return true; } }
        #endregion

        #region コンストラクタ・初期化

        public AKMenu()
        {
            this.initialize();
        }

        /// <summary>
        /// Both the constructor and XMLDeserialize call this, so a reload replaces any image loaded
        /// earlier.
        /// </summary>
        protected void initialize()
        {
            this.ProviderLinkIconImage = new AcResourceImageProperty();

            // Clearing before adding keeps a single entry when initialize runs again.
            this.PropertyInfos.Clear();

            this.PropertyInfos.Add(new AKPropertyInfo(
                "ProviderLink",
                Properties.Resources.DescMenuProviderLink,
                Properties.Resources.PropCategMenu,
                delegate() { return ProviderLinkIconImage; },
                delegate(object o) { ProviderLinkIconImage = (AcResourceImageProperty)o; },
                null, "provider_link"));
        }

        #endregion

        #region XML 構造解析

        /// <summary>
        /// XMLに情報を応じて振り分けて格納
        /// </summary>
        /// <param name="element"> xmlデータ</param>
        public override void XMLSerialize(XElement element, string baseDirectory, bool isProjectXml, AKFileInfos fileInfos)
        {
            // Only image-valued properties are written. When the image file does not exist, no
            // element is added, so that property is absent from the XML.
            propertyInfos.ForEach(delegate(AKPropertyInfo pi)
            {
                if (pi.Getter() is AcResourceImageProperty)
                {
                    var arip = pi.Getter() as AcResourceImageProperty;
                    if (File.Exists(arip.GetFullPath()))
                    {
                        var xml = new XElement("menu_icon");
                        element.Add(xml);
                        xml.SetAttributeValue("name", pi.Tag);
                        fileInfos.SetFileAttribute(
                            xml, arip.GetFullPath(),
                            baseDirectory, isProjectXml,
                            AKFileInfo.FileType.Wallpaper, false);
                    }
                }
            });
        }

        /// <summary>
        /// xmlから情報を読込
        /// </summary>
        public override void XMLDeserialize(XElement element)
        {
            // Resetting first means a property with no matching element ends up with a new image
            // rather than the previous one.
            this.initialize();

            AKToolDocument document = AKToolForm.Document;
            // With no open document, the method stops after the reset and reads nothing.
            if (document == null) { return; }

            string documentPath = Path.GetDirectoryName(document.DocumentFilePath);

            XAttribute xa = null;

            var en = element.Elements().Where((n) => n.Name.ToString().Equals("menu_icon"));
            foreach (var xml in en)
            {
                // Elements that lack name or file, or whose name matches no tag, are skipped. The
                // match ignores case, so "Provider_Link" finds the "provider_link" entry.
                if ((xa = xml.Attribute("name")) != null)
                {
                    string itemName = xa.Value;
                    if ((xa = xml.Attribute("file")) != null)
                    {
                        string fileName = xa.Value;
                        AKPropertyInfo pi = propertyInfos.Find(delegate(AKPropertyInfo p) { return itemName.Equals(p.Tag, StringComparison.OrdinalIgnoreCase); });
                        if (pi != null)
                        {
                            // A file value is resolved against the document's directory, and the
                            // resulting path is split into the directory and file name that the
                            // image property takes.
                            string absolutePath = AKUtils.ToAbsolutePath(documentPath, fileName);
                            pi.Setter(new AcResourceImageProperty(
                                Path.GetDirectoryName(absolutePath),
                                Path.GetFileName(absolutePath)));
                        }
                    }
                }
            }
        }

        #endregion
    }
}
