namespace aktool.Properties {
    /// <summary>
    ///   文字列のローカライズなどを行うための、厳密に型指定されたリソース クラスです。
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("aktool.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string AbortPackageOutputMessage {
            get {
                return ResourceManager.GetString("AbortPackageOutputMessage", resourceCulture);
            }
        }

        internal static string AbortPreviewMessage {
            get {
                return ResourceManager.GetString("AbortPreviewMessage", resourceCulture);
            }
        }

        internal static string AllPackageFileSizeMessage {
            get {
                return ResourceManager.GetString("AllPackageFileSizeMessage", resourceCulture);
            }
        }

        internal static string ApplicationIcon {
            get {
                return ResourceManager.GetString("ApplicationIcon", resourceCulture);
            }
        }

        internal static string ArchiveAllOutputFileMessage {
            get {
                return ResourceManager.GetString("ArchiveAllOutputFileMessage", resourceCulture);
            }
        }

        internal static string ArchiveMessage {
            get {
                return ResourceManager.GetString("ArchiveMessage", resourceCulture);
            }
        }

        internal static string AskAboutSaveChanges {
            get {
                return ResourceManager.GetString("AskAboutSaveChanges", resourceCulture);
            }
        }

        internal static string AskDeleteMRU {
            get {
                return ResourceManager.GetString("AskDeleteMRU", resourceCulture);
            }
        }

        internal static string ChangeScreenWarningMessage {
            get {
                return ResourceManager.GetString("ChangeScreenWarningMessage", resourceCulture);
            }
        }

        internal static string CopyMessage {
            get {
                return ResourceManager.GetString("CopyMessage", resourceCulture);
            }
        }

        internal static string CorrectArchiveMessage {
            get {
                return ResourceManager.GetString("CorrectArchiveMessage", resourceCulture);
            }
        }

        internal static string CreateArchiveMessage {
            get {
                return ResourceManager.GetString("CreateArchiveMessage", resourceCulture);
            }
        }

        internal static string CultureChangeMessage {
            get {
                return ResourceManager.GetString("CultureChangeMessage", resourceCulture);
            }
        }

        internal static string DataMetaContentProviderID {
            get {
                return ResourceManager.GetString("DataMetaContentProviderID", resourceCulture);
            }
        }

        internal static string DataMetaContentResolutionFit {
            get {
                return ResourceManager.GetString("DataMetaContentResolutionFit", resourceCulture);
            }
        }

        internal static string DataMetaContentResolutionHeight {
            get {
                return ResourceManager.GetString("DataMetaContentResolutionHeight", resourceCulture);
            }
        }

        internal static string DataMetaContentResolutionWidth {
            get {
                return ResourceManager.GetString("DataMetaContentResolutionWidth", resourceCulture);
            }
        }

        internal static string DataMetaContentRotation {
            get {
                return ResourceManager.GetString("DataMetaContentRotation", resourceCulture);
            }
        }

        internal static string DescAppAlarmclock {
            get {
                return ResourceManager.GetString("DescAppAlarmclock", resourceCulture);
            }
        }

        internal static string DescAppBrowser {
            get {
                return ResourceManager.GetString("DescAppBrowser", resourceCulture);
            }
        }

        internal static string DescAppCalculator {
            get {
                return ResourceManager.GetString("DescAppCalculator", resourceCulture);
            }
        }

        internal static string DescAppCamera {
            get {
                return ResourceManager.GetString("DescAppCamera", resourceCulture);
            }
        }

        internal static string DescAppContacts {
            get {
                return ResourceManager.GetString("DescAppContacts", resourceCulture);
            }
        }

        internal static string DescAppDialer {
            get {
                return ResourceManager.GetString("DescAppDialer", resourceCulture);
            }
        }

        internal static string DescAppEMail {
            get {
                return ResourceManager.GetString("DescAppEMail", resourceCulture);
            }
        }

        internal static string DescAppFolderClose {
            get {
                return ResourceManager.GetString("DescAppFolderClose", resourceCulture);
            }
        }

        internal static string DescAppFolderOpen {
            get {
                return ResourceManager.GetString("DescAppFolderOpen", resourceCulture);
            }
        }

        internal static string DescAppGallery {
            get {
                return ResourceManager.GetString("DescAppGallery", resourceCulture);
            }
        }

        internal static string DescAppGmail {
            get {
                return ResourceManager.GetString("DescAppGmail", resourceCulture);
            }
        }

        internal static string DescAppMaps {
            get {
                return ResourceManager.GetString("DescAppMaps", resourceCulture);
            }
        }

        internal static string DescAppMarket {
            get {
                return ResourceManager.GetString("DescAppMarket", resourceCulture);
            }
        }

        internal static string DescAppMessaging {
            get {
                return ResourceManager.GetString("DescAppMessaging", resourceCulture);
            }
        }

        internal static string DescAppMusic {
            get {
                return ResourceManager.GetString("DescAppMusic", resourceCulture);
            }
        }

        internal static string DescAppSettings {
            get {
                return ResourceManager.GetString("DescAppSettings", resourceCulture);
            }
        }

        internal static string DescAppVideoCamera {
            get {
                return ResourceManager.GetString("DescAppVideoCamera", resourceCulture);
            }
        }

        internal static string DescAppVoiceDialer {
            get {
                return ResourceManager.GetString("DescAppVoiceDialer", resourceCulture);
            }
        }

        internal static string DescAppVoiceSearch {
            get {
                return ResourceManager.GetString("DescAppVoiceSearch", resourceCulture);
            }
        }

        internal static string DescAppYoutube {
            get {
                return ResourceManager.GetString("DescAppYoutube", resourceCulture);
            }
        }

        internal static string DescHomeDrawerBackground {
            get {
                return ResourceManager.GetString("DescHomeDrawerBackground", resourceCulture);
            }
        }

        internal static string DescHomeDrawerExtend {
            get {
                return ResourceManager.GetString("DescHomeDrawerExtend", resourceCulture);
            }
        }

        internal static string DescHomeDrawerFlag {
            get {
                return ResourceManager.GetString("DescHomeDrawerFlag", resourceCulture);
            }
        }

        internal static string DescHomeDrawerFurl {
            get {
                return ResourceManager.GetString("DescHomeDrawerFurl", resourceCulture);
            }
        }

        internal static string DescHomeDrawerNormal {
            get {
                return ResourceManager.GetString("DescHomeDrawerNormal", resourceCulture);
            }
        }

        internal static string DescHomeDrawerRun {
            get {
                return ResourceManager.GetString("DescHomeDrawerRun", resourceCulture);
            }
        }

        internal static string DescHomeDrawerSelect {
            get {
                return ResourceManager.GetString("DescHomeDrawerSelect", resourceCulture);
            }
        }

        internal static string DescHomeEffect {
            get {
                return ResourceManager.GetString("DescHomeEffect", resourceCulture);
            }
        }

        internal static string DescHomeMenu {
            get {
                return ResourceManager.GetString("DescHomeMenu", resourceCulture);
            }
        }

        internal static string DescHomeScreenIndicatorNormal {
            get {
                return ResourceManager.GetString("DescHomeScreenIndicatorNormal", resourceCulture);
            }
        }

        internal static string DescHomeScreenIndicatorSelect {
            get {
                return ResourceManager.GetString("DescHomeScreenIndicatorSelect", resourceCulture);
            }
        }

        internal static string DescHomeTrashNormal {
            get {
                return ResourceManager.GetString("DescHomeTrashNormal", resourceCulture);
            }
        }

        internal static string DescHomeTrashSelect {
            get {
                return ResourceManager.GetString("DescHomeTrashSelect", resourceCulture);
            }
        }

        internal static string DescHomeTrashboxBGNormal {
            get {
                return ResourceManager.GetString("DescHomeTrashboxBGNormal", resourceCulture);
            }
        }

        internal static string DescHomeTrashboxBGSelect {
            get {
                return ResourceManager.GetString("DescHomeTrashboxBGSelect", resourceCulture);
            }
        }

        internal static string DescHomeWallpaper {
            get {
                return ResourceManager.GetString("DescHomeWallpaper", resourceCulture);
            }
        }

        internal static string DescMenuKisekae {
            get {
                return ResourceManager.GetString("DescMenuKisekae", resourceCulture);
            }
        }

        internal static string DescMenuKisekaePortal {
            get {
                return ResourceManager.GetString("DescMenuKisekaePortal", resourceCulture);
            }
        }

        internal static string DescMenuKisekaeSetting {
            get {
                return ResourceManager.GetString("DescMenuKisekaeSetting", resourceCulture);
            }
        }

        internal static string DescMenuProviderLink {
            get {
                return ResourceManager.GetString("DescMenuProviderLink", resourceCulture);
            }
        }

        internal static string DescMenuSearch {
            get {
                return ResourceManager.GetString("DescMenuSearch", resourceCulture);
            }
        }

        internal static string DescMenuSetting {
            get {
                return ResourceManager.GetString("DescMenuSetting", resourceCulture);
            }
        }

        internal static string DescMetaContentExpireData {
            get {
                return ResourceManager.GetString("DescMetaContentExpireData", resourceCulture);
            }
        }

        internal static string DescMetaContentExpireDays {
            get {
                return ResourceManager.GetString("DescMetaContentExpireDays", resourceCulture);
            }
        }

        internal static string DescMetaContentExplanation {
            get {
                return ResourceManager.GetString("DescMetaContentExplanation", resourceCulture);
            }
        }

        internal static string DescMetaContentId {
            get {
                return ResourceManager.GetString("DescMetaContentId", resourceCulture);
            }
        }

        internal static string DescMetaContentProviderName {
            get {
                return ResourceManager.GetString("DescMetaContentProviderName", resourceCulture);
            }
        }

        internal static string DescMetaContentTitle {
            get {
                return ResourceManager.GetString("DescMetaContentTitle", resourceCulture);
            }
        }

        internal static string DescMetaContentURL {
            get {
                return ResourceManager.GetString("DescMetaContentURL", resourceCulture);
            }
        }

        internal static string DescMetaLanguage {
            get {
                return ResourceManager.GetString("DescMetaLanguage", resourceCulture);
            }
        }

        internal static string DescMetaThumbnail {
            get {
                return ResourceManager.GetString("DescMetaThumbnail", resourceCulture);
            }
        }

        internal static string DescOtherLockScreenImage {
            get {
                return ResourceManager.GetString("DescOtherLockScreenImage", resourceCulture);
            }
        }

        internal static string DescPermissionIndicatorBottom {
            get {
                return ResourceManager.GetString("DescPermissionIndicatorBottom", resourceCulture);
            }
        }

        internal static string DescPermissionIndicatorTop {
            get {
                return ResourceManager.GetString("DescPermissionIndicatorTop", resourceCulture);
            }
        }

        internal static string DescSettingFontColorBackground {
            get {
                return ResourceManager.GetString("DescSettingFontColorBackground", resourceCulture);
            }
        }

        internal static string DescSettingFontColorNormal {
            get {
                return ResourceManager.GetString("DescSettingFontColorNormal", resourceCulture);
            }
        }

        internal static string DescSettingFontColorSelect {
            get {
                return ResourceManager.GetString("DescSettingFontColorSelect", resourceCulture);
            }
        }

        internal static string DescShortcut {
            get {
                return ResourceManager.GetString("DescShortcut", resourceCulture);
            }
        }

        internal static string DropResourcePackageFolderMessage {
            get {
                return ResourceManager.GetString("DropResourcePackageFolderMessage", resourceCulture);
            }
        }

        internal static string EnglishString {
            get {
                return ResourceManager.GetString("EnglishString", resourceCulture);
            }
        }

        internal static string FailureOutputMeta {
            get {
                return ResourceManager.GetString("FailureOutputMeta", resourceCulture);
            }
        }

        internal static string FailureOutputResource {
            get {
                return ResourceManager.GetString("FailureOutputResource", resourceCulture);
            }
        }

        internal static string FailureLoadFile {
            get {
                return ResourceManager.GetString("FailureLoadFile", resourceCulture);
            }
        }

        internal static string FailureSaveFile {
            get {
                return ResourceManager.GetString("FailureSaveFile", resourceCulture);
            }
        }

        internal static string FormTitleNewProject {
            get {
                return ResourceManager.GetString("FormTitleNewProject", resourceCulture);
            }
        }

        internal static string FormTitleOpenProject {
            get {
                return ResourceManager.GetString("FormTitleOpenProject", resourceCulture);
            }
        }

        internal static string FormTitleSaveProject {
            get {
                return ResourceManager.GetString("FormTitleSaveProject", resourceCulture);
            }
        }

        internal static string ImageCorrectBest {
            get {
                return ResourceManager.GetString("ImageCorrectBest", resourceCulture);
            }
        }

        internal static string ImageCorrectEconomy {
            get {
                return ResourceManager.GetString("ImageCorrectEconomy", resourceCulture);
            }
        }

        internal static string ImageCorrectQuality {
            get {
                return ResourceManager.GetString("ImageCorrectQuality", resourceCulture);
            }
        }

        internal static string IndicatorLower {
            get {
                return ResourceManager.GetString("IndicatorLower", resourceCulture);
            }
        }

        internal static string IndicatorNonDisplay {
            get {
                return ResourceManager.GetString("IndicatorNonDisplay", resourceCulture);
            }
        }

        internal static string IndicatorUpper {
            get {
                return ResourceManager.GetString("IndicatorUpper", resourceCulture);
            }
        }

        internal static string InvalidProjectNameMessage {
            get {
                return ResourceManager.GetString("InvalidProjectNameMessage", resourceCulture);
            }
        }

        internal static string JapaneseString {
            get {
                return ResourceManager.GetString("JapaneseString", resourceCulture);
            }
        }

        internal static string LogColumn_Message {
            get {
                return ResourceManager.GetString("LogColumn_Message", resourceCulture);
            }
        }

        internal static string LogColumn_Num {
            get {
                return ResourceManager.GetString("LogColumn_Num", resourceCulture);
            }
        }

        internal static string LogColumn_Time {
            get {
                return ResourceManager.GetString("LogColumn_Time", resourceCulture);
            }
        }

        internal static string LogTimeFormat {
            get {
                return ResourceManager.GetString("LogTimeFormat", resourceCulture);
            }
        }

        internal static string MetaInformation {
            get {
                return ResourceManager.GetString("MetaInformation", resourceCulture);
            }
        }

        internal static string ModifyDocumentMark {
            get {
                return ResourceManager.GetString("ModifyDocumentMark", resourceCulture);
            }
        }

        internal static string NoneValue {
            get {
                return ResourceManager.GetString("NoneValue", resourceCulture);
            }
        }

        internal static string Other {
            get {
                return ResourceManager.GetString("Other", resourceCulture);
            }
        }

        internal static string OutputPackageMessage {
            get {
                return ResourceManager.GetString("OutputPackageMessage", resourceCulture);
            }
        }

        internal static string PackageOutputSuccessMessage {
            get {
                return ResourceManager.GetString("PackageOutputSuccessMessage", resourceCulture);
            }
        }

        internal static string PageCtrlMenuTitle {
            get {
                return ResourceManager.GetString("PageCtrlMenuTitle", resourceCulture);
            }
        }

        internal static string ProjectExistsMessage {
            get {
                return ResourceManager.GetString("ProjectExistsMessage", resourceCulture);
            }
        }

        internal static string ProjectFileFilter {
            get {
                return ResourceManager.GetString("ProjectFileFilter", resourceCulture);
            }
        }

        internal static string PropCategDrawer {
            get {
                return ResourceManager.GetString("PropCategDrawer", resourceCulture);
            }
        }

        internal static string PropCategGeneral {
            get {
                return ResourceManager.GetString("PropCategGeneral", resourceCulture);
            }
        }

        internal static string PropCategIndicator {
            get {
                return ResourceManager.GetString("PropCategIndicator", resourceCulture);
            }
        }

        internal static string PropCategLanguageDependency {
            get {
                return ResourceManager.GetString("PropCategLanguageDependency", resourceCulture);
            }
        }

        internal static string PropCategMenu {
            get {
                return ResourceManager.GetString("PropCategMenu", resourceCulture);
            }
        }

        internal static string PropCategScreen {
            get {
                return ResourceManager.GetString("PropCategScreen", resourceCulture);
            }
        }

        internal static string PropCategSetting {
            get {
                return ResourceManager.GetString("PropCategSetting", resourceCulture);
            }
        }

        internal static string PropCategSpec {
            get {
                return ResourceManager.GetString("PropCategSpec", resourceCulture);
            }
        }

        internal static string PropCategTrash {
            get {
                return ResourceManager.GetString("PropCategTrash", resourceCulture);
            }
        }

        internal static string ReflectProviderPresetMessage {
            get {
                return ResourceManager.GetString("ReflectProviderPresetMessage", resourceCulture);
            }
        }

        internal static string RequiredErrorMessage {
            get {
                return ResourceManager.GetString("RequiredErrorMessage", resourceCulture);
            }
        }

        internal static string ScreenCommon {
            get {
                return ResourceManager.GetString("ScreenCommon", resourceCulture);
            }
        }

        internal static string ScreenIndividual {
            get {
                return ResourceManager.GetString("ScreenIndividual", resourceCulture);
            }
        }

        internal static string SelectOutputFolderMessage {
            get {
                return ResourceManager.GetString("SelectOutputFolderMessage", resourceCulture);
            }
        }

        internal static string ShortcutIcon {
            get {
                return ResourceManager.GetString("ShortcutIcon", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap EmuDateTimeButton32 {
            get {
                object obj = ResourceManager.GetObject("EmuDateTimeButton32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap EmuDustboxButton32 {
            get {
                object obj = ResourceManager.GetObject("EmuDustboxButton32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap EmuHomeButton32 {
            get {
                object obj = ResourceManager.GetObject("EmuHomeButton32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap EmuIndicatorButton32 {
            get {
                object obj = ResourceManager.GetObject("EmuIndicatorButton32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap EmuLockButton32 {
            get {
                object obj = ResourceManager.GetObject("EmuLockButton32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap EmuLogButton32 {
            get {
                object obj = ResourceManager.GetObject("EmuLogButton32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap EmuPageButton32 {
            get {
                object obj = ResourceManager.GetObject("EmuPageButton32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap NewDocumentButton32 {
            get {
                object obj = ResourceManager.GetObject("NewDocumentButton32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OpenDocumentButton32 {
            get {
                object obj = ResourceManager.GetObject("OpenDocumentButton32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PackageBuildButton32 {
            get {
                object obj = ResourceManager.GetObject("PackageBuildButton32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PreviewButton32 {
            get {
                object obj = ResourceManager.GetObject("PreviewButton32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap RedoButton32 {
            get {
                object obj = ResourceManager.GetObject("RedoButton32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SaveDocumentButton32 {
            get {
                object obj = ResourceManager.GetObject("SaveDocumentButton32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap UndoButton32 {
            get {
                object obj = ResourceManager.GetObject("UndoButton32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap VuiIconImage {
            get {
                object obj = ResourceManager.GetObject("VuiIconImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
