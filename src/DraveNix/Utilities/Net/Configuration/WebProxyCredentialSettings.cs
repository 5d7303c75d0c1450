/*
 * Holds the domain, user name and password for a proxy as a change-notifying settings object
 * stored as XML. Each setter goes through the notifier's Set with its backing field.
 */
using System.Configuration;
using System.Net;

namespace DraveNix.Utilities.Net.Configuration {
	using DraveNix.Utilities.ComponentModel;

	[SettingsSerializeAs( SettingsSerializeAs.Xml )]
	public class WebProxyCredentialSettings : NotifyPropertyChanged {
		private string domain;
		public string Domain {
			get { return domain; }
			set { notifier.Set( ref domain, value ); }
		}

		private string userName;
		public string UserName {
			get { return userName; }
			set { notifier.Set( ref userName, value ); }
		}

		private string password;
		public string Password {
			get { return password; }
			set { notifier.Set( ref password, value ); }
		}

		/// <summary>
		/// Builds a new credential from the current values on every call.
		/// </summary>
		public NetworkCredential CreateNetworkCredential() {
			return new NetworkCredential( UserName, Password, Domain );
		}
	}
}
