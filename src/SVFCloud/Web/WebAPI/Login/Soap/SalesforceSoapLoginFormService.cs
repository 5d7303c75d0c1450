/*
 * Runs a Salesforce SOAP username and password login from a form. Each accept click is
 * intercepted, and the form stays disabled while LoginAsync sends the credentials to a login URL.
 * The subclass builds that URL from the sandbox or production host, and the outcome is shown in a
 * message box.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using SVFCloud.Web.Salesforce;
using SVFCloud.Windows.Forms.Login;
using DraveNix.Utilities.Windows.Forms;

namespace SVFCloud.Web.WebAPI.Login.Soap
{
    /// <summary>
    /// Salesforce SOAP OAuthによるログインフォームを表示するログインサービスクラスです。
    /// </summary>
    public abstract class SalesforceSoapLoginFormService<LoginForm> : Login.OAuth.SalesforceSoapLoginFormServiceBase<LoginForm>
        where LoginForm : SoapLoginFormBase
    {
        protected async Task LoginAsync(SoapLoginFormBase form, CancellationToken? token = null)
        {
            // リクエストURLを作成
            var host = UriConstants.GetLoginHost(form.UseSandbox);
            var loginUrl = GetLoginUrl(host);

            try
            {
                // The security token is appended directly to the password, because the SOAP login
                // takes both together in one password field.
                await LoginAsync(loginUrl, form.UserName, form.Password + form.SecurityToken, token);

                this.MessageBoxService.LoginSuccessAlert(form, this.SessionContext);
                form.DialogResult = DialogResult.OK;
            }
            catch (OperationCanceledException)
            {
                // This catch also receives TaskCanceledException, which derives from
                // OperationCanceledException.
                form.DialogResult = DialogResult.Cancel;
            }
            catch (Exception ex)
            {
                // Failures are only reported, not rethrown, so DialogResult stays unset and the
                // form stays open for another attempt.
                logger.Warn(ex, "Fail to login: {0}", ex.Message);
                this.MessageBoxService.LoginFailAlert(form, ex);
            }
        }

        protected abstract string GetLoginUrl(string host);

        protected override Task InitLoginFormAsync(LoginForm form, CancellationToken? token = null)
        {
            form.AcceptClick += async (sender, e) => {
                // These two lines run synchronously before the first await in the async handler.
                // So e.Cancel is already set when the event raiser reads it, and a second click
                // cannot start a parallel login.
                e.Cancel = true;
                form.Enabled = false;

                try
                {
                    await LoginAsync(form, token);
                }
                finally
                {
                    form.Enabled = true;
                }
            };

            return Task.FromResult(true);
        }
    }
}
