/*
 * Holds the shared pieces of Salesforce OAuth form logins. SalesforceOAuth2Config reads the
 * optional oauth section of the application configuration. SalesforceOAuth2LoginFormServiceBase
 * drives a login: it confirms before replacing an existing session, lets a subclass create and
 * prepare a modal form, and shows that form on the owner's thread. It turns a Cancel result into
 * OperationCanceledException. SalesforceWebBrowserOAuthLoginFormService prepares a form that
 * reports a received access token or an error through callbacks, and these callbacks store the
 * session or show an alert, then set DialogResult to end the modal dialog.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using SVFCloud.UI;
using SVFCloud.Configuration;
using SVFCloud.Web.WebAPI.OAuth2;
using SVFCloud.Windows.Forms;
using SVFCloud.Windows.Forms.Login;

using Codeplex.Data;

using DraveNix.Utilities.Windows.Forms;

namespace SVFCloud.Web.WebAPI.Login.OAuth
{
    /// <summary>
    /// Salesforce OAuthの設定を取得するクラスです。
    /// </summary>
    public class SalesforceOAuth2Config
    {
        private readonly DynamicJson json;

        public static SalesforceOAuth2Config Default => Get(ApplicationConfig.Default);

        public static SalesforceOAuth2Config Get(ApplicationConfig config)
        {
            // When the oauth key is absent, the default null is stored, so GetRedirectUrl returns
            // null through the null-conditional call instead of throwing.
            return new SalesforceOAuth2Config(config.Get<DynamicJson>("oauth", (DynamicJson)null));
        }

        protected SalesforceOAuth2Config(DynamicJson json)
        {
            this.json = json;
        }

        public string GetRedirectUrl() => json?.Get<string>("redirectUrl");
    }

    /// <summary>
    /// Salesforce OAuthによるログインフォームを表示するログインサービスクラスです。
    /// </summary>
    public abstract class SalesforceOAuth2LoginFormServiceBase<LoginForm> : SalesforceOAuth2LoginServiceBase
        where LoginForm : Form
    {
        protected async override Task LoginAsyncCore(object owner, CancellationToken? token)
        {
            // すでにログイン済みの場合は、メッセージを表示し続行の確認を行なう
            if (SessionContext != null && !this.MessageBoxService.Confirm(owner, SVFCloud.Windows.Forms.Properties.Resources.DIALOG_TEXT_ASK_RELOGIN))
            {
                // ログインしない場合は例外をスローする
                throw new OperationCanceledException();
            }

            // Only Cancel becomes an exception. OK and Abort, which the web browser form sets
            // after a failed login, return normally.
            if (await OwnerWindowUtils.Invoke(owner, () => ShowLoginFormAsync(owner, token)).ConfigureAwait(false) == DialogResult.Cancel)
            {
                throw new OperationCanceledException();
            }
        }

        protected abstract LoginForm CreateLoginForm();

        protected virtual async Task<DialogResult> ShowLoginFormAsync(object owner, CancellationToken? token = null)
        {
            using (var form = CreateLoginForm())
            {
                await InitLoginFormAsync(form, token);
                // ShowDialog blocks until the form sets a DialogResult or is closed. The form is
                // prepared before it is shown and disposed once the dialog returns.
                return form.ShowDialog(owner.ToWindow());
            }
        }

        protected abstract Task InitLoginFormAsync(LoginForm form, CancellationToken? token = null);
    }

    /// <summary>
    /// Salesforce OAuthによるログインフォームを表示するログインサービスクラスです。
    /// </summary>
    public abstract class SalesforceWebBrowserOAuthLoginFormService<LoginForm> : SalesforceOAuth2LoginFormServiceBase<LoginForm>
        where LoginForm : WebBrowerOAuthLoginFormBase
    {
        protected override Task InitLoginFormAsync(LoginForm form, CancellationToken? token = null)
        {
            form.ClientId = this.ClientId;
            form.Scope = this.Scope;
            // A null service token becomes CancellationToken.None, so the Cancel branch in
            // LoginSuccessAsync is taken only when a real token was supplied and then cancelled.
            form.LoginSuccessAsync = accessToken => LoginSuccessAsync(form, accessToken, token ?? CancellationToken.None);
            form.LoginFailAsync = error => LoginFailAsync(form, error, token ?? CancellationToken.None);

            return Task.FromResult(true);
        }

        private async Task LoginSuccessAsync(LoginForm form, AccessTokenInformation accessToken, CancellationToken cancelToken)
        {
            try
            {
                await UpdateContextAsync(form.Sandbox, form.GetDomain(), accessToken, cancelToken);
                MessageBoxService.LoginSuccessAlert(form, SessionContext);

                form.DialogResult = DialogResult.OK;
            }
            catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
            {
                if (cancelToken.IsCancellationRequested)
                {
                    form.DialogResult = DialogResult.Cancel;
                }
                throw;
            }
        }

        private Task LoginFailAsync(LoginForm form, object error, CancellationToken cancelToken)
        {
            if (error is ErrorResult result)
            {
                // OAuth認証エラー
                this.MessageBoxService.LoginFailAlert(form, result.Code, result.Description);
            }
            else if (error is DraveNix.Utilities.Windows.Forms.WebBrowserNavigateErrorEventArgs urlEx)
            {
                // 通信エラー
                this.MessageBoxService.Alert(form,
                    string.Format(SVFCloud.Windows.Forms.Properties.Resources.DIALOG_TEXT_CONNECTION_ERROR, new Uri(urlEx.Url).GetLeftPart(UriPartial.Path)),
                icon: MessageBoxIconType.Error);
            }
            else if (error is Exception ex) {
                // その他エラー
                this.logger.Warn(ex, "Error Occurred: {0}", ex.Message);

                this.MessageBoxService.LoginFailAlert(form, ex);
            }
            else
            {
                // その他エラー
                this.logger.Warn("Unknown Error: [{0}] {1}", error?.GetType(), error);

                this.MessageBoxService.Alert(form, SVFCloud.Windows.Forms.Properties.Resources.DIALOG_TEXT_SYSTEM_ERROR, icon: MessageBoxIconType.Error);
            }

            // Every error branch ends here. Abort closes the dialog but, unlike Cancel, does not
            // make LoginAsyncCore throw.
            form.DialogResult = DialogResult.Abort;

            return Task.FromResult(true);
        }
    }
}
