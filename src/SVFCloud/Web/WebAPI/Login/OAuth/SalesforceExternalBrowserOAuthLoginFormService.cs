/*
 * Lets a login form run an OAuth authorization-code login through an external browser.
 * InitLoginFormAsync only stores a delegate on the form. When that delegate is called with the
 * form's own cancellation token, it runs the browser flow through ExternalBrowserLoginClient,
 * disables the form, and stores the resulting access token through UpdateContextAsync. It then
 * shows a success or failure message box and passes on any exception. The redirect URL comes from
 * the oauth configuration section, or from the fallback constant when that section gives none.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using DraveNix.Utilities.Windows.Forms;

using VyNDEX.Forms.Login;

namespace SVFCloud.Web.WebAPI.Login.OAuth
{
    /// <summary>
    /// 外部ブラウザ起動による OAuth ログイン機能を提供するサービスクラスです。
    /// </summary>
    public abstract class SalesforceExternalBrowserOAuthLoginFormService<LoginForm> : SalesforceOAuth2LoginFormServiceBase<LoginForm>
        where LoginForm : ExternalBrowserLoginFormBase
    {
        /// <summary>
        /// Fallback redirect, used only when SalesforceOAuth2Config has no redirectUrl.
        /// </summary>
        private const string REDIRECT_URL = "https://login-redirect.example/service/sfdc/release-rg/sfdcLogin/redirect.html";

        protected override Task InitLoginFormAsync(LoginForm form, CancellationToken? token = null)
        {
            form.LoginAsync = async cancelToken => {
                // The linked source cancels when either the form's token or the service's token is
                // cancelled. A null service token is replaced by CancellationToken.None, so then
                // only the form can cancel.
                using (var linkedCancel = CancellationTokenSource.CreateLinkedTokenSource(cancelToken, token ?? CancellationToken.None))
                {
                    try
                    {
                        await LoginAsync(form, linkedCancel.Token);
                        form.Activate();
                        this.MessageBoxService.LoginSuccessAlert(form, this.SessionContext);
                    }
                    catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
                    {
                        // Only a cancellation requested through the service's token marks the
                        // dialog as Cancel, which the base class turns into
                        // OperationCanceledException. A cancel that comes only from the form
                        // leaves DialogResult unchanged, and the exception is rethrown in both
                        // cases.
                        if (token.HasValue && token.Value.IsCancellationRequested)
                        {
                            form.DialogResult = DialogResult.Cancel;
                        }

                        throw;
                    }
                    catch (Exception ex)
                    {
                        form.Activate();
                        this.MessageBoxService.LoginFailAlert(form, ex);
                        throw;
                    }
                }
            };

            return Task.FromResult(true);
        }

        protected virtual string GetRedirectUrl()
            => SalesforceOAuth2Config.Default.GetRedirectUrl() ?? SalesforceExternalBrowserOAuthLoginFormService<ExternalBrowserLoginFormBase>.REDIRECT_URL;

        private async Task LoginAsync(LoginForm form, CancellationToken cancelToken)
        {
            var token = await this.LoginAuthorizationCodeFlowAsync(form.GetDomain(), cancelToken).ConfigureAwait(false);
            // アクセス中に誤操作で更にデータを収集しないように、ボタンを非活性にする
            form.InvokeIfRequired(() => form.Enabled = false);
            await this.UpdateContextAsync(form.Sandbox, form.GetDomain(), token, cancelToken).ConfigureAwait(false);
        }

        private async Task<AccessTokenInformation> LoginAuthorizationCodeFlowAsync(string host, CancellationToken cancelToken)
        {
            // The prompt value "login consent" asks the authorization server to force a fresh
            // sign-in and a consent screen, even when the browser already has a session.
            var client = new ExternalBrowserLoginClient
            {
                Host = host,
                RedirectUrl = this.GetRedirectUrl(),
                ClientId = this.ClientId,
                ClientSecret = this.ClientSecret,
                Scope = this.Scope,
                Prompt = "login consent",
            };

            return await client.LoginAuthorizationCodeFlowAsync(cancelToken).ConfigureAwait(false);
        }
    }
}
