/*
 * Forwards IWebProxy calls to a replaceable inner proxy. With no inner proxy, Credentials reads as
 * null and writes are dropped, GetProxy returns null, and IsBypassed reports true for every host.
 */
using System;
using System.Net;

namespace DraveNix.Utilities.Net {
	public class DelegatingWebProxy : IWebProxy {
		public IWebProxy Proxy { get; set; }

		public DelegatingWebProxy() : this( null ) { }
		public DelegatingWebProxy( IWebProxy proxy ) {
			Proxy = proxy;
		}

		public ICredentials Credentials {
			get { return Proxy?.Credentials; }
			set {
				if ( Proxy != null ) Proxy.Credentials = value;
			}
		}

		public Uri GetProxy( Uri destination ) {
			return Proxy?.GetProxy( destination );
		}

		public bool IsBypassed( Uri host ) {
			return Proxy?.IsBypassed( host ) ?? true;
		}
	}
}
