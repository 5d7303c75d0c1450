/*
 * Login dialog that hands the work to the LoginAsync callback, which waits for the user to sign in
 * through an external browser. While one call runs, loginCancel holds its cancellation source, the
 * button and sandbox box are disabled, and a marquee bar shows. Closing the form cancels that
 * token. On success the dialog closes with OK unless it already has a result; a failure is logged
 * and the dialog stays open. GetDomain picks the custom domain when one is set, and otherwise the
 * standard host for the sandbox choice.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using NLog;
using SVFCloud.Web.WebAPI.Login;
using SVFCloud.Windows.Forms;
using DraveNix.Utilities.Windows.Forms;

namespace VyNDEX.Forms.Login
{
    /// <summary>
    /// 外部ブラウザでログインするフォームです。ログインボタンで <see cref="LoginAsync"/> を実行し、
    /// 完了すると OK で閉じます。失敗した場合は開いたままにして、再試行かキャンセルを待ちます。
    /// </summary>
    public class ExternalBrowserLoginFormBase : BaseForm
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private CheckBox sandboxCheck;
        private ProgressBar progressBar;
        private Button loginButton;

        /// <summary>
        /// 実行中のログインのキャンセル元です。ログインしていない間は null です。
        /// </summary>
        private CancellationTokenSource loginCancel;

        public ExternalBrowserLoginFormBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When this is set before the form loads, the sandbox box is hidden and GetDomain ignores
        /// it.
        /// </summary>
        public string CustomDomain { get; set; }

        public bool Sandbox
        {
            get => sandboxCheck.Checked;
            set => sandboxCheck.Checked = value;
        }

        /// <summary>
        /// ログイン処理を取得、設定します。引数はフォームを閉じるとキャンセルされるトークンです。
        /// </summary>
        public Func<CancellationToken, Task> LoginAsync { get; set; }

        /// <summary>
        /// ログイン先のドメインを取得します。カスタムドメインがなければ本番またはサンドボックスのログインホストです。
        /// </summary>
        public string GetDomain()
        {
            if (!String.IsNullOrEmpty(CustomDomain))
            {
                return CustomDomain;
            }

            return UriConstants.GetLoginHost(Sandbox);
        }

        private void This_Load(object sender, EventArgs e)
        {
            // The sandbox choice applies only to the standard login hosts.
            sandboxCheck.Visible = String.IsNullOrEmpty(CustomDomain);
        }

        private async void LoginButton_Click(object sender, EventArgs e)
        {
            // A click does nothing when there is no callback or a login is already running; the
            // button is also disabled while a login runs.
            if (LoginAsync == null || loginCancel != null)
            {
                return;
            }

            loginCancel = new CancellationTokenSource();
            SetRunning(true);
            try
            {
                await LoginAsync(loginCancel.Token);

                // The service may already have closed the dialog with a result of its own.
                if (DialogResult == DialogResult.None)
                {
                    DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                // The service has already told the user; the dialog stays open for another try.
                logger.Info("ログインが完了しませんでした: {0}", ex.Message);
            }
            finally
            {
                // Cleared so that the next click can start a new login and FormClosing no longer
                // cancels a finished one.
                loginCancel.Dispose();
                loginCancel = null;
                // The form may have been disposed while the login was awaited; its controls are
                // then left alone.
                if (!IsDisposed)
                {
                    SetRunning(false);
                }
            }
        }

        private void This_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the dialog stops the local server that waits for the browser.
            loginCancel?.Cancel();
        }

        private void SetRunning(bool running)
        {
            loginButton.Enabled = !running;
            sandboxCheck.Enabled = !running;
            progressBar.Visible = running;
        }

        private void InitializeComponent()
        {
            var table = DialogLayout.CreateTable(1);
            var messageLabel = DialogLayout.CreateLabel("messageLabel", "ログインボタンを押すとブラウザが開きます。ブラウザで Salesforce にログインしてください。");
            messageLabel.Dock = DockStyle.Fill;
            sandboxCheck = new CheckBox { AutoSize = true, Name = "sandboxCheck", Text = "Sandbox に接続する", UseVisualStyleBackColor = true };
            progressBar = new ProgressBar { Dock = DockStyle.Fill, Name = "progressBar", Style = ProgressBarStyle.Marquee, Visible = false };
            // The login button runs LoginAsync itself, so it closes nothing on its own.
            loginButton = DialogLayout.CreateButton("loginButton", "ログイン", DialogResult.None);
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            table.Controls.Add(messageLabel, 0, 0);
            table.Controls.Add(sandboxCheck, 0, 1);
            table.Controls.Add(progressBar, 0, 2);
            table.RowCount = 3;
            loginButton.Click += LoginButton_Click;
            DialogLayout.InitDialog(this, "ExternalBrowserLoginFormBase", "Salesforce ログイン", table, loginButton,
                DialogLayout.CreateButton("cancelButton", "キャンセル", DialogResult.Cancel));
            FormClosing += This_FormClosing;
            Load += This_Load;
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
