/*
 * Gives subclasses a dispose pattern: Dispose and the finalizer both call a guarded Dispose(bool),
 * which runs ProcessDispose only while Alive and moves the state to Disposing, then Disposed.
 */
using System;
namespace DraveNix.Utilities {
	public class Disposable : System.IDisposable {
		private Disposable.State state;
		~Disposable()
		{
			this.Dispose(false);
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		private void Dispose(bool disposing)
		{
			if (this.state == State.Alive)
			{
				this.state = State.Disposing;
				try
				{
					this.ProcessDispose(disposing);
					this.state = State.Disposed;
				}
				catch
				{
					// If ProcessDispose throws, the object is left Alive, so a later Dispose call
					// tries again.
					this.state = State.Alive;
					throw;
				}
			}
		}
		protected bool IsDisposing()
		{
			return this.state == State.Disposing;
		}
		protected bool IsDisposed()
		{
			return this.state == State.Disposed;
		}
		protected bool IsDispose()
		{
			return this.state != State.Alive;
		}
		protected virtual void ProcessDispose(bool disposing)
		{
		}
		private enum State
		{
			Alive,
			Disposing,
			Disposed
		}
	}
}
