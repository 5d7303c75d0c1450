/*
 * Raises events during disposal: after the base step, the protected Disposing event gets the
 * disposing flag, then the public Disposed event fires. ProcessDispose is sealed, so subclasses
 * hook in through Disposing.
 */
using System;

namespace DraveNix.Utilities {
	public class EventDisposable : Disposable {
		public event EventHandler Disposed;
		protected event EventHandler<DisposingEventArgs> Disposing;

		private void OnDisposing( bool disposing ) {
			Disposing?.Invoke( this, new DisposingEventArgs( disposing ) );
		}
		private void OnDisposed() {
			Disposed?.Invoke( this, EventArgs.Empty );
		}

		protected sealed override void ProcessDispose( bool disposing ) {
			base.ProcessDispose( disposing );
			OnDisposing( disposing );
			OnDisposed();
		}
	}
}
