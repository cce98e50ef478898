/*
 * Base for mouse-driven operations. Construction subscribes to mouse move and mouse up and
 * captures the mouse. Each move passes the cursor location to an optional hot-tracking callback,
 * and mouse-up ends the operation as accepted. Disposing removes the handlers and releases
 * capture. Screenshot is taken of the whole container the first time it is read.
 */
using System.Drawing;
using System.Windows.Forms;
using Core.Drawing;
using Core.Extensions;

namespace Core.DragDrop
{
    public abstract class MouseOperation : OperationBase
    {
        protected MouseOperation(Control container, Location mouseLocation, Action<MouseOperation, Location> hotTrackingCallback = null)
            : base(container, mouseLocation)
        {
            HotTrackingCallback = hotTrackingCallback;

            container.MouseMove += OnMouseMove;
            container.MouseUp += OnMouseUp;
            // With capture on, move and up events keep arriving even when the cursor leaves the
            // control.
            container.Capture = true;
        }

        private Action<MouseOperation, Location> HotTrackingCallback { get; }

        protected override void OnDisposing()
        {
            Container.MouseMove -= OnMouseMove;
            Container.MouseUp -= OnMouseUp;
            Container.Capture = false;
            Screenshot = null;
            base.OnDisposing();
        }

        protected virtual void OnMouseMove(object sender, MouseEventArgs e)
        {
            HotTrackingCallback?.Invoke(this, new(e.Location));
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            Cancel = false;
            Dispose();
        }

        protected Bitmap Screenshot
        {
            // The screenshot is taken lazily, so the container's state at first read is what gets
            // stored.
            get => _screenshot ?? (_screenshot = Container.Screenshot());
            set => Utility.SetValue(ref _screenshot, value, previous => previous.Dispose());
        }
        private Bitmap _screenshot;
    }
}
