/*
 * Adds a modal login dialog to the SOAP Salesforce login service. If a session already exists, the
 * user must first confirm logging in again, and declining throws OperationCanceledException. The
 * subclass creates the form and prepares it asynchronously, and the form is then shown modally on
 * the owner's window, where Cancel also throws OperationCanceledException.
 */
using SVFCloud.UI;
using SVFCloud.Web.WebAPI.Login.Soap;
using SVFCloud.Windows.Forms;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SVFCloud.Web.WebAPI.Login.OAuth
{
    public abstract class SalesforceSoapLoginFormServiceBase<LoginForm> : SalesforceSoapLoginServiceBase where LoginForm : Form
    {
        protected override async Task LoginAsyncCore(object owner, CancellationToken? token)
        {
            if ( SessionContext != null && !MessageBoxService.Confirm( owner, SVFCloud.Windows.Forms.Properties.Resources.DIALOG_TEXT_ASK_RELOGIN ) ) {
                throw new OperationCanceledException();
            }

            // Only DialogResult.Cancel aborts here; any other result lets the login finish
            // normally.
            if ( await OwnerWindowUtils.Invoke( owner, () => ShowLoginFormAsync( owner, token ) ).ConfigureAwait( false ) == DialogResult.Cancel ) {
                throw new OperationCanceledException();
            }
        }
        protected abstract LoginForm CreateLoginForm();
        protected virtual async Task<DialogResult> ShowLoginFormAsync( object owner, CancellationToken? token = null )
        {
            using ( var form = CreateLoginForm() )
            {
                // The form is fully initialised before ShowDialog, and it is disposed when the
                // dialog closes.
                await InitLoginFormAsync( form, token );
                return form.ShowDialog( OwnerWindowUtils.ToWindow( owner ) );
            }
        }
        protected abstract Task InitLoginFormAsync( LoginForm form, CancellationToken? token = null );
    }
}
