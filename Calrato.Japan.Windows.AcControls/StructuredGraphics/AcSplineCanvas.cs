/*
 * Implements a scrollable, zoomable canvas that keeps a list of spline operators, one of which may
 * be current, and paints a numbered grid with two axes behind them. Operators are created, found
 * by index, name or reference, and removed here, and UpdateDrawElements rebuilds the draw-element
 * list from them afterwards. GetWorldMatrix maps logical coordinates to screen pixels, with the
 * logical origin at the centre of the AutoScrollMinSize area and Y pointing up. recalcGridParam
 * caches axis end points and grid spacing from that matrix, and OnPaint only reads that cache. For
 * that reason the layout methods, and the scroll, wheel, resize and load handlers, all call
 * recalcGridParam after anything that moves or scales the view. The constructor registers three
 * draw tools in a fixed order (select, point create, pan), and the Set...Tool methods pick them by
 * that index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Calrato.Japan.Windows.AcControls.StructuredGraphics
{
	public class AcSplineCanvas : AcGeneralCanvas
	{
		/// <summary>
		/// Backing delegate for AddSplinePointEvent; it stays null while nothing is subscribed,
		/// which is why ThrowAddSplinePointEvent checks it before the call.
		/// </summary>
		private System.Action<object, AcSplinePointEventArgs> addSplinePointHandler;

		private System.Action<object, AcSplinePointEventArgs> changingSplinePointHandler;

		private System.Action<object, AcSplinePointEventArgs> changedSplinePointHandler;

		private System.Action<object, AcSplinePointEventArgs> selchangedSplinePointHandler;

		/// <summary>
		/// List order matters: index lookups use it, hit tests return the first match in it, and
		/// RemoveSplineOperator falls back to its first entry as the new current operator.
		/// </summary>
		protected List<AcSplineOperator> splineOperators;

		/// <summary>
		/// Either null or a member of splineOperators, since the SetCurrentSplineOperator overloads
		/// accept only operators found in the list.
		/// </summary>
		protected AcSplineOperator currentSplineOperator;

		/// <summary>
		/// Five screen-space points filled by recalcGridParam: [0] is the logical origin, [1] and
		/// [2] are the ends of the Y axis, and [3] and [4] are the ends of the X axis. It is null
		/// until recalcGridParam first runs, and GridOriginPoint reads [0].
		/// </summary>
		protected Ac2DVector[] axisPoints;

		/// <summary>
		/// Pixel distance between neighbouring grid lines, held separately for X and Y.
		/// </summary>
		protected Ac2DVector graphicsGrid;

		/// <summary>
		/// Logical units per grid step for X and Y; OnPaint multiplies it by the line index to
		/// produce the label values.
		/// </summary>
		protected Ac2DVector gridScaleFactor;

		private IContainer components;

		[Description("スプラインポイントが追加されたときに発生します。")]
		[Category("AcSplineCanvas")]
		public event Action<object, AcSplinePointEventArgs> AddSplinePointEvent
		{
			// Synchronized add and remove lock on this instance, so concurrent subscribe and
			// unsubscribe calls on the same event cannot overwrite each other's delegate
			// combination.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				addSplinePointHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				addSplinePointHandler -= value;
			}
		}

		/// <summary>
		/// Raises AddSplinePointEvent with the caller's sender and arguments, so the sender seen by
		/// handlers need not be this canvas; it does nothing when no handler is attached.
		/// </summary>
		public virtual void ThrowAddSplinePointEvent(object sender, AcSplinePointEventArgs e)
		{
			if (addSplinePointHandler != null)
			{
				addSplinePointHandler(sender, e);
			}
		}

		[Category("AcSplineCanvas")]
		[Description("スプラインポイント値の変更中に発生します。")]
		public event Action<object, AcSplinePointEventArgs> ChangingSplinePointEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				changingSplinePointHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				changingSplinePointHandler -= value;
			}
		}

		public virtual void ThrowChangingSplinePointEvent(object sender, AcSplinePointEventArgs e)
		{
			if (changingSplinePointHandler != null)
			{
				changingSplinePointHandler(sender, e);
			}
		}

		[Description("スプラインポイントの変更後にに発生します。")]
		[Category("AcSplineCanvas")]
		public event Action<object, AcSplinePointEventArgs> ChangedSplinePointEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				changedSplinePointHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				changedSplinePointHandler -= value;
			}
		}

		public virtual void ThrowChangedSplinePointEvent(object sender, AcSplinePointEventArgs e)
		{
			if (changedSplinePointHandler != null)
			{
				changedSplinePointHandler(sender, e);
			}
		}

		[Category("AcSplineCanvas")]
		[Description("スプラインポイントの選択状態が変更されたときに発生します。")]
		public event Action<object, AcSplinePointEventArgs> SelchangedSplinePointEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				selchangedSplinePointHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				selchangedSplinePointHandler -= value;
			}
		}

		public virtual void ThrowSelchangedSplinePointEvent(object sender, AcSplinePointEventArgs e)
		{
			if (selchangedSplinePointHandler != null)
			{
				selchangedSplinePointHandler(sender, e);
			}
		}

		[Description("選択しているスプラインポイントだけでなく、全てのコントローラーを表示する")]
		[Category("AcSplineCanvas")]
		public bool AllControllerDisplay
		{
			get;
			set;
		}

		[Description("コントローラーをスプラインポイントのX値を越えて配置できないようにするか")]
		[Category("AcSplineCanvas")]
		public bool ControllerInOutConstraint
		{
			get;
			set;
		}

		[Description("スプラインポイントのX値でソートするか")]
		[Category("AcSplineCanvas")]
		public bool IsSortedSplinePoint
		{
			get;
			set;
		}

		[Category("AcSplineCanvas")]
		[Description("グリッド吸着するか")]
		public bool GridSnap
		{
			get;
			set;
		}

		/// <summary>
		/// recalcGridParamInternal uses this as the target pixel spacing between grid lines; a step
		/// whose on-screen span exactly equals it is chosen first.
		/// </summary>
		[Category("AcSplineCanvas")]
		[Description("グリッド表示の最小間隔")]
		public double MinGridSpan
		{
			get;
			set;
		}

		[Category("AcSplineCanvas")]
		[Description("グリッド表示の最大間隔")]
		public double MaxGridSpan
		{
			get;
			set;
		}

		[Category("AcSplineCanvas")]
		[Description("グリッド色")]
		public Color GridColor
		{
			get;
			set;
		}

		[Category("AcSplineCanvas")]
		[Description("スプラインポイント色")]
		public Color SplinePointColor
		{
			get;
			set;
		}

		[Category("AcSplineCanvas")]
		[Description("スプラインポイント選択色")]
		public Color SplinePointSelectedColor
		{
			get;
			set;
		}

		[Category("AcSplineCanvas")]
		[Description("スプラインポイントの枠色")]
		public Color SplinePointFrameColor
		{
			get;
			set;
		}

		[Category("AcSplineCanvas")]
		[Description("コントローラーの色")]
		public Color ControllerColor
		{
			get;
			set;
		}

		[Description("スプラインポイントのX座標を正の値だけにするか")]
		[Category("AcSplineCanvas")]
		public bool IsSplinePointXActive
		{
			get;
			set;
		}

		public AcSplineOperator CurrentSplineOperator => currentSplineOperator;

		public List<AcSplineOperator> SplineOperators => splineOperators;

		/// <summary>
		/// Screen position of the logical origin; it needs axisPoints to have been computed.
		/// </summary>
		public Ac2DVector GridOriginPoint => axisPoints[0];

		public Ac2DVector GridGraphicSpan => graphicsGrid;

		public Ac2DVector GridLogicalSpan => gridScaleFactor;

		public AcSplineCanvas()
		{
			InitializeComponent();
			splineOperators = new List<AcSplineOperator>();
			currentSplineOperator = null;
			AllControllerDisplay = true;
			ControllerInOutConstraint = true;
			IsSortedSplinePoint = true;
			GridSnap = false;
			MinGridSpan = 8.0;
			MaxGridSpan = 12.0;
			GridColor = Color.Black;
			SplinePointColor = Color.White;
			SplinePointSelectedColor = Color.Blue;
			SplinePointFrameColor = Color.Black;
			ControllerColor = Color.Black;
			IsSplinePointXActive = false;
			// The select tool goes at index 0 and becomes the active tool. The point-create tool
			// follows at index 1 and the pan tool at index 2, and the Set...Tool methods depend on
			// exactly these positions.
			AcDrawToolSplineSelect item = new AcDrawToolSplineSelect();
			drawTools.Add(item);
			currentDrawTool = item;
			drawTools.Add(new AcDrawToolSplinePointCreate());
			drawTools.Add(new AcDrawToolSplinePan());
		}

		/// <summary>
		/// The count check skips the switch when the tool slot does not exist. Clearing dirtyRects
		/// before Invalidate makes the next paint cover the whole control, so feedback left by the
		/// previous tool disappears.
		/// </summary>
		public virtual void SetSplineSelectTool()
		{
			if (drawTools.Count > 0)
			{
				currentDrawTool = drawTools[0];
				Cursor = Cursors.Default;
				dirtyRects.Clear();
				Invalidate();
			}
		}

		public virtual void SetSplinePointCreateTool()
		{
			if (drawTools.Count > 1)
			{
				currentDrawTool = drawTools[1];
				Cursor = Cursors.Default;
				dirtyRects.Clear();
				Invalidate();
			}
		}

		/// <summary>
		/// Unlike the other tool setters, this one neither clears dirtyRects nor invalidates; it
		/// only swaps the tool and shows the pan cursor.
		/// </summary>
		public virtual void SetSplinePointPanTool()
		{
			if (drawTools.Count > 2)
			{
				currentDrawTool = drawTools[2];
				Cursor = Cursors.NoMove2D;
			}
		}

		/// <summary>
		/// Passes the mouse-down arguments to the pan tool so panning starts from that press. If
		/// slot 2 does not hold an AcDrawToolSplinePan, the active tool and cursor stay unchanged.
		/// </summary>
		public virtual void SetSplinePointPanTool(MouseEventArgs arg)
		{
			if (drawTools.Count <= 2)
			{
				return;
			}
			AcDrawToolSplinePan acDrawToolSplinePan = drawTools[2] as AcDrawToolSplinePan;
			if (acDrawToolSplinePan != null)
			{
				acDrawToolSplinePan.SetMouseDownEventArgs(arg);
				currentDrawTool = acDrawToolSplinePan;
				Cursor = Cursors.NoMove2D;
			}
		}

		/// <summary>
		/// Operators other than the current one are added with the flag false, and the current
		/// operator is added last with the flag true, so it comes after all the others in the
		/// element list.
		/// </summary>
		public virtual void UpdateDrawElements()
		{
			drawElements.Clear();
			splineOperators.ForEach(so =>
			{
				if (so != currentSplineOperator)
				{
					so.UpdateDrawElement(DrawElements, false);
				}
			});
			if (currentSplineOperator != null)
			{
				currentSplineOperator.UpdateDrawElement(DrawElements, true);
			}
			Invalidate();
		}

		/// <summary>
		/// Names act as unique keys. When an operator with this name already exists, it is returned
		/// unchanged: the pen, curve kind, points, current flag and updateDraw are then all
		/// ignored, and no redraw happens.
		/// </summary>
		public virtual AcSplineOperator CreateSpline(string name, Pen drawLinePen, AcSplineSegment.CurveKind curveKind, List<AcSplinePoint> splinePoints, bool current, bool updateDraw)
		{
			AcSplineOperator result;
			AcSplineOperator existing = splineOperators.Find(so => so.Name == name);
			if (existing != null)
			{
				result = existing;
			}
			else
			{
				AcSplineOperator splineOperator = new AcSplineOperator(this, name, drawLinePen, curveKind, splinePoints);
				splineOperators.Add(splineOperator);
				if (current)
				{
					currentSplineOperator = splineOperator;
				}
				if (updateDraw)
				{
					UpdateDrawElements();
				}
				result = splineOperator;
			}
			return result;
		}

		/// <summary>
		/// Matrix calls prepend, so a point is first scaled by the zoom, with Y negated so that
		/// logical Y points up, and then translated. For example, with a 10000-wide scroll area, a
		/// horizontal scroll value of 4700 and a zero screen offset, logical x 0 lands at pixel
		/// 5000 - 4700 = 300.
		/// </summary>
		public override Matrix GetWorldMatrix()
		{
			Matrix matrix = new Matrix();
			matrix.Translate(-HorizontalScroll.Value + (AutoScrollMinSize.Width >> 1) + (float)GetScreenOffset().X, -VerticalScroll.Value + (AutoScrollMinSize.Height >> 1) + (float)GetScreenOffset().Y);
			matrix.Scale((float)ZoomFactor.X, (float)-ZoomFactor.Y);
			return matrix;
		}

		/// <summary>
		/// Fits the combined geometry of all operators into the client area, with blankRatio
		/// setting how much spare margin surrounds it.
		/// </summary>
		public virtual void AdjustDisplayPosition(double blankRatio)
		{
			RectangleF boundingRectangle = getBoundingRectangle();
			AdjustDisplayPosition(boundingRectangle, blankRatio);
		}

		/// <summary>
		/// After the scroll area is resized for the current zoom, the scroll position is shifted by
		/// half the growth, because the origin sits at the area's centre. For example, a width
		/// going from 4000 to 6000 with an old position of -1500 gives a new position of 1500 +
		/// 1000 = 2500, so the same logical region stays visible. AutoScrollPosition reads back
		/// negative values, hence the negation.
		/// </summary>
		public virtual void AdjustAutoScrollMinSize()
		{
			if (splineOperators.Count <= 0)
			{
				return;
			}
			RectangleF boundingRectangle = getBoundingRectangle();
			Size oldMinSize = AutoScrollMinSize;
			adjustAutoScrollMinSize(boundingRectangle);
			Point oldPosition = AutoScrollPosition;
			AutoScrollPosition = new Point(0, 0);
			AutoScrollPosition = new Point(-oldPosition.X + (AutoScrollMinSize.Width - oldMinSize.Width >> 1), -oldPosition.Y + (AutoScrollMinSize.Height - oldMinSize.Height >> 1));
			recalcGridParam();
		}

		/// <summary>
		/// Each axis is zoomed independently, so the aspect ratio is not kept. For example, a
		/// 400-pixel-wide client, a rect 100 units wide and a blankRatio of 1.25 give a zoom of 400
		/// / 125 = 3.2. The rect must have nonzero width and height for the zoom to be finite;
		/// getBoundingRectangle guarantees at least 1 unit.
		/// </summary>
		public virtual void AdjustDisplayPosition(RectangleF rect, double blankRatio)
		{
			if (splineOperators.Count <= 0)
			{
				return;
			}
			Ac2DVector[] vecs = new Ac2DVector[4]
			{
				new Ac2DVector(rect.Left, rect.Top),
				new Ac2DVector(rect.Right, rect.Top),
				new Ac2DVector(rect.Left, rect.Bottom),
				new Ac2DVector(rect.Right, rect.Bottom)
			};
			double zoomX = ClientRectangle.Width / (rect.Width * blankRatio);
			ZoomFactor = new Ac2DVector(zoomX, ClientRectangle.Height / (rect.Height * blankRatio));
			adjustAutoScrollMinSize(rect);
			// With the scroll position at zero, the world matrix gives content coordinates, so the
			// transformed corners can be turned straight into a scroll position.
			AutoScrollPosition = new Point(0, 0);
			Ac2DVector.TransformVectors(GetWorldMatrix(), vecs);
			// The minimum and maximum are taken over all four corners because the Y flip in the
			// world matrix turns the logical top edge into the screen bottom edge.
			double minX = AcMathUtils.Min(vecs[0].X, vecs[1].X, vecs[2].X, vecs[3].X);
			double maxX = AcMathUtils.Max(vecs[0].X, vecs[1].X, vecs[2].X, vecs[3].X);
			double minY = AcMathUtils.Min(vecs[0].Y, vecs[1].Y, vecs[2].Y, vecs[3].Y);
			double maxY = AcMathUtils.Max(vecs[0].Y, vecs[1].Y, vecs[2].Y, vecs[3].Y);
			RectangleF screenRect = new RectangleF((float)minX, (float)minY, (float)(maxX - minX), (float)(maxY - minY));
			// Scrolls so that the centre of the rect lands at the centre of the client area. For
			// example, a box whose left is 2000 and width is 400, shown in a 400-pixel client,
			// gives a scroll x of 2000.
			int x = (int)Math.Round(screenRect.Left + ((double)screenRect.Width - (double)ClientRectangle.Width) / 2.0);
			int y = (int)Math.Round(screenRect.Top + ((double)screenRect.Height - (double)ClientRectangle.Height) / 2.0);
			AutoScrollPosition = new Point(x, y);
			recalcGridParam();
		}

		/// <summary>
		/// Uses a 10000 by 10000 scroll area and centres its middle, which is where the logical
		/// origin sits, in the view. Subtraction binds tighter than the shift, so a width of 600
		/// gives (10000 - 600) &gt;&gt; 1 = 4700, and the origin appears at pixel 300.
		/// </summary>
		public virtual void InitializeDefaultState()
		{
			AutoScroll = true;
			AutoScrollMinSize = new Size(10000, 10000);
			AutoScrollPosition = new Point(10000 - Size.Width >> 1, 10000 - Size.Height >> 1);
			recalcGridParam();
		}

		/// <summary>
		/// Returns zero here. The value is added to the world-matrix translation and subtracted
		/// from the grid lines in OnPaint, so an override shifts the drawn geometry without moving
		/// the grid.
		/// </summary>
		public virtual Ac2DVector GetScreenOffset()
		{
			return new Ac2DVector(0.0, 0.0);
		}

		/// <summary>
		/// Collects the three vectors from GetBezierParameter for every point of every operator.
		/// For the first point of an operator, [1] is skipped, and for its last point, [2] is
		/// skipped. Width and height are raised to at least 1, so a single point still produces a 1
		/// by 1 rectangle that AdjustDisplayPosition can divide by.
		/// </summary>
		protected virtual RectangleF getBoundingRectangle()
		{
			double minX = double.MaxValue;
			double maxX = double.MinValue;
			double minY = double.MaxValue;
			double maxY = double.MinValue;
			Action<Ac2DVector> action = pt =>
			{
				if (pt.X < minX)
				{
					minX = pt.X;
				}
				if (pt.X > maxX)
				{
					maxX = pt.X;
				}
				if (pt.Y < minY)
				{
					minY = pt.Y;
				}
				if (pt.Y > maxY)
				{
					maxY = pt.Y;
				}
			};
			foreach (AcSplineOperator splineOperator in splineOperators)
			{
				List<AcSplinePoint> splinePoints = splineOperator.GetSplinePoints();
				for (int j = 0; j < splinePoints.Count; j++)
				{
					AcSplinePoint acSplinePoint = splinePoints[j];
					Ac2DVector[] bezier = new Ac2DVector[3];
					acSplinePoint.GetBezierParameter(out bezier[0], out bezier[1], out bezier[2]);
					if (j == 0)
					{
						action(bezier[0]);
						action(bezier[2]);
					}
					else if (j == splinePoints.Count - 1)
					{
						action(bezier[0]);
						action(bezier[1]);
					}
					else
					{
						foreach (Ac2DVector vector in bezier)
						{
							action(vector);
						}
					}
				}
			}
			double width = maxX - minX;
			double height = maxY - minY;
			return new RectangleF((float)minX, (float)minY, (float)((width >= 1.0) ? width : 1.0), (float)((height >= 1.0) ? height : 1.0));
		}

		/// <summary>
		/// For each axis, takes the largest of the rect's two edge distances from the origin and
		/// the visible logical extent, multiplies it by 4 and converts it to pixels. For example, X
		/// from -50 to 150 with a 400-pixel width and zoom 2 gives max(50, 150, 200) * 4 * 2 =
		/// 1600. Odd sizes are rounded up to even, so the &gt;&gt; 1 halving used for the origin is
		/// exact.
		/// </summary>
		protected virtual void adjustAutoScrollMinSize(RectangleF rect)
		{
			double[] extentsX = new double[3]
			{
				Math.Abs(rect.X),
				Math.Abs(rect.X + rect.Width),
				Size.Width / ZoomFactor.X
			};
			int width = (int)(AcMathUtils.Max(extentsX) * 4.0 * ZoomFactor.X);
			int height = (int)(AcMathUtils.Max(Math.Abs(rect.Y), Math.Abs(rect.Y + rect.Height), Size.Height / ZoomFactor.Y) * 4.0 * ZoomFactor.Y);
			if (width % 2 == 1)
			{
				width++;
			}
			if (height % 2 == 1)
			{
				height++;
			}
			AutoScrollMinSize = new Size(width, height);
		}

		/// <summary>
		/// Returns the first match in list order, with isFirst and isLast coming from the operator
		/// that owns the element; when nothing matches, it returns null with both flags false.
		/// </summary>
		public virtual AcSplinePoint FindSplinePoint(AcDrawElement drawElement, out bool isFirst, out bool isLast)
		{
			foreach (AcSplineOperator splineOperator in splineOperators)
			{
				AcSplinePoint acSplinePoint = splineOperator.FindSplinePoint(drawElement, out isFirst, out isLast);
				if (acSplinePoint != null)
				{
					return acSplinePoint;
				}
			}
			isFirst = false;
			isLast = false;
			return null;
		}

		/// <summary>
		/// Unlike RemoveAllSplineOperator, this keeps the current scroll area, zoom and axisPoints
		/// and always redraws.
		/// </summary>
		public virtual void ClearSplineOperator()
		{
			splineOperators.Clear();
			currentSplineOperator = null;
			UpdateDrawElements();
			dirtyRects.Clear();
			Invalidate();
		}

		/// <summary>
		/// Matches by reference only. The draw elements are not rebuilt, so they keep the current
		/// flag from the last UpdateDrawElements.
		/// </summary>
		public virtual bool SetCurrentSplineOperator(AcSplineOperator splineOperator)
		{
			AcSplineOperator acSplineOperator = splineOperators.Find(so => splineOperator == so);
			if (acSplineOperator == null)
			{
				return false;
			}
			currentSplineOperator = acSplineOperator;
			dirtyRects.Clear();
			Invalidate();
			return true;
		}

		public virtual bool SetCurrentSplineOperator(int index)
		{
			AcSplineOperator splineOperator = GetSplineOperator(index);
			if (splineOperator == null)
			{
				return false;
			}
			currentSplineOperator = splineOperator;
			dirtyRects.Clear();
			Invalidate();
			return true;
		}

		public virtual bool SetCurrentSplineOperator(string name)
		{
			AcSplineOperator splineOperator = GetSplineOperator(name);
			if (splineOperator == null)
			{
				return false;
			}
			currentSplineOperator = splineOperator;
			dirtyRects.Clear();
			Invalidate();
			return true;
		}

		/// <summary>
		/// Also discards axisPoints and returns the view to the default 10000 by 10000 scroll area
		/// with the origin centred.
		/// </summary>
		public virtual void RemoveAllSplineOperator(bool updateDraw)
		{
			splineOperators.Clear();
			currentSplineOperator = null;
			axisPoints = null;
			InitializeDefaultState();
			if (updateDraw)
			{
				UpdateDrawElements();
			}
		}

		/// <summary>
		/// When the removed operator was current, the first remaining operator takes its place; if
		/// the list is now empty, current stays null. A null current is replaced by the first
		/// operator even when nothing was removed.
		/// </summary>
		public virtual bool RemoveSplineOperator(AcSplineOperator splineOperator, bool updateDraw)
		{
			if (currentSplineOperator == splineOperator)
			{
				currentSplineOperator = null;
			}
			bool removed = splineOperators.Remove(splineOperator);
			if (currentSplineOperator == null && splineOperators.Count > 0)
			{
				currentSplineOperator = splineOperators[0];
			}
			if (updateDraw)
			{
				UpdateDrawElements();
			}
			return removed;
		}

		public virtual bool RemoveSplineOperator(int index, bool updateDraw)
		{
			if (index < 0 || index >= splineOperators.Count)
			{
				return false;
			}
			return RemoveSplineOperator(splineOperators[index], updateDraw);
		}

		public virtual bool RemoveSplineOperator(string name, bool updateDraw)
		{
			AcSplineOperator splineOperator = splineOperators.Find(so => so.Name == name);
			if (splineOperator == null)
			{
				return false;
			}
			return RemoveSplineOperator(splineOperator, updateDraw);
		}

		public virtual bool IsSelectedSplinePoint()
		{
			if (currentSplineOperator == null)
			{
				return false;
			}
			return currentSplineOperator.IsSelectedSplinePoint();
		}

		/// <summary>
		/// Returns a fresh empty list when there is no current operator; otherwise it returns
		/// whatever list the operator's GetSplinePoints gives.
		/// </summary>
		public virtual List<AcSplinePoint> GetCurrentSplinePoints()
		{
			List<AcSplinePoint> list = new List<AcSplinePoint>();
			if (currentSplineOperator != null)
			{
				list = currentSplineOperator.GetSplinePoints();
			}
			return list;
		}

		public virtual void RemoveSelectedSplinePoint(bool updateDraw)
		{
			if (currentSplineOperator == null)
			{
				return;
			}
			currentSplineOperator.RemoveSelectedSplinePoint();
			if (updateDraw)
			{
				UpdateDrawElements();
			}
		}

		public virtual AcSplineOperator GetSplineOperator(int index)
		{
			if (index < 0 || index >= splineOperators.Count)
			{
				return null;
			}
			return splineOperators[index];
		}

		public virtual AcSplineOperator GetSplineOperator(string name)
		{
			return splineOperators.Find(so => so.Name == name);
		}

		public virtual AcSplineOperator FindSplineOperator(AcDrawElement drawElement, out bool isSplinePoint)
		{
			foreach (AcSplineOperator splineOperator in splineOperators)
			{
				AcSplineSegment acSplineSegment = splineOperator.FindSplineSegment(drawElement);
				if (acSplineSegment != null)
				{
					isSplinePoint = false;
					return splineOperator;
				}
				bool isFirst;
				bool isLast;
				AcSplinePoint acSplinePoint = splineOperator.FindSplinePoint(drawElement, out isFirst, out isLast);
				if (acSplinePoint != null)
				{
					isSplinePoint = true;
					return splineOperator;
				}
			}
			isSplinePoint = false;
			return null;
		}

		/// <summary>
		/// splineOperator must not be null, because it is called directly; the index and name
		/// overloads return null instead when the lookup fails.
		/// </summary>
		public virtual AcSplinePoint AddSplinePoint(Ac2DVector pt, AcSplineSegment.CurveKind segmentKind, AcSplineOperator splineOperator, bool updateDraw)
		{
			AcSplinePoint result = splineOperator.AddSplinePoint(pt, segmentKind);
			if (updateDraw)
			{
				UpdateDrawElements();
			}
			return result;
		}

		public virtual AcSplinePoint AddSplinePoint(Ac2DVector pt, AcSplineSegment.CurveKind segmentKind, int index, bool updateDraw)
		{
			AcSplineOperator splineOperator = GetSplineOperator(index);
			if (splineOperator != null)
			{
				return AddSplinePoint(pt, segmentKind, splineOperator, updateDraw);
			}
			return null;
		}

		public virtual AcSplinePoint AddSplinePoint(Ac2DVector pt, AcSplineSegment.CurveKind segmentKind, string name, bool updateDraw)
		{
			AcSplineOperator splineOperator = GetSplineOperator(name);
			if (splineOperator != null)
			{
				return AddSplinePoint(pt, segmentKind, splineOperator, updateDraw);
			}
			return null;
		}

		/// <summary>
		/// Only the first vector from GetBezierParameter is used for the X range, and each point is
		/// moved by translating its draw element's matrix by the X change alone, so Y never moves.
		/// The method returns without change when there are fewer than two points or when all
		/// points share one X.
		/// </summary>
		public virtual void AdjustWidthAlignLeft(AcSplineOperator splineOperator, double length, bool updateDraw)
		{
			double minX = double.MaxValue;
			double maxX = double.MinValue;
			List<AcSplinePoint> splinePoints = splineOperator.GetSplinePoints();
			if (splinePoints.Count < 2)
			{
				return;
			}
			foreach (AcSplinePoint item in splinePoints)
			{
				Ac2DVector pt;
				Ac2DVector vec;
				item.GetBezierParameter(out pt, out vec, out vec);
				if (pt.X < minX)
				{
					minX = pt.X;
				}
				if (pt.X > maxX)
				{
					maxX = pt.X;
				}
			}
			double span = maxX - minX;
			if (span <= 0.0)
			{
				return;
			}
			// Matrix operations are prepended, so points are moved by -minX, scaled, then moved
			// back. This stretches X about the leftmost point so that the span becomes length.
			// Example: X from 10 to 30 and length 40 give a factor of 2, and a point at 20 moves
			// by +10.
			Matrix matrix = new Matrix();
			matrix.Translate((float)minX, 0f);
			matrix.Scale((float)(length / span), 1f);
			matrix.Translate(-(float)minX, 0f);
			foreach (AcSplinePoint item in splinePoints)
			{
				Ac2DVector pt;
				Ac2DVector vec;
				item.GetBezierParameter(out pt, out vec, out vec);
				Ac2DVector moved = matrix * pt;
				item.DrawElement.Matrix.Translate((float)(moved.X - pt.X), 0f);
			}
			// Linear-constrained operators get their tangent points recomputed, since the points
			// have moved underneath them.
			if (splineOperator.IsLinearConstrained)
			{
				splineOperator.AdjustTangentPointToLinear();
			}
			if (updateDraw)
			{
				UpdateDrawElements();
			}
		}

		/// <summary>
		/// Gathers the selected points of every operator, not only the current one, in list order.
		/// </summary>
		public List<AcSplinePoint> GetSelectedSplinePoint()
		{
			List<AcSplinePoint> list = new List<AcSplinePoint>();
			foreach (AcSplineOperator splineOperator in splineOperators)
			{
				list.AddRange(splineOperator.GetSelectedSplinePoints());
			}
			return list;
		}

		/// <summary>
		/// Consecutive segments share end points, so n segments hold n + 1 points; for example, 3
		/// segments give 4. An operator with no segments counts as 0.
		/// </summary>
		public int GetSplinePointOnCurrentSplineOperator()
		{
			if (currentSplineOperator == null || currentSplineOperator.Segments.Count <= 0)
			{
				return 0;
			}
			return currentSplineOperator.Segments.Count + 1;
		}

		/// <summary>
		/// Counts each segment's InSplinePoint and then the last segment's OutSplinePoint, so every
		/// point is examined exactly once.
		/// </summary>
		public int GetSelectedSplinePointCountOnCurrentSplineOperator()
		{
			if (currentSplineOperator != null && currentSplineOperator.Segments.Count > 0)
			{
				int counter = 0;
				currentSplineOperator.Segments.ForEach(seg =>
				{
					if (seg.InSplinePoint.DrawElement.IsSelected)
					{
						counter++;
					}
				});
				if (currentSplineOperator.Segments[currentSplineOperator.Segments.Count - 1].OutSplinePoint.DrawElement.IsSelected)
				{
					counter++;
				}
				return counter;
			}
			return 0;
		}

		/// <summary>
		/// Scales the client rectangle about a pivot, either the client centre or the mouse
		/// position, converts it to logical coordinates and fits it to the client. A ratio above 1
		/// therefore shows more area and zooms out, while a ratio below 1 zooms in; the logical
		/// point under the pivot stays under it. For example, a 400 by 300 client with ratio 2
		/// about its centre gives corners (-200, -150) and (600, 450). Nothing happens when there
		/// are no operators.
		/// </summary>
		public void Zoom(double ratio, bool isMousePosCenter)
		{
			Point p = PointToClient(Cursor.Position);
			Ac2DVector offset;
			if (!isMousePosCenter)
			{
				offset = new Ac2DVector(ClientRectangle.Width >> 1, ClientRectangle.Height >> 1);
			}
			else
			{
				offset = new Ac2DVector(p.X, p.Y);
			}
			Ac2DVector[] corners = new Ac2DVector[2]
			{
				new Ac2DVector(0.0, 0.0),
				new Ac2DVector(ClientRectangle.Width, ClientRectangle.Height)
			};
			Matrix toPivot = new Matrix();
			toPivot.Translate((float)-offset.X, (float)-offset.Y);
			Ac2DVector.TransformVectors(toPivot, corners);
			Matrix scale = new Matrix();
			scale.Scale((float)ratio, (float)ratio);
			Ac2DVector.TransformVectors(scale, corners);
			Matrix fromPivot = new Matrix();
			fromPivot.Translate((float)offset.X, (float)offset.Y);
			Ac2DVector.TransformVectors(fromPivot, corners);
			Ac2DVector.TransformVectors(GetInversedWorldMatrix(), corners);
			// After the inverse Y flip, the screen top-left corner has the larger logical Y, so
			// the Y values are swapped to give the rectangle a positive height.
			double y = corners[0].Y;
			corners[0].Y = corners[1].Y;
			corners[1].Y = y;
			AdjustDisplayPosition(new RectangleF((float)corners[0].X, (float)corners[0].Y, (float)(corners[1].X - corners[0].X), (float)(corners[1].Y - corners[0].Y)), 1.0);
		}

		/// <summary>
		/// The axis ends start at plus and minus half the scroll-area size, are mapped to the
		/// screen, and are then rebuilt from the origin using the scroll area's half diagonal. When
		/// the area has zero size, only the transformed axis points are stored, and the previous
		/// grid spacing is kept.
		/// </summary>
		protected virtual void recalcGridParam()
		{
			axisPoints = new Ac2DVector[5]
			{
				new Ac2DVector(0.0, 0.0),
				new Ac2DVector(0.0, AutoScrollMinSize.Height >> 1),
				new Ac2DVector(0.0, -(AutoScrollMinSize.Height >> 1)),
				new Ac2DVector(-(AutoScrollMinSize.Width >> 1), 0.0),
				new Ac2DVector(AutoScrollMinSize.Width >> 1, 0.0)
			};
			Ac2DVector.TransformVectors(GetWorldMatrix(), axisPoints);
			if (AutoScrollMinSize.Width == 0 || AutoScrollMinSize.Height == 0)
			{
				return;
			}
			double halfWidth = AutoScrollMinSize.Width / 2.0;
			double halfHeight = AutoScrollMinSize.Height / 2.0;
			double halfDiagonal = Math.Sqrt(halfWidth * halfWidth + halfHeight * halfHeight);
			for (int i = 1; i < axisPoints.Length; i++)
			{
				axisPoints[i] = axisPoints[0] + (axisPoints[i] - axisPoints[0]).GetAdjustedLengthVector(halfDiagonal);
			}
			// Screen size of one logical unit in each direction, which equals the zoom; the
			// absolute value removes the sign that the Y flip introduces.
			Ac2DVector pixelsPerUnit = GetWorldMatrix() * new Ac2DVector(1.0, 1.0) - GetWorldMatrix() * new Ac2DVector(0.0, 0.0);
			double graphicsGridX = Math.Abs(pixelsPerUnit.X);
			double scaleFactorX = 1.0;
			recalcGridParamInternal(ref graphicsGridX, ref scaleFactorX);
			double graphicsGridY = Math.Abs(pixelsPerUnit.Y);
			double scaleFactorY = 1.0;
			recalcGridParamInternal(ref graphicsGridY, ref scaleFactorY);
			graphicsGrid = new Ac2DVector(graphicsGridX, graphicsGridY);
			gridScaleFactor = new Ac2DVector(scaleFactorX, scaleFactorY);
		}

		/// <summary>
		/// Tries a power of 10 and a power of 5 near MinGridSpan / pixelsPerUnit, each as a logical
		/// step. An exact pixel match with MinGridSpan wins; otherwise the smaller step whose span
		/// exceeds MinGridSpan is chosen, or the larger one if neither exceeds it. For example,
		/// MinGridSpan 8 and 3 pixels per unit give candidates 1 (3 px) and 5 (15 px), so the step
		/// is 5 and the spacing is 15 px.
		/// </summary>
		protected virtual void recalcGridParamInternal(ref double graphicsGrid, ref double scaleFactor)
		{
			double pixelsPerUnit = graphicsGrid;
			double log10 = Math.Log(MinGridSpan * 10.0 / graphicsGrid, 10.0);
			double power10 = Math.Pow(10.0, Math.Round(log10) - 1.0);
			double log5 = Math.Log(MinGridSpan * 10.0 / graphicsGrid, 5.0);
			double power5 = Math.Pow(5.0, Math.Round(log5) - 1.0);
			double power10Span = Math.Round(power10 * graphicsGrid);
			double power5Span = Math.Round(power5 * graphicsGrid);
			if (power10Span.Equals(MinGridSpan))
			{
				scaleFactor = power10;
			}
			else if (power5Span.Equals(MinGridSpan))
			{
				scaleFactor = power5;
			}
			else if (power10Span > MinGridSpan)
			{
				if (power5Span > MinGridSpan)
				{
					scaleFactor = ((power10Span < power5Span) ? power10 : power5);
				}
				else
				{
					scaleFactor = power10;
				}
			}
			else if (power5Span > MinGridSpan)
			{
				scaleFactor = power5;
			}
			else
			{
				scaleFactor = ((power10Span > power5Span) ? power10 : power5);
			}
			graphicsGrid = scaleFactor * pixelsPerUnit;
		}

		private void AcSplineCanvas_Load(object sender, EventArgs e)
		{
			recalcGridParam();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics grfx = e.Graphics;
			System.Drawing.Drawing2D.SmoothingMode savedSmoothingMode = grfx.SmoothingMode;
			// The grid is drawn in raw screen coordinates with an identity transform and no
			// smoothing; both settings are restored before the base class paints.
			grfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
			Matrix savedTransform = grfx.Transform;
			grfx.Transform = new Matrix();
			List<AcUtils.AcTuple<double, double>> verticalLabels = new List<AcUtils.AcTuple<double, double>>();
			List<AcUtils.AcTuple<double, double>> horizontalLabels = new List<AcUtils.AcTuple<double, double>>();
			if (axisPoints != null && graphicsGrid != null && gridScaleFactor != null)
			{
				Pen minorPen = new Pen(Color.FromArgb(48, GridColor));
				Pen majorPen = new Pen(GridColor);
				majorPen.Width = 2f;
				Ac2DVector offsetY = new Ac2DVector(0.0, -GetScreenOffset().Y);
				grfx.DrawLine(majorPen, (PointF)(axisPoints[1] + offsetY), (PointF)(axisPoints[2] + offsetY));
				Ac2DVector offsetX = new Ac2DVector(-GetScreenOffset().X, 0.0);
				grfx.DrawLine(majorPen, (PointF)(axisPoints[3] + offsetX), (PointF)(axisPoints[4] + offsetX));
				majorPen.Width = 1f;
				// Walks up and down from the origin in Y. Every tenth line, except the origin, is
				// drawn as a major line, and all others use the translucent pen. Labels are
				// collected here and drawn only after base painting, so they end up above
				// everything else.
				for (int i = 1; i <= 2; i++)
				{
					int count = (int)Math.Round(Math.Abs(axisPoints[i].Y - axisPoints[0].Y + offsetY.Y) / graphicsGrid.Y);
					double sign = Math.Sign(axisPoints[i].Y - axisPoints[0].Y);
					for (int j = 0; j < count; j++)
					{
						Ac2DVector start = axisPoints[3].Clone();
						Ac2DVector end = axisPoints[4].Clone();
						start.Y = end.Y = axisPoints[0].Y + j * sign * graphicsGrid.Y;
						Ac2DVector lineStart = start + offsetX;
						Ac2DVector lineEnd = end + offsetX;
						if (j % 10 == 0)
						{
							if (j != 0)
							{
								grfx.DrawLine(majorPen, (PointF)lineStart, (PointF)lineEnd);
							}
							// Screen Y grows downward, so the sign is negated to make lines above
							// the origin show positive values. For example, 10 steps up with a
							// step of 5 gives a label of 50.
							verticalLabels.Add(new AcUtils.AcTuple<double, double>(j * -sign * gridScaleFactor.Y, start.Y));
						}
						else
						{
							grfx.DrawLine(minorPen, (PointF)lineStart, (PointF)lineEnd);
						}
					}
				}
				for (int i = 3; i <= 4; i++)
				{
					int count = (int)Math.Round(Math.Abs(axisPoints[i].X - axisPoints[0].X + offsetX.X) / graphicsGrid.X);
					double sign = Math.Sign(axisPoints[i].X - axisPoints[0].X);
					for (int j = 0; j < count; j++)
					{
						Ac2DVector start = axisPoints[1].Clone();
						Ac2DVector end = axisPoints[2].Clone();
						start.X = end.X = axisPoints[0].X + j * sign * graphicsGrid.X;
						Ac2DVector lineStart = start + offsetY;
						Ac2DVector lineEnd = end + offsetY;
						if (j % 10 == 0)
						{
							if (j != 0)
							{
								grfx.DrawLine(majorPen, (PointF)lineStart, (PointF)lineEnd);
							}
							horizontalLabels.Add(new AcUtils.AcTuple<double, double>(j * sign * gridScaleFactor.X, start.X));
						}
						else
						{
							grfx.DrawLine(minorPen, (PointF)lineStart, (PointF)lineEnd);
						}
					}
				}
				minorPen.Dispose();
				majorPen.Dispose();
			}
			grfx.SmoothingMode = savedSmoothingMode;
			grfx.Transform = savedTransform;
			base.OnPaint(e);
			grfx.SmoothingMode = SmoothingMode;
			verticalLabels.ForEach(label =>
			{
				// Vertical labels sit at the left edge, centred on their line; horizontal labels
				// are centred on their line along the bottom edge.
				grfx.DrawString(label.Value0.ToString(), Font, new SolidBrush(ForeColor), new PointF(0f, (float)(label.Value1 - (Font.Height >> 1))));
			});
			horizontalLabels.ForEach(label =>
			{
				string text = label.Value0.ToString();
				SizeF textSize = grfx.MeasureString(text, Font);
				grfx.DrawString(text, Font, new SolidBrush(ForeColor), new PointF((float)label.Value1 - textSize.Width / 2f, (float)(ClientRectangle.Height - Font.Height)));
			});
		}

		/// <summary>
		/// Runs after the base class has scrolled for the wheel, so the grid follows the new
		/// position.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			recalcGridParam();
		}

		protected override void OnScroll(ScrollEventArgs e)
		{
			recalcGridParam();
			base.OnScroll(e);
		}

		private void AcSplineCanvas_Resize(object sender, EventArgs e)
		{
			recalcGridParam();
		}

		/// <summary>
		/// The recalculation here happens before base.WndProc applies the message. The OnScroll and
		/// OnMouseWheel overrides, reached while the base class handles it, then recalculate again.
		/// Invalidate repaints the whole control, because every grid line moves when the view
		/// scrolls.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			const int WM_HSCROLL = 0x0114;
			const int WM_VSCROLL = 0x0115;
			const int WM_MOUSEWHEEL = 0x020A;

			switch (m.Msg)
			{
			case WM_HSCROLL:
			case WM_VSCROLL:
			case WM_MOUSEWHEEL:
				recalcGridParam();
				Invalidate();
				break;
			}
			base.WndProc(ref m);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Hooks Load and Resize to handlers that refresh the cached grid geometry.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "AcSplineCanvas";
			this.Load += new EventHandler(AcSplineCanvas_Load);
			this.Resize += new EventHandler(AcSplineCanvas_Resize);
			ResumeLayout(false);
		}
	}
}
