/*
 * Adapts the embedded-browser OAuth login for the add-in. It forces the session's API version to
 * the configured value and builds the login form with the custom domain and, when configured,
 * proxy credentials.
 */
using System;
using SCRG.Properties;
using SVFCloud.Excel.Windows.Forms.Login;
using SVFCloud.Web.Configuration;
using SVFCloud.Web.Salesforce;
using SVFCloud.Web.WebAPI;
using SVFCloud.Web.WebAPI.Login.OAuth;

namespace SVFCloud.Excel.WebAPI.Login.OAuth
{
    public class SalesforceWebBrowserOAuthLoginService : SalesforceWebBrowserOAuthLoginFormService<WebBrowserOAuthLoginForm>
    {
        protected override void UpdateContext(SalesforceSessionContext session)
        {
            // POINT: 無料版・有料版共にAPI バージョンは必ず設定値と同じになる
            session.Version = Settings.Default.SFDC_API_VERSION;

            base.UpdateContext(session);
        }

        protected override WebBrowserOAuthLoginForm CreateLoginForm()
        {
            WebBrowserOAuthLoginForm form = new WebBrowserOAuthLoginForm()
            {
                CustomDomain = Settings.Default.GetSalesforceCustomDomain(),
            };

            // Credentials are copied only when proxy settings exist and UseCredential is true. A
            // null Credential leaves both form values null, and without settings the form keeps
            // its own defaults.
            WebProxySettings wp = Settings.Default.PROXY_SETTING;
            if (wp != null)
            {
                if (wp.UseCredential)
                {
                    WebProxyCredentialSettings cred = wp.Credential;
                    form.ProxyUserName = cred?.UserName;
                    form.ProxyPassword = cred?.Password;
                }
            }

            return form;
        }
    }
}
