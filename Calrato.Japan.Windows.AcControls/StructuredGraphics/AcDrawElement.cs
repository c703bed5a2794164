/*
 * Represents one drawable, hit-testable item whose behaviour comes from delegates rather than
 * subclass code. Its own transform lives in Matrix. Paint and TransformingPaint prepend Matrix to
 * the Graphics transform, call one delegate, then restore the previous transform, and GetRegion
 * applies Matrix to the region its delegate builds. Selection and visibility flags decide whether
 * a paint delegate runs and which one. DecomposeMatrix and SetTransform convert between Matrix and
 * translation, rotation, shear and scale values.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Calrato.Japan.Windows.AcControls.StructuredGraphics
{
    /// <summary>
    /// AcControlsが提供する、描画とヒットテストの管理を行うオブジェクト。
    /// Spline専用ではなく、汎用で設計された。
    /// </summary>
    public class AcDrawElement
    {
        /// <summary>
        /// 座標変換行列を保持するプロパティ。
        /// </summary>
        public Matrix Matrix { get; set; }

        /// <summary>
        /// このAcDrawElementが選択可能かどうかを表すプロパティ。
        /// </summary>
        public bool IsSelectable { get; set; }

        /// <summary>
        /// 描画プロセスを所持するプロパティ。<br />
        /// このAcDrawElementの描画プロセスを記述するプロパティ。<br />
        /// このプロパティにnullが指定されている場合、
        /// [null]　描画プロセスが未定義であると判断し、描画をスキップする。
        /// </summary>
        public Action<Graphics> PaintProcess { get; set; }

        /// <summary>
        /// 選択プロセスを所持するプロパティ。<br />
        /// このAcDrawElementが「選択」された際の描画プロセスを記述するプロパティ。<br />
        /// このプロパティにnullが指定されている場合、
        /// [null]　選択状態での描画プロセスが未定義であると判断し、選択中の描画をスキップする。
        /// </summary>
        public Action<Graphics> SelectPaintProcess { get; set; }

        /// <summary>
        /// 移動中の描画プロセスを所持するプロパティ。<br />
        /// このプロパティにnullが指定されている場合、
        /// [null]　移動中の描画プロセスが未定義であると判断し、描画をスキップする。
        /// </summary>
        public Action<Graphics> MovingPaintProcess { get; set; }

        /// <summary>
        /// このAcDrawElementのRegion取得プロセスを所持するプロパティ。<br/>
        /// このプロパティにnullが指定されている場合、
        /// [null]　Regionの取得プロセスが未定義であると判断し、AcDrawElementは既定のRegionを返す。
        /// </summary>
        public Func<Region> GetRegionProcess { get; set; }

        /// <summary>
        ///  AcDrawElementが移動可能かどうかを表すプロパティ。
        /// </summary>
        public bool IsMovable { get; set; }

        /// <summary>
        /// はじめから宣言されているTagプロパティ。
        /// </summary>
        public object Tag { get; set; }

        // 非公開状態のフラグ
        protected bool isSelected;
        /// <summary>
        /// Read-only from outside; it changes through Select, which leaves it untouched while
        /// IsSelectable is false, or through the protected field in derived classes.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
        }
        /// <summary>
        /// Only Paint checks this flag; TransformingPaint draws regardless of it.
        /// </summary>
        protected bool visible = true;
        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                visible = value;
            }
        }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public AcDrawElement()    // デフォルトコンストラクタを隠れさせないためにあえて記述する。
        {
            Matrix = new Matrix();
            IsSelectable = true;

            PaintProcess = null;
            SelectPaintProcess = null;
            MovingPaintProcess = null;
            GetRegionProcess = null;

            IsMovable = true;
        }

        public virtual void Show()
        {
            visible = true;
        }
        public virtual void Hide()
        {
            visible = false;
        }

        /// <summary>
        /// 座標変換行列を移動成分、回転成分、シア成分、スケール成分に分解する。
        /// </summary>
        public virtual void DecomposeMatrix(out Ac2DVector translate, out float rotateDegree, out float shearX, out Ac2DVector scale)
        {
			// 移動成分は簡単
			translate = new Ac2DVector(Matrix.OffsetX, Matrix.OffsetY);

			// 回転成分
			double radian = Math.Atan2(Matrix.Elements[1], Matrix.Elements[0]);
			// Elements is laid out as m11, m12, m21, m22, dx, dy, so the angle is taken from the
			// transformed x axis (m11, m12).
			rotateDegree = (float)(radian * 180 / Math.PI);
			
			// 逆回転行列で回転行列を打ち消す。残りはスケールとシア。
			double cos = Math.Cos(radian);
			double sin = Math.Sin(radian);
			
			// 回転後の変化は三角比の関係から簡単に導ける。大きい値を使うほど精度が上がると思われる。
			double scaleX	= Math.Abs(cos) > Math.Abs(sin) ? Matrix.Elements[0] / cos : Matrix.Elements[1] / sin;
			
			// 行列式の計算より、2x2のスケールシア行列は2x2の行列式を得る。
			double det = Matrix.Elements[0] * Matrix.Elements[3] - Matrix.Elements[1] * Matrix.Elements[2];
			// Example: a pure 2 by 3 scale gives elements 2, 0, 0, 3, so the angle is 0, scaleX =
			// 2, det = 6, scaleY = 3 and shearX = 0; if m11 and m12 are both 0, scaleX is 0 and
			// this division yields NaN.
			var scaleY = det / scaleX;

			// Scale成分のX成分は比を取るだけ。Y成分は行列式の割り算で取得可能。
			scale = new Ac2DVector((float)scaleX, (float)scaleY);
			
			// シア成分は、三角比に関わる行列を使って、回転を打ち消した次に値を使って縦を横で割ればtanになると分かる。cosがあるのは、最初の回転ではcosもかかるので。
            shearX = (float)(Math.Abs(cos) > Math.Abs(sin) ? (Matrix.Elements[2] / scaleY + sin) / cos : (Matrix.Elements[3] / scaleY - cos) / sin);
	    }

        /// <summary>
        /// 移動成分、回転、シア、スケールを引数の値で設定する。
        /// </summary>
        public virtual void SetTransform(Ac2DVector translate, float rotateDegree, Ac2DVector shear, Ac2DVector scale)
		{
			// Each call below uses the default prepend order, so a point is scaled first, then
			// sheared, rotated and finally translated.
			Matrix matrix = new Matrix();
			matrix.Translate((float)translate.X, (float)translate.Y);
			matrix.Rotate(rotateDegree);
			matrix.Shear((float)shear.X, (float)shear.Y);
			matrix.Scale((float)scale.X, (float)scale.Y);
			
			// A new Matrix instance replaces the old one, so code holding the previous reference
			// keeps the old values.
			Matrix = matrix;
		}

        // 選択状態を設定する。
        public virtual void Select(bool b)
        {
            // When the element is not selectable the call is ignored entirely, so Select(false)
            // does not clear a selection made earlier.
            if (!IsSelectable)
            {
                return;
            }

            isSelected = b;
        }

        // 描画プロセスを実行する。
        public virtual void Paint(Graphics grfx)
        {
            if (!visible)
            {
                return;
            }

            // 変化前の座標系を保存する。
            Matrix beforeMatrix = grfx.Transform;

            // 自身の座標系を定義する。
            grfx.MultiplyTransform(Matrix);

            // Exactly one delegate runs: a selected element with no SelectPaintProcess draws
            // nothing, even if PaintProcess is set.
            if (!isSelected && PaintProcess != null)
            {
                // 描画プロセス実行。
                PaintProcess(grfx);
            }
            else if(isSelected && SelectPaintProcess != null)
            {
                // 選択状態下における描画プロセス実行。
                SelectPaintProcess(grfx);
            }

            // 座標系を元に戻す。
            grfx.Transform = beforeMatrix;
            // The Transform getter returns a copy, so disposing it after assigning it back leaves
            // the Graphics unaffected.
            beforeMatrix.Dispose();
        }

        // 移動中の描画プロセスを実行する。
        public virtual void TransformingPaint(Graphics grfx, Matrix matrix)
        {
            if(MovingPaintProcess != null)
            {
                // 変化前の座標系を保存する。
                Matrix beforeMatrix = grfx.Transform;

                // 自身の座標系を定義する。
                grfx.MultiplyTransform(matrix);
                // With prepend order a point passes through the element's own Matrix first, then
                // the supplied moving matrix, then the transform the Graphics already had.
                grfx.MultiplyTransform(Matrix);

                // 描画プロセス実行。
                MovingPaintProcess(grfx);

                // 座標系を元に戻す。
                grfx.Transform = beforeMatrix;
                beforeMatrix.Dispose();
            }
        }

        // Regionを取得する。
        public virtual Region GetRegion()
        {
            // The parameterless Region is infinite, so an element without GetRegionProcess reports
            // a region that covers every point.
            Region tmp = new Region();

            if(GetRegionProcess != null)
            {
                // Regionの取得プロセス実行。
                tmp.Dispose();
                // The delegate's Region replaces the default one and is then mapped through
                // Matrix; the caller owns the returned Region and must dispose it.
                tmp = GetRegionProcess();

                // プロセスによってはMatrix成分の変換がまた必要となるので、Matrix成分を反映させておく。
                tmp.Transform(Matrix);
            }
            
            return tmp;
        }
    }
}
