/*
 * Describes how web requests reach the network (no proxy, the system proxy or a user-given proxy
 * address, with optional credentials) as a change-notifying settings object stored as XML.
 * CreateWebProxy picks a builder by Type and then attaches credentials, and UpdateDefault installs
 * the result as the process-wide WebRequest.DefaultWebProxy.
 */
using System;
using System.Configuration;
using System.Net;
using System.Xml.Serialization;

namespace DraveNix.Utilities.Net.Configuration {
	using DraveNix.Utilities.ComponentModel;

	[SettingsSerializeAs( SettingsSerializeAs.Xml )]
	public class WebProxySettings : NotifyPropertyChanged {
		private WebProxyType type;
		[XmlAttribute]
		public WebProxyType Type {
			get { return type; }
			set { notifier.Set( ref type, value ); }
		}

		private string proxy;
		public string Proxy {
			get { return proxy; }
			set { notifier.Set( ref proxy, value ); }
		}

		private bool useCredential;
		public bool UseCredential {
			get { return useCredential; }
			set { notifier.Set( ref useCredential, value ); }
		}

		private WebProxyCredentialSettings credential;
		public WebProxyCredentialSettings Credential {
			get { return credential; }
			set { notifier.Set( ref credential, value ); }
		}

		public IWebProxy CreateWebProxy() {
			var proxy = CreateWebProxy( Type );
			// None, and User with an empty Proxy, produce null, so no credentials are attached and
			// null is returned, which UpdateDefault then stores as the default proxy.
			if ( proxy != null && UseCredential ) {
				proxy.Credentials = CreateCredential();
			}
			return proxy;
		}

		public void UpdateDefault() {
			WebRequest.DefaultWebProxy = CreateWebProxy();
		}

		private IWebProxy CreateWebProxy( WebProxyType type ) {
			switch ( type ) {
				case WebProxyType.None:
					return CreateNoneWebProxy();
				case WebProxyType.System:
					return CreateSystemWebProxy();
				case WebProxyType.User:
					return CreateUserWebProxy();
				default:
					// Enum values outside the three handled ones fail here instead of silently
					// producing no proxy.
					throw new InvalidOperationException( "Unknown Type: " + type );
			}
		}

		private ICredentials CreateCredential() {
			// With UseCredential set but a null Credential, the proxy gets null credentials.
			if ( !UseCredential ) return null;
			return Credential?.CreateNetworkCredential();
		}

		private IWebProxy CreateNoneWebProxy() {
			return null;
		}

		private IWebProxy CreateSystemWebProxy() {
			return WebRequest.GetSystemWebProxy();
		}

		private IWebProxy CreateUserWebProxy() {
			var proxy = Proxy;
			if ( string.IsNullOrEmpty( proxy ) ) return null;
			// A string that is not an absolute URI makes new Uri throw UriFormatException.
			return new WebProxy() { Address = new Uri( proxy ) };
		}
	}
}
