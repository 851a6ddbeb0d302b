/*
 * Checks the path built for a rectangle with selectively rounded corners. In both cases the bounds
 * match the rectangle, and a corner point lies on the path only when that corner is left square.
 * The short overload is checked for rounding with radius 5.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using TordaNex.Controls.Shaping;
using Xunit;

namespace TordaNex.Tests
{
    public class RoundedRectangleTests
    {
        /// <summary>
        /// True when any point of the path lies within 0.01 of the given point on both axes.
        /// </summary>
        private static bool PassesThrough(GraphicsPath path, PointF point)
        {
            return path.PathPoints.Any(p => System.Math.Abs(p.X - point.X) < 0.01 && System.Math.Abs(p.Y - point.Y) < 0.01);
        }

        [Theory]
        [InlineData(RoundedRectangle.RectangleCorners.None)]
        [InlineData(RoundedRectangle.RectangleCorners.All)]
        public void Only_the_rounded_corners_leave_out_the_corner_point(RoundedRectangle.RectangleCorners corners)
        {
            // The rectangle runs from (10,20) to (110,70) with radius 10. Each corner point should
            // be on the path exactly when its flag is absent from corners.
            using (GraphicsPath path = RoundedRectangle.Create(new Rectangle(10, 20, 100, 50), 10, corners))
            {
                Assert.Equal(new RectangleF(10, 20, 100, 50), path.GetBounds());
                Assert.Equal((corners & RoundedRectangle.RectangleCorners.TopLeft) == 0, PassesThrough(path, new PointF(10, 20)));
                Assert.Equal((corners & RoundedRectangle.RectangleCorners.TopRight) == 0, PassesThrough(path, new PointF(110, 20)));
                Assert.Equal((corners & RoundedRectangle.RectangleCorners.BottomLeft) == 0, PassesThrough(path, new PointF(10, 70)));
                Assert.Equal((corners & RoundedRectangle.RectangleCorners.BottomRight) == 0, PassesThrough(path, new PointF(110, 70)));
            }
        }

        [Fact]
        public void The_short_forms_round_every_corner_with_radius_five()
        {
            // With radius 5 on a 40 by 40 square, the top edge runs from (5,0) to (35,0) and the
            // corner (0,0) is not on the path.
            using (GraphicsPath path = RoundedRectangle.Create(0, 0, 40, 40))
            {
                Assert.False(PassesThrough(path, new PointF(0, 0)));
                Assert.True(PassesThrough(path, new PointF(5, 0)));
                Assert.True(PassesThrough(path, new PointF(35, 0)));
            }
        }
    }
}
