/*
 * Represents one editable node of a cubic Bezier spline. The node's handles are stored relative to
 * the node, and its position on the canvas lives in the translation of a draw element's matrix.
 * The constructor moves the given point into that matrix and installs paint, selected-paint and
 * hit-region callbacks that draw an 8-pixel dot in device space. World positions of the node and
 * its handles are read by passing the local vectors through that matrix, either as Bezier handles
 * or as Hermite tangents three times as long. Handle edits write local Y values in place, and a
 * nested converter lets the node expand in a property grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace Calrato.Japan.Windows.AcControls.StructuredGraphics {
	/// <summary>
	/// 曲線を描く点をあらわすクラスです。
	/// </summary>
	[TypeConverter(typeof(AcSplinePointConverter))]
	public class AcSplinePoint {

		/// <summary>
		/// ベジェ曲線を構成する制御点。
		/// </summary>
		[Browsable(false)]
		public Ac2DVector Point { get; set; }

		/// <summary>
		/// ベジェ曲線を構成する制御点の、一つ目の接線を決める点。
		/// </summary>
		[Browsable(false)]
		public Ac2DVector TangentFirst { get; set; }
		/// <summary>
		/// ベジェ曲線を構成する制御点の、二つ目の接線を決める点。
		/// </summary>
		[Browsable(false)]
		public Ac2DVector TangentSecond { get; set; }

		/// <summary>
		/// 二つの接線を結び付けて、それらが常に一線上にあるかどうかを表します。
		/// </summary>
		public bool IsAdjustableDiagonally { get; set; }

		/// <summary>
		/// Setting only stores the value, and the move is applied on the next read. That read
		/// compares the stored value with the copy saved at the previous read and, when they
		/// differ, translates the matrix by the difference and recomputes. For example, with a
		/// translate-only matrix and the node at (10,5), setting (12,4) makes the next read
		/// translate by (2,-1) and return (12,4). With no saved copy or no change, the read just
		/// returns the matrix-mapped point.
		/// </summary>
		public Ac2DVector BezierPoint {
			get {
				if (bezierPoint == null) {
					Ac2DVector tangentFirst, tangentSecond;
					GetBezierParameter(out bezierPoint, out tangentFirst, out tangentSecond);
				} else {
					Ac2DVector point, tangentFirst, tangentSecond;
					GetBezierParameter(out point, out tangentFirst, out tangentSecond);
					
					if (savedBezierPoint != null && !savedBezierPoint.Equals(bezierPoint)) {
						Ac2DVector v = bezierPoint - point;
						drawElementKeeper.Matrix.Translate(
							(float)v.X, (float)v.Y);
						GetBezierParameter(out bezierPoint, out tangentFirst, out tangentSecond);
					} else {
						bezierPoint = point;
					}
				}
				// A clone is kept rather than the returned reference, so a later set can be
				// detected by comparison.
				savedBezierPoint = bezierPoint.Clone();
				return bezierPoint;
			}
			set {
				bezierPoint = value;
			}
		}
		protected Ac2DVector bezierPoint;
		protected Ac2DVector savedBezierPoint;

		/// <summary>
		/// The getter gives the world Y of the first handle. The setter writes the local Y as value
		/// minus the node's world Y, which puts the handle at world Y = value when the matrix only
		/// translates and Point stays at the local origin. X is left unchanged.
		/// </summary>
		public double BezierTangentFirstHeight {
			get {
				Ac2DVector beziePoint, first, second;
				GetBezierParameter(out beziePoint, out first, out second);
				return first.Y;
			}
			set {
				Ac2DVector beziePoint, first, second;
				GetBezierParameter(out beziePoint, out first, out second);
				TangentFirst.Y = value - beziePoint.Y;
			}
		}
		/// <summary>
		/// Mirrors BezierTangentFirstHeight for the second handle.
		/// </summary>
		public double BezierTangentSecondHeight {
			get {
				Ac2DVector beziePoint, first, second;
				GetBezierParameter(out beziePoint, out first, out second);
				return second.Y;
			}
			set {
				Ac2DVector beziePoint, first, second;
				GetBezierParameter(out beziePoint, out first, out second);
				TangentSecond.Y = value - beziePoint.Y;
			}
		}
		/// <summary>
		/// AcDrawElementを取得します。
		/// </summary>
		[Browsable(false)]
		public AcDrawElement DrawElement {
			get { return drawElementKeeper; }
		}
		/// <summary>
		/// AcDrawElementのキャッシュ
		/// </summary>
		protected AcDrawElement drawElementKeeper;

		//  メソッド
		/// <summary>
		/// エルミートパラメータから制御点を生成します。
		/// </summary>
		public static AcSplinePoint CreateHermiteFrom(AcSplineCanvas canvas, Ac2DVector point, Ac2DVector hermiteTangentFirst, Ac2DVector hermiteTangentSecond) {
			// Bezier handles sit at one third of the Hermite tangent vectors. For example, point
			// (10,5) and tangent end (4,2) give the handle (8,4); GetHermiteParameter multiplies
			// by three to get them back.
			AcSplinePoint sp = new AcSplinePoint(canvas, point, point + (hermiteTangentFirst - point) / 3, point + (hermiteTangentSecond - point) / 3);
			// The handles start linked only if they already point in opposite, parallel
			// directions.
			sp.IsAdjustableDiagonally = sp.IsParallelDifferentDirect();
			return sp;
		}
		/// <summary>
		/// 一次エルミートパラメータを用いて、制御点を生成します。
		/// </summary>
		public static AcSplinePoint CreateLinearHermiteFrom(AcSplineCanvas canvas, double preTime, double nextTime, double time, double p0, double t0, double t1) {
			// Time is X and value is Y. Time 5, p0 2, t0 1, t1 3, preTime 2 and nextTime 8 give
			// node (5,2) and Hermite ends (2,1) and (8,5), and GetLinearHermiteParameter returns
			// the same t0 and t1.
			return CreateHermiteFrom(canvas, new Ac2DVector(time, p0), new Ac2DVector(preTime, p0 - t0), new Ac2DVector(nextTime, t1 + p0));
		}

		public AcSplinePoint (AcSplineCanvas canvas, Ac2DVector point, Ac2DVector tangentFirst, Ac2DVector tangentSecond) {
			IsAdjustableDiagonally = true;
			// Vectors are stored relative to point, so Point starts at the local origin and the
			// position itself is held by the matrix translation.
			Point        = point        - point;
			TangentFirst = tangentFirst - point;
			TangentSecond= tangentSecond- point;
			drawElementKeeper = new AcDrawElement();
			drawElementKeeper.Matrix = new System.Drawing.Drawing2D.Matrix();
			drawElementKeeper.Matrix.Translate((float)point.X, (float)point.Y);

			drawElementKeeper.PaintProcess = (grfx) => {
				// The graphics transform is swapped for identity and restored afterwards, so the
				// dot is drawn in device pixels and keeps its size at any zoom while the mapping
				// is done by hand.
				var stach = grfx.Transform;
				
				grfx.Transform = new System.Drawing.Drawing2D.Matrix();

				var mtx = canvas.GetWorldMatrix();
				if (drawElementKeeper != null) {
					// Matrix.Multiply prepends by default, so the element matrix is applied to
					// Point before the canvas world matrix.
					mtx.Multiply(drawElementKeeper.Matrix);
				}
				var myP = getPointRectangle(canvas, mtx * Point);
				using (var brush = new SolidBrush(canvas.SplinePointColor))
				using (var pen = new Pen(canvas.SplinePointFrameColor)) {
					grfx.FillEllipse(brush, myP);
					grfx.DrawEllipse(pen, myP.X, myP.Y, myP.Width, myP.Height);
				}
				
				grfx.Transform = stach;
			};
			// Dragging draws the same dot as normal painting.
			drawElementKeeper.MovingPaintProcess = drawElementKeeper.PaintProcess;
			drawElementKeeper.SelectPaintProcess = (grfx) => {
				var stach = grfx.Transform;
				grfx.Transform = new System.Drawing.Drawing2D.Matrix();

				var mtx = canvas.GetWorldMatrix();
				if (drawElementKeeper != null) {
					mtx.Multiply(drawElementKeeper.Matrix);
				}
				var myP = getPointRectangle(canvas, mtx * Point);
				using (var brush = new SolidBrush(canvas.SplinePointSelectedColor))
				using (var pen = new Pen(canvas.SplinePointFrameColor)) {
					grfx.FillEllipse(brush, myP);
					grfx.DrawEllipse(pen, myP.X, myP.Y, myP.Width, myP.Height);
				}

				grfx.Transform = stach;
			};
			drawElementKeeper.GetRegionProcess = () => {
				var mtx = canvas.GetWorldMatrix();
				if (drawElementKeeper != null) {
					mtx.Multiply(drawElementKeeper.Matrix);
				}
				// The hit region is built from the device-space rectangle, then mapped by the
				// inverse world matrix and then the inverse element matrix, giving a region in the
				// element's local coordinates.
				var myP = new Region(getPointRectangle(canvas, mtx * Point));
				// Cloned so that inverting does not change the element's own matrix.
				var mymtx = drawElementKeeper.Matrix.Clone();
				mymtx.Invert();
				mymtx.Multiply(canvas.GetInversedWorldMatrix());
				myP.Transform(mymtx);

				return myP;
			};
 
		}

		/// <summary>
		/// AcDrawElementが選択されているかどうかの状態を取得します。
		/// </summary>
		public virtual bool IsSelected() {
			return drawElementKeeper.IsSelected;
		}
		/// <summary>
		/// 二つの接線制御点が反対の方向にあり、それが平行になっているかどうかの状態を表します。
		/// </summary>
		public virtual bool IsParallelDifferentDirect() {
			Ac2DVector first, second;
			// Both handles are compared as vectors from Point, and a zero-length handle never
			// counts as parallel.
			first = (TangentFirst - Point);
			second = (TangentSecond - Point);
			double d;
			d = first.GetLength2();
			if (d.Equals(0)) return false;
			d = second.GetLength2();
			if (d.Equals(0)) return false;

			// Vertical and horizontal pairs are decided by sign alone.
			if (first.X.Equals(second.X) && first.X.Equals(0)) {
				return !(Math.Sign(first.Y).Equals(Math.Sign(second.Y)));
			}
			if (first.Y.Equals(second.Y) && first.Y.Equals(0)) {
				return !(Math.Sign(first.X).Equals(Math.Sign(second.X)));
			}

			// Equal component ratios mean the handles are parallel; differing X signs, or equal X
			// signs with differing Y signs, then mean opposite directions. For example, (-2,-1)
			// and (4,2) both give ratio -0.5 and return true, while (2,1) and (4,2) return false.
			// The ratios are compared exactly, so handles that are parallel only up to rounding
			// give false.
			if ((first.X / second.X).Equals(first.Y / second.Y)) {
				if (Math.Sign(first.X).Equals(Math.Sign(second.X))) {
					return !Math.Sign(first.Y).Equals(Math.Sign(second.Y));
				}
				return true;
			}

			return false;
		}
		/// <summary>
		/// AcDrawElement.Matrixを取得します。
		/// </summary>
		public virtual System.Drawing.Drawing2D.Matrix GetAcDrawElementMatrix() {
			// This is the live matrix, so changing it moves the node and both handles.
			return drawElementKeeper.Matrix;
		}
		/// <summary>
		/// 指定したAcDrawElementを参照しているかどうかを取得します。（参照等しさをチェック）
		/// </summary>
		public virtual bool HasDrawElement(AcDrawElement drawElement) {
			return this.drawElementKeeper == drawElement;
		}
		/// <summary>
		/// ベジェ曲線の制御点の位置を取得します。
		/// </summary>
		public virtual void GetBezierParameter(
			out Ac2DVector point, out Ac2DVector tangentFirst, out Ac2DVector tangentSecond) {
			
			// World positions used by BezierPoint and the height properties come from here.
			point		  = drawElementKeeper.Matrix * Point;
			tangentFirst  = drawElementKeeper.Matrix * TangentFirst;
			tangentSecond = drawElementKeeper.Matrix * TangentSecond;
		}
		/// <summary>
		/// エルミート入力して取得する点と接線の座標を取得します。
		/// </summary>
		public virtual void GetHermiteParameter(
			out Ac2DVector point, out Ac2DVector tangentFirst, out Ac2DVector tangentSecond) {
			
			point         = drawElementKeeper.Matrix * Point;
			// Hermite tangent ends are the Bezier handles pushed out to three times their distance
			// from the node, which inverts CreateHermiteFrom.
			tangentFirst  = drawElementKeeper.Matrix * (Point + (TangentFirst  - Point) * 3);
			tangentSecond = drawElementKeeper.Matrix * (Point + (TangentSecond - Point) * 3);
		}
		/// <summary>
		///  一次エルミートパラメータを、逆に制御点から取り出します。
		/// </summary>
		public virtual void GetLinearHermiteParameter(
			out double time, out double p0, out double t0, out double t1) {
			Ac2DVector point, tangentFirst, tangentSecond;
			GetHermiteParameter(out point, out tangentFirst, out tangentSecond);
			time = point.X;
			p0 = point.Y;
			// t0 is measured down to the first tangent end and t1 up to the second, matching how
			// CreateLinearHermiteFrom builds them.
			t0 = point.Y - tangentFirst.Y;
			t1 = tangentSecond.Y - point.Y;
		}

		/// <summary>
		/// 二つの制御線を結び付けて、線が常に一直線になように整えます。
		/// </summary>
		public virtual void AdjustDiagonally(bool isTangentFirstFixed) {
			// Example with the first handle fixed at (-2,-1) from Point and the second at (3,5):
			// the slope of 0.5 gives t.Y = 1.5, so the second handle moves to (3,1.5). The result
			// is collinear but stays on whichever side its X already lies.
			if (isTangentFirstFixed) {
				Ac2DVector t = TangentSecond - Point;
				double len = t.GetLength();
				Ac2DVector first = TangentFirst - Point;
				// If the fixed handle has zero length, the moving handle keeps its own direction.
				// Only its Y is written, so X keeps the moving handle's own position and Y puts it
				// on the fixed handle's line; a vertical handle takes the rescaled direction.
				if (!first.X.Equals(0) && !t.X.Equals(0)) {
					t.Y = first.Y / first.X * t.X;
				} else if (first.GetLength2() > 0) {
					t = (-first).GetNormal() * len;
				}
				TangentSecond.Y = Point.Y + t.Y;
			} else {
				Ac2DVector t = TangentFirst - Point;
				double len = t.GetLength();
				Ac2DVector second = TangentSecond - Point;
				if (!second.X.Equals(0) && !t.X.Equals(0)) {
					t.Y = second.Y / second.X * t.X;
				} else if (second.GetLength2() > 0) {
					t = (-second).GetNormal() * len;
				}
				TangentFirst.Y = Point.Y + t.Y;
			}
		}

		/// <summary>
		/// 点の表示のサイズ.
		/// </summary>
		private const float POINT_EDGE_SIZE = 8;
		/// <summary>
		/// 表示のための四角の領域を取得します。
		/// </summary>
		protected virtual RectangleF getPointRectangle(AcSplineCanvas canvas, Ac2DVector point) {
			// Returns an 8 by 8 square centred on the point, in whatever coordinates the point is
			// given.
			var rect = new RectangleF((float)point.X - POINT_EDGE_SIZE / 2, (float)point.Y - POINT_EDGE_SIZE / 2, POINT_EDGE_SIZE, POINT_EDGE_SIZE);
			return rect;
		}


		/// <summary>
		/// AcSplinePointのコンバータ
		/// </summary>
		public class AcSplinePointConverter : ExpandableObjectConverter {
			public override bool  CanConvertTo  (ITypeDescriptorContext context, Type destinationType) {
				if(destinationType == typeof(AcSplinePoint)) {
					return true;
				}
				return base.CanConvertTo(context, destinationType);
			}
			public override object ConvertTo    (ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
				if(destinationType == typeof(String) && value is AcSplinePoint) {
					// An empty string leaves the property grid row text blank, while the
					// expandable base converter still lists the child properties.
					return "";
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
			
			public override bool CanConvertFrom  (ITypeDescriptorContext context, Type sourceType) {
				if(sourceType == typeof(string)){
					return true;
				}
				return base.CanConvertFrom(context, sourceType);
			}
			public override object ConvertFrom   (ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
				return base.ConvertFrom(context, culture, value);
			}
		}
	}
}
