/*
 * Owns a replaceable disposable value. Managed disposal disposes the current Value, if any, and
 * clears it, while Clear on its own drops the value without disposing it. An explicit cast to T
 * yields Value, or default for a null wrapper.
 */
using System;

namespace DraveNix.Utilities {
	public class WrapDisposable<T> : Disposable where T : IDisposable {
		public static explicit operator T( WrapDisposable<T> value ) {
			if ( value == null ) return default( T );
			return value.Value;
		}

		public bool HasValue { get { return Value != null; } }

		public T Value { get; set; }

		public WrapDisposable() { }
		public WrapDisposable( T value ) {
			Value = value;
		}

		public void Clear() {
			Value = default( T );
		}

		protected override void ProcessDispose( bool disposing ) {
			base.ProcessDispose( disposing );
			if ( disposing ) {
				if ( HasValue ) {
					Value.Dispose();
					Clear();
				}
			}
		}
	}
}
