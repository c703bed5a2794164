/*
 * Loads the trash bitmaps from a theme XML and draws them bottom-aligned and horizontally centred
 * on the screen. MouseMove sets _isOnMouse when the pointer is in the bottom band, and Paint reads
 * it to choose between the normal and focus variants. Any bitmap the theme leaves out falls back
 * to built-in resources or to its normal variant. Load must run before Paint or MouseMove, because
 * both read the bitmaps' heights.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Collections;
using System.Xml.Linq;
using System.Windows.Forms;
using WelteVik.Properties;

namespace WelteVik
{
    class Trash
    {
        private int _screenW;
        private int _screenH;

        /// <summary>
        /// Filled by Load from the theme names trash_normal, trash_select, trashbox_bg_normal and
        /// trashbox_bg_select in that order; after Load returns true, none of the four is null.
        /// </summary>
        private Bitmap _bmpTrashBGNormal;
        private Bitmap _bmpTrashBGFocus;
        private Bitmap _bmpTrashIconNormal;
        private Bitmap _bmpTrashIconFocus;
        
        /// <summary>
        /// Written only by MouseMove and read only by Paint.
        /// </summary>
        private bool _isOnMouse = false;

        public Trash(int screenW,int screenH)
        {
            _screenW = screenW;
            _screenH = screenH;

        }

        public void Init()
        {
        }

        public void Paint(Graphics gr)
        {
            // The clip is needed because DrawImage with HCenter centres using the clip bounds'
            // width.
            gr.SetClip(new RectangleF(0,0,_screenW,_screenH));
            if(_isOnMouse)
            {
                // The x argument is replaced by centring, and y bottom-aligns the image, e.g.
                // screen 800 and height 120 give 680. The icon is drawn before the background, so
                // the background covers it where they overlap.
                Utils.DrawImage(gr,_bmpTrashIconFocus,
                                0,_screenH - _bmpTrashIconFocus.Height,Utils.DrawStyle.HCenter);

                Utils.DrawImage(gr,_bmpTrashBGFocus,
                                0,_screenH - _bmpTrashBGFocus.Height,Utils.DrawStyle.HCenter);
            }
            else
            {
                Utils.DrawImage(gr,_bmpTrashIconNormal,
                                0,_screenH - _bmpTrashIconNormal.Height,Utils.DrawStyle.HCenter);

                Utils.DrawImage(gr,_bmpTrashBGNormal,
                                0,_screenH - _bmpTrashBGNormal.Height,Utils.DrawStyle.HCenter);
            }
        }

        public bool Update()
        {
            return true;
        }

        public bool Load(string resource)
        {
            // Cleared first so no bitmap from an earlier theme survives; on a false return all
            // four stay null.
            _bmpTrashBGNormal = null;
            _bmpTrashBGFocus = null;
            _bmpTrashIconNormal = null;
            _bmpTrashIconFocus = null;

            string dir = Path.GetDirectoryName(resource);
            try
            {
                XDocument xdoc = XDocument.Load(resource);
                XElement root = xdoc.Root;
                if(root == null)
                {
                    // An empty root returns false without a message.
                    return false;
                }
                try
                {
                    XAttribute att = null;
                    // Only the first home element is searched. Every child of each screen is
                    // checked, and only trash children are read.
                    XElement ele = root.Element("home");
                    if(ele != null)
                    {
                        IEnumerable<XElement> screens = ele.Elements("screen");
                        foreach(XElement screen in screens)
                        {
                            IEnumerable<XElement> items = screen.Elements();
                            foreach(XElement item in items)
                            {
                                if(item.Name.LocalName.CompareTo("trash") == 0)
                                {
                                    IEnumerable<XElement> trashitems = item.Elements("trash_item");
                                    foreach(XElement trash in trashitems)
                                    {
                                        att = trash.Attribute("name");
                                        if(att != null)
                                        {
                                            string name = att.Value;
                                            att = trash.Attribute("package");
                                            if(att != null)
                                            {
                                                string package = att.Value;
                                                att = trash.Attribute("file");
                                                if(att != null)
                                                {
                                                    string file = att.Value;
                                                    // The bitmap is loaded before its name is checked,
                                                    // so an entry with another name is loaded and then
                                                    // dropped.
                                                    Bitmap bmp = Utils.LoadBmpFromZip(package,file,dir);
                                                    if(bmp != null)
                                                    {
                                                        // If a name repeats, a later entry overwrites the
                                                        // earlier one.
                                                        if(name.CompareTo("trash_normal") == 0)
                                                        {
                                                            _bmpTrashBGNormal = bmp;
                                                        }
                                                        else if(name.CompareTo("trash_select") == 0)
                                                        {
                                                            _bmpTrashBGFocus = bmp;
                                                        }
                                                        else if(name.CompareTo("trashbox_bg_normal") == 0)
                                                        {
                                                            _bmpTrashIconNormal = bmp;
                                                        }
                                                        else if(name.CompareTo("trashbox_bg_select") == 0)
                                                        {
                                                            _bmpTrashIconFocus = bmp;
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
                catch(Exception ex)
                {
                    MessageBox.Show(ex.Message,"Trash");
                    return false;
                }
            }
            catch(Exception e)
            {
                MessageBox.Show(e.Message,"Trash");
                return false;
            }
            // With no normal background, both variants come from resources, replacing any
            // trash_select from the theme; with only a normal background, the focus variant reuses
            // it, so hovering shows no change.
            if(_bmpTrashBGNormal == null)
            {
                _bmpTrashBGNormal = Resources.recycle_background;
                _bmpTrashBGFocus = Resources.recycle_background_focus;
            }
            else if(_bmpTrashBGFocus == null)
            {
                _bmpTrashBGFocus =_bmpTrashBGNormal;
            }

            // The same fallback rule as above, applied to the icon pair.
            if(_bmpTrashIconNormal == null)
            {
                _bmpTrashIconNormal = Resources.icon_recycle;
                _bmpTrashIconFocus = Resources.icon_recycle_focus;
            }
            else if(_bmpTrashIconFocus == null)
            {
                _bmpTrashIconFocus = _bmpTrashIconNormal;
            }
            // True even when every bitmap came from the built-in resources.
            return true;
        }

        /// <summary>
        /// Always false and changes no state; LButtonUp below behaves the same.
        /// </summary>
        public bool LButtonDown(int x,int y)
        {
            return false;
        }

        public bool LButtonUp(int x,int y)
        {
            return false;
        }

        public bool MouseMove(int x,int y)
        {
            // x is ignored, so the band spans the full width. Its height comes from the normal
            // background, e.g. screen 800 and height 120 set the flag for y from 681 to 799.
            if((_screenH - _bmpTrashBGNormal.Height) < y && y < _screenH)
            {
                _isOnMouse = true;
            }
            else
            {
                _isOnMouse = false;
                return false;
            }
            // True only while the pointer is inside the band.
            return true;
        }

        public void MouseLeave()
        {
        }
    }
}
