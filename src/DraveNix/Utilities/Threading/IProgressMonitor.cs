using System.Threading;

namespace DraveNix.Utilities.Threading {
	/// <summary>
	/// Receives the progress of a task and carries its cancellation token.
	/// </summary>
	public interface IProgressMonitor {
		CancellationToken CancelToken { get; }
		void BeginTask( string name, int totalWork );
		void Done();
		void Report( int value );
		void SetCancelable( bool canCancel );
		void SetTaskName( string name );
		void SubTask( string name );
	}
}
