/*
 * Loads a lock-screen image named in a theme XML file and paints it stretched over the whole
 * screen. While no image is held, Paint fills black and centres a placeholder message taken from
 * resources. Load decides which of the two Paint shows, and a failed Load or one with no matching
 * entry leaves the placeholder. The pointer handlers always return false and change nothing, and
 * Update always returns true.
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
    class LockScreen
    {
        private int _screenH;
        private int _screenW;

        /// <summary>
        /// Null until Load finds a usable lock_screen_image entry; Paint's branch depends only on
        /// this field.
        /// </summary>
        private Bitmap _bmpLockScreen;

        public LockScreen(int w,int h)
        {
            _screenW = w;
            _screenH = h;
        }

        public void Paint(Graphics gr)
        {
            if(_bmpLockScreen == null)
            {
                gr.FillRectangle(Brushes.Black,0,0,_screenW,_screenH);
                // Size and style are parsed from resource strings, so a non-integer value throws
                // FormatException out of Paint; the style integer is cast as FontStyle flags, e.g.
                // 3 gives Bold|Italic.
                Font font = new Font(Resources.LockScreen_FontFace,
                                    Int32.Parse(Resources.LockScreen_FontSize),
                                    (FontStyle)Int32.Parse(Resources.LockScreen_FontStyle));
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;

                gr.DrawString(Resources.LockScreen_UnDefined,font,Brushes.White,
                        new RectangleF(0,0,_screenW,_screenH),sf);
                font.Dispose();
                sf.Dispose();
            }
            else
            {
                // Scaled to exactly the screen size, so an image with another aspect ratio is
                // distorted.
                gr.DrawImage(_bmpLockScreen,0,0,_screenW, _screenH);
            }
        }

        public bool Update()
        {
            return true;
        }

        public bool Load(string resource)
        {
            // The old image is dropped before parsing, so a failed load falls back to the
            // placeholder rather than keeping the previous image.
            if(_bmpLockScreen != null)
            {
                _bmpLockScreen.Dispose();
            }
            _bmpLockScreen = null;
            // Package and file names in the XML are resolved relative to the XML file's own
            // folder.
            string dir = Path.GetDirectoryName(resource);
            try
            {
                XDocument xdoc = XDocument.Load(resource);
                XElement root = xdoc.Root;
                if(root == null)
                {
                    // Caught by the outer handler below, which shows the message and returns
                    // false.
                    throw new Exception("XML Syntax Error");
                }
                try
                {
                    XAttribute att = null;
                    IEnumerable<XElement> others = root.Elements("other");
                    if(others != null)
                    {
                        foreach(XElement ele in others)
                        {
                            IEnumerable<XElement> other_items = ele.Elements("other_item");
                            foreach(XElement item in other_items)
                            {
                                // An item needs name, package and file attributes; if any is
                                // missing, the item is skipped silently.
                                att = item.Attribute("name");
                                if(att != null)
                                {
                                    string name = att.Value;
                                    att = item.Attribute("package");
                                    if(att != null)
                                    {
                                        string package = att.Value;
                                        att = item.Attribute("file");
                                        if(att != null)
                                        {
                                            string file = att.Value;
                                            // Only entries named lock_screen_image are loaded. If
                                            // several match, each successful load disposes and
                                            // replaces the previous one, so the last one wins.
                                            if(name.CompareTo("lock_screen_image") == 0)
                                            {
                                                // Null on any load failure, in which case the image
                                                // held so far is kept.
                                                Bitmap bmp = Utils.LoadBmpFromZip(package,file,dir);
                                                if(bmp != null)
                                                {
                                                    if(_bmpLockScreen != null)
                                                    {
                                                        _bmpLockScreen.Dispose();
                                                    }
                                                    _bmpLockScreen = bmp;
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
                    MessageBox.Show(ex.Message,"LockScreen");
                    return false;
                }
            }
            catch(Exception e)
            {
                MessageBox.Show(e.Message,"LockScreen");
                return false;
            }
            // True does not mean an image was found; a file with no matching entry also returns
            // true.
            return true;

        }

        /// <summary>
        /// This and the other pointer handlers below always return false.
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
            return false;
        }

        public void MouseLeave()
        {
        }
    }
}
