using System.Drawing;
using System.Drawing.Drawing2D;

namespace TordaNex.Controls.Shaping
{
    /// <summary>
    /// Only static factories are used. The caller owns the returned GraphicsPath and disposes it.
    /// </summary>
    public abstract class RoundedRectangle
    {
        /// <summary>
        /// The path runs clockwise from the top-left. Each rounded corner is an arc inside a square
        /// of 2*radius. Straight edges remain only while the radius is at most half the width and
        /// half the height.
        /// </summary>
        public static GraphicsPath Create(int x, int y, int width, int height, int radius, RoundedRectangle.RectangleCorners corners)
        {
            int num1 = x + width;
            int num2 = y + height;
            int num3 = num1 - radius;
            int num4 = num2 - radius;
            int num5 = x + radius;
            int num6 = y + radius;
            int num7 = radius * 2;
            int num8 = num1 - num7;
            int num9 = num2 - num7;
            GraphicsPath path = new GraphicsPath();
            path.StartFigure();
            // A corner whose flag is clear is drawn as two lines meeting at the exact corner
            // point, so the outline stays continuous.
            if ((1 & (int)corners) == 1)
                path.AddArc(x, y, num7, num7, 180f, 90f);
            else
            {
                path.AddLine(x, num6, x, y);
                path.AddLine(x, y, num5, y);
            }
            path.AddLine(num5, y, num3, y);
            if ((2 & (int)corners) == 2)
                path.AddArc(num8, y, num7, num7, 270f, 90f);
            else
            {
                path.AddLine(num3, y, num1, y);
                path.AddLine(num1, y, num1, num6);
            }
            path.AddLine(num1, num6, num1, num4);
            // BottomRight (8) is tested before BottomLeft (4) because corners are visited in
            // clockwise order.
            if ((8 & (int)corners) == 8)
                path.AddArc(num8, num9, num7, num7, 0.0f, 90f);
            else
            {
                path.AddLine(num1, num4, num1, num2);
                path.AddLine(num1, num2, num3, num2);
            }
            path.AddLine(num3, num2, num5, num2);
            if ((4 & (int)corners) == 4)
                path.AddArc(x, num9, num7, num7, 90f, 90f);
            else
            {
                path.AddLine(num5, num2, x, num2);
                path.AddLine(x, num2, x, num4);
            }
            path.AddLine(x, num4, x, num6);
            path.CloseFigure();
            return path;
        }

        public static GraphicsPath Create(Rectangle rect, int radius, RoundedRectangle.RectangleCorners c)
        {
            return RoundedRectangle.Create(rect.X, rect.Y, rect.Width, rect.Height, radius, c);
        }

        public static GraphicsPath Create(int x, int y, int width, int height, int radius)
        {
            return RoundedRectangle.Create(x, y, width, height, radius, RoundedRectangle.RectangleCorners.All);
        }

        public static GraphicsPath Create(Rectangle rect, int radius)
        {
            return RoundedRectangle.Create(rect.X, rect.Y, rect.Width, rect.Height, radius);
        }

        public static GraphicsPath Create(int x, int y, int width, int height)
        {
            // The default radius is 5 with all corners rounded.
            return RoundedRectangle.Create(x, y, width, height, 5);
        }

        public static GraphicsPath Create(Rectangle rect)
        {
            return RoundedRectangle.Create(rect.X, rect.Y, rect.Width, rect.Height);
        }

        protected RoundedRectangle()
        {
        }

        public enum RectangleCorners
        {
            None = 0,
            TopLeft = 1,
            TopRight = 2,
            BottomLeft = 4,
            BottomRight = 8,
            /// <summary>
            /// All equals 15, so every corner bit is set.
            /// </summary>
            All = BottomRight | BottomLeft | TopRight | TopLeft,
        }
    }
}
