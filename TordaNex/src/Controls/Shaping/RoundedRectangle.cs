/*
 * Builds GDI+ outline paths for rectangles whose four corners can each be rounded or left square,
 * chosen by a flags enum. Every shorter Create overload fills in defaults and forwards to the
 * six-argument one. That overload traces the shape clockwise from the top-left corner and closes
 * it. Each call returns a new GraphicsPath, which the caller owns.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace TordaNex.Controls.Shaping
{
    public abstract class RoundedRectangle
    {
        public static GraphicsPath Create(int x, int y, int width, int height, int radius, RoundedRectangle.RectangleCorners corners)
        {
            int right = x + width;
            int bottom = y + height;
            int rightInner = right - radius;
            int bottomInner = bottom - radius;
            int leftInner = x + radius;
            int topInner = y + radius;
            // The arc's bounding square is two radii wide. With x=0, y=0, width=100, height=50 and
            // radius=10, the inner edges sit at 10 and 90 across and 10 and 40 down, and the right
            // and bottom arcs start at 80 and 30.
            int diameter = radius * 2;
            int arcLeft = right - diameter;
            int arcTop = bottom - diameter;
            GraphicsPath path = new GraphicsPath();
            path.StartFigure();
            // A flagged corner gets a quarter arc. Otherwise two lines run through the square
            // corner point, so either way the path reaches the point where the next straight edge
            // begins. The first arc sweeps 90 degrees clockwise from the 180-degree, left-hand
            // side.
            if ((corners & RectangleCorners.TopLeft) == RectangleCorners.TopLeft)
                path.AddArc(x, y, diameter, diameter, 180f, 90f);
            else
            {
                path.AddLine(x, topInner, x, y);
                path.AddLine(x, y, leftInner, y);
            }
            path.AddLine(leftInner, y, rightInner, y);
            if ((corners & RectangleCorners.TopRight) == RectangleCorners.TopRight)
                path.AddArc(arcLeft, y, diameter, diameter, 270f, 90f);
            else
            {
                path.AddLine(rightInner, y, right, y);
                path.AddLine(right, y, right, topInner);
            }
            path.AddLine(right, topInner, right, bottomInner);
            if ((corners & RectangleCorners.BottomRight) == RectangleCorners.BottomRight)
                path.AddArc(arcLeft, arcTop, diameter, diameter, 0.0f, 90f);
            else
            {
                path.AddLine(right, bottomInner, right, bottom);
                path.AddLine(right, bottom, rightInner, bottom);
            }
            path.AddLine(rightInner, bottom, leftInner, bottom);
            if ((corners & RectangleCorners.BottomLeft) == RectangleCorners.BottomLeft)
                path.AddArc(x, arcTop, diameter, diameter, 90f, 90f);
            else
            {
                path.AddLine(leftInner, bottom, x, bottom);
                path.AddLine(x, bottom, x, bottomInner);
            }
            path.AddLine(x, bottomInner, x, topInner);
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Same as the six-argument Create, taking position and size from the rectangle.
        /// </summary>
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

        /// <summary>
        /// Uses a radius of 5 and rounds all corners.
        /// </summary>
        public static GraphicsPath Create(int x, int y, int width, int height)
        {
            return RoundedRectangle.Create(x, y, width, height, 5);
        }

        public static GraphicsPath Create(Rectangle rect)
        {
            return RoundedRectangle.Create(rect.X, rect.Y, rect.Width, rect.Height);
        }

        protected RoundedRectangle()
        {
        }

        /// <summary>
        /// Each value is a separate bit, so corners combine with |, and All equals 15.
        /// </summary>
        public enum RectangleCorners
        {
            None = 0,
            TopLeft = 1,
            TopRight = 2,
            BottomLeft = 4,
            BottomRight = 8,
            All = BottomRight | BottomLeft | TopRight | TopLeft,
        }
    }
}
