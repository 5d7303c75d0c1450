using System;
using System.Net;

namespace DraveNix.Utilities.Net {
	/// <summary>
	/// <see cref="WebRequest.Create(Uri)"/> を <see cref="IWebRequestCreate"/>
	/// に適応させるための 授受クラスです。
	/// </summary>
	public class WebRequestCreate : IWebRequestCreate {
		/// <summary>
		/// Uses the full prefix lookup of WebRequest.Create.
		/// </summary>
		public WebRequest Create( Uri uri ) {
			return WebRequest.Create( uri );
		}
	}
}
