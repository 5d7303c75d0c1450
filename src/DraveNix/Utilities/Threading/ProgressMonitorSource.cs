/*
 * Bridges work running on any thread to a progress handler on the SynchronizationContext that is
 * current when the source is built, or the thread pool if there is none. ProgressMonitor is an
 * inner monitor that wraps each call as an action and posts it through Progress<T>. That captures
 * the context, so each On* hook runs there and forwards to the supplied monitor. Its CancelToken
 * comes from CancelSource, which is disposed with this object unless withDispose is false.
 */
using System;
using System.Threading;

namespace DraveNix.Utilities.Threading {
	public class ProgressMonitorSource : EventDisposable {
		public IProgressMonitor ProgressMonitor { get; private set; }
		public CancellationTokenSource CancelSource { get; private set; }

		public ProgressMonitorSource( IProgressMonitor monitor ) : this( monitor, new CancellationTokenSource(), true ) { }
		public ProgressMonitorSource( IProgressMonitor monitor, CancellationTokenSource source, bool withDispose = true ) {
			this.CancelSource = source;
			if ( withDispose ) {
				// The handler ignores the disposing flag, so the token source is disposed on
				// whichever disposal path raises Disposing.
				this.Disposing += ( sender, e ) => source?.Dispose();
			}
			// Built inside the constructor, so the Progress<Action> it holds captures this
			// constructor's SynchronizationContext.
			ProgressMonitor = new CancelTokenProgressMonitor( this, source );
			this.handler = monitor;
		}

		/// <summary>
		/// Receives the forwarded calls, and a null handler makes each On* hook do nothing.
		/// </summary>
		private IProgressMonitor handler;

		/// <summary>
		/// Overrides of these hooks run on the captured context, not on the thread that called the
		/// inner monitor.
		/// </summary>
		protected virtual void OnBeginTask( string name, int totalWork ) { handler?.BeginTask( name, totalWork ); }
		protected virtual void OnDone() { handler?.Done(); }
		protected virtual void OnReport( int value ) { handler?.Report( value ); }
		protected virtual void OnSetCancelable( bool canCancel ) { handler?.SetCancelable( canCancel ); }
		protected virtual void OnSetTaskName( string name ) { handler?.SetTaskName( name ); }
		protected virtual void OnSubTask( string name ) { handler?.SubTask( name ); }

		private class CancelTokenProgressMonitor : IProgressMonitor {
			private ProgressMonitorSource source;
			/// <summary>
			/// Reports actions rather than values: the callback just runs each posted action and
			/// skips null.
			/// </summary>
			private IProgress<Action> progress = new Progress<Action>( new Action<Action>( ( action ) => { if ( action != null ) action(); } ) );

			public CancelTokenProgressMonitor( ProgressMonitorSource source, CancellationTokenSource cancelSource ) {
				this.source = source;
				// With a null token source, CancelToken stays default, which equals
				// CancellationToken.None and is never cancelled.
				if ( cancelSource != null ) CancelToken = cancelSource.Token;
			}

			public CancellationToken CancelToken { get; private set; }
			/// <summary>
			/// Each lambda captures its arguments, so the values reach the hook unchanged even
			/// though the call runs later.
			/// </summary>
			public void BeginTask( string name, int totalWork ) { progress.Report( () => source.OnBeginTask( name, totalWork ) ); }
			public void Done() { progress.Report( () => source.OnDone() ); }
			public void SetCancelable( bool canCancel ) { progress.Report( () => source.OnSetCancelable( canCancel ) ); }
			public void Report( int value ) { progress.Report( () => source.OnReport( value ) ); }
			public void SetTaskName( string name ) { progress.Report( () => source.OnSetTaskName( name ) ); }
			public void SubTask( string name ) { progress.Report( () => source.OnSubTask( name ) ); }
		}
	}
}
