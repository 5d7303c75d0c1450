/*
 * A progress monitor that ignores every call and exposes CancellationToken.None, so work given
 * this monitor can never be cancelled.
 */
using System.Threading;

namespace DraveNix.Utilities.Threading {
	public class NullProgressMonitor : IProgressMonitor {
		public CancellationToken CancelToken {
			get { return CancellationToken.None; }
		}

		public void BeginTask( string name, int totalWork ) { }

		public void Done() { }

		public void Report( int value ) { }

		public void SetCancelable( bool canCancel ) { }

		public void SetTaskName( string name ) { }

		public void SubTask( string name ) { }
	}
}
