using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;


namespace Calrato.Japan.Windows.AcControls.StructuredGraphics
{
	/// <summary>
	/// ユーザーコントロールのデフォルトのスーパークラスです。
	/// デフォルトの動作は、要素の配置、削除、選択、レイアウトです。
	/// 描画要素等はAcDrawElementクラスを継承してください。
	/// 作成ツール等はAcDrawToolクラスを継承してください。
	/// </summary>
	public class AcGeneralCanvas : UserControl
	{
#region public event
		/// <summary>
		/// AcRectangleElementが作成されたときに発生するイベント
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("矩形要素が作成されたときに発生します。")]
		public event Action<object, AcRectangleElementCreateEventArgs> CreateRectangleElement;

		/// <summary>
		/// CreateRectangleElementイベントを発生させます。
		/// </summary>
		/// <param name="sender">イベントのソースです。</param>
		/// <param name="e">イベントデータです</param>
		public virtual void ThrowCreateRectangleElementEvent(object sender, AcRectangleElementCreateEventArgs e)
		{
			if (CreateRectangleElement != null) CreateRectangleElement(sender, e);
		}

		/// <summary>
		/// AcEllipseElementが作成されたときに発生するイベント
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("楕円要素が作成されたときに発生します。")]
		public event Action<object, AcEllipseElementCreateEventArgs> CreateEllipseElement;

		/// <summary>
		/// CreateEllipseElementイベントを発生させます。
		/// </summary>
		/// <param name="sender">イベントのソースです。</param>
		/// <param name="e">イベントデータです</param>
		public virtual void ThrowCreateEllipseElementEvent(object sender, AcEllipseElementCreateEventArgs e)
		{
			if (CreateEllipseElement != null) CreateEllipseElement(sender, e);
		}

		/// <summary>
		/// AcPolygonElementが作成されたときに発生するイベント
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("ポリゴン要素が作成されたときに発生します。")]
		public event Action<object, AcPolygonElementCreateEventArgs> CreatePolygonElement;

		/// <summary>
		/// CreatePolygonElementイベントを発生させます。
		/// </summary>
		/// <param name="sender">イベントのソースです。</param>
		/// <param name="e">イベントデータです</param>
		public virtual void ThrowCreatePolygonElementEvent(object sender, AcPolygonElementCreateEventArgs e)
		{
			if (CreatePolygonElement != null) CreatePolygonElement(sender, e);
		}
#endregion

#region プロパティ
		/// <summary>
		/// 矩形選択枠の色
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description ("矩形選択枠の色")]
		public Color SelectFrameColor { get; set; }

		/// <summary>
		/// 矩形選択枠の塗りつぶし色
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("矩形選択枠の塗りつぶし色")]
		public Color SelectFrameFillColor { get; set; }

		/// <summary>
		/// 選択要素の囲い色
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("選択要素の囲い色")]
		public Color SelectedItemFrameColor { get; set; }

		/// <summary>
		/// 作成ツールの色
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description ("作成ツールの色")]
		public Color CreateToolColor { get; set; }

		/// <summary>
		/// 作成ツールの背景色
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description ("作成ツールの背景色")]
		public Color CreateToolBackgroundColor { get; set; }

		/// <summary>
		/// 描画のスムーシングモード
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description ("描画のスムーシングモード")]
		public SmoothingMode SmoothingMode { get; set; }

		/// <summary>
		/// 文字描画のレンダリングヒント
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("文字描画のレンダリングヒント")]
		public System.Drawing.Text.TextRenderingHint TextRenderingHint { get; set; }

		/// <summary>
		/// ズーム倍率
		/// 負の数の場合、鏡像変換
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("ズーム倍率")]
		public Ac2DVector ZoomFactor { get; set; }

		/// <summary>
		/// 選択要素に変形コントローラーを表示させるか
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("選択要素に変形コントローラーを表示させるか")]
		public bool HasTransformController { get; set; }

		/// <summary>
		/// DirtyRectを更新するのに、DirtyRect周りに白い四角を表示する
		/// </summary>
		[Browsable(false)]
		public bool DisplayDirtyRectCheck { get; set; }

		/// <summary>
		/// 変形コントローラー左上の色
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("変形コントローラー左上の色")]
		public Color TransformControllerColorTopLeft { get; set; }

		/// <summary>
		/// 変形コントローラー左上の背景色
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("変形コントローラー左上の背景色")]
		public Color TransformControllerBackgroundColorTopLeft { get; set; }

		/// <summary>
		/// 変形コントローラー真中上の色
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("変形コントローラー真中上の色")]
		public Color TransformControllerColorTopCenter { get; set; }

		/// <summary>
		/// 変形コントローラー真中上の背景色
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("変形コントローラー真中上の背景色")]
		public Color TransformControllerBackgroundColorTopCenter { get; set; }

		/// <summary>
		/// 変形コントローラー右上の色
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("変形コントローラー右上の色")]
		public Color TransformControllerColorTopRight { get; set; }

		/// <summary>
		/// 変形コントローラー右上の背景色
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("変形コントローラー右上の背景色")]
		public Color TransformControllerBackgroundColorTopRight { get; set; }

		/// <summary>
		/// 変形コントローラー真中左の色
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("変形コントローラー真中左の色")]
		public Color TransformControllerColorCenterLeft { get; set; }

		/// <summary>
		/// 変形コントローラー真中左の背景色
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("変形コントローラー真中左の背景色")]
		public Color TransformControllerBackgroundColorCenterLeft { get; set; }

		/// <summary>
		/// 変形コントローラー真中右の色
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("変形コントローラー真中右の色")]
		public Color TransformControllerColorCenterRight { get; set; }

		/// <summary>
		/// 変形コントローラー真中右の背景色
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("変形コントローラー真中右の背景色")]
		public Color TransformControllerBackgroundColorCenterRight { get; set; }

		/// <summary>
		/// 変形コントローラー左下の色
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("変形コントローラー左下の色")]
		public Color TransformControllerColorBottomLeft { get; set; }

		/// <summary>
		/// 変形コントローラー左下の背景色
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("変形コントローラー左下の背景色")]
		public Color TransformControllerBackgroundColorBottomLeft { get; set; }

		/// <summary>
		/// 変形コントローラー真中下の色
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("変形コントローラー真中下の色")]
		public Color TransformControllerColorBottomCenter { get; set; }

		/// <summary>
		/// 変形コントローラー真中下の背景色
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("変形コントローラー真中下の背景色")]
		public Color TransformControllerBackgroundColorBottomCenter { get; set; }

		/// <summary>
		/// 変形コントローラー右下の色
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("変形コントローラー右下の色")]
		public Color TransformControllerColorBottomRight { get; set; }

		/// <summary>
		/// 変形コントローラー右下の背景色
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("変形コントローラー右下の背景色")]
		public Color TransformControllerBackgroundColorBottomRight { get; set; }

		/// <summary>
		/// ShiftキーをCtrlキーの動作と同じにするかどうか
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("ShiftキーをCtrlキーの動作と同じにするかどうか")]
		public bool IsShiftKeyToCtrlKey { get; set; }

		/// <summary>
		/// Ctrlキー、Shiftキーを用いた要素選択をするかどうか
		/// CtrlキーもShiftキーも押していない場合には、独立して選択要素の
		/// 切り替えをします。
		/// </summary>
		[Category("AcGeneralCanvas")]
		[Description("Ctrlキー、Shiftキーを用いた要素選択をするかどうか")]
		public bool IsCtrlAndShiftKeySelectElement { get; set; }

#endregion

		/// <summary>
		/// 描画オブジェクトのリスト
		/// </summary>
		public List<AcDrawElement> DrawElements
		{
			get
			{
				// Returns the live list. Adding or removing elements changes what OnPaint draws
				// but requests no repaint.
				return drawElements;
			}
		}

		/// <summary>
		/// 現在の選択ツール
		/// </summary>
		public AcDrawTool CurrentDrawTool
		{
			get
			{
				return currentDrawTool;
			}
		}

#region private fields
		/// <summary>
		/// 描画オブジェクトのリスト
		/// </summary>
		protected List<AcDrawElement> drawElements = new List<AcDrawElement>();
		/// <summary>
		/// 現在の選択ツール
		/// </summary>
		protected AcDrawTool currentDrawTool;
		/// <summary>
		/// 操作ツールのリスト
		/// </summary>
		protected List<AcDrawTool> drawTools = new List<AcDrawTool>();
		/// <summary>
		/// dirtyRectのリスト
		/// </summary>
		protected List<Rectangle> dirtyRects = new List<Rectangle>();
#endregion

		/// <summary>
		/// デフォルトのコンストラクタ
		/// </summary>
		public AcGeneralCanvas()
		{
			// Enables double buffering, which keeps the frequent partial invalidations from
			// flickering.
			InitializeComponent();

			currentDrawTool = null;
			SelectFrameColor = Color.Black;
			// Alpha 128 gives a half-transparent fill, so elements stay visible under the
			// selection frame.
			SelectFrameFillColor = Color.FromArgb(128, 0, 0, 0);
			SelectedItemFrameColor = Color.Black;
			CreateToolColor = Color.Black;
			CreateToolBackgroundColor = Color.FromArgb(128, 255, 255, 255);
			SmoothingMode = SmoothingMode.AntiAlias;
			TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			// (1,1) means no zoom. A negative component mirrors along that axis, and zero must be
			// avoided because the world matrix is inverted.
			ZoomFactor = new Ac2DVector(1, 1);
			HasTransformController = true;
			DisplayDirtyRectCheck = false;
			TransformControllerColorTopLeft = Color.Black;
			TransformControllerBackgroundColorTopLeft = Color.White;
			TransformControllerColorTopCenter = Color.Black;
			TransformControllerBackgroundColorTopCenter = Color.White;
			TransformControllerColorTopRight = Color.Black;
			TransformControllerBackgroundColorTopRight = Color.White;
			TransformControllerColorCenterLeft = Color.Black;
			TransformControllerBackgroundColorCenterLeft = Color.White;
			TransformControllerColorCenterRight = Color.Black;
			TransformControllerBackgroundColorCenterRight = Color.White;
			TransformControllerColorBottomLeft = Color.Black;
			TransformControllerBackgroundColorBottomLeft = Color.White;
			TransformControllerColorBottomCenter = Color.Black;
			TransformControllerBackgroundColorBottomCenter = Color.White;
			TransformControllerColorBottomRight = Color.Black;
			TransformControllerBackgroundColorBottomRight = Color.White;
			IsShiftKeyToCtrlKey = false;
			IsCtrlAndShiftKeySelectElement = true;
		}

		/// <summary>
		/// AcDrawElementの表示領域を無効な矩形として登録します。
		/// </summary>
		/// <param name="element">更新するAcDrawElement</param>
		public virtual void UpdateRect(AcDrawElement element)
		{
			// A null element queues nothing.
			if (element == null)
			{
				return;
			}

			// 更新矩形を求める
			Region region = element.GetRegion();

			// Maps the element's region through the world matrix so the dirty rect is in client
			// pixels, the unit Invalidate expects.
			using (Matrix worldMatrix = GetWorldMatrix())
			{
				region.Transform(worldMatrix);
			}
			Graphics g = this.CreateGraphics();
			// GetBounds needs a Graphics only for its unit. The temporary one and the region are
			// disposed right after.
			RectangleF rect = region.GetBounds(g);
			g.Dispose();
			region.Dispose();

			UpdateRect(rect);
		}

		/// <summary>
		/// Rectangleを無効な矩形として登録します。
		/// </summary>
		/// <param name="rect">更新するRectangle</param>
		public virtual void UpdateRect(RectangleF rect)
		{
			// Each of X, Y, Width and Height is rounded on its own. (0.4,0.4,10.4,10.4) becomes
			// (0,0,10,10), so the right edge can lose up to half a pixel.
			UpdateRect(Rectangle.Round(rect));
		}

		/// <summary>
		/// Rectangleを無効な矩形として登録します。
		/// </summary>
		/// <param name="rect">更新するRectangle</param>
		public virtual void UpdateRect(Rectangle rect)
		{
			// This only queues the rect; nothing is invalidated until UpdateRect() runs.
			// Overlapping or duplicate rects are kept as they are.
			dirtyRects.Add(rect);
		}

		/// <summary>
		/// Regionを無効な矩形として登録します。
		/// </summary>
		/// <param name="region">更新するRegion</param>
		public virtual void UpdateRect(Region region)
		{
			Graphics g = this.CreateGraphics();
			RectangleF rect = region.GetBounds(g);
			g.Dispose();

			UpdateRect(rect);
		}

		/// <summary>
		/// 無効な矩形を算出し、無効、再描画します。
		/// </summary>
		public virtual void UpdateRect()
		{
			foreach (Rectangle rect in dirtyRects)
			{
				Rectangle newrect = rect;

				// The rect grows by 2 pixels on each side, so (10,10,20,20) becomes (8,8,24,24).
				// This covers antialiased edges and the fractions lost by Rectangle.Round.
				newrect.X -= 2;
				newrect.Y -= 2;
				newrect.Width += 4;
				newrect.Height += 4;
				if (DisplayDirtyRectCheck)
				{
					Graphics g = this.CreateGraphics();
					// Debug aid: the area is flashed white just before it is invalidated, so the
					// regions that get redrawn become visible.
					g.FillRectangle(new SolidBrush(Color.White), newrect);
					g.Dispose();
				}

				this.Invalidate(newrect);
			}
			// The queue is emptied after invalidation, so each queued rect is invalidated only
			// once.
			dirtyRects.Clear();
		}

		/// <summary>
		/// 現在のワールド座標変換行列を返します。
		/// </summary>
		/// <returns>現在のワールド座標変換行列</returns>
		public virtual Matrix GetWorldMatrix()
		{
			Matrix matrix = new Matrix();
			matrix.Translate(-this.HorizontalScroll.Value, -this.VerticalScroll.Value);
			// Both calls prepend, so points are scaled first and translated after. With zoom 2 and
			// a horizontal scroll of 100, logic x 80 maps to 80*2-100 = 60 client pixels. Scroll
			// values are therefore in client pixels, not logic units. A zero zoom component makes
			// this matrix non-invertible, which GetInversedWorldMatrix depends on.
			matrix.Scale((float)ZoomFactor.X, (float)ZoomFactor.Y);
			return matrix;
		}

		/// <summary>
		/// 現在のワールド座標変換行列の逆行列を返します。
		/// </summary>
		/// <returns>現在のワールド座標変換行列の逆行列</returns>
		public virtual Matrix GetInversedWorldMatrix()
		{
			Matrix matrix = GetWorldMatrix();
			// GetWorldMatrix builds a new matrix on each call, so inverting in place affects no
			// shared state.
			matrix.Invert();
			return matrix;
		}

		/// <summary>
		/// 要素オブジェクトを再配置します。
		/// </summary>
		/// <param name="element">対象の要素オブジェクト</param>
		/// <param name="matrix">変換行列</param>
		/// <param name="invalidate">即座に再描画を行うかどうか</param>
		public virtual void Transform(AcDrawElement element, Matrix matrix, bool invalidate)
		{
			// The old area is registered before the matrix changes and the new area after, so both
			// the vacated place and the new place get repainted.
			UpdateRect(element);
			element.Matrix = matrix;
			UpdateRect(element);
			// With invalidate false the rects stay queued until the next UpdateRect() call, which
			// lets several moves share one redraw.
			if (invalidate) UpdateRect();
		}


		/// <summary>
		/// 要素オブジェクトを再配置します。
		/// </summary>
		/// <param name="element">対象の要素オブジェクト</param>
		/// <param name="matrix">左から掛けられる変換行列</param>
		/// <param name="invalidate">即座に再描画を行うかどうか</param>
		public virtual void TransformLeftMultiply(AcDrawElement element, Matrix matrix, bool invalidate)
		{
			UpdateRect(element);
			// Cloned so the caller's matrix is left unchanged.
			Matrix m = matrix.Clone();
			// Multiply prepends by default, so the element's own matrix is applied first and the
			// given matrix after it. A translation of (5,0) therefore moves the already placed
			// element 5 units right.
			m.Multiply(element.Matrix);
			element.Matrix = m;
			UpdateRect(element);
			if (invalidate) UpdateRect();
		}

		/// <summary>
		/// AcDrawToolを追加します。
		/// </summary>
		/// <param name="tool">追加するAcDrawTool</param>
		public virtual void AddDrawTool(AcDrawTool tool)
		{
			drawTools.Add(tool);
		}

		/// <summary>
		/// AcDrawToolを削除します。
		/// </summary>
		/// <param name="tool">削除するAcDrawTool</param>
		public virtual void RemoveDrawTool(AcDrawTool tool)
		{
			drawTools.Remove(tool);
		}

		/// <summary>
		/// 指定したインデックスのAcDrawToolを削除します。
		/// </summary>
		/// <param name="index">削除するAcDrawToolのインデックス</param>
		public virtual void RemoveDrawTool(int index)
		{
			drawTools.RemoveAt(index);
		}

		/// <summary>
		/// 現在のAcDrawToolを設定します。
		/// </summary>
		/// <param name="tool">現在のAcDrawTool</param>
		public virtual bool SetCurrentDrawTool(AcDrawTool tool)
		{
			// The tool is matched by reference and must already be registered with AddDrawTool. A
			// null or unregistered tool returns false and leaves the current tool as it is.
			AcDrawTool foundtool = drawTools.Find(delegate(AcDrawTool dt) { return tool == dt; });
			if (foundtool == null)
			{
				return false;
			}

			currentDrawTool = tool;
			// The whole control is invalidated below, so queued dirty rects are dropped rather
			// than processed.
			dirtyRects.Clear();
			this.Invalidate();

			return true;
		}

		/// <summary>
		/// 現在のAcDrawToolを設定します。
		/// </summary>
		/// <param name="index">現在のAcDrawToolのインデックス</param>
		public virtual bool SetCurrentDrawTool(int index)
		{
			// Only indexes past the end return false. A negative index reaches the list indexer,
			// which throws ArgumentOutOfRangeException.
			if (index >= drawTools.Count)
			{
				return false;
			}

			currentDrawTool = drawTools[index];
			dirtyRects.Clear();
			this.Invalidate();

			return true;
		}

		/// <summary>
		/// 指定した要素オブジェクトだけを選択状態にします。
		/// </summary>
		/// <param name="element">対象の要素オブジェクト</param>
		public virtual void SelectOnly(AcDrawElement element)
		{
			// An element that is not in the list, or null, leaves every element unselected. No
			// repaint is requested here.
			drawElements.ForEach(delegate(AcDrawElement de)
				{
					if (de == element)
					{
						de.Select(true);
					}
					else
					{
						de.Select(false);
					}
				});
		}

		/// <summary>
		/// 全要素オブジェクトを非選択状態にします。
		/// </summary>
		public virtual void UnselectAll()
		{
			drawElements.ForEach(delegate(AcDrawElement de) { de.Select(false); });
		}

		/// <summary>
		/// 選択状態の要素オブジェクトの数を返します。
		/// </summary>
		/// <returns>選択状態の要素オブジェクトの数</returns>
		public virtual int GetSelectedDrawElementCount()
		{
			int count = 0;
			drawElements.ForEach(delegate(AcDrawElement de)
				{
					// Elements that are selected but not selectable are not counted.
					// GetSelectedDrawElement applies the same rule.
					if (de.IsSelectable && de.IsSelected)
					{
						count++;
					}
				});

			return count;
		}

		/// <summary>
		/// 選択状態の要素オブジェクトをリストにして返します。
		/// </summary>
		/// <returns>選択状態の要素オブジェクトの配列</returns>
		public virtual List<AcDrawElement> GetSelectedDrawElement()
		{
			// A new list is built on each call, so changing it does not change DrawElements.
			List<AcDrawElement> selectedDrawElements = new List<AcDrawElement>();

			drawElements.ForEach(delegate(AcDrawElement de)
				{
					if (de.IsSelectable && de.IsSelected)
					{
						selectedDrawElements.Add(de);
					}
				});

			return selectedDrawElements;
		}

		/// <summary>
		/// スクリーン座標をウィンドウの論理座標点に変換した座標を返します。
		/// </summary>
		/// <param name="pt">スクリーン座標系</param>
		/// <returns>ウィンドウの論理座標系</returns>
		public virtual Ac2DVector ScreenToLogic(Point pt)
		{
			Point ptwin = this.PointToClient(pt);
			return ClientToLogic(ptwin);
		}

		/// <summary>
		/// クライアント座標をウィンドウの論理座標点に変換した座標を返します。
		/// </summary>
		/// <param name="pt">クライアント座標系</param>
		/// <returns>ウィンドウの論理座標系</returns>
		public virtual Ac2DVector ClientToLogic(Point pt)
		{
			Ac2DVector vector = new Ac2DVector(pt);
			// Reverses the world matrix. With zoom 2 and scroll 100, client x 60 gives logic x 80.
			vector = GetInversedWorldMatrix() * vector;
			return vector;
		}

#region イベントハンドラオーバーライド
		/// <summary>
		/// OnPaintをオーバーライドします。
		/// </summary>
		/// <param name="e">イベントデータ</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Graphics g = e.Graphics;
			SmoothingMode backup_sm = g.SmoothingMode;
			g.SmoothingMode = SmoothingMode;
			System.Drawing.Text.TextRenderingHint backup_th = g.TextRenderingHint;
			g.TextRenderingHint = TextRenderingHint;
			
			Matrix backup_matrix = g.Transform;
			// Elements and the tool paint with the world matrix set, so they draw in logic
			// coordinates.
			g.Transform = GetWorldMatrix();
			// 描画対象をすべて描画
			drawElements.ForEach(delegate(AcDrawElement de) { de.Paint(e.Graphics); });

			if (CurrentDrawTool != null)
			{
				// The tool draws after all elements, so its feedback appears on top. Elements
				// paint in list order, so later ones cover earlier ones.
				CurrentDrawTool.ToolDraw(this, e);
			}

			// The smoothing mode, text hint and transform are restored, so any later drawing on
			// this Graphics sees the original settings.
			g.SmoothingMode = backup_sm;
			g.TextRenderingHint = backup_th;
			g.Transform = backup_matrix;
		}

		/// <summary>
		/// OnMouseDownをオーバーライドします。
		/// </summary>
		/// <param name="e">イベントデータ</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			if (CurrentDrawTool != null)
			{
				CurrentDrawTool.MouseDown(this, e);
			}
		}
		
		/// <summary>
		/// OnMouseDoubleClickをオーバーライドします。
		/// </summary>
		/// <param name="e">イベントデータ</param>
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			
			if (CurrentDrawTool != null)
			{
				CurrentDrawTool.MouseDoubleClick(this, e);
			}
		}
		
		/// <summary>
		/// OnMouseEnterをオーバーライドします。
		/// </summary>
		/// <param name="e">イベントデータ</param>
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			
			if (CurrentDrawTool != null)
			{
				CurrentDrawTool.MouseEnter(this, e);
			}
		}

		/// <summary>
		/// OnMouseHoverをオーバーライドします。
		/// </summary>
		/// <param name="e">イベントデータ</param>
		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover(e);

			if (CurrentDrawTool != null)
			{
				CurrentDrawTool.MouseHover(this, e);
			}
		}

		/// <summary>
		/// OnMouseLeaveをオーバーライドします。
		/// </summary>
		/// <param name="e">イベントデータ</param>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			if (CurrentDrawTool != null)
			{
				CurrentDrawTool.MouseLeave(this, e);
			}
		}

		/// <summary>
		/// OnMouseMoveをオーバーライドします。
		/// </summary>
		/// <param name="e">イベントデータ</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (CurrentDrawTool != null)
			{
				CurrentDrawTool.MouseMove(this, e);
			}
		}

		/// <summary>
		/// OnMouseUpをオーバーライドします。
		/// </summary>
		/// <param name="e">イベントデータ</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			if (CurrentDrawTool != null)
			{
				CurrentDrawTool.MouseUp(this, e);
			}
		}

		/// <summary>
		/// OnMouseWheelをオーバーライドします。
		/// </summary>
		/// <param name="e">イベントデータ</param>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);

			if (CurrentDrawTool != null)
			{
				CurrentDrawTool.MouseWheel(this, e);
			}

			// 再描画
			OnMouseMove(e);
			// The whole control is redrawn after the wheel, because scrolling moves every element
			// on screen. The OnMouseMove call just before passes the current position to the tool
			// again.
			this.Invalidate();
		}

		/// <summary>
		/// OnScrollをオーバーライドします。
		/// </summary>
		/// <param name="se">イベントデータ</param>
		protected override void OnScroll(ScrollEventArgs se)
		{
			base.OnScroll(se);

			// Scrolling changes the translation in the world matrix, so every element moves and a
			// full repaint is needed.
			this.Invalidate();
		}

		/// <summary>
		/// OnKeyDownをオーバーライドします。
		/// </summary>
		/// <param name="e">イベントデータ</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if (CurrentDrawTool != null)
			{
				CurrentDrawTool.KeyDown(this, e);
			}
		}

		/// <summary>
		/// OnKeyUpをオーバーライドします。
		/// </summary>
		/// <param name="e">イベントデータ</param>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);

			if (CurrentDrawTool != null)
			{
				CurrentDrawTool.KeyUp(this, e);
			}
		}
#endregion

		protected override void WndProc(ref Message m)
		{
			const int WM_MOUSEWHEEL = 0x020A;

			switch (m.Msg)
			{
				// With Alt held, the tool gets the wheel directly and base.WndProc is skipped.
				// OnMouseWheel is then not raised, so the forced OnMouseMove and full Invalidate
				// there do not run either.
				case WM_MOUSEWHEEL:
					// altキーが押下された場合
					// ホイールの情報を直接現在のツールに渡す
					if ((ModifierKeys & Keys.Alt) == Keys.Alt && currentDrawTool != null)
					{
						// WParam carries the wheel delta in its high word, and the arithmetic
						// shift keeps its sign, so one notch toward the user arrives as -120.
						// LParam carries the screen x in its low word and y in its high word,
						// which are mapped to client coordinates. Both are read through long, as a
						// 64-bit process may hold values past the int range.
						Point client = PointToClient(new Point((short)(long)m.LParam, (short)((long)m.LParam >> 16)));
						MouseEventArgs e = new MouseEventArgs(MouseButtons.None, 0, client.X, client.Y, (int)(long)m.WParam >> 16);
						currentDrawTool.MouseWheel(this, e);
					}
					else
					{
						// Without Alt the message goes through the base handler, which raises
						// OnMouseWheel.
						base.WndProc(ref m);
					}
					break;
				default:
					base.WndProc(ref m);
					break;
			}
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// AcGeneralCanvas
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.DoubleBuffered = true;
			this.Name = "AcGeneralCanvas";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
