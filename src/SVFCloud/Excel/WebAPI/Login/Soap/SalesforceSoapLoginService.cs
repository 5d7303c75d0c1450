/*
 * Adapts the SOAP login for the add-in. It forces the session API version to the configured value
 * and builds the login endpoint from settings.
 */
using System;
using System.Collections.Generic;
using SCRG.Properties;
using SVFCloud.Excel.Windows.Forms.Login;
using SVFCloud.Web.Salesforce;
using SVFCloud.Web.WebAPI;
using SVFCloud.Web.WebAPI.Login.Soap;

namespace SVFCloud.Excel.WebAPI.Login.Soap
{
    public class SalesforceSoapLoginService : SalesforceSoapLoginFormService<SoapLoginForm>
    {
        protected override void UpdateContext(LoginResult result, SalesforceSessionContext session)
        {
            // POINT: 無料版・有料版共にAPI バージョンは必ず設定値と同じになる
            session.Version = Settings.Default.SFDC_API_VERSION;

            base.UpdateContext(result, session);
        }

        protected override SoapLoginForm CreateLoginForm()
        {
            return new SoapLoginForm();
        }

        /// <summary>
        /// Takes the configured prefix URL and replaces only its host with the given one, keeping
        /// scheme, port and path. It then binds the SOAP path template against that base with
        /// VERSION set to SFDC_LOGIN_API_VERSION. No other template variables are supplied here.
        /// </summary>
        protected override string GetLoginUrl(string host)
        {
            UriTemplate uriTemplate = new UriTemplate(Settings.Default.SFDC_LOGIN_SOAP_PATH);

            Dictionary<string, string> uriParameters = new Dictionary<string, string>()
            {
                ["VERSION"] = Settings.Default.SFDC_LOGIN_API_VERSION,
            };

            // MEMO: 追加のパラメーターを引数にする場合は、ライブラリ側を少し気に改変が必要
            // System.ServiceModel.UriTemplate.Bind
            UriBuilder b = new UriBuilder(Settings.Default.SFDC_LOGIN_URL_PREFIX);
            b.Host = host;

            return uriTemplate.BindByName(b.Uri, uriParameters).ToString();
        }
    }
}
