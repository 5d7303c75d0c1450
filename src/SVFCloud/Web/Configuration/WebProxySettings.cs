/*
 * Holds web proxy settings meant to be serialized as XML into a configuration file, and turns them
 * into a .NET proxy object. CreateWebProxy first picks a proxy by Type, then attaches credentials
 * from the nested credential settings only when a proxy was created and UseCredential is set.
 * UpdateDefault applies that result process-wide through WebRequest.DefaultWebProxy, so it should
 * be called again after any setting changes for the change to take effect.
 */
using System;
using System.Configuration;
using System.Xml.Serialization;
using DraveNix.Utilities.ComponentModel;

namespace SVFCloud.Web.Configuration
{
    /// <summary>
    /// Webプロキシの資格情報の設定
    ///  Configファイル等にserializeする前提。
    /// </summary>
    [SettingsSerializeAs(SettingsSerializeAs.Xml)]
    public class WebProxyCredentialSettings : NotifyPropertyChanged
    {
        private string domain;
        private string userName;
        private string password;

        /// <inheritdoc />
        public string Domain
        {
            get { return domain; }
            set
            {
                notifier.Set(ref domain, value);
            }
        }

        /// <inheritdoc />
        public string UserName
        {
            get { return userName; }
            set
            {
                notifier.Set(ref userName, value);
            }
        }

        /// <inheritdoc />
        public string Password
        {
            get { return password; }
            set
            {
                notifier.Set(ref password, value);
            }
        }

        /// <summary>
        /// クレデンシャルを作成
        /// </summary>
        /// <returns>作成したクレデンシャル</returns>
        public System.Net.NetworkCredential CreateNetworkCredential()
        {
            // The constructor takes user name, password and domain in that order, so the
            // properties are passed in a different order than they are declared.
            return new System.Net.NetworkCredential(this.UserName, this.Password, this.Domain);
        }
    }

    /// <summary>
    /// Webプロキシの設定
    ///  Configファイル等にserializeする前提。
    /// </summary>
    [SettingsSerializeAs(SettingsSerializeAs.Xml)]
    public class WebProxySettings : NotifyPropertyChanged
    {
        private WebProxyType type;
        private string proxy;
        private bool useCredential;
        /// <summary>
        /// May be null; CreateCredential uses a null-conditional call, so a missing credential
        /// block yields a proxy without credentials instead of an exception.
        /// </summary>
        private WebProxyCredentialSettings credential;

        /// <inheritdoc />
        [XmlAttribute]
        public WebProxyType Type
        {
            get { return type; }
            set
            {
                notifier.Set(ref type, value);
            }
        }

        /// <inheritdoc />
        public string Proxy
        {
            get { return proxy; }
            set
            {
                notifier.Set(ref proxy, value);
            }
        }

        /// <inheritdoc />
        public bool UseCredential
        {
            get { return useCredential; }
            set
            {
                notifier.Set(ref useCredential, value);
            }
        }

        /// <inheritdoc />
        public WebProxyCredentialSettings Credential
        {
            get { return credential; }
            set
            {
                notifier.Set(ref credential, value);
            }
        }

        /// <summary>
        /// 設定内容からWebProxyを作成
        /// </summary>
        /// <returns>WebProxy</returns>
        public System.Net.IWebProxy CreateWebProxy()
        {
            // The result is null for None and for User with an empty address, and the null check
            // keeps credentials from being set on a proxy that does not exist.
            var proxy = CreateWebProxy(this.Type);
            if (proxy != null && this.UseCredential)
            {
                proxy.Credentials = this.CreateCredential();
            }
            return proxy;
        }

        /// <summary>
        /// Webリクエストのデフォルトプロキシに、設定内容から作成したプロキシを適用します。
        /// </summary>
        public void UpdateDefault()
        {
            // A null result is stored as is, so WebRequest-based requests that use the default
            // proxy go direct with no proxy.
            System.Net.WebRequest.DefaultWebProxy = this.CreateWebProxy();
        }

        private System.Net.IWebProxy CreateWebProxy(WebProxyType type)
        {
            switch (type)
            {
                case WebProxyType.None:
                    return CreateNoneWebProxy();
                case WebProxyType.System:
                    return CreateSystemWebProxy();
                case WebProxyType.User:
                    return CreateUserWebProxy();
                default:
                    // Reached only by a value outside the three enum members, such as a bad number
                    // in deserialized XML; the exception then surfaces from CreateWebProxy and
                    // UpdateDefault.
                    throw new InvalidOperationException($"Unknown Type: {type}");
            }
        }

        private System.Net.ICredentials CreateCredential()
        {
            // Repeats the caller's check so this method never returns credentials while
            // UseCredential is false.
            if (!this.UseCredential) return null;

            return this.Credential?.CreateNetworkCredential();
        }

        private System.Net.IWebProxy CreateNoneWebProxy()
        {
            return null;
        }

        private System.Net.IWebProxy CreateSystemWebProxy()
        {
            // Returns the proxy configured for the operating system or user profile instead of an
            // address stored in these settings.
            return System.Net.WebRequest.GetSystemWebProxy();
        }

        private System.Net.IWebProxy CreateUserWebProxy()
        {
            var p = this.Proxy;
            // An unset or empty address makes User behave like None.
            if (string.IsNullOrEmpty(p)) return null;

            // new Uri throws UriFormatException for a malformed address, and an address without a
            // scheme may also be rejected, so a bad stored value fails here at creation time.
            return new System.Net.WebProxy()
            {
                Address = new Uri(p)
            };
        }
    }

    /// <summary>
    /// Chooses how WebProxySettings builds its proxy, and is written as the Type XML attribute.
    /// </summary>
    public enum WebProxyType
    {
        /// <summary>
        /// なし。
        /// </summary>
        None,
        /// <summary>
        /// システム設定。
        /// </summary>
        System,
        /// <summary>
        /// ユーザー設定。
        /// </summary>
        User,
    }
}
