/*
 * Builds localized dialog text for login results and Web API errors. Exceptions are reduced to an
 * error code and message. Known codes map to fixed resource strings, and any other code is
 * formatted into the detail template together with a summary and the message. GetErrorMessage
 * returns null for unrecognized exception types, so the caller can pick its own fallback text.
 */
using System;

using SVFCloud.Web;
using SVFCloud.Web.WebAPI;
using SVFCloud.Web.WebAPI.OAuth2;

namespace SVFCloud.Windows.Forms.Properties
{
    /// <summary>
    /// メッセージ取得用 util クラス。
    /// </summary>
    public static class MessageResources
    {
        public static string GetLoginSuccessMessage(SalesforceSessionContext sessionContext)
        {
            var host = new Uri(sessionContext.LoginUrl).Host;
            // ユーザー目線でサンドボックス設定が分かるように
            return string.Format(Resources.DIALOG_TEXT_LOGIN_SUCCEEDED, sessionContext.Sandbox ? host + " (Sandbox)" : host, sessionContext.User);
        }

        public static string GetLoginFailMessage(string code, string message)
        {
            return GetErrorCodeDetailMessage(Resources.DIALOG_TEXT_LOGIN_FAILED, code, message);
        }

        public static string GetErrorMessage(string summary, Exception e)
        {
            // A null exception matches no case and falls through to null.
            switch (e)
            {
                case SVFCloudWebException sw:
                    return GetErrorCodeDetailMessage(summary, sw.ErrorCode, sw.ErrorMessage);
                case OAuth2ErrorException o:
                    return GetErrorCodeDetailMessage(summary, o.ErrorCode, o.ErrorDescription);
            }
            return null;
        }

        public static string GetErrorCodeDetailMessage(string summary, string code, string message)
        {
            // For example, code "INVALID_LOGIN" yields the login-failed text and drops the
            // message. An unlisted code "X" yields the detail template filled with summary, "X"
            // and the message.
            return GetErrorCodeMessage(code) ?? string.Format(Resources.DIALOG_TEXT_ERR_WEBAPI_DETAIL, summary, code, message);
        }

        public static string GetErrorCodeMessage(string code)
        {
            // Codes must match exactly, including case. A null or unlisted code returns null.
            switch (code)
            {
                case "ProxyAuthenticationRequired":
                    return Resources.DIALOG_TEXT_PROXY_AUTHENTICATION_REQUIRED;
                case "INVALID_LOGIN":
                case "LOGIN_MUST_USE_SECURITY_TOKEN":
                    return Resources.DIALOG_TEXT_LOGIN_FAILED;
                case "INVALID_OPERATION_WITH_EXPIRED_PASSWORD":
                    return Resources.DIALOG_TEXT_PASSWORD_EXPIRED;
                case "access_denied":
                    return Resources.DIALOG_TEXT_ERR_OAUTH_ACCESS_DENIED;
                case "Network Error":
                    return Resources.DIALOG_TEXT_NETWORK_ERROR;
                case "System Error":
                    return Resources.DIALOG_TEXT_SYSTEM_ERROR;
            }
            return null;
        }
    }
}
