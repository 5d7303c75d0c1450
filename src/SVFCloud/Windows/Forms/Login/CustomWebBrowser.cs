using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using NLog;

using DraveNix.Utilities.Windows.Forms;
using DraveNix.Utilities.Runtime.InteropServices;
using DraveNix.Utilities.Runtime.InteropServices.ComTypes;
using DraveNix.Utilities.Runtime.InteropServices.ComTypes.ServProv;
using DraveNix.Utilities.Runtime.InteropServices.ComTypes.UrlMon;
using DraveNix.Utilities.Runtime.InteropServices.Win32;
using DraveNix.Utilities.Runtime.InteropServices.Win32.WinINet;

namespace SVFCloud.Windows.Forms.Login
{
    /// <summary>
    /// ログインで使用する IAuthenticate と IHttpSecurity に対応した WebBrowser。
    /// </summary>
    /// <seealso cref="DraveNix.Utilities.Windows.Forms.WebBrowser2"/>
    /// <seealso cref="IAuthenticate"/>
    /// <seealso cref="IHttpSecurity"/>
    internal class CustomWebBrowser : WebBrowser2
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        public string ProxyUserName { get; set; }

        public string ProxyPassword { get; set; }

        /// <summary>
        /// WebBrowser サイトを作成します。
        /// </summary>
        /// <remarks>
        /// 独自サイトとして拡張したものを返すようオーバーライドしています。
        /// </remarks>
        /// <returns>生成された WebBrowser サイト。</returns>
        protected override WebBrowserSiteBase CreateWebBrowserSiteBase()
        {
            return new CustomWebBrowserSite(this);
        }

        /// <summary>
        /// CustomWebBrowserSite クラスは IAuthenticate, IHttpSecurity を実装する WebBrowser サイトです。
        /// </summary>
        /// <seealso cref="DraveNix.Utilities.Windows.Forms.WebBrowser2.WebBrowser2Site"/>
        /// <seealso cref="IAuthenticate"/>
        /// <seealso cref="IHttpSecurity"/>
        protected class CustomWebBrowserSite : WebBrowser2Site, DraveNix.Utilities.Runtime.InteropServices.ComTypes.ServProv.IServiceProvider, IAuthenticate, IHttpSecurity, IWindowForBindingUI
        {
            private CustomWebBrowser Browser { get; set; }

            /// <summary>
            /// 新しく CustomWebBrowserSite の初期化を行います。
            /// </summary>
            /// <param name="browser"><see cref="CustomWebBrowser" />。</param>
            public CustomWebBrowserSite(CustomWebBrowser browser): base(browser)
            {
                Browser = browser;
            }

            public int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
            {
                ppvObject = default(IntPtr);
                if (guidService == typeof(IAuthenticate).GUID && riid == typeof(IAuthenticate).GUID)
                {
                    ppvObject = Marshal.GetComInterfaceForObject(this, typeof(IAuthenticate));
                    return Win32Consts.S_OK;
                }
                else if (guidService == typeof(IHttpSecurity).GUID && riid == typeof(IHttpSecurity).GUID)
                {
                    ppvObject = Marshal.GetComInterfaceForObject(this, typeof(IHttpSecurity));
                    return Win32Consts.S_OK;
                }
                return unchecked((int)0x800C0011); // INET_E_DEFAULT_ACTION
            }

            public int Authenticate(out IntPtr phwnd, out string pszUsername, out string pszPassword)
            {
                phwnd = IntPtr.Zero;
                pszUsername = null;
                pszPassword = null;

                if (Browser.ProxyUserName != null && Browser.ProxyPassword != null)
                {
                    pszUsername = Browser.ProxyUserName;
                    pszPassword = Browser.ProxyPassword;
                    return Win32Consts.S_OK;
                }
                else
                {
                    return unchecked((int)0x80070005); // E_ACCESSDENIED "アクセス拒否エラー" を返す
                }
            }

            public int GetWindow(ref Guid rguidReason, out IntPtr phwnd)
            {
                if (rguidReason == typeof(IHttpSecurity).GUID)
                {
                    phwnd = Browser.Handle;
                    return Win32Consts.S_OK;
                }
                phwnd = IntPtr.Zero;
                return HResult.S_FALSE;
            }

            /// <summary>
            /// Called if there is a problem with an unsecured object when retrieving a file from a secure server, or
            /// when retrieving a secure graphic on a page that is not secure.
            /// </summary>
            public int OnSecurityProblem(InternetErrorCode dwProblem)
            {
                logger.Info("IHttpSecurity.OnSecurityProblem: {0}", dwProblem);
                return HResult.S_FALSE;
            }
        }
    }
}
