/*
 * Sets Expect100Continue, true by default, on each HttpWebRequest the inner factory creates. The
 * value is written to the request's ServicePoint, not to the request itself, and other request
 * types pass through unchanged.
 */
using System.Net;

namespace DraveNix.Utilities.Net {
	public class HttpWebRequestExpect100ContinueCreate : DelegatingWebRequestCreate<HttpWebRequest> {
		public bool Expect100Continue { get; set; }

		public HttpWebRequestExpect100ContinueCreate( IWebRequestCreate factory, bool expect100Continue = true ) : base( factory ) {
			Expect100Continue = expect100Continue;
		}

		protected override WebRequest Wrap( HttpWebRequest request ) {
			request.ServicePoint.Expect100Continue = Expect100Continue;
			return base.Wrap( request );
		}
	}
}
