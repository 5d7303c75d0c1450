/*
 * Sets KeepAlive, true by default, on each HttpWebRequest the inner factory creates, and returns
 * other request types as created.
 */
using System.Net;

namespace DraveNix.Utilities.Net {
	public class HttpWebRequestKeepAliveCreate : DelegatingWebRequestCreate<HttpWebRequest> {
		public bool KeepAlive { get; set; }

		public HttpWebRequestKeepAliveCreate( IWebRequestCreate factory, bool keepAlive = true ) : base( factory ) {
			this.KeepAlive = keepAlive;
		}

		protected override WebRequest Wrap( HttpWebRequest request ) {
			request.KeepAlive = KeepAlive;
			return base.Wrap( request );
		}
	}
}
