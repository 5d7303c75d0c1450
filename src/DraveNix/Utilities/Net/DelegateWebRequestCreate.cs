/*
 * Adapts a Func<Uri, WebRequest> to IWebRequestCreate so that a lambda can serve as a request
 * factory, and Create simply invokes it.
 */
using System;
using System.Net;

namespace DraveNix.Utilities.Net {
	public class DelegateWebRequestCreate : IWebRequestCreate {
		private Func<Uri, WebRequest> factory;

		public DelegateWebRequestCreate( Func<Uri, WebRequest> factory ) {
			this.factory = factory;
		}

		public WebRequest Create( Uri uri ) {
			return factory.Invoke( uri );
		}
	}
}
