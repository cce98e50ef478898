/*
 * Lets the user move a rectangle one pixel per arrow-key press, kept inside the container, and
 * redraws the container after each step. Enter and Escape are handled by the base class. Releasing
 * any key ends the operation as accepted and disposes it, which removes both key handlers. Offset
 * reports how far the area has moved from where it started.
 */
using System.Drawing;
using System.Windows.Forms;
using Core.Drawing;

namespace Core.DragDrop
{
    public class KeyboardDragDrop : OperationBase
    {
        public KeyboardDragDrop(Control container, Rectangle area, Image image = null) : base(container, new(area.Location))
        {
            Area = area;
            Image = image;

            container.KeyUp += OnKeyUp;
        }

        public Rectangle Area { get; private set; }

        public Image Image { get; private set; }

        public static bool IsArrowKey(Keys keyData)
        {
            bool result = false;
            switch (keyData)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                    result = true;
                    break;
            }
            return result;
        }

        /// <summary>
        /// For example, an area now at (15,20) that started at (10,20) gives an offset of (5,0).
        /// </summary>
        public override Location Offset => new(Area.X - StartingPoint.X, Area.Y - StartingPoint.Y);

        protected override void OnDisposing()
        {
            Container.KeyUp -= OnKeyUp;
            base.OnDisposing();
        }

        protected override void OnKeyDown(object sender, KeyEventArgs e)
        {
            int offsetX = 0;
            int offsetY = 0;
            switch (e.KeyData)
            {
                case Keys.Up:
                    // Each direction moves only while that edge stays inside the container, so the
                    // area never crosses 0 or the container's width or height.
                    if (Area.Top > 0)
                    {
                        offsetY = -1;
                    }
                    break;

                case Keys.Left:
                    if (Area.Left > 0)
                    {
                        offsetX = -1;
                    }
                    break;

                case Keys.Down:
                    if (Area.Bottom < Container.Height)
                    {
                        offsetY = 1;
                    }
                    break;

                case Keys.Right:
                    if (Area.Right < Container.Width)
                    {
                        offsetX = +1;
                    }
                    break;
            }
            if (offsetX != 0 || offsetY != 0)
            {
                // Rectangle is a struct, so the property value is copied, offset and assigned
                // back; calling Offset on the property itself would change only a temporary copy.
                var r = Area;
                r.Offset(offsetX, offsetY);
                Area = r;
                Container.Refresh();
            }
            // The base handler runs after any move so Enter and Escape still commit or cancel.
            base.OnKeyDown(sender, e);
        }

        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            // This fires on the release of any key, including an arrow key, and commits the
            // current position.
            Cancel = false;
            Dispose();
        }
    }
}
