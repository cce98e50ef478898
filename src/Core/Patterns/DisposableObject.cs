using Core.Extensions;
using ThreadState = System.Threading.ThreadState;

namespace Core.Patterns
{
    /// <summary>
    /// Adds <see cref="IDisposable"/> implementation to objects.
    /// </summary>
    public abstract class DisposableObject : IDisposable
    {
        /// <summary>
        /// Called when disposing to dispose allocated resources.
        /// </summary>
        protected abstract void OnDisposing();

        /// <summary>
        /// Indicates whether or not this object <see cref="IsDisposed"/> is false and <see cref="IsDisposing"/>
        /// is false.
        /// </summary>
        public bool CanDispose => !IsDisposed && !IsDisposing;

        /// <summary>
        /// Disposes of the object and suppresses <see cref="Finalize()"/> processing.
        /// </summary>
        public void Dispose()
        {
            // CanDispose turns a second Dispose, or one called from inside OnDisposing or a
            // handler, into a no-op.
            if (CanDispose)
            {
                // OnDisposing and the Disposing event run while IsDisposing is true. The state
                // switches to disposed before OnDisposed and the Disposed event run.
                IsDisposing = true;
                OnDisposing();
                Disposing?.Invoke(this);

                IsDisposing = false;
                IsDisposed = true;
                OnDisposed();
                Disposed?.Invoke(this);

                // Handlers are removed only after Disposed has fired, so subscribers still receive
                // it.
                Utility.RemoveEventHandlers(this);
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Occurs when the object has been disposed.
        /// </summary>
        public event Action<DisposableObject>? Disposed;

        /// <summary>
        /// Occurs when the object is about to be disposed.
        /// </summary>
        public event Action<DisposableObject>? Disposing;

        /// <summary>
        /// Gets an indication if the object has been disposed.
        /// </summary>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Gets an indication if the object is in the process of being disposed.
        /// </summary>
        public bool IsDisposing { get; private set; }

        /// <summary>
        /// Called when the object has been disposed.
        /// </summary>
        protected virtual void OnDisposed()
        {
        }

        /// <summary>
        /// Disposes the object and ignores all errors.
        /// </summary>
        public void SafeDispose()
        {
            // Exceptions from Dispose are swallowed. If OnDisposing throws, IsDisposing stays
            // true, so CanDispose stays false and later Dispose calls do nothing.
            if (CanDispose)
                Utility.Try(Dispose);
        }
    }
}
