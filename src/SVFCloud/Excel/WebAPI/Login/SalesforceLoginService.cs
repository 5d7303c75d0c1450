/*
 * Picks the concrete login service from the configured login type, and offers a shared way to turn
 * an exception into dialog text.
 */
using System;
using SVFCloud.Excel.Resources;
using SVFCloud.Excel.WebAPI.Login.OAuth;
using SVFCloud.Excel.WebAPI.Login.Soap;
using SVFCloud.Web.WebAPI.Login;
using SVFCloud.Windows.Forms.Properties;

namespace SVFCloud.Excel.WebAPI.Login
{
    public class SalesforceLoginService : SalesforceLoginSwitchService
    {
        public static string GetErrorDetailMessage(string summary, Exception e)
        {
            // Falls back to the generic system error text, so callers get a message even when no
            // specific one matches the exception.
            return MessageResources.GetErrorMessage(summary, e) ?? Messages.DIALOG_TEXT_SYSTEM_ERROR;
        }

        protected override SalesforceLoginType GetPendingLoginType()
        {
            return SCRG.Properties.Settings.Default.GetSalesforceLoginType();
        }

        protected override ISalesforceLoginService CreateService(SalesforceLoginType loginType)
        {
            switch (loginType)
            {
                // Any value other than WebBrowser or ExternalBrowser, including unknown ones, gets
                // the SOAP service.
                default:
                case SalesforceLoginType.SOAP:
                    return new SalesforceSoapLoginService();

                case SalesforceLoginType.WebBrowser:
                    return new SalesforceWebBrowserOAuthLoginService();

                case SalesforceLoginType.ExternalBrowser:
                    return new SalesforceExternalBrowserOAuthLoginService();
            }
        }
    }
}
