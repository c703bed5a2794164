/*
 * Models the link between two AcSplinePoint objects, drawn as a straight line or as one cubic
 * Bezier. The constructor creates an AcDrawElement and installs delegates that capture the canvas
 * and the pen. Each time they run, they call getTransformedPoints to map both points and their
 * tangents through each point's own element matrix and then the canvas world matrix. Painting
 * resets the Graphics transform and draws with those mapped points. The hit-test delegate builds a
 * band around the curve and maps it back through inverse matrices.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Calrato.Japan.Windows.AcControls.StructuredGraphics
{
    /// <summary>
    /// 線分クラス。Splineが持つ。
    /// </summary>
    public class AcSplineSegment
    {
        /// <summary>
        /// 線分の種類を指す列挙型。
        /// </summary>
        public enum CurveKind
        {
            /// <summary>
            /// Straight joins only the two end points; Bezier also uses the start point's second
            /// tangent and the end point's first tangent as control points.
            /// </summary>
            Straight, /// 直線
            Bezier    /// ベジエ
        }

        /// <summary>
        /// 線分の種類を表すプロパティ。
        /// </summary>
        public CurveKind Kind { get; set; }

        /// <summary>
        /// 線分を構成する開始／終端の制御点を表すプロパティ。
        /// </summary>
        public AcSplinePoint InSplinePoint { get; set; }
        public AcSplinePoint OutSplinePoint { get; set; }

        /// <summary>
        /// この線分を描くAcDrawElementを取得する。
        /// </summary>
        public AcDrawElement DrawElement
        {
            get
            {
                return drawElementKeeper;
            }
        }

        // AcDrawElementを保持する。
        protected AcDrawElement drawElementKeeper;

        /// <summary>
        /// DrawElementを持たないAcSplineSegmentを生成する。
        /// </summary>
        protected AcSplineSegment()
        {
        }

        /// <summary>
        /// AcDrawElementを生成するAcSplineSegmentを生成する。
        /// </summary>
        /// <param name="canvas">
        /// このSegmentが所属するキャンバスの指定。<br/>
        /// AcSplineCanvas.GetWorldMatrixの結果を用いて、Canvasのワールド成分行列を得るために必要。
        /// </param>
        /// <param name="curveKind">線分の種類。</param>
        /// <param name="inSplinePoint">スプラインを構成する開始AcSplinePointの指定。</param>
        /// <param name="outSplinePoint">スプラインを構成する終端AcSplinePointの指定。</param>
        /// <param name="drawLinePen">線分の描画に使用するPenの指定。</param>
        public AcSplineSegment(AcSplineCanvas canvas, CurveKind curveKind, AcSplinePoint inSplinePoint, AcSplinePoint outSplinePoint, Pen drawLinePen)
        {
            Kind = curveKind;
            InSplinePoint = inSplinePoint;
            OutSplinePoint = outSplinePoint;
            // Each segment owns a fresh AcDrawElement whose Matrix stays identity until changed;
            // it is exposed through DrawElement.
            drawElementKeeper = new AcDrawElement();

            // 描画プロセスの登録。
            drawElementKeeper.PaintProcess = (grfx) =>
            {
                // 座標変換行列を保存しておく。
                Matrix tmpMatrix = grfx.Transform;

                // 座標変換行列をリセットする。
                grfx.ResetTransform();

                // キャンバスから得たワールド成分行列により、ノードをローカル座標化する。
                Ac2DVector inSplinePt, inSplineTan0, inSplineTan1, outSplinePt, outSplineTan0, outSplineTan1;
                // The world matrix is read on every paint, so canvas changes show without
                // rebuilding the segment; because the transform was reset above, neither the
                // element's own Matrix nor a matrix added by TransformingPaint moves the line.
                getTransformedPoints(out inSplinePt, out inSplineTan0, out inSplineTan1, out outSplinePt, out outSplineTan0, out outSplineTan1, canvas.GetWorldMatrix());

                // 変換後のローカル座標を用いて、それぞれの種類に応じた線を引く。
                switch (Kind)
                {
                case CurveKind.Straight:
                    // 直線
                    grfx.DrawLine(drawLinePen, (PointF)inSplinePt, (PointF)outSplinePt);
                    break;

                case CurveKind.Bezier:
                    // ベジエ曲線
                    PointF[] beziers = {
                        (PointF)inSplinePt, (PointF)inSplineTan1,
                        (PointF)outSplineTan0, (PointF)outSplinePt};
                    // Four points make one cubic Bezier: start, two control points, end.
                    grfx.DrawBeziers(drawLinePen, beziers);
                    break;
                }

                // 座標変換行列をもとに戻す。
                grfx.Transform = tmpMatrix;
                tmpMatrix.Dispose();
            };

            // 選択時描画プロセスの登録。
            // ただし、特に差異はないのでPaintと同一とする。
            drawElementKeeper.SelectPaintProcess = drawElementKeeper.PaintProcess;
            // Sharing one delegate means selected and moving previews look the same as normal
            // painting.
            drawElementKeeper.MovingPaintProcess = drawElementKeeper.PaintProcess;

            // 当たり判定Regionの生成プロセスの登録。
            drawElementKeeper.GetRegionProcess = () =>
            {
                // キャンバスから得たワールド成分行列により、制御点の座標をローカル座標化する。
                Ac2DVector inSplinePt, inSplineTan0, inSplineTan1, outSplinePt, outSplineTan0, outSplineTan1;
                getTransformedPoints(out inSplinePt, out inSplineTan0, out inSplineTan1, out outSplinePt, out outSplineTan0, out outSplineTan1, canvas.GetWorldMatrix());

                // 厚みを定義。
                float marge = drawLinePen.Width + 4;

                // Pathを生成しておく。このパスの太さを元に当たり判定を作る。
                GraphicsPath path = new GraphicsPath();

                // 線を構成する制御点
                Ac2DVector[] beziers1 =
                {   inSplinePt,
                        inSplineTan1,
                        outSplineTan0,
                        outSplinePt    };

                // 上側
                Matrix toUp = new Matrix();
                // The curve is shifted along y only: with a 2-unit pen marge is 6, so the upper
                // copy moves up 3 and the lower copy down 3, giving a band 6 units tall.
                toUp.Translate(0, -marge / 2);
                Ac2DVector.TransformVectors(toUp, beziers1);

                // パスに追加
                path.AddBeziers(Ac2DVector.DimensionConvert(beziers1));

                // 下側。
                Ac2DVector[] beziers2 =
                {   outSplinePt,
                        outSplineTan0,
                        inSplineTan1,
                        inSplinePt    };

                // The lower copy lists its points from end to start, so the path runs back along
                // the band and the two curves enclose it as one outline.
                Matrix toDown = new Matrix();
                toDown.Translate(0, +marge / 2);
                Ac2DVector.TransformVectors(toDown, beziers2);
                path.AddBeziers(Ac2DVector.DimensionConvert(beziers2));

                // AcDrawElementの逆行列とキャンバスの逆ワールド行列で座標系を整える。
                Matrix toGlobal = drawElementKeeper.Matrix.Clone();
                toGlobal.Invert();
                // Multiply prepends, so a point first undoes the canvas world matrix and then the
                // element Matrix; GetRegion later applies Matrix again, cancelling that second
                // step and leaving the region in pre-world coordinates.
                toGlobal.Multiply(canvas.GetInversedWorldMatrix());
                path.Transform(toGlobal);

                // パスからRegionを生成する。
                Region region = new Region(path);
                path.Dispose();
                toUp.Dispose();
                toDown.Dispose();
                toGlobal.Dispose();
                // The temporaries are disposed here; the returned Region goes to
                // AcDrawElement.GetRegion, whose caller owns it.
                return region;
            };
        }

        /// <summary>
        /// AcDrawElementを所持しているかどうかを返す。
        /// </summary>
        public virtual bool HasAcDrawElement(AcDrawElement drawElement)
        {
            // Reference comparison: true only for the very instance created in the public
            // constructor, or for null when the protected constructor left the field unset.
            return (drawElementKeeper == drawElement);
        }

        /// <summary>
        /// ローカル座標系に変換されたAcSplinePointのアフィン成分の取得。
        /// 引数で与えた行列を使って、キャンバス上のアフィン行列の成分を取得する。
        /// 引数を与えない場合はAcDrawElementのローカル成分に基づく座標を取得する。
        /// </summary>
        protected virtual void getTransformedPoints(
            out Ac2DVector InSplinePt, out Ac2DVector InSplineTan0, out Ac2DVector InSplineTan1,
            out Ac2DVector OutSplinePt, out Ac2DVector OutSplineTan0, out Ac2DVector OutSplineTan1,
            Matrix matrix)
        {
            // 線分の制御点
            Ac2DVector[] points1 =
			{
				InSplinePoint.Point,
				InSplinePoint.TangentFirst,
				InSplinePoint.TangentSecond
			};
            Ac2DVector[] points2 =
			{
				OutSplinePoint.Point,
				OutSplinePoint.TangentFirst,
				OutSplinePoint.TangentSecond
			};

            // 線分の制御点を、それぞれのAcSplinePointが持つAcDrawElementの行列でアフィン変換する。
            Ac2DVector.TransformVectors(InSplinePoint.GetAcDrawElementMatrix(), points1);
            // Each end point and its two tangents first go through the matrix of that point's own
            // drawing element.
            Ac2DVector.TransformVectors(OutSplinePoint.GetAcDrawElementMatrix(), points2);

            // 必要なのは派生後の座標なので、派生後の座標で計算してほしい場合はその行列をmatrixに代入しておく。
            if (matrix != null)
			{
                // 開始・終端の制御点それぞれに指定の行列を適用。
                Ac2DVector.TransformVectors(matrix, points1);
                // A null matrix skips this step and returns points mapped only by their element
                // matrices; both delegates pass the canvas world matrix.
                Ac2DVector.TransformVectors(matrix, points2);
			}

            // Index 0 is the point, 1 TangentFirst and 2 TangentSecond, matching the array order
            // above.
            InSplinePt = points1[0];
            InSplineTan0 = points1[1];
            InSplineTan1 = points1[2];
            OutSplinePt = points2[0];
            OutSplineTan0 = points2[1];
            OutSplineTan1 = points2[2];
        }
    }
}
