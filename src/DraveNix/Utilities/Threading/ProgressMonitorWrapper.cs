/*
 * Base for decorating a progress monitor. Every member is virtual and by default forwards to
 * Owner, so a subclass overrides only the calls it changes. A null monitor is rejected at
 * construction, and Owner has a private setter, so Owner is never null.
 */
using System;
using System.Threading;

namespace DraveNix.Utilities.Threading {
	public class ProgressMonitorWrapper : IProgressMonitor {
		public IProgressMonitor Owner { get; private set; }

		public virtual CancellationToken CancelToken {
			get { return Owner.CancelToken; }
		}

		public ProgressMonitorWrapper( IProgressMonitor monitor ) {
			Owner = monitor ?? throw new ArgumentNullException( "monitor" );
		}

		public virtual void BeginTask( string name, int totalWork ) {
			Owner.BeginTask( name, totalWork );
		}

		public virtual void Done() {
			Owner.Done();
		}

		public virtual void Report( int value ) {
			Owner.Report( value );
		}

		public virtual void SetCancelable( bool canCancel ) {
			Owner.SetCancelable( canCancel );
		}

		public virtual void SetTaskName( string name ) {
			Owner.SetTaskName( name );
		}

		public virtual void SubTask( string name ) {
			Owner.SubTask( name );
		}
	}
}
