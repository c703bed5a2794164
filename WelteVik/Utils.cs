/*
 * Static helpers that load theme bitmaps from a folder or from a zip archive through Ionic.Zip,
 * draw images at natural size, tiled, stretched or centred, map between page numbers and slot
 * indexes, and fill rounded rectangles. The centred DrawImage takes its sizes from the Graphics
 * clip bounds, so callers set the clip before calling it. Index2pageNo and PageNo2Index are
 * inverses of each other.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.IO;
using Ionic.Zip;


namespace WelteVik
{
    class Utils
    {
        /// <summary>
        /// Flags can be combined; HCenter|VCenter centres on both axes.
        /// </summary>
        [FlagsAttribute]
        public enum DrawStyle
        {
            Regular  = 0x00,
            HCenter = 0x01,
            VCenter = 0x02
        };

        /// <summary>
        /// Tries dir\file first, then the entry base-name\file inside dir\zipFile, e.g. theme.zip
        /// and a.png read entry theme\a.png. Any exception, including a missing archive or entry,
        /// returns null.
        /// </summary>
        public static Bitmap LoadBmpFromZip(string zipFile,string file,string dir)
        {
            try
            {
                string path = dir + "\\" + file;
                if(File.Exists(path))
                {
                    // Read through a stream: a backslash path opens as a file stream under
                    // MONO_IOMAP, but not as a Bitmap path.
                    using(Stream stream = File.OpenRead(path))
                    using(Bitmap srcBmp = new Bitmap(stream))
                    {
                        // The bitmap is copied so the result doesn't depend on the stream, which
                        // closes when the using blocks end; GDI+ needs a bitmap's source stream to
                        // stay open.
                        return new Bitmap(srcBmp);
                    }
                }
                else
                {
                    path = dir + "\\" + zipFile;
                    // Entry names are decoded with the system's default ANSI code page.
                    ZipFile zip = ZipFile.Read(path, new ReadOptions { Encoding = Encoding.Default });
                    using(zip)
                    {
                        zip.ExtractExistingFile = ExtractExistingFileAction.OverwriteSilently;
                        // A missing entry ends in the catch block and yields null.
                        ZipEntry zipEntry = zip[Path.GetFileNameWithoutExtension(zipFile) + "\\" + file];
                        // Left open because the returned Bitmap reads from it for its lifetime.
                        MemoryStream memoryStream = new MemoryStream();
                        zipEntry.Extract(memoryStream);
                        memoryStream.Position = 0;
                        return new Bitmap(memoryStream);
                    }
                }
            }
            catch
            {
                return null;
            }
        }

        public static void DrawImage(Graphics gr,Image image,int x,int y)
        {
            if(image == null)
            {
                return;
            }
            gr.DrawImage(image,x,y,image.Width,image.Height);
        }

        public static void DrawImageTile(Graphics gr,Image image,Rectangle dst)
        {
            if(image == null)
            {
                return;
            }

            // Column count is the ceiling of dst.Width / image.Width, e.g. 100 / 30 gives 4
            // columns, the last one cropped to the remaining 10 pixels. Rows work the same way.
            for(int i = 0;i < dst.Width / image.Width + ((dst.Width % image.Width) == 0 ? 0 : 1);++i)
            {
                int x = dst.X + i * image.Width;
                int width = image.Width;
                // The last column is cropped to the remaining width, and the source rectangle
                // starts at the image's top-left, so the crop keeps the left part.
                if((dst.Width - ( image.Width * i )) < image.Width)
                {
                    width = dst.Width - (image.Width * i);
                }
                for(int j = 0;j < dst.Height / image.Height + ((dst.Height % image.Height) == 0 ? 0 : 1);++j)
                {
                    int y = dst.Y + j * image.Height;
                    int height = image.Height;
                    if((dst.Height - (image.Height * j)) < image.Height)
                    {
                        height = dst.Height - (image.Height * j);
                    }
                    Rectangle drawDestRect = new Rectangle(x,y,width,height);
                    Rectangle drawSourceRect = new Rectangle(0,0,width,height);
                    gr.DrawImage(image,drawDestRect,drawSourceRect,GraphicsUnit.Pixel);
                }
            }
        }

        /// <summary>
        /// Scaled to w by h with no aspect correction.
        /// </summary>
        public static void DrawImageStretch(Graphics gr,Image image,float x,float y,float w,float h)
        {
            if(image == null)
            {
                return;
            }
            gr.DrawImage(image,x,y,w,h);
        }

        public static void DrawImage(Graphics gr,Image image,float x,float y,DrawStyle style)
        {
            if(image == null)
            {
                return;
            }
            RectangleF clipBounds = gr.ClipBounds;
            if((style & DrawStyle.HCenter) != DrawStyle.Regular)
            {
                // The passed x is discarded and the image is centred over the clip's width from 0,
                // e.g. a 480-wide clip and a 100-wide image give 190.
                x = (clipBounds.Width - image.Width) / 2f;
            }
            if((style & DrawStyle.VCenter) != DrawStyle.Regular)
            {
                y = (clipBounds.Height - image.Height) / 2f;
            }
            gr.DrawImage(image,x,y,image.Width,image.Height);
        }

        /// <summary>
        /// Page 1 sits at the middle index, odd pages go to its right and even pages to its left,
        /// the inverse of PageNo2Index. With 5 pages, indexes 0..4 map to pages 4, 2, 1, 3, 5;
        /// with 4 pages, indexes 0..3 map to pages 4, 2, 1, 3.
        /// </summary>
        public static int Index2pageNo(int index,int pageCount)
        {
            if(index == (pageCount / 2))
            {
                return 1;
            }
            else if(index > (pageCount / 2))
            {
                return ((index - (pageCount / 2)) * 2) + 1;
            }
            return ((pageCount / 2) - index) * 2;
        }

        /// <summary>
        /// Odd pages go right of the middle slot and even pages left of it. With 5 pages, page 3
        /// gives 2+2-1=3 and page 4 gives 2-2=0, matching Index2pageNo.
        /// </summary>
        public static int PageNo2Index(int pageNo,int pageCount)
        {
            if(pageNo % 2 == 1)
            {
                return (pageCount / 2) + ((pageNo + 1) / 2) - 1;
            }
            return (pageCount / 2) - (pageNo / 2);
        }

        // Helper Methods
        public static void FillRoundRectangle(Graphics g, RectangleF rect, float r,Brush brush)
        {
            FillRoundRectangle(g,rect.X,rect.Y,rect.Width,rect.Height,r,brush);
        }
        public static void FillRoundRectangle(Graphics g, float x, float y, float w, float h, float r,Brush brush) 
        {
            // 0.5522847… is the usual Bézier control distance for a quarter circle, 4(√2−1)/3,
            // scaled by the radius.
            float biasR = (float)(0.5522847466666668*r);
            GraphicsPath path = new GraphicsPath();
            path.StartFigure();
            // The corners are added clockwise from top-left. GraphicsPath joins consecutive curves
            // with straight edges, and CloseFigure adds the left edge.
            path.AddBezier(x,y+r,x,y+r-biasR,
                            x+r-biasR,y,x+r,y);
            path.AddBezier((x+(w-r)),y,(x+(w-r)+biasR),y,
                            (x+w),(y+r-biasR),(x+w),(y+r));
            path.AddBezier((x+w),(y+(h-r)),(x+w),(y+(h-r)+biasR),
                            (x+(w-r)+biasR),(y+h),(x+w-r),(y+h));
            path.AddBezier((x+r),(y+h),(x+r-biasR),(y+h),
                            x,(y+(h-r)+biasR),x,(y+(h-r)));
            path.CloseFigure();
            g.FillPath(brush,path);
            path.Dispose();
        }
    }
}
