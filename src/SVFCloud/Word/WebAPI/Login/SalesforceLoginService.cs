/*
 * Chooses and configures the Word add-in's Salesforce login services. The login type read from
 * settings by GetPendingLoginType is mapped by CreateService to a SOAP, an embedded-browser OAuth
 * or an external-browser OAuth service, each of which creates its own login form. Every concrete
 * service writes the API version from settings onto the session context before handing it to its
 * base class's update. The static helper turns exceptions into user-facing messages for other
 * callers, such as MainController.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Security;
using NLog;
using SVFCloud.Web;
using SVFCloud.Web.WebAPI.Login;
using SVFCloud.Web.WebAPI.Login.OAuth;
using SVFCloud.Web.WebAPI.Login.Soap;
using SVFCloud.Word.Windows.Forms;
using SVFCloud.Word.Windows.Forms.Login;
using SVFCloud.Word.WebAPI.Login.OAuth;
using SVFCloud.Word.WebAPI.Login.Soap;

namespace SVFCloud.Word.WebAPI.Login
{
    public class SalesforceLoginService : SalesforceLoginSwitchService
    {
        
        public static string GetErrorDetailMessage(string summary, Exception e)
        {
            // Falls back to the generic system error text when the shared resources produce no
            // message for the exception.
            return global::SVFCloud.Windows.Forms.Properties.MessageResources.GetErrorMessage(summary, e) ?? Resources.Messages.DIALOG_TEXT_SYSTEM_ERROR;
        }

        protected override SalesforceLoginType GetPendingLoginType()
        {
            return Properties.Settings.Default.GetSalesforceLoginType();
        }

        /// <summary>
        /// Called with the pending type from settings. Each call returns a new service instance.
        /// </summary>
        protected override ISalesforceLoginService CreateService(SalesforceLoginType loginType)
        {
            switch (loginType)
            {
                case SalesforceLoginType.SOAP: return new SalesforceSoapLoginService();
                case SalesforceLoginType.WebBrowser: return new SalesforceWebBrowserOAuthLoginService();
                case SalesforceLoginType.ExternalBrowser: return new SalesforceExternalBrowserOAuthLoginService();
                // Any type not listed falls back to SOAP login.
                default: return new SalesforceSoapLoginService();
            }
        }
    }

    namespace Soap
    {
        public class SalesforceSoapLoginService : SalesforceSoapLoginFormService<SoapLoginForm>
        {
            protected override void UpdateContext(global::SVFCloud.Web.Salesforce.LoginResult result, Web.WebAPI.SalesforceSessionContext session)
            {
                session.Version = Properties.Settings.Default.SFDC_API_VERSION;
                base.UpdateContext(result, session);
            }

            protected override SoapLoginForm CreateLoginForm()
            {
                return new SoapLoginForm();
            }

            /// <summary>
            /// Builds the SOAP login endpoint for host. The configured prefix supplies the scheme,
            /// port and base path, host replaces the prefix's host, and the path template's VERSION
            /// placeholder is filled from SFDC_LOGIN_API_VERSION. For example, with template
            /// p/{VERSION} and version n, host h yields an address on h ending in p/n.
            /// </summary>
            protected override string GetLoginUrl(string host)
            {
                var template = new UriTemplate(Properties.Settings.Default.SFDC_LOGIN_SOAP_PATH);
                var parameters = new Dictionary<string, string>()
            {
                {  "VERSION", Properties.Settings.Default.SFDC_LOGIN_API_VERSION }
            };
                var uriBuilder = new UriBuilder(Properties.Settings.Default.SFDC_LOGIN_URL_PREFIX);
                uriBuilder.Host = host;
                return template
                    .BindByName(
                        uriBuilder.Uri,
                        parameters
                    )
                    .ToString();
            }
        }
    }

    namespace OAuth
    {
        using SVFCloud.Word.Windows.Forms.Login;

        public class SalesforceExternalBrowserOAuthLoginService : SalesforceExternalBrowserOAuthLoginFormService<ExternalBrowserLoginForm>
        {
            protected override void UpdateContext(Web.WebAPI.SalesforceSessionContext session)
            {
                session.Version = Properties.Settings.Default.SFDC_API_VERSION;
                base.UpdateContext(session);
            }

            /// <summary>
            /// Pre-fills the form with the custom login domain from settings.
            /// </summary>
            protected override ExternalBrowserLoginForm CreateLoginForm()
            {
                return new ExternalBrowserLoginForm
                {
                    CustomDomain = Properties.Settings.Default.GetSalesforceCustomDomain(),
                };
            }
        }

        public class SalesforceWebBrowserOAuthLoginService : SalesforceWebBrowserOAuthLoginFormService<WebBrowserOAuthLoginForm>
        {
            protected override void UpdateContext(Web.WebAPI.SalesforceSessionContext session)
            {
                session.Version = Properties.Settings.Default.SFDC_API_VERSION;
                base.UpdateContext(session);
            }

            protected override WebBrowserOAuthLoginForm CreateLoginForm()
            {
                var loginForm = new WebBrowserOAuthLoginForm
                {
                    CustomDomain = Properties.Settings.Default.GetSalesforceCustomDomain(),
                };
                var proxySetting = Properties.Settings.Default.PROXY_SETTING;
                // Proxy credentials are copied only when a proxy setting exists and asks for
                // credentials. A missing Credential leaves both values null; in every other case
                // the form keeps its own defaults.
                if (proxySetting != null && proxySetting.UseCredential)
                {
                    var proxyCredentialSetting = proxySetting.Credential;
                    loginForm.ProxyUserName = proxyCredentialSetting?.UserName;
                    loginForm.ProxyPassword = proxyCredentialSetting?.Password;
                }

                return loginForm;
            }
        }
    }
}
