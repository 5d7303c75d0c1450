/*
 * Runs an OAuth2 login in an embedded browser using the "token" response type and reports the
 * outcome through callbacks supplied by the caller. On load it sets up the sandbox choice and
 * blanks the browser. It then navigates to an authorization URL built from ClientId, Scope and the
 * domain. Each completed navigation is compared with the success redirect URL. On a match, the URL
 * fragment (token) and query (error) are parsed and handed to LoginSuccessAsync or LoginFailAsync.
 * A cancellation from a callback sets DialogResult to Cancel, and any other exception is kept in
 * Exception with DialogResult set to Abort.
 */
using SVFCloud.UI;
using SVFCloud.Web.WebAPI.Login;
using SVFCloud.Web.WebAPI.Login.OAuth;
using SVFCloud.Web.WebAPI.OAuth2;
using System;
using System.Web;
using System.Windows.Forms;
using NLog;
using DraveNix.Utilities.Runtime.InteropServices.Win32.WinINet;
using DraveNix.Utilities.Windows.Forms;

namespace SVFCloud.Windows.Forms.Login
{
    public class WebBrowerOAuthLoginFormBase : BaseForm
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private CustomWebBrowser webBrowser;
        private CheckBox sandboxCheck;
        private Panel webBrowserPanel;
        private ProgressBar progressBar;

        public IMessageBoxService MessageBoxService { get; set; }

        public string ClientId { get; set; }

        /// <summary>
        /// Backed by the checkbox, so setting a different value raises CheckStateChanged, which
        /// reloads the login page.
        /// </summary>
        public bool Sandbox
        {
            get => sandboxCheck.Checked;
            set => sandboxCheck.Checked = value;
        }

        public string CustomDomain { get; set; }

        /// <summary>
        /// Passed as the scope parameter of the authorization request.
        /// </summary>
        public string Scope { get; set; } = "api";

        public string ProxyUserName
        {
            get => webBrowser.ProxyUserName;
            set => webBrowser.ProxyUserName = value;
        }

        public string ProxyPassword
        {
            get => webBrowser.ProxyPassword;
            set => webBrowser.ProxyPassword = value;
        }

        public Exception Exception { get; set; }

        /// <summary>
        /// Awaited with the parsed token once the redirect arrives. If it is null, the await
        /// throws, and the general catch turns that into Abort.
        /// </summary>
        public Func<AccessTokenInformation, System.Threading.Tasks.Task> LoginSuccessAsync { get; set; }

        /// <summary>
        /// Receives an ErrorResult from a failed redirect, or the WebBrowserNavigateErrorEventArgs
        /// from a navigation error, hence the object parameter.
        /// </summary>
        public Func<object, System.Threading.Tasks.Task> LoginFailAsync { get; set; }

        public WebBrowerOAuthLoginFormBase()
        {
            InitializeComponent();
        }

        public string GetDomain()
        {
            return GetDomain(false);
        }

        /// <summary>
        /// A non-empty CustomDomain wins over the sandbox flag. lowerCase only affects
        /// CustomDomain; the login host is returned unchanged.
        /// </summary>
        private string GetDomain(bool lowerCase)
        {
            if (!String.IsNullOrEmpty(CustomDomain))
            {
                return lowerCase ? CustomDomain.ToLowerInvariant() : CustomDomain;
            }

            return UriConstants.GetLoginHost(Sandbox);
        }

        private string GetLoginUrl()
        {
            using (var client = new OAuth2Client())
            {
                client.ClientId = ClientId;
                client.Host = GetDomain();
                // With response type "token" the access token comes back in the redirect fragment.
                // The redirect URL is built with the domain's own casing.
                return client.GetAuthorizationRequestUrl("token", GetRedirectUrl(false), Scope, null, new  System.Collections.Specialized.NameValueCollection
                {{"prompt", "login"},{"display", "popup"}});
            }
        }

        private string GetRedirectUrl(bool lower)
        {
            return "https://" + GetDomain(lower) + "/services/oauth2/success";
        }

        /// <summary>
        /// Compares scheme, host and path only, so the query and fragment carrying the result are
        /// ignored.
        /// </summary>
        private bool IsRedirectUrl(Uri uri)
        {
            string url = uri.GetLeftPart(UriPartial.Path);
            // Uri lower-cases the host. For CustomDomain "Acme.example.com" the reported URL only
            // matches the lower-cased form, so both forms are checked.
            return url == GetRedirectUrl(false) || url == GetRedirectUrl(true);
        }

        private void Navigate(string url)
        {
            logger.Debug("WebBrowser.Navigate: {0}", url);
            // Navigates through the late-bound ActiveX instance rather than WebBrowser.Navigate.
            dynamic activeX = webBrowser.ActiveXInstance;
            activeX.Navigate(url, 4);
        }

        private void NavigateLogin()
        {
            Navigate(GetLoginUrl());
        }

        private async System.Threading.Tasks.Task SetLoginResult(string success, string fail)
        {
            // Logs only whether a success string exists, so the token itself is never written to
            // the log.
            logger.Debug("SetLoginResult: success={0}, fail={1}", !String.IsNullOrEmpty(success), fail);

            if (!String.IsNullOrEmpty(success))
            {
                // success is the fragment without '#', for example
                // "access_token=abc&token_type=Bearer", read as a query string.
                var accessToken = AccessTokenInformation.Parse(HttpUtility.ParseQueryString(success));
                // A fragment without an access token falls through to the error path below.
                if (!String.IsNullOrEmpty(accessToken.AccessToken))
                {
                    logger.Info("アクセストークンを取得しました。");
                    logger.Debug("  TokenType={0}", accessToken.TokenType);
                    logger.Debug("  Scope={0}", accessToken.Scope);
                    logger.Debug("  Id={0}", accessToken.Id);
                    logger.Debug("  IssuedAt={0}", accessToken.IssuedAt);
                    logger.Debug("  InstanceUrl={0}", accessToken.InstanceUrl);
                    logger.Debug("  Signature={0}", accessToken.Signature);

                    try
                    {
                        await LoginSuccessAsync(accessToken);
                        logger.Info("ログインに成功しました。");
                    }
                    catch (Exception ex) when (ex is OperationCanceledException || ex is System.Threading.Tasks.TaskCanceledException)
                    {
                        DialogResult = DialogResult.Cancel;
                    }
                    catch (Exception ex)
                    {
                        logger.Warn(ex, "ログインに失敗しました: {0}", ex.Message);
                        Exception = ex;
                        DialogResult = DialogResult.Abort;
                    }

                    // Returning here skips the failure callback even when the success callback
                    // threw.
                    return;
                }
            }

            // A missing query becomes an empty string, so ErrorResult.Parse always gets a
            // collection.
            var error = ErrorResult.Parse(HttpUtility.ParseQueryString(fail ?? String.Empty));
            logger.Info("アクセストークンが取得できませんでした: [{0}] {1}", error.Code, error.Description);

            try
            {
                await LoginFailAsync(error);
                logger.Info("ログインに失敗しました: [{0}] {1}", error.Code, error.Description);
            }
            catch (Exception ex) when (ex is OperationCanceledException || ex is System.Threading.Tasks.TaskCanceledException)
            {
                DialogResult = DialogResult.Cancel;
            }
            catch (Exception ex)
            {
                logger.Warn(ex, "ログインに失敗しました: {0}", ex.Message);
                Exception = ex;
                DialogResult = DialogResult.Abort;
            }
        }

        private void This_Load(object sender, EventArgs e)
        {
            webBrowser.Visible = false;

            // The sandbox checkbox is only offered when no custom domain is set.
            if (String.IsNullOrEmpty(CustomDomain))
            {
                sandboxCheck.Visible = true;
            }
            else
            {
                sandboxCheck.Visible = false;
                var domains = CustomDomain.Split('.');
                if (domains.Length > 0)
                {
                    // A first label containing "--" marks a sandbox, for example
                    // "acme--dev.example.com" gives "acme--dev" and so true. Changing Checked here
                    // also raises CheckStateChanged.
                    sandboxCheck.Checked = domains[0].Contains("--");
                }
            }

            // Starts from a blank page, which the Navigated handler keeps hidden.
            Navigate("about:blank");
            NavigateLogin();
        }

        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Ends the WinINet browser session when the form closes.
            WinINetMethods.InternetSetOption(null, InternetOption.InternetOptionEndBrowserSession);
        }

        private void SandboxCheck_CheckStateChanged(object sender, EventArgs e)
        {
            NavigateLogin();
        }

        private void WebBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            logger.Debug("WebBrowser.Navigating: {0}", e.Url?.GetLeftPart(UriPartial.Query));
        }

        private async void WebBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            logger.Debug("WebBrowser.Navigated: {0}", e.Url?.GetLeftPart(UriPartial.Query));
            var url = e.Url;

            // The browser stays hidden, leaving the marquee progress bar visible, until the first
            // real page loads.
            if (!webBrowser.Visible && url.GetLeftPart(UriPartial.Path) != "about:blank")
            {
                webBrowser.Visible = true;
            }

            if (IsRedirectUrl(url))
            {
                logger.Debug("Navigated RedirectPage: {0}", url.GetLeftPart(UriPartial.Query));
                // Blocks input and hides the redirect page while the callback runs. The finally
                // block re-enables the form even if SetLoginResult throws.
                Enabled = false;
                webBrowser.Visible = false;

                try
                {
                    // The fragment holds the token response and the query holds any error; the
                    // leading '#' and '?' are removed before parsing.
                    await SetLoginResult(url.Fragment?.TrimStart('#'), url.Query?.TrimStart('?'));
                }
                finally
                {
                    Enabled = true;
                }
            }
        }

        private async void WebBrowser_NavigateError(object sender, WebBrowserNavigateErrorEventArgs e)
        {
            // Shows the browser so the failed page stays visible while LoginFailAsync runs.
            webBrowser.Visible = true;
            logger.Warn("WebBrowser.NavigateError: Url={0}, StatusCode={1}, Frame={2}", e.Url, e.StatusCode, e.Frame);
            try
            {
                await LoginFailAsync(e);
            }
            catch (Exception ex) when (ex is OperationCanceledException || ex is System.Threading.Tasks.TaskCanceledException)
            {
                DialogResult = DialogResult.Cancel;
            }
            catch (Exception ex)
            {
                logger.Warn(ex, "ログインに失敗しました: {0}", ex.Message);
                Exception = ex;
                DialogResult = DialogResult.Abort;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, applies localized resources and wires the load, close, checkbox
        /// and browser handlers that drive the login flow.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(WebBrowerOAuthLoginFormBase));
            tableLayoutPanel1 = new TableLayoutPanel();
            sandboxCheck = new CheckBox();
            webBrowserPanel = new Panel();
            progressBar = new ProgressBar();
            webBrowser = new CustomWebBrowser();
            tableLayoutPanel1.SuspendLayout();
            webBrowserPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            //
            // tableLayoutPanel1
            //
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(sandboxCheck, 0, 0);
            tableLayoutPanel1.Controls.Add(webBrowserPanel, 0, 1);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            //
            // sandboxCheck
            //
            resources.ApplyResources(sandboxCheck, "sandboxCheck");
            sandboxCheck.Name = "sandboxCheck";
            sandboxCheck.UseVisualStyleBackColor = true;
            sandboxCheck.CheckStateChanged += SandboxCheck_CheckStateChanged;
            //
            // webBrowserPanel
            //
            webBrowserPanel.Controls.Add(webBrowser);
            webBrowserPanel.Controls.Add(progressBar);
            resources.ApplyResources(webBrowserPanel, "webBrowserPanel");
            webBrowserPanel.Name = "webBrowserPanel";
            //
            // progressBar
            //
            resources.ApplyResources(progressBar, "progressBar");
            progressBar.Name = "progressBar";
            progressBar.Style = ProgressBarStyle.Marquee;
            //
            // webBrowser
            //
            resources.ApplyResources(webBrowser, "webBrowser");
            webBrowser.Name = "webBrowser";
            webBrowser.ProxyPassword = null;
            webBrowser.ProxyUserName = null;
            webBrowser.NavigateError += WebBrowser_NavigateError;
            webBrowser.Navigated += WebBrowser_Navigated;
            webBrowser.Navigating += WebBrowser_Navigating;
            //
            // WebBrowerOAuthLoginFormBase
            //
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel1);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "WebBrowerOAuthLoginFormBase";
            ShowInTaskbar = false;
            FormClosed += This_FormClosed;
            Load += This_Load;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            webBrowserPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}
