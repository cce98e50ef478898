/*
 * Draws a dashed selection rectangle from the starting point to the cursor on each mouse move.
 * Before drawing the new outline, it restores the area under the previous one from the container
 * screenshot. Offset is always empty because nothing is moved.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Core.Drawing;
using Core.Extensions;

namespace Core.DragDrop
{
    public class Rubberband : MouseOperation
    {
        public Rubberband(Control control, Location mouseLocation, Action<MouseOperation, Location> hotTracking = null) : base(control, mouseLocation, hotTracking) { }

        public Rectangle LastRectangle { get; private set; }

        public override Location Offset => new();

        protected override void OnMouseMove(object sender, MouseEventArgs e)
        {
            var lastRectangle = LastRectangle;
            // The rectangle is rebuilt from the fixed start and the current cursor each time
            // rather than grown step by step.
            LastRectangle = Rectangle.FromLTRB(StartingPoint.X, StartingPoint.Y, e.X, e.Y).Normalize();
            // The buffer covers the whole client area, so restoring the old outline and drawing
            // the new one reach the screen together.
            using (var graphics = Container.CreateGraphics())
            using (var dbg = new DoubleBufferedGraphics(graphics, Container.ClientRectangle))
            {
                if (!lastRectangle.IsEmpty)
                {
                    // Growing the copy by one pixel on each side makes the restore cover the
                    // outline pixels drawn on the rectangle's right and bottom edges.
                    lastRectangle.Inflate(1, 1);
                    // Source and destination are the same rectangle because the screenshot has the
                    // container's coordinates.
                    dbg.Graphics.DrawImage(Screenshot, lastRectangle, lastRectangle, GraphicsUnit.Pixel);
                }
                if (LastRectangle.IsValid())
                {
                    using (var pen = new Pen(Color.Black) { DashStyle = DashStyle.Dash })
                    {
                        dbg.Graphics.DrawRectangle(pen, LastRectangle);
                    }
                }
            }
        }
    }
}
