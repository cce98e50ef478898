/*
 * Drags a copy of a rectangular part of the container with the mouse. The image keeps the point
 * where it was grabbed under the cursor and is clamped inside the container. Each move repaints a
 * stored background and then the image at its new position through a double buffer. Mouse-up,
 * Enter or Escape end the drag; Offset is the distance the grab point has travelled.
 */
using System.Drawing;
using System.Windows.Forms;
using Core.Drawing;
using Core.Extensions;

namespace Core.DragDrop
{
    public class MouseDragDrop : MouseOperation
    {
        public MouseDragDrop(Control container, Location mouseLocation, Rectangle dragArea, Bitmap dragImage = null,
            Action<MouseOperation, Location> hotTrackingCallback = null, Bitmap screenshot = null)
                : base(container, mouseLocation, hotTrackingCallback)
        {
            // For example, a mouse at (50,40) over an area at (30,30) gives a capture offset of
            // (20,10).
            CaptureOffset = new(mouseLocation.X - dragArea.Left, mouseLocation.Y - dragArea.Top);
            DragImage = dragImage ?? container.Screenshot(dragArea);
            DragImageLocation = dragArea.Location;
            // The background is captured once here, so every move repaints from the same image.
            Screenshot = screenshot ?? container.ScreenshotRemove(dragArea);
        }

        public Location CaptureOffset { get; }

        private Bitmap DragImage { get; set; }
        public Point DragImageLocation { get; private set; }

        /// <summary>
        /// For example, an image moved to (70,30) with capture offset (20,10) and start (50,40)
        /// gives (70+20-50, 30+10-40) = (40,0).
        /// </summary>
        public override Location Offset => new(DragImageLocation.X + CaptureOffset.X - StartingPoint.X,
            DragImageLocation.Y + CaptureOffset.Y - StartingPoint.Y);

        protected override void OnDisposing()
        {
            DragImage?.Dispose();
            DragImage = null;
            Screenshot?.Dispose();
            Screenshot = null;
            base.OnDisposing();
        }

        protected override void OnMouseMove(object sender, MouseEventArgs e)
        {
            var newLocation = new Point(e.Location.X - CaptureOffset.X, e.Location.Y - CaptureOffset.Y);
            // don't allow negative destination
            newLocation.X = Math.Max(0, newLocation.X);
            newLocation.Y = Math.Max(0, newLocation.Y);
            // don't allow destination outside the boundaries of control
            newLocation.X = Math.Min(Container.Width - DragImage.Width, newLocation.X);
            newLocation.Y = Math.Min(Container.Height - DragImage.Height, newLocation.Y);
            // redraw?
            if (DragImageLocation != newLocation)
            {
                // Repainting happens only when the clamped position actually changes.
                using (var graphics = Container.CreateGraphics())
                using (var dbg = new DoubleBufferedGraphics(graphics, new(0, 0, Screenshot.Width, Screenshot.Height)))
                {
                    // Drawing the background first erases the image at its old position.
                    dbg.Graphics.DrawImage(Screenshot, 0, 0);
                    dbg.Graphics.DrawImage(DragImage, newLocation);
                    DragImageLocation = newLocation;
                }
            }
            // The base call passes the raw mouse location to any hot-tracking callback.
            base.OnMouseMove(sender, e);
        }
    }
}
