/*
 * Base for interactive operations on a control: it listens to KeyDown until disposed. Enter
 * commits and Escape cancels, and both dispose. Cancel starts as true, so an operation ended any
 * other way counts as cancelled unless a subclass clears it.
 */
using System.Windows.Forms;
using Core.Drawing;
using Core.Patterns;

namespace Core.DragDrop
{
    public abstract class OperationBase : DisposableObject
    {
        protected OperationBase(Control container, Location startingPoint)
        {
            Container = container;
            StartingPoint = startingPoint;

            container.KeyDown += OnKeyDown;
        }

        protected Control Container { get; }

        public bool Cancel { get; set; } = true;

        public abstract Location Offset { get; }

        protected override void OnDisposing()
        {
            Container.KeyDown -= OnKeyDown;
        }

        protected virtual void OnKeyDown(object sender, KeyEventArgs e)
        {
            // KeyCode ignores modifier keys, so Shift+Enter also commits.
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    Cancel = false;
                    Dispose();
                    break;

                case Keys.Escape:
                    Cancel = true;
                    Dispose();
                    break;
            }
        }

        public Location StartingPoint { get; protected set; }
    }
}
