/*
 * Adapts the external-browser OAuth login for the add-in. It forces the session's API version to
 * the configured SFDC_API_VERSION before the base class updates the context, and gives the login
 * form the configured custom domain.
 */
using System;
using SCRG.Properties;
using SVFCloud.Excel.Windows.Forms.Login;
using SVFCloud.Web.Salesforce;
using SVFCloud.Web.WebAPI;
using SVFCloud.Web.WebAPI.Login.OAuth;

namespace SVFCloud.Excel.WebAPI.Login.OAuth
{
    public class SalesforceExternalBrowserOAuthLoginService : SalesforceExternalBrowserOAuthLoginFormService<ExternalBrowserLoginForm>
    {
        protected override void UpdateContext(SalesforceSessionContext session)
        {
            // POINT: 無料版・有料版共にAPI バージョンは必ず設定値と同じになる
            session.Version = Settings.Default.SFDC_API_VERSION;

            base.UpdateContext(session);
        }

        protected override ExternalBrowserLoginForm CreateLoginForm()
        {
            return new ExternalBrowserLoginForm()
            {
                CustomDomain = Settings.Default.GetSalesforceCustomDomain(),
            };
        }
    }
}
