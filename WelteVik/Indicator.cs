/*
 * Draws a row of page markers for a paged screen and tracks which marker the pointer is over. Load
 * reads marker settings and per-screen normal and select bitmaps from an XML file, fetching images
 * through Utils.LoadBmpFromZip relative to the XML file's folder. Update must then be called with
 * the current page, because it computes the marker size and the starting x positions that Paint
 * and MouseMove use. Paint and MouseMove walk the pages in the same order with the same widths, so
 * a hit found by MouseMove lines up with what Paint drew. Missing bitmaps are replaced with
 * built-in resource images inside GetPageInfo.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Linq;
using System.IO;

namespace WelteVik
{
    class Indicator
    {
        /// <summary>
        /// Screen size given to the constructor; marker positions are computed from it.
        /// </summary>
        private int _screenW;
        private int _screenH;
        /// <summary>
        /// Left edge of the first marker in TOP mode, set by Update so the whole row is centred.
        /// </summary>
        private int _x;
        /// <summary>
        /// BOTTOM mode start x for pages before the current one; Paint and MouseMove jump to _brx
        /// when they reach the current page.
        /// </summary>
        private int _blx;
        private int _brx;
        private int _w;
        /// <summary>
        /// Size of the current page's normal bitmap. Update uses this width for every marker in its
        /// layout math, and MouseMove uses the height as the hit band.
        /// </summary>
        private int _homeW;
        private int _homeH;
        /// <summary>
        /// Index of the page under the pointer, or -1 for none; Paint reads it only in BOTTOM mode,
        /// to draw that page with its select bitmap.
        /// </summary>
        private int _mouseOverPage;
        /// <summary>
        /// Scale factor: 2 for a 640-wide screen, otherwise 1.5. It multiplies the 8-pixel margin,
        /// giving 16 or 12 pixels.
        /// </summary>
        private double _dip;

        public enum EnumMode
        {
            DISABLE = 0,
            TOP,
            BOTTOM,
        };
        /// <summary>
        /// Bitmaps for one screen entry; either may be null, and GetPageInfo substitutes built-in
        /// images for a null one.
        /// </summary>
        private class PageInfo
        {
            public PageInfo()
            {
                BmpNormal = null;
                BmpSelect = null;
            }
            public Bitmap BmpNormal { get; set; }
            public Bitmap BmpSelect { get; set; }
        };
        /// <summary>
        /// Holds one entry per screen element in the XML, including those with index "0", which
        /// PageCount does not count. After the pageMax trim in Load it has at most PageCount + 1
        /// entries, which is why Update compares against CurrentPage + 1.
        /// </summary>
        private List<PageInfo> _pageInfoList = new List<PageInfo>();
        /// <summary>
        /// Set by Load from the first entry's normal bitmap; Load resets it to 0 before parsing.
        /// </summary>
        public int IndicatorHeight { get; set; }
        public bool EnableTop { get; set; }
        public bool EnableBottom { get; set; }
        public bool Enable { get; set; }
        public EnumMode Mode { get; set; }
        public int PageCount { get; set; }
        public int HomePage { get; set; }
        public int CurrentPage { get; set; }
        public int PageMax { get; set; }
        public int PageMin {get;set;}
        /// <summary>
        /// Only the width picks the scale; any width other than exactly 640 gets 1.5.
        /// </summary>
        public Indicator(int w, int h)
        {
            if (w == 640)
            {
                _dip = 2;
            }
            else
            {
                _dip = 1.5;
            }
            _screenW = w;
            _screenH = h;
        }
        public void Paint(Graphics gr)
        {
            if (!Enable)
            {
                return;
            }
            // Also stops drawing before Load has filled the list, since CurrentPage would then be
            // past its end.
            if (_pageInfoList.Count <= CurrentPage)
            {
                return;
            }
            if (Mode == EnumMode.DISABLE)
            {
                return;
            }
            if (Mode == EnumMode.BOTTOM)
            {
                // Example: screen height 480, marker height 16 and scale 1.5 give y = 480 - 16 -
                // 12 = 452.
                int y = _screenH - _homeH - (int)(_dip * 8);
                int x = _blx;
                for (int i = 0; i < PageCount; i++)
                {
                    PageInfo info = GetPageInfo(i, HomePage);
                    Bitmap normal = info.BmpNormal;
                    Bitmap select = info.BmpSelect;
                    // In BOTTOM mode the current page's marker is not drawn. x jumps to _brx so
                    // later pages continue from the right side. With HomePage 0, PageCount 3,
                    // CurrentPage 1, 16-wide markers and a 640 screen, page 0 sits at 48 and page
                    // 2 at 560.
                    if (CurrentPage == i)
                    {
                        x = _brx;
                    }
                    else
                    {
                        if (_mouseOverPage == i)
                        {
                            Utils.DrawImage(gr, select, x, y);
                        }
                        else
                        {
                            Utils.DrawImage(gr, normal, x, y);
                        }
                        // Advances by the normal width even when the select bitmap was drawn,
                        // matching the step MouseMove uses.
                        x += normal.Width;
                    }
                }
            }
            else if (Mode == EnumMode.TOP)
            {
                // Example: the 640-wide scale of 2 puts the row 16 pixels from the top.
                int y = (int)(_dip * 8);
                int x = _x;
                for (int i = 0; i < PageCount; i++)
                {
                    PageInfo info = GetPageInfo(i, HomePage);
                    Bitmap normal = info.BmpNormal;
                    Bitmap select = info.BmpSelect;
                    // TOP mode marks only the current page with the select bitmap; the hovered
                    // page is not highlighted here.
                    if (CurrentPage == i)
                    {
                        Utils.DrawImage(gr, select, x, y);
                        x += select.Width;
                    }
                    else
                    {
                        Utils.DrawImage(gr, normal, x, y);
                        x += normal.Width;
                    }
                }
            }
        }
        /// <summary>
        /// Maps the page index through Utils.Index2pageNo against the last list index, then returns
        /// a fresh copy. Filling in fallback images on the copy leaves the stored entry's null
        /// bitmaps as they are.
        /// </summary>
        private PageInfo GetPageInfo(int page, int home)
        {
            int pageNo = Utils.Index2pageNo(page, _pageInfoList.Count - 1);

            PageInfo info = _pageInfoList[pageNo];
            PageInfo result = new PageInfo();
            result.BmpSelect = info.BmpSelect;
            result.BmpNormal = info.BmpNormal;
                if (result.BmpSelect == null)
            {
                result.BmpSelect = WelteVik.Properties.Resources.indicator_02_focus;
            }
            if (result.BmpNormal == null)
            {
                result.BmpNormal = WelteVik.Properties.Resources.indicator_02;
            }
            return result;
        }
        /// <summary>
        /// Stores CurrentPage even when it then returns false. It returns false unless the list has
        /// more than CurrentPage + 1 entries; four entries allow CurrentPage up to 2. Layout fields
        /// are recomputed only on success.
        /// </summary>
        public bool Update(int currentPageIndex)
        {
            CurrentPage = currentPageIndex;
            if (_pageInfoList.Count <= CurrentPage + 1)
            {
                return false;
            }
            PageInfo info = GetPageInfo(CurrentPage, HomePage);
            _homeW = info.BmpNormal.Width;
            _homeH = info.BmpNormal.Height;
            // Centres PageCount markers of width _homeW. Example: 640 wide, 16-pixel markers, 3
            // pages gives (640 - 48) / 2 = 296.
            _x = (_screenW - (_homeW + (PageCount - 1) * _homeW))/ 2;
            // Shifts left by one marker per page before HomePage. Example: HomePage 0 gives 48;
            // HomePage 1 with 16-pixel markers gives 32.
            _blx = 48 - (HomePage * _homeW);
            // Equals _screenW - 48 minus one marker per page after HomePage. Example: 640 wide, 3
            // pages, HomePage 0 and 16-pixel markers give 640 - 48 - 32 = 560.
            _brx = _screenW - 96 + 48 - ((PageCount - 1 - HomePage) * _homeW);
            _w = 0;
            for (int i = 0; i < PageCount; i++)
            {
                info = GetPageInfo(i, HomePage);
                _w += info.BmpNormal.Width;
            }
            return true;
        }
        /// <summary>
        /// Resets every setting to its default before parsing. On any exception it shows a message
        /// box and returns false, keeping whatever values the parse had set by then. pageMax above
        /// 0 overrides the counted page total.
        /// </summary>
        public bool Load(string resource, int pageMax)
        {
            _pageInfoList.Clear();
            IndicatorHeight = 0;
            Enable = true;
            PageCount = 3;
            PageMax = 3;
            PageMin = 1;
            HomePage = 0;
            CurrentPage = 1;
            EnableTop = true;
            EnableBottom = true;
            _mouseOverPage = -1;

            Mode = EnumMode.TOP;

            // Package files named in the XML are looked up relative to this folder.
            string dir = Path.GetDirectoryName(resource);
            try
            {
                XDocument xdoc = XDocument.Load(resource);
                XElement root = xdoc.Root;
                // A missing root or a missing home element is thrown as an exception and reported
                // by the catch blocks below.
                if (root == null)
                {
                    throw new Exception("XML Syntax Error");
                }
                try
                {
                    XAttribute attr = null;
                    XElement home = root.Element("home");
                    if (home == null)
                    {
                        throw new Exception("XML Syntax Error");
                    }
                    // The permission block is optional; only the exact value "false" turns off the
                    // top or bottom setting, and any other value leaves it on.
                    XElement permission = home.Element("permission");
                    if (permission != null)
                    {
                        XElement indicator = permission.Element("permission_indicator");
                        if (indicator != null)
                        {
                            attr = indicator.Attribute("top");
                            if (attr != null)
                            {
                                if (attr.Value.CompareTo("false") == 0)
                                {
                                    EnableTop = false;
                                }
                            }
                            attr = indicator.Attribute("bottom");
                            if (attr != null)
                            {
                                if (attr.Value.CompareTo("false") == 0)
                                {
                                    EnableBottom = false;
                                }
                            }
                        }
                    }
                    IEnumerable<XElement> screens = home.Elements("screen");
                    // Counting pass: screens whose index is "0" are skipped. A default="true"
                    // screen sets HomePage to its position among the counted screens. Example:
                    // screens with indexes 0, 1, 2, 3 and default on 2 give HomePage 1 and
                    // PageCount 3. If several screens are marked, the last one wins.
                    PageCount = 0;
                    foreach (XElement screen in screens)
                    {
                        attr = screen.Attribute("index");
                        if (attr == null || attr.Value.CompareTo("0") != 0)
                        {
                            attr = screen.Attribute("default");
                            if (attr != null && attr.Value.CompareTo("true") == 0)
                            {
                                HomePage = PageCount;
                            }
                            PageCount++;
                        }
                    }
                    // Second pass over all screens, including index "0" ones. Each entry after the
                    // first starts with the first entry's bitmaps, so a screen without its own
                    // images inherits them.
                    foreach (XElement screen in screens)
                    {
                        PageInfo info = new PageInfo();
                        int index = _pageInfoList.Count;
                        if (index > 0)
                        {
                            info.BmpNormal = _pageInfoList[0].BmpNormal;
                            info.BmpSelect = _pageInfoList[0].BmpSelect;
                        }
                        _pageInfoList.Add(info);
                        {
                            IEnumerable<XElement> elements = screen.Elements();
                            foreach (XElement element in elements)
                            {
                                // Only screen_indicator children are read. An item needs name,
                                // package and file attributes; a name other than normal or select,
                                // or a bitmap that fails to load, is ignored.
                                if (element.Name.LocalName.CompareTo("screen_indicator") == 0)
                                {
                                    IEnumerable<XElement> normals = element.Elements("screen_indicator_item");
                                    foreach (XElement normal in normals)
                                    {
                                        attr = normal.Attribute("name");
                                        if (attr != null)
                                        {
                                            String name = attr.Value;
                                            attr = normal.Attribute("package");
                                            if (attr != null)
                                            {
                                                String package = attr.Value;
                                                attr = normal.Attribute("file");
                                                if (attr != null)
                                                {
                                                    String file = attr.Value;
                                                    Bitmap bitmap = Utils.LoadBmpFromZip(package, file, dir);
                                                    if (bitmap != null)
                                                    {
                                                        if (name.CompareTo("normal") == 0)
                                                        {
                                                            info.BmpNormal = bitmap;
                                                        }
                                                        else if (name.CompareTo("select") == 0)
                                                        {
                                                            info.BmpSelect = bitmap;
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
                }
                catch (Exception ex1)
                {
                    MessageBox.Show(ex1.Message, "Indicartor");
                    return false;
                }
            }
            catch (Exception ex2)
            {
                MessageBox.Show(ex2.Message, "Indicartor");
                return false;
            }
            // Example: pageMax 2 with five list entries sets PageCount to 2 and trims the list to
            // 3 entries.
            if (0 < pageMax)
            {
                PageCount = pageMax;
                while (_pageInfoList.Count > (PageCount + 1))
                {
                    _pageInfoList.RemoveAt(_pageInfoList.Count - 1);
                }
            }
            // Height comes from the first entry's normal image or the built-in one. With no pages,
            // or no screen entries, it stays 0.
            if (0 < PageCount && 0 < _pageInfoList.Count)
            {
                PageInfo info = GetPageInfo(0, 0);
                IndicatorHeight = info.BmpNormal.Height;
            }
            return true;
        }
        /// <summary>
        /// Always returns false without acting on the click; LButtonUp does the same.
        /// </summary>
        public bool LButtonDown(int x, int y)
        {
            return false;
        }
        public bool LButtonUp(int x, int y)
        {
            return false;
        }
        /// <summary>
        /// Returns true whenever y falls inside the marker band, even if no marker is under the
        /// pointer, in which case _mouseOverPage is -1. Outside the band it clears the hover and
        /// returns false. Bounds are strict, so a pixel exactly on an edge counts as outside.
        /// </summary>
        public bool MouseMove(int x, int y)
        {
            if (_pageInfoList.Count <= CurrentPage)
            {
                return false;
            }
            if (Mode == EnumMode.TOP)
            {
                // The TOP hit band is measured from y 0 up to the marker height.
                if ((0 < y) && (y < _homeH))
                {
                    _mouseOverPage = -1;
                    int bx = _x;
                    for (int i = 0; i < PageCount; i++)
                    {
                        PageInfo info = GetPageInfo(i, HomePage);
                        Bitmap mouseOver = info.BmpNormal;
                        int ex = mouseOver.Width + bx;
                        if ((bx < x) && (x < ex))
                        {
                            _mouseOverPage = i;
                            break;
                        }
                        bx = ex;
                    }
                    return true;
                }
            }
            else if (Mode == EnumMode.BOTTOM)
            {
                // The band sits _dip * 8 above the bottom edge, where Paint draws the markers.
                if ((_screenH - _homeH - (int)(_dip * 8) < y) && (y < _screenH - (int)(_dip * 8)))
                {
                    _mouseOverPage = -1;
                    int bx = _blx;
                    for (int i = 0; i < PageCount; i++)
                    {
                        // Skips the current page and jumps to _brx, mirroring the BOTTOM branch of
                        // Paint so that hit areas match the drawn markers.
                        if (i == CurrentPage)
                        {
                            bx = _brx;
                            continue;
                        }
                        PageInfo info = GetPageInfo(i, HomePage);
                        Bitmap mouseOver = info.BmpNormal;
                        int ex = mouseOver.Width + bx;
                        if ((bx < x) && (x < ex))
                        {
                            _mouseOverPage = i;
                            break;
                        }
                        bx = ex;
                    }
                    return true;
                }
            }
            _mouseOverPage = -1;
            return false;
        }
        /// <summary>
        /// Clearing the hover makes the next BOTTOM-mode Paint draw every marker with its normal
        /// bitmap.
        /// </summary>
        public void MouseLeave()
        {
            _mouseOverPage = -1;
        }
    }
}
