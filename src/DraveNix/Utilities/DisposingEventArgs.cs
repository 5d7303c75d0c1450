/*
 * Event data carrying the disposing flag passed to a disposal step.
 */
using System;

namespace DraveNix.Utilities {
	public class DisposingEventArgs : EventArgs {
		public bool Disposing { get; protected set; }

		public DisposingEventArgs( bool disposing ) {
			Disposing = disposing;
		}
	}
}
