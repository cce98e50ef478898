/*
 * Gives callers a Graphics for drawing inside a rectangle, in the original coordinates. When
 * buffering, drawing goes to an offscreen bitmap the size of the rectangle, which is copied to the
 * original surface on dispose. An optional Clipper limits drawing to the rectangle. For an invalid
 * rectangle nothing is set up, and Graphics is simply the original.
 */
using System.Drawing;
using Core.Extensions;
using Core.Patterns;

namespace Core.Drawing
{
    public class DoubleBufferedGraphics : DisposableObject
    {
        public DoubleBufferedGraphics(Graphics graphics, Rectangle rectangle, bool doubleBuffer = true, bool useClipper = true)
        {
            OriginalGraphics = graphics;
            if (rectangle.IsValid())
            {
                Rectangle = rectangle;
                if (doubleBuffer)
                {
                    // The bitmap takes its resolution from the target graphics, so the copy on
                    // dispose lines up pixel for pixel.
                    Image = new Bitmap(rectangle.Width, rectangle.Height, graphics);
                    BufferedGraphics = Graphics.FromImage(Image);
                    // The translation lets callers keep original coordinates: with a rectangle at
                    // (100,50), drawing at (100,50) lands on the bitmap's (0,0).
                    BufferedGraphics.TranslateTransform(-rectangle.Left, -rectangle.Top);
                    BufferedGraphics.SmoothingMode = graphics.SmoothingMode;
                    BufferedGraphics.CompositingQuality = graphics.CompositingQuality;
                    BufferedGraphics.TextRenderingHint = graphics.TextRenderingHint;
                }
                if (useClipper)
                {
                    // The clip goes on whichever Graphics draws, so it is the buffer when
                    // double-buffering and the original otherwise.
                    Clipper = new Clipper(Graphics, rectangle);
                }
            }
        }

        public Graphics BufferedGraphics { get; private set; }
        public Clipper Clipper { get; private set; }
        public Graphics Graphics => BufferedGraphics ?? OriginalGraphics;
        public Image Image { get; private set; }
        public bool IsBuffered => BufferedGraphics != null;

        protected override void OnDisposing()
        {
            // The clip is restored before the buffer is copied and released.
            Clipper?.Dispose();
            if (IsBuffered)
            {
                // The bitmap is copied back unscaled at the rectangle's position, which reverses
                // the translation.
                OriginalGraphics.DrawImageUnscaled(Image, Rectangle);
                BufferedGraphics.Dispose();
                Image.Dispose();
            }
            BufferedGraphics = null;
            Clipper = null;
            Image = null;
            OriginalGraphics = null;
            Rectangle = Rectangle.Empty;
        }

        public Graphics OriginalGraphics { get; private set; }
        public Rectangle Rectangle { get; private set; }
    }
}
