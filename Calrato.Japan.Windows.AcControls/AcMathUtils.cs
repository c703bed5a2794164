/*
 * Static helpers: Max and Min scan any number of doubles, and TransformRectangle uses them to find
 * the axis-aligned bounding box of a rectangle after a GDI+ matrix maps its four corners.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Calrato.Japan.Windows.AcControls
{
    /// <summary>
    /// 数学／線形代数関連のユーティリティクラス。
    /// </summary>
    public static class AcMathUtils
    {
        /// <summary>
        /// 最大値を見つける。
        /// </summary>
        /// <param name="value">複数のオペランド。</param>
        /// <returns>最大値。</returns>
        public static double Max(params double[] value)
        {
            // Starts at double.MinValue, so an empty argument list returns double.MinValue; NaN
            // entries never win because every comparison with NaN is false.
            var max = double.MinValue;

            Array.ForEach(
                value,
                d => { if (max < d) max = d; });

            return max;
        }

        /// <summary>
        /// 最小値を見つける。
        /// </summary>
        /// <param name="value">複数のオペランド。</param>
        /// <returns>最小値。</returns>
        public static double Min(params double[] value)
        {
            // Mirrors Max: an empty argument list returns double.MaxValue.
            var min = double.MaxValue;

            Array.ForEach(
                value,
                d => { if (min > d) min = d; });

            return min;
        }

        /// <summary>
        /// 深さのない矩形座標に座標変換行列を適用する（矩形を座標変換する）。
        /// </summary>
        /// <param name="rect">座標変換をかけられる矩形。</param>
        /// <param name="matrix">矩形にかける座標変換行列。</param>
        /// <returns>座標変換された矩形。</returns>
        public static RectangleF TransformRectangle(
            RectangleF rect,
            Matrix matrix)
        {
            // 矩形を構成する左上、右上、左下、右下などの座標点を一旦作る。
            var points = new[] {
                new PointF(rect.Left, rect.Top),
                new PointF(rect.Right, rect.Top),
                new PointF(rect.Left, rect.Bottom),
                new PointF(rect.Right, rect.Bottom),
            };

            // 座標変換する
            matrix.TransformPoints(points);

            // 変換後の4点のx、yの最小値と最大値から外接矩形を求める。
            var x = (float)AcMathUtils.Min(points[0].X, points[1].X, points[2].X, points[3].X);
            var y = (float)AcMathUtils.Min(points[0].Y, points[1].Y, points[2].Y, points[3].Y);

            // Example: rect (0,0,10,20) rotated 90 degrees maps its corners to (0,0), (0,10),
            // (-20,0), (-20,10), giving x = -20, y = 0, right = 0, bottom = 10, so the result is
            // (-20, 0, 20, 10).
            var right = (float)AcMathUtils.Max(points[0].X, points[1].X, points[2].X, points[3].X);
            var bottom = (float)AcMathUtils.Max(points[0].Y, points[1].Y, points[2].Y, points[3].Y);

            // 求まった座標をもとに矩形を作り直して返す。
            return new RectangleF(
                x,
                y,
                right - x,
                bottom - y);
        }
    }
}
