using System.Drawing;
using System.Drawing.Drawing2D;
using Calrato.Japan.Windows.AcControls;
using Calrato.Japan.Windows.AcControls.StructuredGraphics;
using Xunit;

namespace Tests.AcControls
{
    public class AcUtilsTests
    {
        /// <summary>
        /// The band goes out along point - w and back along point + w: [0] start - w, [3] end - w,
        /// [4] end + w, [7] start + w.
        /// </summary>
        private static void AssertBand(double x0, double y0, double x1, double y1, float wx, float wy)
        {
            using (GraphicsPath path = AcUtils.CreateBezierGraphicsPathFrom(new Ac2DVector(x0, y0), new Ac2DVector(x1, y1), 2))
            {
                PointF[] p = path.PathPoints;
                Assert.Equal((float)x0 - wx, p[0].X, 3);
                Assert.Equal((float)y0 - wy, p[0].Y, 3);
                Assert.Equal((float)x1 - wx, p[3].X, 3);
                Assert.Equal((float)y1 - wy, p[3].Y, 3);
                Assert.Equal((float)x1 + wx, p[4].X, 3);
                Assert.Equal((float)y1 + wy, p[4].Y, 3);
                Assert.Equal((float)x0 + wx, p[7].X, 3);
                Assert.Equal((float)y0 + wy, p[7].Y, 3);
            }
        }

        [Fact]
        public void BezierBandIsOffsetByTheLineWidthAcrossTheLine()
        {
            // Horizontal: across in Y. Vertical: across in X.
            AssertBand(0, 0, 30, 0, 0f, 2f);
            AssertBand(0, 0, 0, 30, 2f, 0f);
            // Sloped (0,0)-(10,10): along the normal of (1/10, -1/10) scaled to the width.
            AssertBand(0, 0, 10, 10, 1.4142f, -1.4142f);
            // One point: no offset.
            AssertBand(5, 5, 5, 5, 0f, 0f);
        }
    }
}
