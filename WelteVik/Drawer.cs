/*
 * Draws and drives a pull-up drawer over a home-screen preview of a given pixel size: shortcut
 * icons across the top, a page indicator, and a handle that slides between the bottom edge and the
 * top to reveal a scrollable grid of app icons. Load reads an XML theme, takes colors and icons
 * from packages next to the theme file, falls back to built-in handle images, sets the slide
 * limits and prerenders the app grid into one tall bitmap. The mouse handlers set drag or scroll
 * state and move _yOffset or _bgOffset. Each Update call advances the open, close or dock
 * animation by one step, and Paint draws the current state. Paint and Update do nothing until Load
 * has added at least one page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Collections;
using System.Windows.Forms;
using WelteVik.Properties;
using System.Drawing.Drawing2D;

namespace WelteVik
{
    /// <summary>
    /// Positions are pixel y values measured from the screen top. _yOffset is the top edge of the
    /// handle: 0 means fully open, with the grid filling the screen below the handle, and
    /// _yOffsetMax means closed, with the handle resting on the bottom edge and the grid below the
    /// screen.
    /// </summary>
    class Drawer
    {
        /// <summary>
        /// Pixels moved per Update call while a quick tap on the handle plays the automatic open or
        /// close.
        /// </summary>
        const int _AUTO_CLOSE_SPEED = 250;
        /// <summary>
        /// Pixels moved per Update call while a released drag docks the handle to the nearer end.
        /// </summary>
        const int _DOCK_CLOSE_SPEED = 100;

        /// <summary>
        /// IndicatorPos casts this to and from Indicator.EnumMode by numeric value, so the numbers
        /// carry the meaning, not the member names.
        /// </summary>
        public enum EnumIndicatorPos
        {
            DISABLE = 0,
            TOP = 1,
            BOTTOM = 2,
        }

        /// <summary>
        /// LButtonUp sets OPEN or CLOSE after a quick tap, and Update moves the handle and puts the
        /// value back to NONE once the end is reached.
        /// </summary>
        enum AutoTypes
        {
            NONE,
            CLOSE,
            OPEN,
        }

        /// <summary>
        /// One entry per &lt;screen&gt; element, kept in the order the screens appear in the XML;
        /// the list position is the page number.
        /// </summary>
        class PageInfo
        {
            public PageInfo( bool enable )
            {
                Enable			= enable;
            }

            public bool Enable { get; set; }
        }

        /// <summary>
        /// Tag is matched against the name attribute of app_icon elements; shortcut entries are
        /// built with an empty tag.
        /// </summary>
        private class IconInfo
        {
            public IconInfo(string tag, string title)
            {
                this.Tag = tag;
                this.Title = title;
                this.Icon = null;
            }
            public IconInfo(string tag, string title, Bitmap icon)
            {
                this.Tag = tag;
                this.Title = title;
                this.Icon = icon;
            }

            public string Tag { set; get; }
            public string Title { set; get; }
            public Bitmap Icon { set; get; }

        }

        /// <summary>
        /// Ties an XML drawer_item name to one Drawer field, so Load can assign the loaded image by
        /// looking up the name instead of branching on it.
        /// </summary>
        private class DrawerInfo
        {
            /// <summary>
            /// Getter and Setter are lambdas that read and write a field of the Drawer that built
            /// them.
            /// </summary>
            public DrawerInfo(string tag, Func<Bitmap> getter, Action<Bitmap> setter, bool hasPreset)
            {
                this.Tag = tag;
                this.Getter = getter;
                this.Setter = setter;
                this.Icon = null;
                this.HasPreset = hasPreset;
            }

            public string Tag { set; get; }
            public Func<Bitmap> Getter { set; get; }
            public Action<Bitmap> Setter { set; get; }
            public string Icon { set; get; }
            public bool HasPreset { set; get; }
        }

        /// <summary>
        /// Scale factor: 2.0 when the width is exactly 640 and 1.5 for every other width. Load uses
        /// it only for the gap between the indicator and the shortcut row.
        /// </summary>
        double _dip;
        Indicator _indicator;
        /// <summary>
        /// The app grid entries in drawing order. Load resets each icon to a blank image, then
        /// replaces the ones the theme names.
        /// </summary>
        private IconInfo[] _appIconTags;
        private DrawerInfo[] _drawerInfo;
        Bitmap _bmpDrawerBackground;
        Bitmap _bmpDrawerFurl;
        Bitmap _bmpDrawerNormal;
        Bitmap _bmpDrawerSelect;
        Bitmap _bmpDrawerRun;
        Bitmap _bmpDrawerExtend;
        /// <summary>
        /// The prerendered app grid. Load first sets it to a pattern resource and then, on success,
        /// replaces it with a bitmap one screen wide and as tall as the visible area plus
        /// _bgOffsetMax of overflow.
        /// </summary>
        Bitmap _bmpDrawerBG_icons;
        

        Bitmap _bmpIconFolderClose;
        Bitmap _bmpIconFolderOpen;

        int _screenW;
        int _screenH;
        /// <summary>
        /// _yOffsetStart is 0 or _yOffsetMax at rest. A drag measures from it, and Paint uses it to
        /// choose the open or closed visuals.
        /// </summary>
        int _yOffset;
        int _yOffsetStart;
        /// <summary>
        /// Set by Load to the screen height minus the handle height.
        /// </summary>
        int _yOffsetMax;

        /// <summary>
        /// _isDrag is true while the handle is held; _isScrollDrag is true while the grid below the
        /// handle is held.
        /// </summary>
        bool _isDrag;
        bool _isScrollDrag;
        private bool _isOnMouse;
        /// <summary>
        /// Environment.TickCount at the last press. LButtonUp compares it with the release time to
        /// tell a tap from a drag.
        /// </summary>
        private int _lbuttondown_time;
        private int _currentPage;

        AutoTypes _drawerOpen;
        /// <summary>
        /// For a handle drag this is the pointer y at the press. For a scroll drag it is the press
        /// y plus the _bgOffset at that moment.
        /// </summary>
        private int _dragStartY;
        private int _drawerHandleH;
        private int _drawerHandleX;
        private int _bgIconHeight = 71;
        /// <summary>
        /// Number of icons placed side by side in each line of the app grid. Load counts the lines
        /// into _bgIconColumns.
        /// </summary>
        private int _bgIconRows = 4;
        private int _bgIconSpaceY = 60;
        /// <summary>
        /// Current scroll of the app grid in pixels, from 0 to _bgOffsetMax.
        /// </summary>
        private int _bgOffset;
        private int _bgOffsetMax;
        private int _bgIconColumns = 1;
        private List<IconInfo> _shortCutIcons = new List<IconInfo>();
        /// <summary>
        /// Top y of the first shortcut line; Load recalculates it from _dip and the indicator
        /// height.
        /// </summary>
        private int _shortcutIconOffset = 20;
        private Color _shortcutIconTextColor;
        private Color _shortcutIconBackColor;
        private Color _shortcutIconSelectColor;
        private int _shortcutIconHeight = 71;
        private int _shortcutIconRows = 4;

        /// <summary>
        /// Filled by Load and cleared again when loading fails, so an empty list means there is
        /// nothing to draw.
        /// </summary>
        private List<PageInfo> _pageInfoList = new List<PageInfo>();

        /// <summary>
        /// Converts between the two enums by number only, and reads or writes straight through to
        /// the indicator.
        /// </summary>
        public EnumIndicatorPos IndicatorPos
        {
            get{return (EnumIndicatorPos)_indicator.Mode;}
            set{_indicator.Mode = (Indicator.EnumMode)value;}
        }

        public bool EnableIndicatorTop
        {
            get { return _indicator.EnableTop; }
        }

        public bool EnableIndicatorBottom
        {
            get { return _indicator.EnableBottom; }
        }

        /// <summary>
        /// Builds only the fixed tables and the indicator. Every bitmap and limit stays unset until
        /// Load runs.
        /// </summary>
        public Drawer( int w, int h )
        {
            if (w == 640)
            {
                _dip = 2.0;
            }
            else
            {
                _dip = 1.5;
            }
            _indicator = new Indicator(w, h);
            _screenW = w;
            _screenH = h;

            _appIconTags = new IconInfo[]
            {
                new IconInfo("alarmclock", Resources.AppIconTitle_Alarmclock),
                new IconInfo("browser", Resources.AppIconTitle_Browser),
                new IconInfo("calculator", Resources.AppIconTitle_Calculator),
                new IconInfo("camera", Resources.AppIconTitle_Camera),
                new IconInfo("contacts", Resources.AppIconTitle_Contacts),
                new IconInfo("dialer", Resources.AppIconTitle_Dialer),
                new IconInfo("email", Resources.AppIconTitle_Email),
                new IconInfo("gallery", Resources.AppIconTitle_Gallery),
                new IconInfo("maps", Resources.AppIconTitle_Maps),
                new IconInfo("market", Resources.AppIconTitle_Market),
                new IconInfo("messaging", Resources.AppIconTitle_Messaging),
                new IconInfo("music", Resources.AppIconTitle_Music),
                new IconInfo("settings", Resources.AppIconTitle_Setting),
                new IconInfo("video_camera", Resources.AppIconTitle_Camera),
                new IconInfo("voice_dialer", Resources.AppIconTitle_VoiceDialer),
                new IconInfo("voice_search", Resources.AppIconTitle_VoiceSearch),
                new IconInfo("gmail", Resources.AppIconTitle_Gmail),
                new IconInfo("youtube", Resources.AppIconTitle_Youtube)
            };

            // The lambdas capture this, so Setter writes straight into the matching field when
            // Load finds a drawer_item of that name.
            _drawerInfo = new DrawerInfo[]
            {
                new DrawerInfo( "drawer_background" , ()=>{return _bmpDrawerBackground;},o=>{_bmpDrawerBackground=o;}, true  ),
                new DrawerInfo( "drawer_furl"       , ()=>{return _bmpDrawerFurl;}      ,o=>{_bmpDrawerFurl=o;}      , false ),
                new DrawerInfo( "drawer_extend"     , ()=>{return _bmpDrawerExtend;}    ,o=>{_bmpDrawerExtend=o;}    , false ),
                new DrawerInfo( "drawer_normal"     , ()=>{return _bmpDrawerNormal;}    ,o=>{_bmpDrawerNormal=o;}    , true  ),
                new DrawerInfo( "drawer_select"     , ()=>{return _bmpDrawerSelect;}    ,o=>{_bmpDrawerSelect=o;}    , true  ),
                new DrawerInfo( "drawer_run"        , ()=>{return _bmpDrawerRun;}       ,o=>{_bmpDrawerRun=o;}       , true  ),
            };
        }

        /// <summary>
        /// Draws in layers: shortcuts, then the indicator, then the handle with its overlay, then
        /// the visible part of the app grid and, when open, a scroll bar. Pages whose drawer is
        /// disabled stop after the indicator.
        /// </summary>
        public void Paint( Graphics gr )
        {
            // Also covers an Update that stored a page number past the end of the list.
            if (_pageInfoList.Count == 0 || _pageInfoList.Count <= _currentPage)
            {
                return;
            }
            // Keeps everything inside the screen, so grid rows below the bottom edge are cut off.
            gr.SetClip(new RectangleF(0, 0, _screenW, _screenH));
            gr.SmoothingMode = SmoothingMode.AntiAlias;
            gr.TextRenderingHint = TextRenderingHint.AntiAlias;
            PageInfo pageInfo = _pageInfoList[_currentPage];
            //shortcuts
            if (_shortCutIcons.Count > 0)
            {
                // Number of shortcut lines, rounded up. Example: 6 icons with 4 per line gives 6/4
                // = 1 with remainder 2, so 2 lines.
                var columns = _shortCutIcons.Count / _shortcutIconRows;
                if (columns == 0 || (_shortCutIcons.Count % _shortcutIconRows) != 0)
                {
                    columns++;
                }
                for (int col = 0; col < columns; col++)
                {
                    for (int row = 0; row < _shortcutIconRows; row++)
                    {
                        // Icons fill a line left to right before the next line starts.
                        int idx = col*_shortcutIconRows + row;
                        if (idx >= _shortCutIcons.Count)
                        {
                            break;
                        }
                        // Centers the icon in a cell one quarter of the screen wide. Example:
                        // width 480 gives 120 px cells, so a 72 px icon in the second cell starts
                        // at 120 + 60 - 36 = 144.
                        int x = row * (_screenW / _shortcutIconRows) + (_screenW / _shortcutIconRows) / 2 - (_shortCutIcons[idx].Icon.Width / 2);
                        int y = _shortcutIconOffset + col*(_shortcutIconHeight+_bgIconSpaceY);
                        Utils.DrawImage(gr, _shortCutIcons[idx].Icon, x, y);

                        //shortcut title's background
                        x = row * (_screenW / _shortcutIconRows);
                        // The title band starts right under the icon slot and is 10 px shorter
                        // than the gap between lines.
                        y = _shortcutIconOffset + col * (_shortcutIconHeight + _bgIconSpaceY) + _shortcutIconHeight;
                        int w = _screenW / _shortcutIconRows;
                        int h = _bgIconSpaceY - 10;
                        var stringFormat = new StringFormat();
                        stringFormat.Alignment = StringAlignment.Center;
                        stringFormat.LineAlignment = StringAlignment.Center;
                        string title = _shortCutIcons[idx].Title;
                        Font font = new Font(Resources.ShortCutIcon_FontFace, int.Parse(Resources.ShortCutIcon_FontSize), (FontStyle)int.Parse(Resources.ShortCutIcon_FontStyle));
                        SizeF size = gr.MeasureString(title,
                                                        font,
                                                        w,
                                                        stringFormat);
                        // The rectangle is exactly the measured text size, centered in the band,
                        // so the rounded background hugs the title.
                        RectangleF tr = new RectangleF(x + w / 2 - size.Width / 2,
                                                        y + h / 2 - size.Height / 2 ,
                                                        size.Width,
                                                        size.Height);                        
                        var brush = new SolidBrush(_shortcutIconBackColor);
                        Utils.FillRoundRectangle( gr, tr, 7, brush );
                        brush = new SolidBrush(_shortcutIconTextColor);
                        gr.DrawString(title, font, brush, tr, stringFormat);                        
                    }
                }
            }
            //indicator
            if (_yOffsetStart != 0 )
            {
                _indicator.Paint(gr);
            }
            // A page without a drawer shows only the shortcuts and the indicator.
            if (!pageInfo.Enable)
            {
                return;
            }
            // Handle image priority: held first, then hovered, then normal.
            if( _isDrag )
            {
                Utils.DrawImage( gr, _bmpDrawerRun, 0, _yOffset, Utils.DrawStyle.HCenter );
            }
            else if (_isOnMouse)
            {
                Utils.DrawImage(gr, _bmpDrawerSelect, 0, _yOffset, Utils.DrawStyle.HCenter);
            }
            else
            {
                Utils.DrawImage( gr, _bmpDrawerNormal, 0, _yOffset, Utils.DrawStyle.HCenter );
            }
            

            // The extend overlay goes on a closed handle and the furl overlay on an open one;
            // either is drawn only when the theme supplied it.
            if (_yOffsetStart != 0 )
            {
                if (_bmpDrawerExtend != null)
                {
                    Utils.DrawImage(gr, _bmpDrawerExtend, _screenW / 2 - _bmpDrawerExtend.Width / 2, _yOffset, Utils.DrawStyle.HCenter);
                }
            }
            else
            {
                if (_bmpDrawerFurl != null)
                {
                    Utils.DrawImage(gr, _bmpDrawerFurl, _screenW / 2 - _bmpDrawerFurl.Width / 2, _yOffset, Utils.DrawStyle.HCenter);
                }
            }
            // The source rectangle starts _bgOffset pixels into the grid bitmap, and the grid is
            // drawn just below the handle, so scrolling shifts the content up under a fixed
            // handle.
            var clip = new Rectangle(0, _bgOffset, _bmpDrawerBG_icons.Width, _bmpDrawerBG_icons.Height - _bgOffset);
            gr.DrawImage(_bmpDrawerBG_icons, 0, _yOffset + _bmpDrawerNormal.Height, clip, GraphicsUnit.Pixel);
            // The scroll bar is drawn only while the drawer is open or heading open.
            if(_yOffsetStart == 0)
            {
                // The track runs 5 px in from the right edge of the grid, from 5 px below the
                // handle down to 5 px above the screen bottom.
                float x = _bmpDrawerBG_icons.Width - 5;
                float y = _bmpDrawerNormal.Height + 5;
                float h = _screenH - 5 - y;
                // The thumb length is the visible share of the strip, and it travels over the rest
                // of the track. Example: a 1000 px strip with 100 px overflow and a track h of 890
                // gives an 801 px thumb; at _bgOffset 50 it starts 44.5 px down the track. A strip
                // that fits has no travel, and its thumb stays at the top.
                float height = (h * (_bmpDrawerBG_icons.Height - _bgOffsetMax)) / _bmpDrawerBG_icons.Height;
                if (_bgOffsetMax > 0)
                {
                    y += ((h - height) *_bgOffset)/_bgOffsetMax;
                }
                gr.DrawLine( new Pen( Brushes.White, 3 ), new PointF(x, y) , new PointF(x, y + height) );
            }
        }

        /// <summary>
        /// Returns false only when the requested page cannot be used and page 0 cannot stand in for
        /// it: either there are no pages, or page 0 has its drawer disabled. Otherwise it moves the
        /// handle one animation step and returns true.
        /// </summary>
        public bool Update(int currentPage)
        {
            if (_pageInfoList.Count > 0)
            {
                // The indicator is updated before the page is checked, and PageNo2Index receives
                // the last valid page index.
                _indicator.Update(Utils.PageNo2Index(currentPage, _pageInfoList.Count - 1));
            }
            // Stored even when it is out of range; Paint checks the range itself.
            _currentPage = currentPage;
            if (_pageInfoList.Count <= currentPage || ( !_pageInfoList[currentPage].Enable ) )
            {
                if (_pageInfoList.Count <= 0 || _pageInfoList[0].Enable == false)
                {
                    return false;
                }
                PageInfo pageInfo = _pageInfoList[0];
            }
            else
            {
                PageInfo pageInfo = _pageInfoList[currentPage];
            }
            // Auto open. _yOffsetStart becomes 0 at once, so Paint switches to the open visuals on
            // the first step. Example: from 736 the handle goes to 486, then 236, then -14, which
            // is clamped to 0 and ends the animation after three calls.
            if (_drawerOpen == AutoTypes.OPEN)
            {
                _yOffsetStart = 0;
                if (_yOffset > 0)
                {
                    _yOffset -= _AUTO_CLOSE_SPEED;
                }
                if (_yOffset <= 0)
                {
                    _yOffset = 0;
                    _drawerOpen = AutoTypes.NONE;
                    return true;
                }
                return true;
            }
            // Auto close, the mirror of the branch above: it steps toward _yOffsetMax and clamps
            // there.
            if (_drawerOpen == AutoTypes.CLOSE)
            {
                _yOffsetStart = _yOffsetMax;
                if (_yOffset < _yOffsetMax)
                {
                    _yOffset += _AUTO_CLOSE_SPEED;
                }
                if (_yOffset >= _yOffsetMax)
                {
                    _yOffset = _yOffsetMax;
                    _drawerOpen = AutoTypes.NONE;
                    return true;
                }
                return true;
            }
            // Docking after a drag is released. A handle above the midpoint moves toward open and
            // one at or below it moves toward closed. Example: with _yOffsetMax 736 the midpoint
            // is 368, so a release at 300 opens through 200, 100 and 0, while a release at 368
            // closes. A handle already at either end is left alone.
            if (!_isDrag)
            {
                if (_yOffset != 0 && _yOffsetMax / 2 > _yOffset)
                {
                    _yOffsetStart = 0;
                    if (_yOffset > 0)
                    {
                        _yOffset -= _DOCK_CLOSE_SPEED;
                    }
                    if (_yOffset < 0)
                    {
                        _yOffset = 0;
                        return true;
                    }
                }
                else if (_yOffset != 0 && _yOffset != _yOffsetMax)
                {
                    _yOffsetStart = _yOffsetMax;
                    if (_yOffset < _yOffsetMax)
                    {
                        _yOffset += _DOCK_CLOSE_SPEED;
                    }
                    if (_yOffset > _yOffsetMax)
                    {
                        _yOffset = _yOffsetMax;
                        return true;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// resource is the path of the theme XML, and pageMax is passed to the indicator. Returns
        /// false when the indicator fails to load or the theme cannot be read; on success the
        /// drawer starts closed on page 0.
        /// </summary>
        public bool Load( string resource, int pageMax )
        {
            if( ! _indicator.Load( resource, pageMax ) )
            {
                return false;
            }
            // Example: a 1.5 factor gives 12 px of padding plus the indicator height.
            _shortcutIconOffset = (int)(_dip * 8) + _indicator.IndicatorHeight;
            _shortcutIconTextColor = Color.White;
            _shortcutIconBackColor = Color.Black;
            _shortcutIconSelectColor = Color.Red;
            //reset variables
            _shortCutIcons.Clear();
            // Every Load starts from blank app icons, so icons from an earlier theme never carry
            // over.
            for (var i = 0; i < _appIconTags.Length; i++)
            {
                _appIconTags[i].Icon = Resources.appic_blank;
            }

            _bmpDrawerNormal = null;
            _bmpDrawerSelect = null;
            _bmpDrawerRun = null;
            _bmpDrawerFurl = null;
            _bmpDrawerExtend = null;
            // Default background patterns, used unless the theme's drawer items replace them.
            _bmpDrawerBackground = Resources.pattern_carbon_fiber_dark;
            _bmpDrawerBG_icons = Resources.pattern_carbon_fiber_dark_on_icon;
            _bmpIconFolderClose = null;
            _bmpIconFolderOpen = null;

            _pageInfoList.Clear();
            _currentPage = 0;

            // Package names in the XML are resolved against the folder of the theme file.
            string basedir = Path.GetDirectoryName( resource );
            // Any parse or image error, including a non-numeric screen index, shows a message and
            // returns false. The fields reset above stay reset, the pages added are dropped so
            // Paint draws nothing, and the handle fallback and grid rendering below are skipped.
            try
            {
                XDocument xdoc = XDocument.Load( resource );
                XElement root  = xdoc.Root;
                if( root == null )
                {
                    throw new Exception( "XML Syntax Error" );
                }
                
                try
                {
                    //home
                    XAttribute xAtb = null;
                    XElement el = root.Element("home");
                    if (null == el)
                    {
                        throw new Exception("XML Syntax Error");
                    }
                    //setting node
                    IEnumerable<XElement> elList = el.Elements("setting");
                    // Only the first setting element with a color child is used. A color value
                    // that ColorTranslator rejects is skipped and the default stays.
                    foreach (XElement childEl in elList)
                    {
                        XElement childElData = childEl.Element("color");
                        if (childElData != null)
                        {
                            xAtb = childElData.Attribute("font_color_normal");
                            if (null != xAtb)
                            {
                                try
                                {
                                    _shortcutIconTextColor = ColorTranslator.FromHtml(xAtb.Value);
                                }
                                catch
                                {
                                }
                            }
                            xAtb = childElData.Attribute("font_color_select");
                            if (null != xAtb)
                            {
                                try
                                {
                                    _shortcutIconSelectColor = ColorTranslator.FromHtml(xAtb.Value);
                                }
                                catch
                                {
                                }
                            }
                            xAtb = childElData.Attribute("font_color_background");
                            if (null != xAtb)
                            {
                                try
                                {
                                    _shortcutIconBackColor = ColorTranslator.FromHtml(xAtb.Value);
                                }
                                catch
                                {
                                }
                            }
                            break;
                        }
                    }
                    //shortcut node
                    int shortcutIconCount = 0;
                    IEnumerable<XElement> elDrawerList = el.Elements("shortcut");
                    foreach (XElement elDrawer in elDrawerList)
                    {
                        IEnumerable<XElement> elDrawerItemList = elDrawer.Elements("shortcut_icon");
                        foreach (XElement elDrawerItem in elDrawerItemList)
                        {
                            // shortcut icon
                            xAtb = elDrawerItem.Attribute("package");
                            // A shortcut_icon needs both a package and a file attribute; entries
                            // missing either are skipped.
                            if (null != xAtb)
                            {
                                string package = (string)xAtb;
                                xAtb = elDrawerItem.Attribute("file");
                                if (null != xAtb)
                                {
                                    string file = (string)xAtb;
                                    Bitmap icon = Utils.LoadBmpFromZip(package, file, basedir);
                                    if (null != icon)
                                    {
                                        string title = String.Format(Resources.ShortCutIcon_StringFormat, shortcutIconCount + 1);
                                        _shortCutIcons.Add(new IconInfo("", title, icon));
                                        shortcutIconCount++;
                                    }
                                }
                            }
                        }
                    }                    

                    IEnumerable<XElement> elAppList = el.Elements("app");
                    foreach (XElement elApp in elAppList)
                    {
                        // app list icon
                        IEnumerable<XElement> elAppItemList = elApp.Elements("app_icon");
                        foreach (XElement elAppItem in elAppItemList)
                        {
                            // app icon
                            xAtb = elAppItem.Attribute("name");
                            if (null != xAtb)
                            {
                                string name = (string)xAtb;
                                xAtb = elAppItem.Attribute("package");
                                if (null != xAtb)
                                {
                                    string package = (string)xAtb;
                                    xAtb = elAppItem.Attribute("file");
                                    if (null != xAtb)
                                    {
                                        string file = (string)xAtb;
                                        // folder_close and folder_open are kept apart and added to
                                        // the shortcut list after parsing. Other names are matched
                                        // against _appIconTags, unknown names are ignored, and for
                                        // a repeated name the last image that loads wins.
                                        if (name.CompareTo("folder_close") == 0)
                                        {
                                            Bitmap icon = Utils.LoadBmpFromZip(package, file, basedir);
                                            if (null != icon)
                                            {
                                                _bmpIconFolderClose = icon;
                                            }
                                        }
                                        else if (name.CompareTo("folder_open") == 0)
                                        {
                                            Bitmap icon = Utils.LoadBmpFromZip(package, file, basedir);
                                            if (null != icon)
                                            {
                                                _bmpIconFolderOpen = icon;
                                            }
                                        }
                                        else
                                        {
                                            for (int i = 0; i < _appIconTags.Length; i++)
                                            {
                                                if (_appIconTags[i].Tag.CompareTo(name) == 0)
                                                {
                                                    Bitmap icon = Utils.LoadBmpFromZip(package, file, basedir);
                                                    if (null != icon)
                                                    {
                                                        _appIconTags[i].Icon = icon;
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Each screen adds one page in document order whether or not it loads
                    // anything. The index attribute does not choose the position; it only decides
                    // whether a screen with no drawer attribute may inherit.
                    IEnumerable<XElement> elScreenList = el.Elements("screen");
                    foreach (XElement elScreen in elScreenList)
                    {
                        PageInfo pageInfo = new PageInfo(false);

                        int index = 0;
                        xAtb = elScreen.Attribute("index");
                        if( null != xAtb )
                        {
                            index = int.Parse( (string)xAtb );
                        }

                        xAtb = elScreen.Attribute("drawer");
                        if( null != xAtb )
                        {
                            // Only the exact lowercase text "true" enables the drawer; "True" or
                            // "1" disables it.
                            if( ((string)xAtb).CompareTo( "true" ) == 0 )
                            {
                                pageInfo.Enable = true;
                            }
                            else
                            {
                                pageInfo.Enable = false;
                            }
                        }
                        else if( index != 0 && _pageInfoList.Count > 0 )
                        {
                            // Inherits from the first screen added, which is not necessarily the
                            // one with index 0. The first screen itself has nothing to inherit.
                            pageInfo.Enable = _pageInfoList[ 0 ].Enable;
                        }

                        _pageInfoList.Add( pageInfo );

                        // Drawer images are stored in shared fields, not per page, so a
                        // drawer_item on a later screen replaces the same image named on an
                        // earlier one.
                        IEnumerable<XElement> elScreenChildList = elScreen.Elements();
                        foreach (XElement elDrawer in elScreenChildList)
                        {
                            // drawer
                            if (elDrawer.Name.LocalName.CompareTo("drawer") == 0)
                            {
                                IEnumerable<XElement> elDrawerItemList = elDrawer.Elements("drawer_item");
                                foreach (XElement elDrawerItem in elDrawerItemList)
                                {
                                    // drawer's items
                                    xAtb = elDrawerItem.Attribute("name");
                                    if (null != xAtb)
                                    {
                                        string name = (string)xAtb;
                                        xAtb = elDrawerItem.Attribute("package");
                                        if (null != xAtb)
                                        {
                                            string package = (string)xAtb;
                                            xAtb = elDrawerItem.Attribute("file");
                                            if (null != xAtb)
                                            {
                                                string file = (string)xAtb;
                                                // Matched against the fixed _drawerInfo names; the
                                                // first match takes the image and unknown names are
                                                // ignored.
                                                foreach (DrawerInfo info in _drawerInfo)
                                                {
                                                    if (name.CompareTo(info.Tag) == 0)
                                                    {
                                                        Bitmap icon = Utils.LoadBmpFromZip(package, file, basedir);
                                                        if (null != icon)
                                                        {
                                                            info.Setter.Invoke(icon);
                                                        }
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch( Exception e )
                {
                    MessageBox.Show( e.Message, "Drawer Load Error" );
                    _pageInfoList.Clear();
                    return false;
                }
            }
            catch( Exception e )
            {
                MessageBox.Show( e.Message, "Drawer Load Error" );
                _pageInfoList.Clear();
                return false;
            }
            //Add the folder icons to the shortcut icon list
            if (null != _bmpIconFolderOpen)
            {
                _shortCutIcons.Add(new IconInfo("", Resources.AppIconTitle_FolderOpen, _bmpIconFolderOpen));
            }
            if (null != _bmpIconFolderClose)
            {
                _shortCutIcons.Add(new IconInfo("", Resources.AppIconTitle_FolderClose, _bmpIconFolderClose));
            }
            // With no theme drawer_normal, all three handle states use the built-in images, and
            // any theme select or run image is replaced. When drawer_normal is present, a missing
            // select or run image reuses it.
            if( _bmpDrawerNormal == null )
            {
                _bmpDrawerNormal = Resources.tray_handle_normal;
                _bmpDrawerSelect = Resources.tray_handle_select;
                _bmpDrawerRun = Resources.tray_handle_pressed;
            }
            else
            {
                if( _bmpDrawerSelect == null )
                {
                    _bmpDrawerSelect = _bmpDrawerNormal;
                }
                if( _bmpDrawerRun == null )
                {
                    _bmpDrawerRun = _bmpDrawerNormal;
                }
            }
            // Example: an 800 px screen with a 64 px handle gives _yOffsetMax 736, and the drawer
            // starts closed there.
            _yOffsetMax = _screenH - _bmpDrawerNormal.Height;
            _yOffset    = _yOffsetMax;
            _yOffsetStart = _yOffsetMax;
            _drawerHandleH = _bmpDrawerNormal.Height;
            _drawerHandleX = ( _screenW - _bmpDrawerNormal.Width ) / 2;
            // Lines in the app grid, rounded up: 18 entries with 4 per line give 4 remainder 2, so
            // 5 lines.
            _bgIconColumns = _appIconTags.Length / _bgIconRows;
            if (_appIconTags.Length % _bgIconRows != 0)
            {
                _bgIconColumns++;
            }
            // Grid height beyond the area below an open handle. Example: 5 lines of 131 px are 655
            // px; on a 600 px screen with a 64 px handle that leaves 536 visible, so 119 px can
            // scroll. A grid that fits gives 0.
            _bgOffsetMax = _bgIconColumns * (_bgIconSpaceY + _bgIconHeight) - (_screenH - _bmpDrawerNormal.Height);
            if (_bgOffsetMax < 0)
            {
                _bgOffsetMax = 0;
            }
            // Height is the visible area plus the overflow, so the bitmap is never shorter than
            // the screen below the handle.
            _bmpDrawerBG_icons = new Bitmap( _screenW, _screenH - _bmpDrawerNormal.Height + _bgOffsetMax );
            using (var gr = Graphics.FromImage(_bmpDrawerBG_icons))
            {
                gr.SmoothingMode = SmoothingMode.AntiAlias;
                gr.TextRenderingHint = TextRenderingHint.AntiAlias;
                var tr = new Rectangle( 0,0,_bmpDrawerBG_icons.Width,_bmpDrawerBG_icons.Height );
                // The background tile is the theme's drawer_background when one loaded, otherwise
                // the default pattern.
                Utils.DrawImageTile(gr, _bmpDrawerBackground, tr);
                for (int i = 0; i < _bgIconColumns; i++)
                {
                    for (int j = 0; j < _bgIconRows; j++)
                    {
                        int idx = i * _bgIconRows + j;
                        if (idx >= _appIconTags.Length)
                        {
                            break;
                        }
                        // Same cell layout as the shortcut lines, but positions are relative to
                        // the top of the grid bitmap, and titles are drawn without a rounded
                        // background.
                        int x = j * (_bmpDrawerBG_icons.Width / _bgIconRows) + ((_bmpDrawerBG_icons.Width / _bgIconRows) - _appIconTags[idx].Icon.Width) / 2;
                        int y = i * (_bgIconHeight + _bgIconSpaceY);
                        Utils.DrawImage(gr, _appIconTags[idx].Icon, x, y);
                        x = j * (_bmpDrawerBG_icons.Width / _bgIconRows);
                        y = i * (_bgIconHeight + _bgIconSpaceY) + _bgIconHeight;
                        int w = _bmpDrawerBG_icons.Width / _bgIconRows;
                        int h = _bgIconSpaceY - 10;
                        StringFormat stringFormat = new StringFormat();
                        stringFormat.Alignment = StringAlignment.Center;
                        stringFormat.LineAlignment = StringAlignment.Center;                        
                        string title = _appIconTags[idx].Title;
                        Font font = new Font(Resources.ShortCutIcon_FontFace, int.Parse(Resources.ShortCutIcon_FontSize), (FontStyle)int.Parse(Resources.ShortCutIcon_FontStyle));
                        SizeF size = gr.MeasureString(title,
                            font,
                            w,
                            stringFormat);
                        RectangleF tr_app = new RectangleF(x + w / 2 - size.Width / 2,
                            y + h / 2 - size.Height / 2,
                            size.Width,
                            size.Height);
                        SolidBrush brush = new SolidBrush(_shortcutIconBackColor);
                        brush = new SolidBrush(_shortcutIconTextColor);
                        gr.DrawString(title, font, brush, tr_app, stringFormat);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A press below the top of the handle belongs to the drawer and returns true. On the
        /// handle it starts a drag; lower down it starts a grid scroll. Any other press goes to the
        /// indicator.
        /// </summary>
        public bool LButtonDown( int x, int y )
        {
            bool ret = false;
            _lbuttondown_time = Environment.TickCount;
            if( _yOffset < y )
            {
                ret = true;
                _dragStartY = y;
                if (y < (_yOffset + _drawerHandleH))
                {
                    _isDrag = true;
                    return ret;
                }
                // A scroll measures from where the grid was left, so it goes on from there.
                _dragStartY = y + _bgOffset;
                _isScrollDrag = true;
                return ret;
            }
            return _indicator.LButtonDown( x, y );
        }

        /// <summary>
        /// Only the time since the press decides a tap: under 500 ms the release starts the
        /// automatic animation, opening unless the drawer is already fully open. After a longer
        /// hold, Update docks the handle instead.
        /// </summary>
        public bool LButtonUp( int x, int y )
        {
            if( _isDrag )
            {
                _isDrag = false;
                if (Environment.TickCount - _lbuttondown_time < 500)
                {
                    if (_yOffset > 0)
                    {
                        _drawerOpen = AutoTypes.OPEN;
                    }
                    else
                    {
                        _drawerOpen = AutoTypes.CLOSE;
                    }
                    return true;
                }
                return true;
            }
            if ( _isScrollDrag )
            {
                _isScrollDrag = false;
            }
            // Scroll releases and presses outside the drawer are passed on to the indicator.
            return _indicator.LButtonUp( x, y );
        }

        /// <summary>
        /// The hover flag is set when the pointer is over the handle and cleared when it is above
        /// the handle. Moves inside the drawer area are not forwarded to the indicator.
        /// </summary>
        public bool MouseMove( int x, int y )
        {
            bool ret = false;
            if( _yOffset < y )
            {
                ret = true;
                if (y < (_yOffset + _drawerHandleH))
                {
                    _isOnMouse = true;
                }
            }
            else
            {
                _isOnMouse = false;
            }
            if( _isDrag )
            {
                // The handle follows the pointer from its resting position, clamped to the slide
                // range. Example: starting closed at 736 with the press at 760, moving to 460 puts
                // the handle at 436.
                _yOffset = _yOffsetStart + ( y - _dragStartY );
                if( _yOffset < 0 )
                {
                    _yOffset = 0;
                }
                else if( _yOffset > _yOffsetMax )
                {
                    _yOffset = _yOffsetMax;
                }
            }
            if (_isScrollDrag)
            {
                // Dragging up scrolls the grid down. Example: a press at 500 with _bgOffset 40
                // stores 540; moving to 470 gives 70, clamped to _bgOffsetMax.
                _bgOffset = _dragStartY - y;
                if (_bgOffset < 0)
                {
                    _bgOffset = 0;
                }
                else if (_bgOffset > _bgOffsetMax)
                {
                    _bgOffset = _bgOffsetMax;
                }
            }
            if( ret )
            {
                return ret;
            }
            return _indicator.MouseMove( x, y );
        }

        /// <summary>
        /// Clears the hover highlight and lets the indicator drop its own pointer state.
        /// </summary>
        public void MouseLeave()
        {
            _indicator.MouseLeave();
            _isOnMouse = false;
        }
    }
}
