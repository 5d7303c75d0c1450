/*
 * Sets AutomaticDecompression, by default GZip and Deflate, on each HttpWebRequest the inner
 * factory creates, while other request types pass through unchanged. The property is read at
 * creation time, so changing it affects only later requests.
 */
using System.Net;

namespace DraveNix.Utilities.Net {
	public class HttpWebRequestAutomaticDecompressionCreate : DelegatingWebRequestCreate<HttpWebRequest> {
		public DecompressionMethods AutomaticDecompression { get; set; }

		public HttpWebRequestAutomaticDecompressionCreate( IWebRequestCreate factory, DecompressionMethods automaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate ) : base( factory ) {
			this.AutomaticDecompression = automaticDecompression;
		}

		protected override WebRequest Wrap( HttpWebRequest request ) {
			request.AutomaticDecompression = AutomaticDecompression;
			return base.Wrap( request );
		}
	}
}
