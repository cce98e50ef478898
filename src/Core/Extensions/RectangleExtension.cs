namespace Core.Extensions
{
    public static class RectangleExtension
    {
        /// <summary>
        /// A rectangle of the same size whose centre is center.
        /// </summary>
        public static Rectangle CenterAt(this Rectangle r, Point center) =>
            new(center.X - r.Width / 2, center.Y - r.Height / 2, r.Width, r.Height);

        public static int HalfWidth(this Rectangle r) => r.Width / 2;

        /// <summary>
        /// True when the rectangle has a positive width and height.
        /// </summary>
        public static bool IsValid(this Rectangle r) => r.Width > 0 && r.Height > 0;

        /// <summary>
        /// The same area with a non-negative width and height, e.g. one drawn from right to left.
        /// </summary>
        public static Rectangle Normalize(this Rectangle r) =>
            Rectangle.FromLTRB(Math.Min(r.Left, r.Right), Math.Min(r.Top, r.Bottom), Math.Max(r.Left, r.Right), Math.Max(r.Top, r.Bottom));
    }
}
