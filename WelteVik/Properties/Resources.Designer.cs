namespace WelteVik.Properties {
    /// <summary>
    ///   文字列のローカライズなどを行うための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("WelteVik.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   このリソース クラスを使用して、すべての文字列の現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap appic_alarmclok {
            get {
                object obj = ResourceManager.GetObject("appic_alarmclok", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap appic_blank {
            get {
                object obj = ResourceManager.GetObject("appic_blank", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap appic_browser {
            get {
                object obj = ResourceManager.GetObject("appic_browser", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap appic_calc {
            get {
                object obj = ResourceManager.GetObject("appic_calc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap appic_camera {
            get {
                object obj = ResourceManager.GetObject("appic_camera", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap appic_contacts {
            get {
                object obj = ResourceManager.GetObject("appic_contacts", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap appic_dialer {
            get {
                object obj = ResourceManager.GetObject("appic_dialer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap appic_email {
            get {
                object obj = ResourceManager.GetObject("appic_email", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap appic_folder_close {
            get {
                object obj = ResourceManager.GetObject("appic_folder_close", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap appic_folder_open {
            get {
                object obj = ResourceManager.GetObject("appic_folder_open", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap appic_gallery {
            get {
                object obj = ResourceManager.GetObject("appic_gallery", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap appic_gmail {
            get {
                object obj = ResourceManager.GetObject("appic_gmail", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap appic_maps {
            get {
                object obj = ResourceManager.GetObject("appic_maps", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap appic_market {
            get {
                object obj = ResourceManager.GetObject("appic_market", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap appic_messaging {
            get {
                object obj = ResourceManager.GetObject("appic_messaging", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap appic_music {
            get {
                object obj = ResourceManager.GetObject("appic_music", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap appic_settings {
            get {
                object obj = ResourceManager.GetObject("appic_settings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap appic_video_camera {
            get {
                object obj = ResourceManager.GetObject("appic_video_camera", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap appic_voice_search {
            get {
                object obj = ResourceManager.GetObject("appic_voice_search", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap appic_youtube {
            get {
                object obj = ResourceManager.GetObject("appic_youtube", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   AppIconTitle_Alarmclock に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AppIconTitle_Alarmclock {
            get {
                return ResourceManager.GetString("AppIconTitle_Alarmclock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AppIconTitle_Browser に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AppIconTitle_Browser {
            get {
                return ResourceManager.GetString("AppIconTitle_Browser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AppIconTitle_Calculator に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AppIconTitle_Calculator {
            get {
                return ResourceManager.GetString("AppIconTitle_Calculator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AppIconTitle_Camera に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AppIconTitle_Camera {
            get {
                return ResourceManager.GetString("AppIconTitle_Camera", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AppIconTitle_Contacts に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AppIconTitle_Contacts {
            get {
                return ResourceManager.GetString("AppIconTitle_Contacts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AppIconTitle_Dialer に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AppIconTitle_Dialer {
            get {
                return ResourceManager.GetString("AppIconTitle_Dialer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AppIconTitle_Email に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AppIconTitle_Email {
            get {
                return ResourceManager.GetString("AppIconTitle_Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AppIconTitle_FolderClose に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AppIconTitle_FolderClose {
            get {
                return ResourceManager.GetString("AppIconTitle_FolderClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AppIconTitle_FolderOpen に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AppIconTitle_FolderOpen {
            get {
                return ResourceManager.GetString("AppIconTitle_FolderOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AppIconTitle_Gallery に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AppIconTitle_Gallery {
            get {
                return ResourceManager.GetString("AppIconTitle_Gallery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AppIconTitle_Gmail に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AppIconTitle_Gmail {
            get {
                return ResourceManager.GetString("AppIconTitle_Gmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AppIconTitle_Maps に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AppIconTitle_Maps {
            get {
                return ResourceManager.GetString("AppIconTitle_Maps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AppIconTitle_Market に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AppIconTitle_Market {
            get {
                return ResourceManager.GetString("AppIconTitle_Market", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AppIconTitle_Messaging に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AppIconTitle_Messaging {
            get {
                return ResourceManager.GetString("AppIconTitle_Messaging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AppIconTitle_Music に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AppIconTitle_Music {
            get {
                return ResourceManager.GetString("AppIconTitle_Music", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AppIconTitle_Setting に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AppIconTitle_Setting {
            get {
                return ResourceManager.GetString("AppIconTitle_Setting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AppIconTitle_VideoCamera に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AppIconTitle_VideoCamera {
            get {
                return ResourceManager.GetString("AppIconTitle_VideoCamera", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AppIconTitle_VoiceDialer に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AppIconTitle_VoiceDialer {
            get {
                return ResourceManager.GetString("AppIconTitle_VoiceDialer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AppIconTitle_VoiceSearch に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AppIconTitle_VoiceSearch {
            get {
                return ResourceManager.GetString("AppIconTitle_VoiceSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AppIconTitle_Youtube に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AppIconTitle_Youtube {
            get {
                return ResourceManager.GetString("AppIconTitle_Youtube", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap ic_tray_collapse {
            get {
                object obj = ResourceManager.GetObject("ic_tray_collapse", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap ic_tray_expand {
            get {
                object obj = ResourceManager.GetObject("ic_tray_expand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap icon_recycle {
            get {
                object obj = ResourceManager.GetObject("icon_recycle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap icon_recycle_focus {
            get {
                object obj = ResourceManager.GetObject("icon_recycle_focus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap indicator_01 {
            get {
                object obj = ResourceManager.GetObject("indicator_01", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap indicator_01_focus {
            get {
                object obj = ResourceManager.GetObject("indicator_01_focus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap indicator_01_pressed {
            get {
                object obj = ResourceManager.GetObject("indicator_01_pressed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap indicator_02 {
            get {
                object obj = ResourceManager.GetObject("indicator_02", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap indicator_02_focus {
            get {
                object obj = ResourceManager.GetObject("indicator_02_focus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap indicator_02_pressed {
            get {
                object obj = ResourceManager.GetObject("indicator_02_pressed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   LockScreen_FontFace に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LockScreen_FontFace {
            get {
                return ResourceManager.GetString("LockScreen_FontFace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   LockScreen_FontSize に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LockScreen_FontSize {
            get {
                return ResourceManager.GetString("LockScreen_FontSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   LockScreen_FontStyle に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LockScreen_FontStyle {
            get {
                return ResourceManager.GetString("LockScreen_FontStyle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lock Screen は未設定です。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LockScreen_UnDefined {
            get {
                return ResourceManager.GetString("LockScreen_UnDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap pattern_carbon_fiber_dark {
            get {
                object obj = ResourceManager.GetObject("pattern_carbon_fiber_dark", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap pattern_carbon_fiber_dark_on_icon {
            get {
                object obj = ResourceManager.GetObject("pattern_carbon_fiber_dark_on_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap recycle_background {
            get {
                object obj = ResourceManager.GetObject("recycle_background", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap recycle_background_focus {
            get {
                object obj = ResourceManager.GetObject("recycle_background_focus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap recycle_background_pressed {
            get {
                object obj = ResourceManager.GetObject("recycle_background_pressed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   ShortCutIcon_FontFace に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ShortCutIcon_FontFace {
            get {
                return ResourceManager.GetString("ShortCutIcon_FontFace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ShortCutIcon_FontSize に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ShortCutIcon_FontSize {
            get {
                return ResourceManager.GetString("ShortCutIcon_FontSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ShortCutIcon_FontStyle に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ShortCutIcon_FontStyle {
            get {
                return ResourceManager.GetString("ShortCutIcon_FontStyle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ShortCutIcon_StringFormat に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ShortCutIcon_StringFormat {
            get {
                return ResourceManager.GetString("ShortCutIcon_StringFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap tray_handle_normal {
            get {
                object obj = ResourceManager.GetObject("tray_handle_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap tray_handle_pressed {
            get {
                object obj = ResourceManager.GetObject("tray_handle_pressed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap tray_handle_select {
            get {
                object obj = ResourceManager.GetObject("tray_handle_select", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
