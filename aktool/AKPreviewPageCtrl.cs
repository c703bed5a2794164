/*
 * Paints a toolbar strip of numbered page boxes laid out around a centre page. The centre page is
 * 1, with odd page numbers to the right and even ones to the left. Each box shows whether it is
 * the current page, the home page or a page above PageMax. Setting any of PageCount, Current,
 * Desktop or PageMax to a new value triggers a repaint, and PageCount also resizes the strip.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace aktool
{
	public class AKPreviewPageCtrl : ToolStripLabel
	{
		private const int _boxW = 15;
		private const int _boxH = 15;
		private const int _homeW = 15;
		private const int _homeH = 2;
		private const int _boxSpace = 2;
		
		private int _pageCount;
		public int PageCount
		{
			get
			{
				return _pageCount;
			}
			set
			{
				if (_pageCount != value)
				{
					_pageCount = value;
					// Equals 4 + 17 per page, with 2 pixels of margin on each side and a 15-pixel
					// box plus 2-pixel gap for each page; 5 pages give 89.
					Width = 2 + 2 + 2*_pageCount + 15 * _pageCount;
					Invalidate();
				}
			}
		}
		
		private int _desktop;
		public int Desktop
		{
			get
			{
				return _desktop;
			}
			set
			{
				if (_desktop != value)
				{
					_desktop = value;
					Invalidate();
				}
			}
		}
		
		private int _current;
		public int Current
		{
			get
			{
				return _current;
			}
			set
			{
				if (_current != value)
				{
					_current = value;
					Invalidate();
				}
			}
		}
		
		private int _pageMax;
		public int PageMax
		{
			get
			{
				return _pageMax;
			}
			set
			{
				if (_pageMax != value)
				{
					_pageMax = value;
					Invalidate();
				}
			}
		}
		
		public int PageMin;
		
		public AKPreviewPageCtrl()
		{
			PageCount = 5;
			PageMax = 2;
			PageMin = 2;
			Current = 2;
			Desktop = 2;
			Width = 4 + 17 * _pageCount;
		}
		
		public void Init(int pageCount, int current, int home, int max, int min)
		{
			PageCount = pageCount;
			PageMax = max;
			PageMin = min;
			Current = current;
			Desktop = home;
		}
			
	    /// <summary>
	    /// Maps a box position to its page number. For pageCount 5 the centre index is 2 and gets
	    /// 1, indexes 3 and 4 get 3 and 5, and indexes 0 and 1 get 4 and 2, so the row reads 4 2 1
	    /// 3 5.
	    /// </summary>
	    public static int index2pageNo(int index, int pageCount) {
	        if (index == (pageCount - 1) / 2) {
	            return 1;
	        }
	        if (index >= (pageCount + 1) / 2) {
	            return (index - (pageCount - 1) / 2) * 2 + 1;
	        }
	        return pageCount - 1 - 2 * index;
	    }
		
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			
			e.Graphics.FillRectangle(Brushes.LemonChiffon, 0, 0, Width, Height);
			
        	e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
        	for (int i = 0; i < PageCount; ++i) {
				// Offsets the box index so it can be compared with Current and Desktop; with
				// PageCount 5 and PageMax 2 the offset is (5-2)/2 = 1, so box 3 has no = 2.
				int no = i - (PageCount - PageMax)/2;
				
		        // Boxes start 17 pixels apart, and the home bar sits just under each box at y 19.
		        Rectangle rcBox = new Rectangle(2 + 17*i, 2, _boxW, _boxH);
		        Rectangle rcHome = new Rectangle(2 + 17*i, 19, _homeW, _homeH);
        	    // The current-page double border takes precedence over the colour for pages above
        	    // PageMax.
        	    if (Current == no) {
        	        e.Graphics.DrawRectangle(Pens.Tomato, rcBox);
        	        e.Graphics.DrawRectangle(Pens.Tomato, Rectangle.Inflate(rcBox, -1, -1));
        	    } else if (index2pageNo(i, PageCount) >= PageMax + 1) {
        	        e.Graphics.DrawRectangle(Pens.BurlyWood, rcBox);
        	    } else {
        	        e.Graphics.DrawRectangle(Pens.Black, rcBox);
        	    }
        	    if (Desktop == no) {
        	        e.Graphics.FillRectangle(Brushes.DodgerBlue, rcHome);
        	    }
        	    // Shifts the label one pixel right inside the box.
        	    rcBox.X += 1;
        	    e.Graphics.DrawString(String.Format("{0}", index2pageNo(i, PageCount)), new Font("Arial", 9, FontStyle.Bold), Brushes.Black, rcBox);
        	}
		}
	}
}
