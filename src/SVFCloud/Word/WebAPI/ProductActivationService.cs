/*
 * Activates the product against an administration service, either silently from saved settings or
 * through a dialog where the user enters URL, tenant, user and password. ProductActivation drives
 * the choice: a persisted first-activation flag and a per-instance activated flag decide whether
 * any work is needed and whether a silent attempt comes first. Both paths end in
 * ActivateCoreAsync. Its web errors are logged and shown by CatchException and become a false
 * result, while cancelling the dialog throws OperationCanceledException.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using NLog;
using SVFCloud.UI;
using SVFCloud.Web;
using SVFCloud.Word.Windows.Forms;
using DraveNix.Utilities.Windows.Forms;

namespace SVFCloud.Word.WebAPI
{

    public class ProductActivationService
    {

        #region "Public Members"
        
        public string ClientName { get; set; }

        public string ClientVersion { get; set; }

        public IMessageBoxService MessageBoxService { get; set; }

        /// <summary>
        /// Starts false in each instance and changes only through the ProductInitialActivated
        /// setter. So the first call on a new instance still performs a silent activation even when
        /// the persisted flag is true.
        /// </summary>
        public bool ProductActivated { get; private set; }

        public bool ProductInitialActivated
        {
            get { return Properties.Settings.Default.PRODUCT_INITIAL_ACTIVATED; }
            set
            {
                // Saves settings only when the stored flag actually changes.
                if (Properties.Settings.Default.PRODUCT_INITIAL_ACTIVATED != value)
                {
                    Properties.Settings.Default.PRODUCT_INITIAL_ACTIVATED = value;
                    Properties.Settings.Default.Save();
                }
                if (ProductActivated != value)
                {
                    ProductActivated = value;
                }
            }
        }
        #endregion
    
        #region "Public Methods"

        /// <summary>
        /// Accepts an empty URL. Otherwise it accepts only an absolute https URL whose host ends
        /// with a fixed suffix and whose text is already in canonical form. Anything else shows an
        /// alert and returns false.
        /// </summary>
        public static bool ValidateActivationUrl(IWin32Window window, IMessageBoxService service, string url)
        {
            if (String.IsNullOrEmpty(url))
            {
                return true;
            }

            Uri uri;
            // OriginalString must equal AbsoluteUri, so any text that Uri would normalize fails.
            // For example, an address with no path fails because AbsoluteUri adds a trailing
            // slash, and an upper-case host fails because AbsoluteUri lower-cases it.
            if (Uri.TryCreate(url, UriKind.Absolute, out uri)
                && uri.Scheme == Uri.UriSchemeHttps
                && uri.Host.EndsWith(".reportservice.example")
                && uri.OriginalString == uri.AbsoluteUri)
            {
                return true;
            }

            service.Alert(window, Resources.Messages.DIALOG_TEXT_ERR_ILLEGAL_ADMIN_PAGE_URL);
            return false;
        }

        public bool ProductActivation(IntPtr hWnd, bool force = false)
        {
            try
            {
                // With force false, nothing is done when both the persisted and the in-memory
                // flags are set.
                if (!force && ProductInitialActivated && ProductActivated)
                {
                    return true;
                }

                // A silent attempt comes first only when not forced and an earlier activation was
                // persisted. Forcing always opens the dialog.
                var isSilent = !force && ProductInitialActivated;
                var result = false;

                // Runs at most two passes. For example, with force false, the persisted flag true
                // and ProductActivated false, it first tries silently. On failure the flag is
                // cleared and saved, an alert is shown, and the second pass opens the dialog,
                // after which the loop ends either way.
                while (true)
                {
                    if (isSilent)
                    {
                        // サイレントアクティベート
                        result = ActivateSilent(hWnd);
                    }
                    else
                    {
                        // ダイアログアクティベート
                        result = ActivateDialog(hWnd);
                    }

                    // Storing the result also sets ProductActivated, so a failed silent attempt
                    // clears the persisted flag before the dialog is offered.
                    ProductInitialActivated = result;
                    if (result)
                    {
                        break;
                    }

                    MessageBoxService.Alert(hWnd, Resources.Messages.DIALOG_TEXT_ACTIVATION_REQUIRED);

                    if (isSilent)
                    {
                        isSilent = false;
                    }
                    else
                    {
                        break;
                    }
                }

                return result;
            }
            catch (AggregateException e)
            {
                // Rethrows the inner exception with its original stack trace instead of the
                // wrapper.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
        #endregion
        
        #region "Private Members"

        private IWin32Window CreateWindow(IntPtr hWnd)
        {
            // A zero handle yields no owner, so dialogs and alerts open without a parent.
            return (hWnd != IntPtr.Zero ? new Win32Window(hWnd) : null);
        }

        private bool ActivateSilent(IntPtr hWnd)
        {
            var settings = Word.Properties.Settings.Default;
            // An empty configured admin URL falls back to the default URL. Tenant, user and
            // password are passed exactly as stored in settings.
            return Activate(hWnd,
                String.IsNullOrEmpty(settings.SVF_CLOUD_ADMIN_PAGE_URL) ? settings.SVF_CLOUD_ADMIN_PAGE_DEFAULT_URL : settings.SVF_CLOUD_ADMIN_PAGE_URL,
                settings.SVF_CLOUD_ADMIN_PAGE_TENANT_ID,
                settings.SVF_CLOUD_ADMIN_PAGE_USER_NAME,
                settings.SVF_CLOUD_ADMIN_PAGE_PASSWORD
                );
        }

        private bool ActivateDialog(IntPtr hWnd)
        {
            using (var dialog = new ProductActivationForm())
            {
                dialog.MessageBoxService = MessageBoxService;

                // OKボタンが押された場合
                EventHandler<ControlCancelEventArgs> handler = async (object sender, ControlCancelEventArgs e) =>
                {
                    e.Cancel = true; // 処理はここでは行いたくないのでキャンセルしておく

                    // 操作禁止
                    dialog.Enabled = false;
                    // The dialog stays disabled while the request runs and is re-enabled even if
                    // it fails. On failure the error has already been shown, and the dialog stays
                    // open for another try.
                    try
                    {
                        // アクティベートして
                        if (await ActivateAsync(dialog.Handle, dialog.AdminPageURL, dialog.TenantID, dialog.UserName, dialog.Password))
                        {
                            // アクティベートに成功したら終了する
                            MessageBoxService.Alert(dialog, Resources.Messages.DIALOG_TEXT_ACTIVATION_SUCCEEDED, null, MessageBoxIconType.Information);
                            // Setting DialogResult on the modal dialog closes it, so ShowDialog
                            // returns OK.
                            dialog.DialogResult = DialogResult.OK;
                        }
                    }
                    finally
                    {
                        // 操作禁止解除
                        dialog.Enabled = true;
                    }
                };
                dialog.AcceptClick += handler;

                dialog.StartPosition = FormStartPosition.CenterParent;

                // ダイアログ表示
                if (dialog.ShowDialog(CreateWindow(hWnd)) == DialogResult.Cancel)
                {
                    // A Cancel result aborts activation by throwing. Any other result counts as
                    // success, because OK is set only after a successful request.
                    throw new OperationCanceledException();
                }

                return true;
            }
        }

        private bool Activate(IntPtr hWnd, string url, string tenantID, string userName, string password)
        {
            try
            {
                // Wait blocks the calling thread and wraps failures in AggregateException;
                // SVFCloudWebException is also caught directly. Handled errors give false, while
                // CatchException rethrows exceptions of any other type.
                ActivateCoreAsync(url, tenantID, userName, password).Wait();
                return true;
            }
            catch (AggregateException e)
            {
                CatchException(hWnd, e);
            }
            catch (SVFCloudWebException e)
            {
                CatchException(hWnd, e);
            }
            
            // 失敗
            return false;
        }

        private async Task<bool> ActivateAsync(IntPtr hWnd, string url, string tenantID, string userName, string password)
        {
            // The earlier cursor is restored in finally only if the wait cursor replaced it.
            var cursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Awaiting rethrows the task's exception unwrapped, so the SVFCloudWebException
                // catch is normally the one that handles failures here.
                await ActivateCoreAsync(url, tenantID, userName, password);
                return true;
            }
            catch (AggregateException e)
            {
                CatchException(hWnd, e);
            }
            catch (SVFCloudWebException e)
            {
                CatchException(hWnd, e);
            }
            finally
            {
                if (cursor != Cursor.Current)
                {
                    Cursor.Current = cursor;
                }
            }

            // 失敗
            return false;
        }

        private async Task ActivateCoreAsync(string url, string tenantID, string userName, string password)
        {
            // Each activation uses a new client carrying this service's client name and version,
            // and the client is disposed after the call.
            using (var client = new global::SVFCloud.Web.AdminConsole.AdminConsoleActivationClient() { ClientName = ClientName, ClientVersion = ClientVersion })
            {
                await client
                    .ActivateAsync(
                        new global::SVFCloud.Web.AdminConsole.AdminConsoleActivationContext()
                        {
                            Url = url,
                            TenantId = tenantID,
                            UserId = userName,
                            Password = password,
                        })
                    .ConfigureAwait(false);

                // After ConfigureAwait(false), this write can run on a thread-pool thread. It
                // stores the client's UseSalesforce answer in settings without saving them.
                Word.Properties.Settings.Default.USE_SFDC_LAST = client.UseSalesforce();
            }
        }

        private void CatchException(IntPtr hWnd, Exception e)
        {
            // Unwraps AggregateException recursively, so nested wrappers still reach the handling
            // below.
            if (e is AggregateException)
            {
                CatchException(hWnd, e.InnerException);
                return;
            }

            var fe = e as SVFCloudWebException;
            if (fe != null)
            {
                logger.Warn(fe, "Error Occurred: code={0}, message={1}", fe.ErrorCode, fe.ErrorMessage);
                // SVFCloudWebException is logged with its code and message, and the alert shows
                // the error code. The method then returns, so the caller reports failure.
                MessageBoxService.Alert(CreateWindow(hWnd), String.Format(Resources.Messages.DIALOG_TEXT_ERR_ACTIVATION_FAILED, fe.ErrorCode), null, MessageBoxIconType.Warning);
                return;
            }

            // Any other exception is rethrown with its original stack trace and escapes the
            // false-result path.
            ExceptionDispatchInfo.Capture(e).Throw();
        }
        #endregion

        #region "Private Fields"

        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        #endregion

    }
}
