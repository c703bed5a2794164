/*
 * Holds the replaceable app icon images for a theme object and moves them to and from XML. Each
 * image has its own property and is also registered by initialize as an AKPropertyInfo entry with
 * a getter, a setter and a lowercase tag. Serialization and deserialization work only through
 * those entries: they read with the getter, write with the setter, and use the tag as the key in
 * the XML. Loading calls initialize first, so every icon goes back to a default image before the
 * saved ones are applied.
 */
namespace aktool
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using System.IO;
    
    using Calrato.Japan.Windows.AcControls;
    using Calrato.Japan.Windows.AcControls.CustomControls;

    /// <summary>
    /// A single category of properties made up only of app icons. IsOneCategory is fixed to true
    /// for this type.
    /// </summary>
    public class AKApp : AKObjectBase
    {
        /// <summary>
        /// One image per icon slot. On load, its registered setter replaces the whole image rather
        /// than changing it in place.
        /// </summary>
        public AcResourceImageProperty AppAlarmClockImage { get; set; }
        public AcResourceImageProperty AppBrowserImage { get; set; }
        public AcResourceImageProperty AppCalculatorImage { get; set; }
        public AcResourceImageProperty AppCameraImage { get; set; }
        public AcResourceImageProperty AppContactsImage { get; set; }
        public AcResourceImageProperty AppDialerImage { get; set; }
        public AcResourceImageProperty AppEmailImage { get; set; }
        public AcResourceImageProperty AppFolderCloseImage { get; set; }
        public AcResourceImageProperty AppFolderOpenImage { get; set; }
        public AcResourceImageProperty AppGalleryImage { get; set; }
        public AcResourceImageProperty AppMapsImage { get; set; }
        public AcResourceImageProperty AppMarketImage { get; set; }
        public AcResourceImageProperty AppMessagingImage { get; set; }
        public AcResourceImageProperty AppMusicImage { get; set; }
        public AcResourceImageProperty AppSettingsImage { get; set; }
        public AcResourceImageProperty AppVideoCameraImage { get; set; }
        public AcResourceImageProperty AppVoiceDialerImage { get; set; }
        public AcResourceImageProperty AppVoiceSearchImage { get; set; }
        public AcResourceImageProperty AppGmailImage { get; set; }
        public AcResourceImageProperty AppYoutubeImage { get; set; }

        public override bool IsOneCategory { get { return true; } }
        /// <summary>
        /// Builds the images and property entries at once, so a new instance already has all twenty
        /// entries, each bound to a default-constructed image.
        /// </summary>
        public AKApp()
        {
            initialize();
        }

        /// <summary>
        /// Rebuilds the state from scratch: each image gets a new default-constructed instance and
        /// the property list is refilled. It runs from the constructor and again at the start of
        /// XMLDeserialize, so it must stay safe to call more than once.
        /// </summary>
        protected void initialize()
        {
            this.AppAlarmClockImage = new AcResourceImageProperty();
            this.AppBrowserImage = new AcResourceImageProperty();
            this.AppCalculatorImage = new AcResourceImageProperty();
            this.AppCameraImage = new AcResourceImageProperty();
            this.AppContactsImage = new AcResourceImageProperty();
            this.AppDialerImage = new AcResourceImageProperty();
            this.AppEmailImage = new AcResourceImageProperty();
            this.AppFolderCloseImage = new AcResourceImageProperty();
            this.AppFolderOpenImage = new AcResourceImageProperty();
            this.AppGalleryImage = new AcResourceImageProperty();
            this.AppMapsImage = new AcResourceImageProperty();
            this.AppMarketImage = new AcResourceImageProperty();
            this.AppMessagingImage = new AcResourceImageProperty();
            this.AppMusicImage = new AcResourceImageProperty();
            this.AppSettingsImage = new AcResourceImageProperty();
            this.AppVideoCameraImage = new AcResourceImageProperty();
            this.AppVoiceDialerImage = new AcResourceImageProperty();
            this.AppVoiceSearchImage = new AcResourceImageProperty();
            this.AppGmailImage = new AcResourceImageProperty();
            this.AppYoutubeImage = new AcResourceImageProperty();

            // Clearing first keeps a repeated call from adding a second set of twenty entries.
            PropertyInfos.Clear();

            // Each entry gives a name, a description text from the resources, the "App" category,
            // a getter and setter bound to one image property, a null argument, and the tag.
            // XMLSerialize writes the tag as the name attribute and XMLDeserialize matches against
            // it, so if a tag changes, files saved under the old tag are skipped without error.
            PropertyInfos.Add(new AKPropertyInfo
                ("AlarmClock",
                Properties.Resources.DescAppAlarmclock,
                "App",
                () => { return AppAlarmClockImage; },
                (o) => { AppAlarmClockImage = (AcResourceImageProperty)o; },
                null,
                "alarmclock"));

            PropertyInfos.Add(new AKPropertyInfo
                ("Browser",
                Properties.Resources.DescAppBrowser,
                "App",
                () => { return AppBrowserImage; },
                (o) => { AppBrowserImage = (AcResourceImageProperty)o; },
                null,
                "browser"));

            PropertyInfos.Add(new AKPropertyInfo
                ("Calculator",
                Properties.Resources.DescAppCalculator,
                "App",
                () => { return AppCalculatorImage; },
                (o) => { AppCalculatorImage = (AcResourceImageProperty)o; },
                null,
                "calculator"));

            PropertyInfos.Add(new AKPropertyInfo
                ("Camera",
                Properties.Resources.DescAppCamera,
                "App",
                () => { return AppCameraImage; },
                (o) => { AppCameraImage = (AcResourceImageProperty)o; },
                null,
                "camera"));

            PropertyInfos.Add(new AKPropertyInfo
                ("Contacts",
                Properties.Resources.DescAppContacts,
                "App",
                () => { return AppContactsImage; },
                (o) => { AppContactsImage = (AcResourceImageProperty)o; },
                null,
                "contacts"));

            PropertyInfos.Add(new AKPropertyInfo
                ("Dialer",
                Properties.Resources.DescAppDialer,
                "App",
                () => { return AppDialerImage; },
                (o) => { AppDialerImage = (AcResourceImageProperty)o; },
                null,
                "dialer"));

            PropertyInfos.Add(new AKPropertyInfo
                ("Email",
                Properties.Resources.DescAppEMail,
                "App",
                () => { return AppEmailImage; },
                (o) => { AppEmailImage = (AcResourceImageProperty)o; },
                null,
                "email"));

            // Tags for two-word names use an underscore, for example folder_close, while the name
            // argument has none. Only the tag reaches the XML.
            PropertyInfos.Add(new AKPropertyInfo
                ("FolderClose",
                Properties.Resources.DescAppFolderClose,
                "App",
                () => { return AppFolderCloseImage; },
                (o) => { AppFolderCloseImage = (AcResourceImageProperty)o; },
                null,
                "folder_close"));

            PropertyInfos.Add(new AKPropertyInfo
                ("FolderOpen",
                Properties.Resources.DescAppFolderOpen,
                "App",
                () => { return AppFolderOpenImage; },
                (o) => { AppFolderOpenImage = (AcResourceImageProperty)o; },
                null,
                "folder_open"));

            PropertyInfos.Add(new AKPropertyInfo
                ("Gallery",
                Properties.Resources.DescAppGallery,
                "App",
                () => { return AppGalleryImage; },
                (o) => { AppGalleryImage = (AcResourceImageProperty)o; },
                null,
                "gallery"));

            PropertyInfos.Add(new AKPropertyInfo
                ("Maps",
                Properties.Resources.DescAppMaps,
                "App",
                () => { return AppMapsImage; },
                (o) => { AppMapsImage = (AcResourceImageProperty)o; },
                null,
                "maps"));

            PropertyInfos.Add(new AKPropertyInfo
                ("Market",
                Properties.Resources.DescAppMarket,
                "App",
                () => { return AppMarketImage; },
                (o) => { AppMarketImage = (AcResourceImageProperty)o; },
                null,
                "market"));

            PropertyInfos.Add(new AKPropertyInfo
                ("Messaging",
                Properties.Resources.DescAppMessaging,
                "App",
                () => { return AppMessagingImage; },
                (o) => { AppMessagingImage = (AcResourceImageProperty)o; },
                null,
                "messaging"));

            PropertyInfos.Add(new AKPropertyInfo
                ("Music",
                Properties.Resources.DescAppMusic,
                "App",
                () => { return AppMusicImage; },
                (o) => { AppMusicImage = (AcResourceImageProperty)o; },
                null,
                "music"));

            PropertyInfos.Add(new AKPropertyInfo
                ("Settings",
                Properties.Resources.DescAppSettings,
                "App",
                () => { return AppSettingsImage; },
                (o) => { AppSettingsImage = (AcResourceImageProperty)o; },
                null,
                "settings"));

            PropertyInfos.Add(new AKPropertyInfo
                ("VideoCamera",
                Properties.Resources.DescAppVideoCamera,
                "App",
                () => { return AppVideoCameraImage; },
                (o) => { AppVideoCameraImage = (AcResourceImageProperty)o; },
                null,
                "video_camera"));

            PropertyInfos.Add(new AKPropertyInfo
                ("VoiceDialer",
                Properties.Resources.DescAppVoiceDialer,
                "App",
                () => { return AppVoiceDialerImage; },
                (o) => { AppVoiceDialerImage = (AcResourceImageProperty)o; },
                null,
                "voice_dialer"));

            PropertyInfos.Add(new AKPropertyInfo
                ("VoiceSearch",
                Properties.Resources.DescAppVoiceSearch,
                "App",
                () => { return AppVoiceSearchImage; },
                (o) => { AppVoiceSearchImage = (AcResourceImageProperty)o; },
                null,
                "voice_search"));

            PropertyInfos.Add(new AKPropertyInfo
                ("Gmail",
                Properties.Resources.DescAppGmail,
                "App",
                () => { return AppGmailImage; },
                (o) => { AppGmailImage = (AcResourceImageProperty)o; },
                null,
                "gmail"));

            PropertyInfos.Add(new AKPropertyInfo
                ("Youtube",
                Properties.Resources.DescAppYoutube,
                "App",
                () => { return AppYoutubeImage; },
                (o) => { AppYoutubeImage = (AcResourceImageProperty)o; },
                null,
                "youtube"));
        }

        /// <summary>
        /// Writes one app_icon child into element for each registered image whose file exists on
        /// disk. Images without a file are left out, so they come back as default images on load.
        /// fileInfos writes the file reference itself, given the full path, baseDirectory,
        /// isProjectXml, the Wallpaper file type and false.
        /// </summary>
        public override void XMLSerialize(XElement element, string baseDirectory, bool isProjectXml, AKFileInfos fileInfos)
        {
            this.propertyInfos.ForEach(pi =>
                {
                    // The getter is called twice, once for the type test and once for the cast.
                    // Entries whose getter returns another type or null are skipped.
                    if (pi.Getter() is AcResourceImageProperty)
                    {
                        AcResourceImageProperty arip = pi.Getter() as AcResourceImageProperty;
                        // A path to a missing file is treated the same as having no image at all.
                        if (File.Exists(arip.GetFullPath()))
                        {
                            XElement maxUsim = new XElement("app_icon");
                            element.Add(maxUsim);
                            // The tag becomes the name attribute that XMLDeserialize looks up
                            // case-insensitively.
                            maxUsim.SetAttributeValue("name", pi.Tag);
                            fileInfos.SetFileAttribute(maxUsim, arip.GetFullPath(), baseDirectory, isProjectXml, AKFileInfo.FileType.Wallpaper, false);
                        }
                    }
                }
            );
        }

        /// <summary>
        /// Restores the icons from the app_icon children of element. File paths are resolved
        /// against the directory of the open document's file, not against a directory passed in.
        /// </summary>
        public override void XMLDeserialize(XElement element)
        {
            // Resets every image first, so any icon missing from element ends up default instead
            // of keeping its previous value.
            this.initialize();
            AKToolDocument doc = AKToolForm.Document;

            // With no open document the method stops after the reset, so every icon stays default
            // and element is never read.
            if (doc == null)
            {
                return;
            }

            // Example: a document at C:\work\theme.xml gives C:\work as the base for relative file
            // values.
            string baseDirectory = Path.GetDirectoryName(doc.DocumentFilePath);

            XAttribute attr = null;
            // Only direct children count. The name is compared through XName.ToString, so an
            // app_icon element in an XML namespace does not match, because its string form carries
            // the namespace in braces.
            IEnumerable<XElement> parentElements = element.Elements().Where(n => n.Name.ToString().Equals("app_icon"));
            foreach (var parentElement in parentElements)
            {
                // Elements missing the name or the file attribute are skipped without error. attr
                // is reused for both lookups.
                if ((attr = parentElement.Attribute("name")) != null)
                {
                    string itemName = attr.Value;

                    if ((attr = parentElement.Attribute("file")) != null)
                    {
                        string value = attr.Value;
                        // Matching ignores case, so name="FOLDER_CLOSE" finds the folder_close
                        // entry. An unknown name finds nothing and its element is ignored. If two
                        // elements share a name, the later one wins, because each calls the setter
                        // in document order.
                        AKPropertyInfo pi = this.propertyInfos.Find(i => itemName.Equals(i.Tag, StringComparison.OrdinalIgnoreCase));
                        if (pi != null)
                        {
                            // If ToAbsolutePath yields C:\work\icons\gmail.png, the new image is
                            // built from C:\work\icons and gmail.png.
                            string absPath = AKUtils.ToAbsolutePath(baseDirectory, value);
                            pi.Setter(new AcResourceImageProperty(Path.GetDirectoryName(absPath), Path.GetFileName(absPath)));
                        }
                    }
                }
            }
        }
    }
}
