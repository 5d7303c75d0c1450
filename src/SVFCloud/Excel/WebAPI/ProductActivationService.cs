/*
 * Activates the product against an admin console. ProductActivation first tries a silent
 * activation with saved credentials when an earlier run succeeded, and falls back to a dialog
 * where the user enters URL, tenant, user and password. Both paths end in ActivateCoreAsync, which
 * calls the activation client and records whether Salesforce is used. ProductActivated holds the
 * state for this instance, while ProductInitialActivated is persisted in settings across runs. Web
 * errors are reported in a message box and count as failure; other exceptions propagate, and
 * cancelling the dialog throws OperationCanceledException.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using NLog;
using SCRG.Properties;
using SVFCloud.Excel.Resources;
using SVFCloud.Excel.Windows.Forms;
using SVFCloud.UI;
using SVFCloud.Web;
using SVFCloud.Web.AdminConsole;
using DraveNix.Utilities.Windows.Forms;

namespace SVFCloud.Excel.WebAPI
{
    public class ProductActivationService
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        public string ClientName { get; set; }

        public string ClientVersion { get; set; }

        public UI.IMessageBoxService MessageBoxService { get; set; }

        /// <summary>
        /// Starts false for each instance and changes only through the ProductInitialActivated
        /// setter.
        /// </summary>
        public bool ProductActivated { get; private set; }

        /// <summary>
        /// The setter saves settings only when the value changes, then copies the value into
        /// ProductActivated. A success or failure therefore updates both the persisted flag and the
        /// per-instance flag.
        /// </summary>
        public bool ProductInitialActivated
        {
            get
            {
                return Settings.Default.PRODUCT_INITIAL_ACTIVATED;
            }
            set
            {
                bool dirty = Settings.Default.PRODUCT_INITIAL_ACTIVATED != value;
                if (dirty)
                {
                    Settings.Default.PRODUCT_INITIAL_ACTIVATED = value;
                    Settings.Default.Save();
                }

                {
                    bool cleanProductActivated = ProductActivated != value;
                    if (cleanProductActivated)
                    {
                        ProductActivated = value;
                    }
                }
            }
        }

        /// <summary>
        /// Empty or null counts as valid. Otherwise the URL must be absolute, use https, have a
        /// host ending in the fixed domain suffix, and be written exactly in normalized form. A URL
        /// typed without the slash after the host, or with upper-case host letters, differs from
        /// AbsoluteUri and is rejected. Only a failure shows an error.
        /// </summary>
        public static bool ValidateActivationUrl(IWin32Window window, UI.IMessageBoxService service, string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return true;
            }

            bool valid;
            {
                Uri uri;
                bool succeeded = Uri.TryCreate(url, UriKind.Absolute, out uri);
                if (!succeeded)
                {
                    valid = false;
                }
                else if (uri.Scheme != Uri.UriSchemeHttps)
                {
                    valid = false;
                }
                else if (!uri.Host.EndsWith(".vendor.example"))
                {
                    valid = false;
                }
                else if (uri.OriginalString != uri.AbsoluteUri)
                {
                    valid = false;
                }
                else
                {
                    valid = true;
                }
            }

            if (!valid)
            {
                service.Alert(window, Messages.DIALOG_TEXT_ERR_ILLEGAL_ADMIN_PAGE_URL, icon: UI.MessageBoxIconType.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Without force, a flag that is both persisted and set for this instance returns true at
        /// once. Persisted flag set but not yet activated here gives one silent try, then on
        /// failure an alert and the dialog. With force or no persisted flag, only the dialog runs.
        /// The loop therefore runs at most twice.
        /// </summary>
        public bool ProductActivation(IntPtr hWnd, bool force = false)
        {
            try
            {
                if (!force)
                {
                    // 強制スルー以外の場合は、アクティベート済みであればスルー
                    if (ProductInitialActivated)
                    {
                        if (ProductActivated)
                        {
                            // アクティベート済み
                            return true;
                        }
                    }
                }

                // サイレントアクティベート要求の場合は、一回だけサイレントアクティベートを試行して、だめだったらダイアログを出す
                bool silentActivation = !force && ProductInitialActivated;

                bool succeeded = false;
                bool firstTime = true;
                while (true)
                {
                    if (silentActivation)
                    {
                        succeeded = ActivateSilent(hWnd);
                    }
                    else
                    {
                        succeeded = ActivateDialog(hWnd);
                    }

                    // アクティベート結果をプロパティに保持
                    ProductInitialActivated = succeeded;

                    if (succeeded)
                    {
                        // アクティベート成功
                        break;
                    }

                    MessageBoxService.Alert(hWnd, Messages.DIALOG_TEXT_ACTIVATION_REQUIRED, icon: UI.MessageBoxIconType.Error);

                    if (!silentActivation)
                    {
                        // ダイアログを出しているのでもういい
                        break;
                    }

                    if (firstTime)
                    {
                        // サイレントアクティベートは一発だけ
                        silentActivation = false;

                        firstTime = false;
                    }
                }
                return succeeded;
            }
            catch (AggregateException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// A zero handle gives a null owner, so the dialog or message box opens without an owner
        /// window.
        /// </summary>
        private IWin32Window CreateWindow(IntPtr hWnd)
        {
            if (hWnd != IntPtr.Zero)
            {
                return new Win32Window(hWnd);
            }
            return null;
        }

        /// <summary>
        /// サイレントアクティベートを実行する。
        /// </summary>
        /// <returns>アクティベート成功の場合は、 <c>true</c>。</returns>
        private bool ActivateSilent(IntPtr hWnd)
        {
            // Uses the saved credentials; the default admin URL applies when no URL is saved.
            Settings settings = Settings.Default;
            string url = string.IsNullOrEmpty(settings.SVF_CLOUD_ADMIN_PAGE_URL) ? Settings.Default.SVF_CLOUD_ADMIN_PAGE_DEFAULT_URL : settings.SVF_CLOUD_ADMIN_PAGE_URL;
            string tenantID = settings.SVF_CLOUD_ADMIN_PAGE_TENANT_ID;
            string userName = settings.SVF_CLOUD_ADMIN_PAGE_USER_NAME;
            string password = settings.SVF_CLOUD_ADMIN_PAGE_PASSWORD;
            return Activate(hWnd, url, tenantID, userName, password);
        }

        /// <summary>
        /// アクティベートダイアログを表示する。
        /// </summary>
        /// <returns>アクティベート成功の場合は、 <c>true</c>。</returns>
        private bool ActivateDialog(IntPtr hWnd)
        {
            using (ProductActivationForm dialog = new ProductActivationForm())
            {
                dialog.MessageBoxService = MessageBoxService;

                // Setting Cancel keeps the dialog open while the request runs. The form is
                // disabled to block a second click and re-enabled in finally. Only a successful
                // activation sets DialogResult to OK, which closes the dialog. A failure has
                // already been reported by ActivateAsync, and the dialog stays open for another
                // try.
                dialog.AcceptClick += async (sender, e) =>
                {
                    // バリデーションの前にサーバーアクセスを行うので、とりあえずキャンセル処理
                    e.Cancel = true;

                    // アクティベートダイアログ入力中にアクセス
                    dialog.Enabled = false;
                    try
                    {
                        bool ret = await ActivateAsync(dialog.Handle, dialog.AdminPageURL, dialog.TenantID, dialog.UserName, dialog.Password);
                        if (ret)
                        {
                            MessageBoxService.Alert(dialog, Messages.DIALOG_TEXT_ACTIVATION_SUCCEEDED, icon: UI.MessageBoxIconType.Information);
                            dialog.DialogResult = DialogResult.OK;
                        }
                    }
                    finally
                    {
                        dialog.Enabled = true;
                    }
                };

                dialog.StartPosition = FormStartPosition.CenterParent;

                // ShowDialog blocks until the dialog closes.
                DialogResult dlgResult = dialog.ShowDialog(CreateWindow(hWnd));
                if (dlgResult == DialogResult.Cancel)
                {
                    // アクティベート処理をアプリケーション終了に紐づくように三個付けてみる。
                    throw new OperationCanceledException();
                }
            }
            // Reached for any result other than Cancel. Within this method only the accept handler
            // sets OK, and only after a successful activation.
            return true;
        }

        /// <summary>
        /// アクティベートを実行する。
        /// </summary>
        /// <returns>アクティベート成功の場合は、 <c>true</c>。</returns>
        private bool Activate(IntPtr hWnd, string url, string tenantID, string userName, string password)
        {
            // Blocks on the async call, so failures arrive wrapped in AggregateException, which
            // CatchException unwraps. A web error yields false after a message; any other
            // exception is rethrown from CatchException.
            try
            {
                ActivateCoreAsync(url, tenantID, userName, password).Wait();
                return true;
            }
            catch (AggregateException ex)
            {
                CatchException(hWnd, ex);
            }
            catch (SVFCloudWebException ex)
            {
                CatchException(hWnd, ex);
            }
            return false;
        }

        /// <summary>
        /// アクティベートを実行する。
        /// </summary>
        /// <returns>アクティベート成功の場合は、 <c>true</c>。</returns>
        private async Task<bool> ActivateAsync(IntPtr hWnd, string url, string tenantID, string userName, string password)
        {
            // Awaiting delivers unwrapped exceptions, so SVFCloudWebException is normally caught
            // directly. The saved cursor is restored in finally only if the current one differs.
            Cursor last = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                await ActivateCoreAsync(url, tenantID, userName, password);
                return true;
            }
            catch (AggregateException ex)
            {
                CatchException(hWnd, ex);
            }
            catch (SVFCloudWebException ex)
            {
                CatchException(hWnd, ex);
            }
            finally
            {
                if (last != Cursor.Current)
                {
                    Cursor.Current = last;
                }
            }
            return false;
        }

        private async Task ActivateCoreAsync(string url, string tenantID, string userName, string password)
        {
            using (AdminConsoleActivationClient client = new AdminConsoleActivationClient())
            {
                client.ClientName = ClientName;
                client.ClientVersion = ClientVersion;
                // ConfigureAwait(false) lets the rest of this method resume without the caller's
                // synchronization context. Activate blocks its thread with Wait, and a
                // continuation queued to that blocked thread could never run.
                await client.ActivateAsync(new AdminConsoleActivationContext
                {
                    Url = url,
                    TenantId = tenantID,
                    UserId = userName,
                    Password = password
                }).ConfigureAwait(false);

                // salesforce 接続設定更新: Admin Console から取得できる情報で切り替え
                Settings settings = Settings.Default;
                // Changes the setting in memory only; this method does not call Save.
                settings.USE_SFDC_LAST = client.UseSalesforce();
            }
        }

        /// <summary>
        /// Nested AggregateExceptions are unwrapped recursively through InnerException, so
        /// Aggregate(Aggregate(web error)) ends at the web error. A web error is logged with its
        /// code and shown. Anything else is rethrown with its original stack trace, so the caller's
        /// return false is not reached.
        /// </summary>
        private void CatchException(IntPtr hWnd, Exception e)
        {
            if (e is AggregateException)
            {
                CatchException(hWnd, e.InnerException);
                return;
            }

            SVFCloudWebException swe;
            if ((swe = e as SVFCloudWebException) != null)
            {
                logger.Warn(swe, "Error Occurred: code={0}, message={1}", swe.ErrorCode, swe.ErrorMessage);
                MessageBoxService.Alert(CreateWindow(hWnd), string.Format(Messages.DIALOG_TEXT_ERR_ACTIVATION_FAILED, swe.ErrorCode), icon: UI.MessageBoxIconType.Exclamation);
                return;
            }

            ExceptionDispatchInfo.Capture(e).Throw();
        }
    }

}
