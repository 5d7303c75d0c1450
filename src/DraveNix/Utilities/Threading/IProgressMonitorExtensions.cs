/*
 * Helpers for progress monitors: OrDefault replaces null with a no-op monitor, and Task begins a
 * task and returns a handle whose disposal calls Done, which fits a using block.
 */
using System;

namespace DraveNix.Utilities.Threading {
	public static class IProgressMonitorExtensions {
		public static IProgressMonitor OrDefault( this IProgressMonitor monitor ) {
			return monitor ?? new NullProgressMonitor();
		}

		public static IDisposable Task( this IProgressMonitor monitor, string name, int totalWork ) {
			monitor.BeginTask( name, totalWork );
			return monitor.ToDoneDisposable();
		}

		public static IDisposable ToDoneDisposable( this IProgressMonitor monitor ) {
			// The lambda ignores the disposing flag and tolerates a null monitor.
			return new DelegatingDisposable( ( b ) => monitor?.Done() );
		}
	}
}
