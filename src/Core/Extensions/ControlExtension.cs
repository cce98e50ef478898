namespace Core.Extensions
{
    public static class ControlExtension
    {
        /// <summary>
        /// Copies a screenshot of the area of the control to the clipboard.
        /// </summary>
        public static bool CopyToClipboard(this Control control, Rectangle area)
        {
            using var image = control.Screenshot(area);
            return ClipboardManager.Copy(image);
        }

        /// <summary>
        /// An image of the whole control as drawn.
        /// </summary>
        public static Bitmap Screenshot(this Control control)
        {
            var result = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(result, new Rectangle(0, 0, control.Width, control.Height));
            return result;
        }

        /// <summary>
        /// An image of the area of the control.
        /// </summary>
        public static Bitmap Screenshot(this Control control, Rectangle area)
        {
            using var image = control.Screenshot();
            return image.Clone(area, image.PixelFormat);
        }

        /// <summary>
        /// An image of the whole control with the area filled with its background colour.
        /// </summary>
        public static Bitmap ScreenshotRemove(this Control control, Rectangle area)
        {
            var result = control.Screenshot();
            using (var g = Graphics.FromImage(result))
            using (var brush = new SolidBrush(control.BackColor))
            {
                g.FillRectangle(brush, area);
            }
            return result;
        }
    }
}
