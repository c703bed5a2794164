/*
 * Composes a screen player from a native UI suite object and three overlay components (drawer,
 * trash box and lock screen), and routes painting, per-frame updates and pointer input among them
 * according to Mode. Load must run first. It reads the screen size from the meta XML and creates
 * the suite and overlays at that size. It then parses page limits and per-page wallpaper paths
 * from the resource XML and loads the suite and each overlay, setting Enable only when every step
 * succeeds. Pointer events reach the suite only when the active overlay does not consume them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using CLI_UISuitePlayer;

namespace WelteVik
{
    public class Player
    {
        /// <summary>
        /// Callback signatures handed to the suite through SetSystemExecCB and SetScriptLogCB; each
        /// callback is wrapped by DelegateConverter before the suite receives it.
        /// </summary>
        public delegate void SystemExecMessage(String exec , String param);
        public delegate void ScriptLogMessage(String title , String message);

        private Drawer _drawer;
        private Trash _trash;
        private LockScreen _lockscreen;

        /// <summary>
        /// Allowed page range read from the resource XML's permission_screen element; both reset to
        /// 1 at the start of every Load and keep that value when an attribute is missing or not an
        /// integer.
        /// </summary>
        private int _pageMax = 1;
        private int _pageMin = 1;
        /// <summary>
        /// Screen size in pixels, defaulting to 480 by 800; LoadMetaXml overwrites them, and they
        /// size the suite, the overlays and the black clear in Paint. They are not reset between
        /// loads, so a meta file without a resolution keeps the previous size.
        /// </summary>
        private int _screenW = 480;
        private int _screenH = 800;

        /// <summary>
        /// Set up by Create inside Load; Destroy runs from the finalizer.
        /// </summary>
        private CLI_UISuitePlayer.Player _uisuite = new CLI_UISuitePlayer.Player();

        public enum EnumMode {
            DRAWER    = 0,
            TRASHBOX  = 1,
            LOCK      = 2,
        }

        public enum EnumIndicatorPos
        {
            DISABLE = 0,
            TOP     = 1,
            BOTTOM  = 2,
        }

        public Player()
        {
            // Stays false until Load completes every step.
            Enable = false;
        }

        ~Player()
        {
            _uisuite.Destroy();
        }

        /// <summary>
        /// Clears the whole screen to black, then draws the suite with the drawer or trash overlay
        /// on top; lock mode draws only the lock screen, so the suite is not drawn at all. The
        /// overlays exist only after Load has run.
        /// </summary>
        public void Paint(Graphics gr)
        {
            gr.FillRectangle(Brushes.Black, 0, 0, _screenW, _screenH);

            if (Mode == EnumMode.DRAWER)
            {
                _uisuite.Paint(gr);
                _drawer.Paint(gr);
            }
            else if (Mode == EnumMode.TRASHBOX)
            {
                _uisuite.Paint(gr);
                _trash.Paint(gr);
            }
            else if (Mode == EnumMode.LOCK)
            {
                _lockscreen.Paint(gr);
            }
        }

        public void SetDateTime(DateTime dateTime)
        {
            _uisuite.SetDateTime(dateTime);
        }

        /// <summary>
        /// The suite stores the pointer produced by DelegateConverter, not the delegate itself.
        /// </summary>
        public void SetSystemExecCB(SystemExecMessage cb)
        {
            var pointer = new DelegateConverter<SystemExecMessage>(cb);
            _uisuite.SetSystemExecCB(pointer.getFunctionPointer() );
        }
        public void SetScriptLogCB(ScriptLogMessage cb)
        {
            var pointer = new DelegateConverter<ScriptLogMessage>(cb);
            _uisuite.SetScriptLogCB(pointer.getFunctionPointer());
        }

        public int GetDesktopPageIndex()
        {
            return _uisuite.GetDesktopPageIndex();
        }


        public int GetCurrentPage()
        {
            return _uisuite.GetCurrentPageIndex();
        }

        public void SetCurrentPage(int page)
        {
            _uisuite.SetCurrentPage(page);
        }

        public int GetPageCount()
        {
            return _uisuite.GetPageCount();
        }

        /// <summary>
        /// Return the range parsed by Load, not values from the suite.
        /// </summary>
        public int GetPageMax()
        {
            return _pageMax;
        }

        public int GetPageMin()
        {
            return _pageMin;
        }

        private String GetLapTime(Stopwatch sw)
        {
            long freq = Stopwatch.Frequency;

            return String.Format("{0:f3} Sec", sw.ElapsedTicks / (double)freq);
        }

        /// <summary>
        /// Advances the suite on every call, whatever the mode, then updates only the active
        /// overlay; the drawer receives the suite's current page. Always returns true.
        /// </summary>
        public bool Update()
        {
            _uisuite.Update();

            if ( Mode == EnumMode.DRAWER )
            {
                _drawer.Update(_uisuite.GetCurrentPage() );
            }
            else if ( Mode == EnumMode.TRASHBOX )
            {
                _trash.Update();
            }
            else if ( Mode == EnumMode.LOCK )
            {
                _lockscreen.Update();
            }

            return true;
        }



        /// <summary>
        /// Reads capability/resolution width and height into _screenW and _screenH. A missing
        /// element or attribute, or a value int.Parse rejects, silently keeps the prior size; only
        /// a failed document load or a missing root shows a message box and returns false.
        /// </summary>
        private bool LoadMetaXml(String xml)
        {
            XDocument document = null;
            XElement metaElement;
            try
            {
                document = XDocument.Load(xml);
                metaElement = document.Root;

                if (metaElement == null) throw new Exception("XML Syntax Error");

                try
                {
                    XAttribute attr = null;

                    XElement capabilityElement = metaElement.Element("capability");
                    if (capabilityElement != null)
                    {
                        XElement resolutionElement = capabilityElement.Element("resolution");
                        if (resolutionElement != null)
                        {
                            attr = resolutionElement.Attribute("width");
                            if (attr != null)
                            {
                                try
                                {
                                    _screenW = int.Parse(attr.Value);
                                }
                                catch { }
                            }

                            attr = resolutionElement.Attribute("height");
                            if (attr != null)
                            {
                                try
                                {
                                    _screenH = int.Parse(attr.Value);
                                }
                                catch { }
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message, "Drawer Load Error");
                    return false;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Drawer Load Error");
                return false;
            }
            return true;

        }

        /// <summary>
        /// The meta XML must be read first because the size it sets is passed to Create and the
        /// overlay constructors. Any failure returns false with Enable still false. The pageMax
        /// argument goes to the suite and drawer loads and is separate from the _pageMax limit read
        /// from the XML.
        /// </summary>
        public bool Load(String metaXmlFile, String layoutXmlFile, String resourceXmlFile, int pageMax)
        {
            this.Enable = false;

            if (!LoadMetaXml(metaXmlFile))
            {
                return false;
            }

            XDocument document = null;

            _pageMax = 1;
            _pageMin = 1;

            // UISuiteの生成
            _uisuite.Create(_screenW, _screenH, _screenW);

            _drawer = new Drawer(_screenW, _screenH);
            _trash = new Trash(_screenW, _screenH);
            _lockscreen = new LockScreen(_screenW, _screenH);

            // Each load starts in drawer mode with the indicator at the top; the IndicatorPos
            // setter writes into the new drawer, so it has to follow the drawer's construction.
            this.Mode = EnumMode.DRAWER;
            this.IndicatorPos = EnumIndicatorPos.TOP;

            int pageCount = 1;

            String[] textures = new String[pageCount];

            // Counts only screens not marked index 0, so it is a position among those remaining
            // pages.
            int desktopIndex = 0;
            try
            {
                document = XDocument.Load(resourceXmlFile);

                XElement resourceElement;
                XElement homeElement;
                XElement permissionElement;
                XElement screenElement;

                resourceElement = document.Root;

                if (resourceElement == null) throw new Exception("XML Syntax Error");

                try
                {

                    XAttribute attr;

                    homeElement = resourceElement.Element("home");
                    if ( homeElement == null )
                    {
                        throw new Exception("XML Syntax Error");
                    }

                    permissionElement = homeElement.Element("permission");
                    if ( permissionElement != null )
                    {
                        screenElement = permissionElement.Element("permission_screen");
                        if ( screenElement != null )
                        {
                            attr = screenElement.Attribute("minimum");
                            if (attr != null)
                            {
                                try
                                {
                                    _pageMin = int.Parse(attr.Value);
                                }
                                catch { }
                            }

                            attr = screenElement.Attribute("maximum");
                            if (attr != null)
                            {
                                try
                                {
                                    _pageMax = int.Parse(attr.Value);
                                }
                                catch { }
                            }
                        }
                    }


                    // テクスチャの準備

                    IEnumerable<XElement> screenElements = homeElement.Elements("screen");
                    // Counts screens whose index attribute is absent or not "0". For screens with
                    // index 0, 1 and 2 where the last has default="true", pageCount ends at 2 and
                    // desktopIndex at 1.
                    pageCount = 0;

                    foreach ( XElement element in screenElements )
                    {

                        attr = element.Attribute("index");

                        if ( attr == null ||
                             attr.Value.CompareTo("0") != 0 )
                        {
                            attr = element.Attribute("default");
                            if (attr != null)
                            {
                                if (attr.Value.CompareTo("true") == 0)
                                {
                                    desktopIndex = pageCount;
                                }
                            }
                            pageCount++;
                        }
                    }

                    // One slot beyond pageCount; in the example above the array has 3 entries, and
                    // the loop below fills them in document order, so slot 0 belongs to the
                    // index-0 screen.
                    textures = new String[pageCount+1];

                    int screenIndex = 0;

                    foreach (XElement page  in screenElements)
                    {
                        // A screen without a usable wallpaper item keeps an empty path.
                        textures[screenIndex] = "";

                        IEnumerable<XElement> screen_itemElements = page.Elements("screen_item");
                        foreach (XElement screen_item in screen_itemElements)
                        {

                            attr = screen_item.Attribute("name");
                            if ( attr != null &&
                                 attr.Value.CompareTo("wallpaper") == 0 )
                            {
                                attr = screen_item.Attribute("package");

                                if (attr != null)
                                {
                                    String wallpaperPackage = attr.Value;

                                    attr = screen_item.Attribute("file");
                                    if (attr != null)
                                    {
                                        String wallpaperData = attr.Value;

                                        // Resolved against the layout file's directory: layout
                                        // skin\layout.xml with file wall.png gives skin\wall.png.
                                        // The break keeps only the first wallpaper item that has
                                        // both package and file.
                                        textures[screenIndex] = System.IO.Path.GetDirectoryName(layoutXmlFile) + "\\" + wallpaperData;

                                        break;
                                    }
                                }
                            }
                        }
                        screenIndex++;
                    }
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message, "Player");
                    return false;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Player");
                return false;
            }
            // The count passed matches the array length, pageCount plus one.
            _uisuite.SetTexture(textures,pageCount+1);

            // UISuiteの読み込み
            if ( !_uisuite.Load(layoutXmlFile , resourceXmlFile ,pageCount , desktopIndex ,pageMax) )
                return false;

            // Overlays load after the suite; the first failure returns with Enable still false.
            if ( !_drawer.Load(resourceXmlFile,pageMax))
                return false;

            if ( !_trash.Load(resourceXmlFile) )
                return false;

            if ( !_lockscreen.Load(resourceXmlFile) )
                return false;

            Enable = true;
            return true;
        }

        /// <summary>
        /// Offers the press to the active overlay first, and a true return means the overlay
        /// consumed it. In lock mode, or when the overlay declines, the suite receives it.
        /// </summary>
        public void LButtonDown(int x, int y)
        {
            if (Mode == EnumMode.DRAWER)
            {
                if (_drawer.LButtonDown(x, y))
                    return;
            }else  if (Mode == EnumMode.TRASHBOX)
            {
                if (_trash.LButtonDown(x, y))
                    return;
            }
            _uisuite.LButtonDown(x, y);
        }

        /// <summary>
        /// Same routing as LButtonDown.
        /// </summary>
        public void LButtonUp(int x, int y)
        {
            if (Mode == EnumMode.DRAWER)
            {
                if (_drawer.LButtonUp(x, y))
                    return;
            }
            else if (Mode == EnumMode.TRASHBOX)
            {
                if (_trash.LButtonUp(x, y))
                    return;
            }
            _uisuite.LButtonUp(x, y);
        }

        /// <summary>
        /// Same routing as LButtonDown.
        /// </summary>
        public void MouseMove(int x, int y)
        {

            if (Mode == EnumMode.DRAWER)
            {
                if (_drawer.MouseMove(x, y))
                    return;
            }
            else if (Mode == EnumMode.TRASHBOX)
            {
                if (_trash.MouseMove(x, y))
                    return;
            }
            _uisuite.MouseMove(x, y);
        }

        /// <summary>
        /// Only the overlays are told; the suite receives no leave notice.
        /// </summary>
        public void MouseLeave()
        {
            if (Mode == EnumMode.DRAWER)
            {
                _drawer.MouseLeave();
            }
            else if (Mode == EnumMode.TRASHBOX)
            {
                _trash.MouseLeave();
            }
        }

        public bool Enable { get; set; }

        public EnumMode Mode { get; set; }

        /// <summary>
        /// Stored in the drawer and converted by casting between the two enums, so their numeric
        /// values must stay aligned; usable only after Load has created the drawer.
        /// </summary>
        public EnumIndicatorPos IndicatorPos
        {
            get { return (EnumIndicatorPos)_drawer.IndicatorPos; }
            set { _drawer.IndicatorPos = (Drawer.EnumIndicatorPos)value; }
        }

        /// <summary>
        /// Both indicator flags are read from the drawer.
        /// </summary>
        public bool EnableIndicatorTop
        {
            get { return _drawer.EnableIndicatorTop; }
        }

        public bool EnableIndicatorBottom
        {
            get { return _drawer.EnableIndicatorBottom; }
        }

        public int Width
        {
            get { return _screenW; }
        }

        public int Height
        {
            get { return _screenH; }
        }

    }

}
