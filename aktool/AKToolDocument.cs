/*
 * Holds one editable project: its optional sections (metadata, setting, permission, app, shortcut,
 * menu, other), an ordered list of screens, and the current selection. It reads and writes the
 * project as a "project" XML file, and builds a package that turns the same model into resource,
 * meta and layout XML files and zips them with the collected media files. Every edit is wrapped in
 * an AKCommand whose Do and Undo closures change the model and then call UpdateAllViews, and each
 * command goes to CommandProcessor. During a build, OutputResource and OutputMetaData fill a
 * shared AKFileInfos. OutputLayout and the per-type SaveZip calls then read from it, so their
 * order matters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Linq;
using System.Text;
using Ionic.Zip;
using Calrato.Japan.Windows.AcControls.CustomControls;

namespace aktool
{
    /// <summary>
    /// The editing methods change the model only inside closures they submit to CommandProcessor.
    /// Views learn about any change only through the observers registered with AddUpdateObserver.
    /// </summary>
    public class AKToolDocument
    {
        /// <summary>
        /// Each named view has its own bit (1, 2, 4, 8), so values can be combined with |, as
        /// ChangeScreenNum does with ItemSelector | ScreenSelector | Previewer (0x000D). Observers
        /// receive the combined value and test the bits they care about.
        /// </summary>
        public enum UpdateViewParam
        {
            None = 0x0000,
            ItemSelector = 0x0001,
            PropertyGrid = 0x0002,
            ScreenSelector = 0x0004,
            Previewer = 0x0008,
            /// <summary>
            /// All sets every bit in the low 16, so it includes each of the four view bits.
            /// </summary>
            All = 0xFFFF,
        }

        /// <summary>
        /// The name is derived from documentFilePath in the DocumentFilePath setter and has no
        /// setter of its own. It stays empty until a path is assigned.
        /// </summary>
        protected string            documentName       = "";
        protected string            documentFilePath   = "";
        /// <summary>
        /// List position and each screen's PageNum are separate. Layout output and min/max page
        /// logic use PageNum, while ChangeScreenNum adds and removes by position at the end of the
        /// list.
        /// </summary>
        protected List<AKScreen>    screens            = new List<AKScreen>();
        /// <summary>
        /// A multicast delegate. Adding and removing handlers builds a new delegate each time, so a
        /// copy taken by the copy constructor is not affected by later subscriptions on the source.
        /// </summary>
        protected Action<Object, UpdateViewParam, Object>   updateViewProcess   = null;

        /// <summary>
        /// Used both in the open/save dialog filter built by FILE_FILTER and, presumably, by
        /// callers naming project files.
        /// </summary>
        public const string         DOCUMENT_FILE_EXTENSION = ".akproj";
        public const string         META_XML_FILENAME = "meta.xml";
        public const string         RESOURCE_XML_FILENAME = "resource.xml";
        public const string         LAYOUT_XML_FILENAME = "layout.xml";
        /// <summary>
        /// The same major/minor pair is written into the version element of both resource.xml and
        /// layout.xml.
        /// </summary>
        public const int            RESOURCE_XML_MAJOR_VERSION = 0;
        public const int            RESOURCE_XML_MINOR_VERSION = 6;

        public AKCommandProcessor   CommandProcessor        { get; set; }
        public AKMeta               MetaData                { get; set; }
        public AKSetting            Setting                 { get; set; }
        public AKPermission         Permission              { get; set; }
        public AKApp                App                     { get; set; }
        public AKShortcut           Shortcut                { get; set; }
        public AKMenu               Menu                    { get; set; }
        public AKOther              Other                   { get; set; }
        public AKScreen             DefaultScreen           { get; set; }
        public Object               SelectedObject          { get; set; }
        public AKScreen             CurrentScreen           { get; set; }
        public bool                 IsFixedScreenNum        { get; set; }

        /// <summary>
        /// Fills the ProjectFileFilter resource string with the product name as argument 0 and
        /// ".akproj" as argument 1.
        /// </summary>
        public static string        FILE_FILTER
        {
            get { return string.Format(Properties.Resources.ProjectFileFilter, Application.ProductName, DOCUMENT_FILE_EXTENSION); }
        }
        public string DocumentName
        {
            get { return documentName; }
        }
        public string DocumentFilePath
        {
            get { return documentFilePath; }
            // Setting the path also re-derives DocumentName and, when the main form exists, adds
            // the path to its recent-files list. Assigning "dir\sample.akproj" gives DocumentName
            // "sample".
            set
            {
                documentFilePath = value;
                documentName = Path.GetFileNameWithoutExtension(value);

                if (AKToolForm.Form != null)
                {
                    AKToolForm.Form.RegistMRUList(documentFilePath);
                }
            }
        }
        public List<AKScreen> Screens
        {
            get { return screens; }
        }

        public AKToolDocument()
        {
            this.CommandProcessor = new AKCommandProcessor();

            this.MetaData = null;
            this.Setting = null;
            this.Permission = null;
            this.App = null;
            this.Shortcut = null;
            this.Menu = null;
            this.Other = null;
            this.DefaultScreen = null;
            this.SelectedObject = null;
            this.CurrentScreen = null;
            this.IsFixedScreenNum = false;
        }
        /// <summary>
        /// Starts with empty sections like the default constructor, with its own command processor
        /// and a fresh screens list. Only the observer delegate is taken from the given document,
        /// so the same views keep receiving updates.
        /// </summary>
        public AKToolDocument(AKToolDocument doc)
        {
            this.CommandProcessor = new AKCommandProcessor();

            // This copies the delegate reference. Later AddUpdateObserver or RemoveUpdateObserver
            // calls on either document create a new delegate and do not change the other's list.
            this.updateViewProcess = doc.updateViewProcess;
            
            this.MetaData = null;
            this.Setting = null;
            this.Permission = null;
            this.App = null;
            this.Shortcut = null;
            this.Menu = null;
            this.Other = null;
            this.DefaultScreen = null;
            this.SelectedObject = null;
            this.CurrentScreen = null;
            this.IsFixedScreenNum = false;
        }

        /// <summary>
        /// Handlers run in the order they were added when UpdateAllViews fires. Adding the same
        /// handler twice makes it run twice.
        /// </summary>
        public void AddUpdateObserver(Action<Object, UpdateViewParam, Object> handler)
        {
            this.updateViewProcess += handler;
        }
        public void RemoveUpdateObserver(Action<Object, UpdateViewParam, Object> handler)
        {
            this.updateViewProcess -= handler;
        }
        /// <summary>
        /// With no observers the delegate is null, and the call is skipped.
        /// </summary>
        public void UpdateAllViews(Object sender, UpdateViewParam param, Object hint)
        {
            if (this.updateViewProcess != null)
            {
                this.updateViewProcess(sender, param, hint);
            }
        }

        /// <summary>
        /// Writes a UTF-8 XML document with root "project", a screennumfix attribute and one child
        /// per non-null section, each screen in list order. Any exception becomes an error box and
        /// a false result, and the command processor is left untouched in that case.
        /// </summary>
        public bool SaveTo(Stream stream)
        {
            try
            {
                var element = new XElement("project");
                // A bool is written as "true" or "false", which LoadFrom reads back with
                // bool.TryParse.
                element.SetAttributeValue("screennumfix", IsFixedScreenNum);

                XMLSerialize(element);

                var doc = new XDocument(
                    new XDeclaration("1.0", "utf-8", "yes"),
                        element
                    );
                doc.Save(new StreamWriter(stream, Encoding.UTF8));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n" + Properties.Resources.FailureSaveFile,
                                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Runs only after the XML was written without an exception, so a failed save leaves
            // the command processor's state as it was.
            if (this.CommandProcessor != null)
            {
                this.CommandProcessor.MarkDirty();
                this.CommandProcessor.UpdateCommand();
            }

            return true;
        }
        /// <summary>
        /// Any read or parse error returns false, and the document may then be partly replaced.
        /// A root element other than project is ignored silently.
        /// </summary>
        public bool LoadFrom(Stream stream)
        {
            try
            {
                var doc = XDocument.Load(new StreamReader(stream, Encoding.UTF8));

                var root = doc.Root;
                // The name is compared as its full string form, so a root in an XML namespace
                // would not match and nothing would be loaded, yet true is still returned.
                if (root != null && root.Name.ToString().Equals("project"))
                {
                    // A missing attribute or text that bool.TryParse rejects leaves
                    // IsFixedScreenNum at its previous value. TryParse accepts "true"/"false" in
                    // any letter case.
                    var attr = root.Attribute("screennumfix");
                    if( attr != null){
                        bool value = false;
                        if(bool.TryParse(attr.Value, out value)){
                            IsFixedScreenNum = value;
                        }
                    }

                    XMLDeserialize(root);

                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Appends one child element per non-null section and one "screen" element per screen, in a
        /// fixed order. Each section serializes itself relative to the project folder.
        /// </summary>
        public void XMLSerialize(XElement element)
        {
            // The project folder with a trailing backslash is the base that sections serialize
            // file paths against.
            string baseFolder = Path.GetDirectoryName(this.documentFilePath) + "\\";
            // The collected file list is discarded after saving. Only PackageBuild keeps and uses
            // one.
            AKFileInfos tempFileInfos = new AKFileInfos();

            if(MetaData != null){
                var metaElement = new XElement("metadata");
                element.Add(metaElement);

                MetaData.XMLSerialize(metaElement, baseFolder, true, tempFileInfos);
            }
            if (Setting != null)
            {
                var settingElement = new XElement("setting");
                element.Add(settingElement);

                Setting.XMLSerialize(settingElement, baseFolder, true, tempFileInfos);
            }
            if (Permission != null)
            {
                var permissionElement = new XElement("permission");
                element.Add(permissionElement);

                Permission.XMLSerialize(permissionElement, baseFolder, true, tempFileInfos);
            }
            // Screens are written in list order, and XMLDeserialize rebuilds the list in the same
            // order.
            this.screens.ForEach(screen =>
            {
                var screenElement = new XElement("screen");
                element.Add(screenElement);

                screen.XMLSerialize(screenElement, baseFolder, true, tempFileInfos);
            });
            if (App != null)
            {
                var appElement = new XElement("app");
                element.Add(appElement);

                App.XMLSerialize(appElement, baseFolder, true, tempFileInfos);
            }
            if( Shortcut != null){
                var shortcutElement = new XElement("shortcut");
                element.Add(shortcutElement);

                Shortcut.XMLSerialize(shortcutElement, baseFolder, true, tempFileInfos);
            }
            if (Menu != null)
            {
                var menuElement = new XElement("menu");
                element.Add(menuElement);

                Menu.XMLSerialize(menuElement, baseFolder, true, tempFileInfos);
            }
            if (Other != null)
            {
                var otherElement = new XElement("other");
                element.Add(otherElement);

                Other.XMLSerialize(otherElement, baseFolder, true, tempFileInfos);
            }
        }
        /// <summary>
        /// Replaces every section with a freshly created object, whether or not its element is
        /// present. After a load completes, every section property and the screens list reflect the
        /// file and none is null. A missing element just leaves that section at its constructor
        /// defaults.
        /// </summary>
        public void XMLDeserialize(XElement element)
        {
            // Unlike the other sections, metadata is passed to its deserializer even when the
            // element is absent. MetaData is assigned only after that call returns.
            var metaElement = element.Element("metadata");
            var metaData = new AKMeta();
            metaData.XMLDeserialize(metaElement);
            this.MetaData = metaData;

            // The new object is assigned before it is filled, so if its deserializer throws, the
            // property already holds a partly filled object.
            var setting = new AKSetting();
            this.Setting = setting;
            var settingElement = element.Element("setting");
            if(settingElement != null){
                setting.XMLDeserialize(settingElement);
            }

            var permission = new AKPermission();
            this.Permission = permission;
            var permissionElement = element.Element("permission");
            if (permissionElement != null)
            {
                permission.XMLDeserialize(permissionElement);
            }

            // The old screens are dropped before the new ones are read. A failure during any
            // screen leaves the list holding only the screens read so far.
            this.screens.Clear();
            // Screens are matched by child name and kept in document order. The other sections are
            // looked up with Element, which takes only the first match.
            var screenElements = element.Elements().Where(el => el.Name.ToString().Equals("screen"));
            foreach (var screenElement in screenElements)
            {
                var screen = new AKScreen();
                screen.XMLDeserialize(screenElement);
                this.screens.Add(screen);
            }

            var app = new AKApp();
            this.App = app;
            var appElement = element.Element("app");
            if( appElement != null){
                app.XMLDeserialize(appElement);
            }

            var shortcut = new AKShortcut();
            this.Shortcut = shortcut;
            var shortcutElement = element.Element("shortcut");
            if( shortcutElement != null){
                shortcut.XMLDeserialize(shortcutElement);
            }

            var menu = new AKMenu();
            this.Menu = menu;
            var menuElement = element.Element("menu");
            if( menuElement != null){
                menu.XMLDeserialize(menuElement);
            }

            var other = new AKOther();
            this.Other = other;
            var otherElement = element.Element("other");
            if( otherElement != null){
                other.XMLDeserialize(otherElement);
            }
        }

        /// <summary>
        /// Checks two conditions and appends one formatted message per failure, so both failures
        /// give two concatenated messages and a false result. An empty message means true.
        /// </summary>
        public bool RequiredCheck(out string message)
        {
            message = "";

            // Each check only adds to message and clears result, so every check runs even after an
            // earlier one fails.
            bool result = true;

            // メタ情報　DL ContentID
            if (MetaData != null && MetaData.ContentId.String.Equals(String.Empty))
            {
                message += string.Format(Properties.Resources.RequiredErrorMessage, Properties.Resources.MetaInformation, "ContentId");
                result = false;
            }
            // 画面　先頭 Effect VUI
            if (screens.Count > 0 && !File.Exists(screens[0].EffectVui.FilePath))
            {
                message += string.Format(Properties.Resources.RequiredErrorMessage, Properties.Resources.ScreenCommon, "Effect");
                result = false;
            }

            return result;
        }
        // TextBoxへのログ出力
        public bool PackageBuild(string outputDir, bool isOutputXml, bool isPreview, TextBox textBox, bool allArchive)
        {
            // A failed required check writes its messages to the text box, if one is given, and
            // stops before the output folder is touched.
            string message = "";
            if (!this.RequiredCheck(out message))
            {
                if (textBox != null)
                {
                    textBox.AppendText(message);
                }

                return false;
            }

            // 出力フォルダをクリアする
            if (Directory.Exists(outputDir))
            {
                // Every file in the folder and its subfolders is deleted, but the subfolders
                // themselves remain. The folder must be empty of a previous thumbnail copy before
                // File.Copy further down, which would fail if the destination existed.
                string[] files = Directory.GetFiles(outputDir, "*.*", System.IO.SearchOption.AllDirectories);

                foreach (string file in files)
                {
                    // Clearing attributes first lets read-only files be deleted.
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                }
            }
            else
            {
                Directory.CreateDirectory(outputDir);
            }

            // Collects the path of every archive produced, meta.zip first and then one per media
            // type from SaveZip, for the size total and the optional bundle.
            var archiveFilePaths = new List<string>();

            // This one AKFileInfos is filled by OutputResource, OutputMetaData and OutputLayout,
            // and then read by the SaveZip calls.
            AKFileInfos fileInfos = new AKFileInfos();
            try
            {
                {
                    // 各種XMLファイルのアーカイブ作成
                    using (ZipFile zip = new ZipFile(Encoding.Default))
                    {
                        string archiveBaseDir = "meta";
                        // Entries are stored without compression, here and in the bundle archive.
                        zip.CompressionLevel = Ionic.Zlib.CompressionLevel.None;
                        {
                            // Resourceの出力
                            var bufferStream = new MemoryStream();
                            // Resource must be produced before Layout. Serializing the screens
                            // here records their VUI files in fileInfos, and OutputLayout counts
                            // and looks up those entries.
                            this.OutputResource(bufferStream, fileInfos);
                            // The writer left the stream at its end. Rewinding lets the zip read
                            // the XML from the start when it saves.
                            bufferStream.Seek(0, SeekOrigin.Begin);
                            zip.AddEntry(archiveBaseDir + "\\" + RESOURCE_XML_FILENAME, bufferStream);

                            if (isOutputXml)
                            {
                                // GetBuffer returns the whole internal array, which can be longer
                                // than the data, so the length limits the copy to the bytes
                                // actually written.
                                AKUtils.SaveBuffer(outputDir + "\\" + RESOURCE_XML_FILENAME, bufferStream.GetBuffer(), (int)bufferStream.Length);
                                if (textBox != null)
                                {
                                    textBox.AppendText(string.Format(Properties.Resources.CreateArchiveMessage, RESOURCE_XML_FILENAME, archiveBaseDir) + "\r\n");
                                }
                            }
                        }
                        {
                            // Metaの出力
                            var bufferStream = new MemoryStream();
                            // Serializing metadata here also records its referenced files in
                            // fileInfos, which feeds the later SaveZip calls.
                            this.OutputMetaData(bufferStream, fileInfos);
                            bufferStream.Seek(0, SeekOrigin.Begin);
                            zip.AddEntry(archiveBaseDir + "\\" + META_XML_FILENAME, bufferStream);

                            if (isOutputXml)
                            {
                                AKUtils.SaveBuffer(outputDir + "\\" + META_XML_FILENAME, bufferStream.GetBuffer(), (int)bufferStream.Length);
                                if (textBox != null)
                                {
                                    textBox.AppendText(string.Format(Properties.Resources.CreateArchiveMessage, META_XML_FILENAME, archiveBaseDir) + "\r\n");
                                }
                            }
                        }
                        {
                            // Layoutの出力
                            var bufferStream = new MemoryStream();
                            // Reads the VUI entries collected above to count effects and to name
                            // the effect and menu files.
                            this.OutputLayout(bufferStream, fileInfos);
                            bufferStream.Seek(0, SeekOrigin.Begin);
                            zip.AddEntry(archiveBaseDir + "\\" + LAYOUT_XML_FILENAME, bufferStream);

                            if (isOutputXml)
                            {
                                AKUtils.SaveBuffer(outputDir + "\\" + LAYOUT_XML_FILENAME, bufferStream.GetBuffer(), (int)bufferStream.Length);
                                if (textBox != null)
                                {
                                    textBox.AppendText(string.Format(Properties.Resources.CreateArchiveMessage, LAYOUT_XML_FILENAME, archiveBaseDir) + "\r\n");
                                }
                            }
                        }

                        // Stays empty when there is no thumbnail. File.Exists("") is false, so the
                        // cleanup after saving then does nothing.
                        var thumbnailDestPath = "";
                        {
                            // サムネイルの出力
                            var thumbnailPath = "";
                            if (MetaData != null && File.Exists(MetaData.ThumbnailImage.GetFullPath()))
                            {
                                thumbnailPath = MetaData.ThumbnailImage.GetFullPath();
                                // The copy is named "thumbnail" plus the source extension, so the
                                // archive entry is, for example, meta\thumbnail.png whatever the
                                // source file was called.
                                thumbnailDestPath = outputDir + "\\thumbnail" + Path.GetExtension(thumbnailPath);
                                File.Copy(thumbnailPath, thumbnailDestPath);

                                // AddFile reads the file when the zip is saved, so the copy must
                                // still exist at zip.Save.
                                zip.AddFile(thumbnailDestPath, archiveBaseDir);

                                if (textBox != null)
                                {
                                    textBox.AppendText(string.Format(Properties.Resources.CreateArchiveMessage, Path.GetFileName(thumbnailPath), archiveBaseDir) + "\r\n");
                                }
                            }
                        }

                        string archiveFilePath = outputDir + "\\" + archiveBaseDir + ".zip";
                        zip.Save(archiveFilePath);

                        // ファイルのコピーをしている場合は削除する
                        if (File.Exists(thumbnailDestPath))
                        {
                            // Deleting only after zip.Save keeps the copy available while the
                            // archive reads it, and leaves no stray thumbnail in the output
                            // folder.
                            File.Delete(thumbnailDestPath);
                        }
                        archiveFilePaths.Add(archiveFilePath);
                    }
                }

                // Each call adds its archive path, if it writes one, to archiveFilePaths. The
                // order here sets the order of files in the size total and the bundle.
                fileInfos.SaveZip(AKFileInfo.FileType.Wallpaper, outputDir, isPreview, textBox, archiveFilePaths);
                fileInfos.SaveZip(AKFileInfo.FileType.Picture, outputDir, isPreview, textBox, archiveFilePaths);
                fileInfos.SaveZip(AKFileInfo.FileType.Vui, outputDir, isPreview, textBox, archiveFilePaths);
                fileInfos.SaveZip(AKFileInfo.FileType.Sound, outputDir, isPreview, textBox, archiveFilePaths);
                fileInfos.SaveZip(AKFileInfo.FileType.Movie, outputDir, isPreview, textBox, archiveFilePaths);

                {
                    // The total is the sum of the sizes on disk of all archives, including
                    // meta.zip. For example, a 2,000-byte meta.zip and a 50,000-byte picture
                    // archive report 52,000.
                    long allFileSize = 0;
                    archiveFilePaths.ForEach(f =>
                    {
                        System.IO.FileInfo fileInfo = new System.IO.FileInfo(f);
                        allFileSize += fileInfo.Length;
                    });

                    if (textBox != null)
                    {
                        textBox.AppendText(string.Format(Properties.Resources.AllPackageFileSizeMessage, allFileSize) + "\r\n");
                    }
                }

                // The bundle places every archive under a folder named after the document and
                // writes it as DocumentName + ".aktf" in the form's archive output folder,
                // creating that folder first if needed.
                if (allArchive)
                {
                    using (ZipFile zip = new ZipFile(Encoding.Default))
                    {
                        zip.CompressionLevel = Ionic.Zlib.CompressionLevel.None;

                        archiveFilePaths.ForEach(f =>
                        {
                            zip.AddFile(f, this.documentName);
                        });

                        var archiveDirPath = AKToolForm.Form.OutputArchiveFolderPath;
                        if (!Directory.Exists(archiveDirPath))
                        {
                            Directory.CreateDirectory(archiveDirPath);
                        }

                        var archiveFilePath = System.IO.Path.Combine(archiveDirPath, this.documentName + ".aktf");

                        zip.Save(archiveFilePath);

                        if (textBox != null)
                        {
                            textBox.AppendText(string.Format(Properties.Resources.ArchiveAllOutputFileMessage, archiveFilePath) + "\r\n");
                        }
                    }

                }
            }
            catch (Exception e)
            {
                // Any exception from the archive steps ends the build with false. Files already
                // written to the output folder stay there.
                MessageBox.Show("Failed Zip Compression.\r\n:" + e.Message);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Writes only the metadata element as its own XML document. Returns false without writing
        /// anything when no metadata is loaded.
        /// </summary>
        public bool OutputMetaData(Stream stream, AKFileInfos fileInfos)
        {
            if (this.MetaData == null)
            {
                return false;
            }
            try
            {
                var metaElement = new XElement("metadata");
                // The base folder here has no trailing backslash, unlike the one XMLSerialize
                // builds. The false flag and the shared fileInfos differ from project saving.
                this.MetaData.XMLSerialize(metaElement, Path.GetDirectoryName(this.documentFilePath), false, fileInfos);

                var doc = new XDocument(
                    new XDeclaration("1.0", "utf-8", "yes"),
                        metaElement
                    );
                doc.Save(new StreamWriter(stream, Encoding.UTF8));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n" + Properties.Resources.FailureOutputMeta,
                                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Builds the resource XML. The root holds a version element and a home element. Setting,
        /// permission, screens, app, shortcut and menu go under home, while other is added to the
        /// root itself.
        /// </summary>
        public bool OutputResource(Stream stream, AKFileInfos fileInfos)
        {
            try
            {
                var element = new XElement("kisekae");

                var version = new XElement("version");
                element.Add(version);
                version.SetAttributeValue("major", RESOURCE_XML_MAJOR_VERSION);
                version.SetAttributeValue("minor", RESOURCE_XML_MINOR_VERSION);

                var homeElement = new XElement("home");
                element.Add(homeElement);
                // The rotation attribute is always written, with an empty value.
                homeElement.SetAttributeValue("rotation", string.Empty);

                var baseDir = Path.GetDirectoryName(this.documentFilePath);
                if (this.Setting != null)
                {
                    var settingElement = new XElement("setting");
                    homeElement.Add(settingElement);

                    this.Setting.XMLSerialize(settingElement, baseDir, false, fileInfos);
                }

                // The permission element is always written, even with no Permission section,
                // because it carries the screen page range computed below.
                var permissionElement = new XElement("permission");
                homeElement.Add(permissionElement);

                var permissionScreenElement = new XElement("permission_screen");
                permissionElement.Add(permissionScreenElement);
                int minimumScreenPageNum;
                int maximumScreenPageNum;
                // Page 0 is left out of the range. For screens with PageNum 0 to 4, min is 1 and
                // max is 4. With no screen above page 0, the values stay at int.MaxValue and
                // int.MinValue and are written as they are.
                this.getMinMaxScreenPageNum(out minimumScreenPageNum, out maximumScreenPageNum);
                // A fixed screen count collapses the range to the maximum: with pages 1 to 4, both
                // attributes become 4.
                if (this.IsFixedScreenNum)
                {
                    minimumScreenPageNum = maximumScreenPageNum;
                }
                permissionScreenElement.SetAttributeValue("minimum", minimumScreenPageNum);
                permissionScreenElement.SetAttributeValue("maximum", maximumScreenPageNum);

                if (this.Permission != null)
                {
                    // Permission serializes into the same element that already holds
                    // permission_screen, so its content sits beside that child.
                    this.Permission.XMLSerialize(permissionElement, baseDir, false, fileInfos);
                }

                this.screens.ForEach(s =>
                {
                    var screenElement = new XElement("screen");
                    homeElement.Add(screenElement);

                    s.XMLSerialize(screenElement, baseDir, false, fileInfos);
                });

                if (this.App != null)
                {
                    var appElement = new XElement("app");
                    homeElement.Add(appElement);
                    this.App.XMLSerialize(appElement, baseDir, false, fileInfos);
                }

                if (this.Shortcut != null)
                {
                    var shortcutElement = new XElement("shortcut");
                    homeElement.Add(shortcutElement);
                    this.Shortcut.XMLSerialize(shortcutElement, baseDir, false, fileInfos);
                }

                if (this.Menu != null)
                {
                    var menuElement = new XElement("menu");
                    homeElement.Add(menuElement);
                    this.Menu.XMLSerialize(menuElement, baseDir, false, fileInfos);
                }

                if (this.Other != null)
                {
                    // This element goes under the root, not under home like the other sections.
                    var otherElement = new XElement("other");
                    element.Add(otherElement);
                    this.Other.XMLSerialize(otherElement, baseDir, false, fileInfos);
                }

                var doc = new XDocument(
                    new XDeclaration("1.0", "utf-8", "yes"),
                        element
                    );
                doc.Save(new StreamWriter(stream, Encoding.UTF8));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n" + Properties.Resources.FailureOutputResource,
                                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Builds layout.xml from AKToolForm.Document, not from this instance, and reads file names
        /// only from the given fileInfos. Without a form document or its metadata it returns false
        /// and writes nothing.
        /// </summary>
        public bool OutputLayout(Stream stream, AKFileInfos fileInfos)
        {
            var document = AKToolForm.Document;
            if (document == null)
            {
                return false;
            }

            var meta = document.MetaData;
            if (meta == null)
            {
                return false;
            }

            try
            {
                var element = new XElement("layout");
                element.SetAttributeValue("cnt", "1");

                var version = new XElement("version");
                element.Add(version);
                version.SetAttributeValue("major", RESOURCE_XML_MAJOR_VERSION);
                version.SetAttributeValue("minor", RESOURCE_XML_MINOR_VERSION);

                var layoutTypeElement = new XElement("layouttype");
                element.Add(layoutTypeElement);
                layoutTypeElement.SetAttributeValue("name", "top");
                
                // エフェクトが存在しないかもしれないので、数はファイル情報から取得
                var effectOffset = fileInfos.GetCount(fileInfo => Path.GetExtension(fileInfo.FileName).Equals(".vui", StringComparison.OrdinalIgnoreCase));
                // The count is every collected file whose name ends in .vui, in any letter case,
                // whichever screen or role it came from.
                layoutTypeElement.SetAttributeValue("cnt", effectOffset);
                layoutTypeElement.SetAttributeValue("first", "true");
                layoutTypeElement.SetAttributeValue("select", "");

                // Layer 1 covers the full capability resolution and holds one abstract_coordinate
                // per non-zero page, plus the effect file of page 0.
                var layerInfoElement = new XElement("layerinfo");
                layoutTypeElement.Add(layerInfoElement);
                layerInfoElement.SetAttributeValue("layer", "1");
                layerInfoElement.SetAttributeValue("x", "0");
                layerInfoElement.SetAttributeValue("y", "0");
                layerInfoElement.SetAttributeValue("width", meta.CapabilityResolutionWidth);
                layerInfoElement.SetAttributeValue("height", meta.CapabilityResolutionHeight);
                layerInfoElement.SetAttributeValue("changecnt", "");

                AKScreen screen0 = null;
                // Page 0 is kept aside for its effect file. Every other page becomes a signed
                // ordinate.
                var convertScreenIndices = new List<int>();
                document.screens.ForEach(s =>
                {
                    if (s.PageNum == 0)
                    {
                        screen0 = s;
                    }
                    else
                    {
                        // Odd pages map to +PageNum/2 and even pages to -PageNum/2. Pages 1, 2, 3,
                        // 4 give 0, -1, 1, -2.
                        var screenIndex = s.PageNum / 2;
                        var isEven = (s.PageNum % 2) == 0;
                        convertScreenIndices.Add(isEven ? -screenIndex : screenIndex);
                    }
                });

                // Ascending order, so pages 1 to 4 are written as ordinates -2, -1, 0, 1.
                convertScreenIndices.Sort((v0, v1) =>
                {
                    return v0.CompareTo(v1);
                });

                convertScreenIndices.ForEach(csi =>
                {
                    var abstractElement = new XElement("abstract_coordinate");
                    layerInfoElement.Add(abstractElement);
                    abstractElement.SetAttributeValue("ordinate", csi);
                    abstractElement.SetAttributeValue("abscissa", "0");
                });

                // The effect file entry is written only when page 0 exists and its effect path
                // exactly matches the FullPath of a collected file. The comparison is ordinal and
                // case-sensitive.
                if (screen0 != null)
                {
                    var effectFile = fileInfos.FileInfos.Find(fi => fi.FullPath.Equals(screen0.EffectVui.FilePath));
                    if (effectFile != null)
                    {
                        var fileElement = new XElement("file");
                        layerInfoElement.Add(fileElement);
                        fileElement.SetAttributeValue("cnt", "1");
                        var vuiInfo = new XElement("vuiinfo");
                        fileElement.Add(vuiInfo);
                        vuiInfo.SetAttributeValue("name", effectFile.FileName);
                        vuiInfo.SetAttributeValue("key", "EFFECT");
                        vuiInfo.SetAttributeValue("first", "true");
                    }
                }

                // Each screen, including page 0, whose menu VUI file exists gets its own layer 2
                // entry. A screen whose file is missing on disk gets none.
                document.screens.ForEach(s =>
                {
                    if (File.Exists(s.MenuVui.FilePath))
                    {
                        var menuScreenElement = new XElement("layerinfo");
                        layoutTypeElement.Add(menuScreenElement);
                        menuScreenElement.SetAttributeValue("layer", "2");
                        menuScreenElement.SetAttributeValue("x", "0");
                        menuScreenElement.SetAttributeValue("y", "0");
                        menuScreenElement.SetAttributeValue("width", meta.CapabilityResolutionWidth);
                        menuScreenElement.SetAttributeValue("height", meta.CapabilityResolutionHeight);
                        menuScreenElement.SetAttributeValue("changecnt", "");

                        var abstractElement = new XElement("abstract_coordinate");
                        menuScreenElement.Add(abstractElement);
                        // Same mapping as for layer 1. Page 0 gives 0/2 = 0, even, negated to 0,
                        // which is the same ordinate as page 1.
                        var screenIndex = s.PageNum / 2;
                        var isEven = (s.PageNum % 2) == 0;
                        abstractElement.SetAttributeValue("ordinate", isEven ? -screenIndex : screenIndex);
                        abstractElement.SetAttributeValue("abscissa", "0");

                        var menuFile = fileInfos.FileInfos.Find(fi => fi.FullPath.Equals(s.MenuVui.FilePath));
                        if (menuFile != null)
                        {
                            var fileElement = new XElement("file");
                            menuScreenElement.Add(fileElement);
                            fileElement.SetAttributeValue("cnt", "1");
                            var vuiInfo = new XElement("vuiinfo");
                            fileElement.Add(vuiInfo);
                            vuiInfo.SetAttributeValue("name", menuFile.FileName);
                            // The key carries the page number, for example "MENU_3" for page 3.
                            vuiInfo.SetAttributeValue("key", "MENU_" + s.PageNum.ToString());
                            vuiInfo.SetAttributeValue("first", "true");
                        }
                    }
                });
                    

                var doc = new XDocument(
                    new XDeclaration("1.0", "utf-8", "yes"),
                        element
                    );
                doc.Save(new StreamWriter(stream, Encoding.UTF8));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\nレイアウト情報の出力に失敗しました。",
                                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Scans only screens with PageNum above 0. If there are none, min stays int.MaxValue and
        /// max stays int.MinValue.
        /// </summary>
        protected void getMinMaxScreenPageNum(out int min, out int max)
        {
            int minValue = int.MaxValue;
            int maxValue = int.MinValue;

            this.screens.ForEach(s =>
            {
                if (s.PageNum > 0)
                {
                    if (minValue > s.PageNum)
                    {
                        minValue = s.PageNum;
                    }
                    if (maxValue < s.PageNum)
                    {
                        maxValue = s.PageNum;
                    }
                }
            });

            min = minValue;
            max = maxValue;
        }

        #region コマンド
        /// <summary>
        /// Records the current value through getter and the current selection now, at call time.
        /// Undo restores that value and re-selects that object.
        /// </summary>
        public void ModifyPropertyParameter(Action<Object> setter, Func<Object> getter, Object newParam, bool isPropertyDataFormModify)
        {
            // The getter runs once, before the command is submitted, so Undo always returns to the
            // value seen at this moment.
            var savedParam = getter();
            var savedSelectedObject = this.SelectedObject;

            AKCommand command = new AKCommand(true, "ModifyPropertyParameter");
            command.DoProcess = () =>
            {
                setter(newParam);
                if (isPropertyDataFormModify)
                {
                    UpdateAllViews(null, UpdateViewParam.PropertyGrid, savedSelectedObject);
                }
                // The flag is captured by the closure. Setting it after the first run makes every
                // redo refresh the property grid, while the first run refreshes it only when the
                // caller asked.
                isPropertyDataFormModify = true;
                SelectItem(savedSelectedObject, true);
                UpdateAllViews(null, UpdateViewParam.Previewer, null);
            };
            // Undo always refreshes the property grid, since the grid still shows the new value.
            command.UndoProcess = () =>
            {
                setter(savedParam);
                UpdateAllViews(null, UpdateViewParam.PropertyGrid, savedSelectedObject);
                SelectItem(savedSelectedObject, true);
                UpdateAllViews(null, UpdateViewParam.Previewer, null);
            };

            this.CommandProcessor.Submit(command);
        }
        /// <summary>
        /// Submitted as a command built with false, unlike the editing commands here, which pass
        /// true, and it has no Undo closure.
        /// </summary>
        public void SelectItem(Object item, bool isItemSelectorModify)
        {
            AKCommand command = new AKCommand(false, "SelectItem");
            command.DoProcess = () =>
            {
                this.SelectedObject = item;

                // Only screens above page 0 become CurrentScreen. Selecting page 0 or a non-screen
                // object leaves CurrentScreen unchanged.
                if ((this.SelectedObject is AKScreen))
                {
                    var screen = this.SelectedObject as AKScreen;
                    if (screen.PageNum > 0)
                    {
                        this.CurrentScreen = screen;
                    }
                }

                UpdateAllViews(null, AKToolDocument.UpdateViewParam.PropertyGrid, this.SelectedObject);
                if (isItemSelectorModify)
                {
                    UpdateAllViews(null, AKToolDocument.UpdateViewParam.ItemSelector, null);
                }
                // The hint tells the screen selector to redraw without rebuilding its screen-count
                // combo box.
                UpdateAllViews(null, AKToolDocument.UpdateViewParam.ScreenSelector, AKScreenSelector.UpdateCanvasParam.NoScreenNumCombobox);
            };

            this.CommandProcessor.Submit(command);
        }
        /// <summary>
        /// num is the highest page index wanted, so the list ends with num + 1 screens, growing or
        /// shrinking at its end.
        /// </summary>
        public void ChangeScreenNum(int num)
        {
            // A shallow copy of the list at call time. Undo puts back these same screen objects,
            // including any that Do removed.
            List<AKScreen> savedScreens = new List<AKScreen>();
            this.screens.ForEach(s =>
            {
                savedScreens.Add(s);
            });

            var changeDefaultScreen = false;
            var savedDefaultScreen = this.DefaultScreen;

            var command = new AKCommand(true, "ChangeScreenNum");
            command.DoProcess = () =>
            {
                var currentNum = screens.Count;
                // Growing: with 3 screens and num 5, three screens are added with PageNum 3, 4 and
                // 5, each taking the list count at the moment it is added.
                if (num > (currentNum - 1))
                {
                    for (int i = 0; i < (num - currentNum + 1); ++i)
                    {
                        var screen = new AKScreen();
                        screen.PageNum = this.screens.Count;
                        screens.Add(screen);
                    }
                }
                else
                {
                    // Shrinking: with 6 screens and num 2, the last three are removed, leaving 3.
                    // An equal count removes nothing.
                    for (int i = 0; i < currentNum - 1 - num; ++i)
                    {
                        screens.RemoveAt(screens.Count - 1);
                    }

                    // If the current or default screen was cut off, the selection falls back to
                    // screens[1], but only when at least two screens remain.
                    if (this.CurrentScreen != null && this.CurrentScreen.PageNum >= this.screens.Count && screens.Count > 1)
                    {
                        SelectItem(this.screens[1], false);
                    }
                    if (this.DefaultScreen != null && this.DefaultScreen.PageNum >= this.screens.Count && screens.Count > 1)
                    {
                        DefaultScreen = this.screens[1];

                        changeDefaultScreen = true;
                    }
                }

                this.UpdateAllViews(null, UpdateViewParam.ItemSelector | UpdateViewParam.ScreenSelector | UpdateViewParam.Previewer, null);
            };
            // Undo restores the screens list saved at call time. DefaultScreen is restored only if
            // Do changed it.
            command.UndoProcess = () =>
            {
                screens.Clear();
                savedScreens.ForEach(delegate(AKScreen s)
                {
                    screens.Add(s);
                });
                if (changeDefaultScreen)
                {
                    DefaultScreen = savedDefaultScreen;
                }

                this.UpdateAllViews(null, UpdateViewParam.ItemSelector | UpdateViewParam.ScreenSelector | UpdateViewParam.Previewer, null);
            };

            this.CommandProcessor.Submit(command);
        }
        /// <summary>
        /// The old flag is read when the method is called, and Undo sets it back.
        /// </summary>
        public void SetScreenNumFix(bool isFix)
        {
            var command = new AKCommand(true, "SetScreenNumFix");

            var savedFlag = IsFixedScreenNum;

            command.DoProcess = () =>
            {
                IsFixedScreenNum = isFix;
                UpdateAllViews(null, UpdateViewParam.ScreenSelector, null);
            };
            command.UndoProcess = () =>
            {
                IsFixedScreenNum = savedFlag;
                UpdateAllViews(null, UpdateViewParam.ScreenSelector, null);
            };

            this.CommandProcessor.Submit(command);

        }

        /// <summary>
        /// Follows the same pattern as ModifyPropertyParameter. The first Do skips the selector
        /// refresh when the change came from the screen selector. The previewer is always
        /// refreshed, and redo and undo refresh both.
        /// </summary>
        public void ChangeDefaultScreen(AKScreen defaultScreen, bool isScreenSelectorModify)
        {
            var savedSelectedObject = SelectedObject;
            var command = new AKCommand(true, "ChangeDefaultScreen");
            var savedDefaultScreen = DefaultScreen;
            command.DoProcess = () =>
            {
                DefaultScreen = defaultScreen;

                if (isScreenSelectorModify)
                {
                    UpdateAllViews(null, AKToolDocument.UpdateViewParam.ScreenSelector, null);
                }
                // After the first run the captured flag stays true, so redo always refreshes the
                // screen selector.
                isScreenSelectorModify = true;

                SelectItem(savedSelectedObject, true);
                UpdateAllViews(null, AKToolDocument.UpdateViewParam.Previewer, null);
            };
            command.UndoProcess = () =>
            {
                DefaultScreen = savedDefaultScreen;

                UpdateAllViews(null, AKToolDocument.UpdateViewParam.ScreenSelector | AKToolDocument.UpdateViewParam.Previewer, null);

                SelectItem(savedSelectedObject, true);
            };

            this.CommandProcessor.Submit(command);
        }

        /// <summary>
        /// Do appends the new icon at the end of the shortcut list. Undo removes the last icon,
        /// which is where Do put it.
        /// </summary>
        public void PushBackShortcut(string shortcutImageFilePath)
        {
            var savedSelectedObject = SelectedObject;
            var command = new AKCommand(true, "PushBackShortcut");
            var shortcutImage = new AcResourceImageProperty();
            command.DoProcess = () =>
            {
                shortcutImage = Shortcut.PushBackShortcutIconImage(shortcutImageFilePath);

                UpdateAllViews(null, AKToolDocument.UpdateViewParam.PropertyGrid, Shortcut);
                UpdateAllViews(null, AKToolDocument.UpdateViewParam.Previewer, null);
                SelectItem(savedSelectedObject, true);
            };
            command.UndoProcess = () =>
            {
                // Removes by position, taking the current count minus one, not by the image object
                // returned from Do.
                Shortcut.RemoveShortcutIconImage(Shortcut.ShortcutIconImagesCount - 1);

                UpdateAllViews(null, AKToolDocument.UpdateViewParam.PropertyGrid, Shortcut);
                UpdateAllViews(null, AKToolDocument.UpdateViewParam.Previewer, null);
                SelectItem(savedSelectedObject, true);
            };

            CommandProcessor.Submit(command);
        }
        /// <summary>
        /// The icon and CurrentIndex are read at call time, so Undo reinserts the same image object
        /// at the same position and restores the index.
        /// </summary>
        public void DeleteShortcut(int index)
        {
           
            var savedSelectedObject = SelectedObject;
            var command = new AKCommand(true, "DeleteShortcut");
            var resImageProp = Shortcut.GetShortcutIconImage(index);
            var savedCurrentIndex = Shortcut.CurrentIndex;
            command.DoProcess = () =>
            {
                Shortcut.RemoveShortcutIconImage(index);
                // Emptying the list submits a separate command that sets CurrentIndex to -1. Undo
                // of this command restores the saved index directly.
                if (Shortcut.ShortcutIconImagesCount <= 0)
                {
                    ChangeShortcutCurrentIndex(-1);
                }

                UpdateAllViews(null, AKToolDocument.UpdateViewParam.PropertyGrid, Shortcut);
                UpdateAllViews(null, AKToolDocument.UpdateViewParam.Previewer, null);
                SelectItem(savedSelectedObject, true);
            };
            command.UndoProcess = () =>
            {
                Shortcut.InsertShortcutIconImage(index, resImageProp);
                Shortcut.CurrentIndex = savedCurrentIndex;

                UpdateAllViews(null, AKToolDocument.UpdateViewParam.PropertyGrid, Shortcut);
                UpdateAllViews(null, AKToolDocument.UpdateViewParam.Previewer, null);
                SelectItem(savedSelectedObject, true);
            };

            CommandProcessor.Submit(command);
        }
        /// <summary>
        /// Moves the icon at index one place toward the front. With [A, B, C] and index 2, Do gives
        /// [A, C, B], and Undo restores [A, B, C].
        /// </summary>
        public void DecrementShortcutIndex(int index)
        {
            
            var savedSelectedObject = SelectedObject;
            var command = new AKCommand(true, "DecrementShortcutIndex");
            var resImageProp = Shortcut.GetShortcutIconImage(index);
            command.DoProcess = () =>
            {
                // Removing before inserting means index - 1 still points at the slot in front of
                // the icon's old place.
                Shortcut.RemoveShortcutIconImage(index);
                Shortcut.InsertShortcutIconImage(index - 1, resImageProp);

                UpdateAllViews(null, AKToolDocument.UpdateViewParam.PropertyGrid, Shortcut);
                UpdateAllViews(null, AKToolDocument.UpdateViewParam.Previewer, null);
                SelectItem(savedSelectedObject, true);
            };
            command.UndoProcess = () =>
            {
                // The moved icon now sits at index - 1. It is taken out there and put back at
                // index.
                Shortcut.RemoveShortcutIconImage(index - 1);
                Shortcut.InsertShortcutIconImage(index, resImageProp);

                UpdateAllViews(null, AKToolDocument.UpdateViewParam.PropertyGrid, Shortcut);
                UpdateAllViews(null, AKToolDocument.UpdateViewParam.Previewer, null);
                SelectItem(savedSelectedObject, true);
            };

            CommandProcessor.Submit(command);
        }
        /// <summary>
        /// Moves the icon at index one place toward the back. With [A, B, C] and index 0, Do gives
        /// [B, A, C], and Undo restores [A, B, C].
        /// </summary>
        public void IncrementShortcutIndex(int index)
        {
            
            var savedSelectedObject = SelectedObject;
            var command = new AKCommand(true, "IncrementShortcutIndex");
            var resImageProp = Shortcut.GetShortcutIconImage(index);
            command.DoProcess = () =>
            {
                // After removal the list is one shorter, so inserting at index + 1 places the icon
                // just behind its old neighbour.
                Shortcut.RemoveShortcutIconImage(index);
                Shortcut.InsertShortcutIconImage(index + 1, resImageProp);

                UpdateAllViews(null, AKToolDocument.UpdateViewParam.PropertyGrid, Shortcut);
                UpdateAllViews(null, AKToolDocument.UpdateViewParam.Previewer, null);
                SelectItem(savedSelectedObject, true);
            };
            command.UndoProcess = () =>
            {
                Shortcut.RemoveShortcutIconImage(index + 1);
                Shortcut.InsertShortcutIconImage(index, resImageProp);

                UpdateAllViews(null, AKToolDocument.UpdateViewParam.PropertyGrid, Shortcut);
                UpdateAllViews(null, AKToolDocument.UpdateViewParam.Previewer, null);
                SelectItem(savedSelectedObject, true);
            };

            CommandProcessor.Submit(command);
        }
        /// <summary>
        /// Sets Shortcut.CurrentIndex without an Undo closure and without refreshing any view.
        /// DeleteShortcut uses it with -1 for an empty list.
        /// </summary>
        public void ChangeShortcutCurrentIndex(int index)
        {
            // Built with false and the label "SelectItem", the same as the SelectItem command.
            AKCommand command = new AKCommand(false, "SelectItem");
            command.DoProcess = () =>
            {
                Shortcut.CurrentIndex = index;
            };
            CommandProcessor.Submit(command);
        }
        #endregion
    }
}
