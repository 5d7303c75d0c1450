/*
 * Adapts the static WebRequest.CreateDefault to IWebRequestCreate so that it can serve as an inner
 * factory.
 */
using System;
using System.Net;

namespace DraveNix.Utilities.Net {
	public class WebRequestCreateDefault : IWebRequestCreate {
		public WebRequest Create( Uri uri ) {
			return WebRequest.CreateDefault( uri );
		}
	}
}
