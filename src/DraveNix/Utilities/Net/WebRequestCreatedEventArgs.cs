/*
 * Event data for a created request: Uri and Request are fixed at construction, while handlers may
 * set Result to replace the request.
 */
using System;
using System.Net;

namespace DraveNix.Utilities.Net {
	public class WebRequestCreatedEventArgs : EventArgs {
		public Uri Uri { get; private set; }
		public WebRequest Request { get; private set; }
		public WebRequest Result { get; set; }

		public WebRequestCreatedEventArgs( Uri uri, WebRequest request ) {
			Uri = uri;
			Request = request;
		}
	}
}
