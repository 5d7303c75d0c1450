/*
 * Shows login result dialogs through an IMessageBoxService, with the text built by
 * MessageResources. A successful login gets an information icon, and a failed one gets a stop
 * icon. The exception overload falls back to the generic system-error text and logs a warning when
 * MessageResources has no message for that exception.
 */
using System;
using System.Windows.Forms;

using NLog;

using SVFCloud.UI;
using SVFCloud.Windows.Forms.Properties;
using SVFCloud.Web.WebAPI;
using SVFCloud.Web.WebAPI.OAuth2;

namespace SVFCloud.Web.WebAPI.Login
{
    internal static class SalesforceLoginMessageBoxServiceExtensions
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// ログイン成功の情報ダイアログを表示します。
        /// </summary>
        /// <param name="sessionContext">セッションコンテキスト。</param>
        /// <returns>OK を選択したら true。</returns>
        public static bool LoginSuccessAlert(this IMessageBoxService service, Control owner, SalesforceSessionContext sessionContext)
        {
            return service.Alert(owner, MessageResources.GetLoginSuccessMessage(sessionContext), null, MessageBoxIconType.Information);
        }

        /// <summary>
        /// 認証エラーの警告ダイアログを表示します。
        /// </summary>
        /// <returns>OK を選択したら true。</returns>
        public static bool LoginFailAlert(this IMessageBoxService service, Control owner, string code, string message)
        {
            // Known error codes are replaced by fixed resource text. Any other code is shown with
            // its message in the Web API detail template.
            return service.Alert(owner, MessageResources.GetLoginFailMessage(code, message), null, MessageBoxIconType.Stop);
        }

        public static bool LoginFailAlert(this IMessageBoxService service, Control owner, Exception error)
        {
            // This returns null for anything other than SVFCloudWebException or
            // OAuth2ErrorException, including a null error.
            string message = MessageResources.GetErrorMessage(Resources.DIALOG_TEXT_LOGIN_FAILED, error);
            if (message != null)
            {
                return service.Alert(owner, message, null, MessageBoxIconType.Stop);
            }
            else
            {
                // The null-conditional call lets a null error reach this branch and be logged
                // without throwing.
                logger.Warn(error, "Unknown Error: [{0}] {1}", error?.GetType(), error);
                return service.Alert(owner, Resources.DIALOG_TEXT_SYSTEM_ERROR, null, MessageBoxIconType.Stop);
            }
        }
    }
}
