/*
 * Holds a list of disposables and, on managed disposal, disposes each non-null item in list order
 * after the base disposal step has run.
 */
using System;
using System.Collections.Generic;

namespace DraveNix.Utilities {
	public class CompoundDisposable<T> : Disposable where T : IDisposable {
		public IList<T> Items { get; } = new List<T>();

		protected override void ProcessDispose( bool disposing ) {
			base.ProcessDispose( disposing );
			if ( disposing ) {
				foreach ( var item in Items ) {
					if ( item != null ) item.Dispose();
				}
			}
		}
	}
}
