using System;
using System.Text.Json.Serialization;

namespace Core.Patterns
{
    public class ChangedEventBase
    {
        private readonly BalancedCount      _suspendChange  = new BalancedCount();
        private          bool               _pendingChange  = false;

        /// <summary>
        ///     Subscribe for handling any sort of change
        /// </summary>
        public event Action<ChangedEventBase> Changed;


        public void FireChanged()
        {
            if ( SuspendChange == false )
            {
                Changed?.Invoke( this );
            }
            else
            {
                // While suspended, repeated calls only mark a pending change, collapsing into one
                // later notification.
                SetPendingChange( true );
            }
        }

        private void SetPendingChange( bool pending )
        {
            // Only clearing the pending flag can refire; setting it never notifies.
            if ( Utility.SetValue( ref _pendingChange, pending ) && pending == false )
            {
                FireChanged();
            }
        }

        /// <summary>
        ///     Balanced flag.  While set, FireChanged defers the notification until the flag is released.
        ///     Set to true temporarily to turn off FireChanged while manipulating objects.
        ///     Set to false to enable FireChanged again.
        /// </summary>
        [JsonIgnore]
        public bool SuspendChange
        {
            get => !_suspendChange.IsZero;
            set => _suspendChange.Change( value );
        }


        public virtual void SuspendChangeWhile( Action callback )
        {
            SuspendChange = true;
            try { callback();  }
            finally 
            { 
                // Released in finally so a throwing callback does not leave notifications
                // suspended.
                SuspendChange = false;

                // Still true under an outer suspension; the pending change then waits for that
                // release.
                if ( SuspendChange == false )
                {
                    SetPendingChange( false );
                }
            }
        }
    }
}
