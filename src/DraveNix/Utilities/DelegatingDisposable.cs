/*
 * Disposes by handing the disposing flag to a supplied callback, and a null callback is simply
 * skipped.
 */
using System;

namespace DraveNix.Utilities {
	public class DelegatingDisposable : Disposable {
		private readonly Action<bool> onDispose;

		public DelegatingDisposable( Action<bool> onDispose ) {
			this.onDispose = onDispose;
		}

		protected override void ProcessDispose( bool disposing ) {
			onDispose?.Invoke( disposing );
		}
	}
}
