using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using SVFCloud.Excel.Resources;

namespace SVFCloud.Excel.Windows.Forms
{
    /// <summary>
    /// Runs <see cref="DoWork"/> on a worker thread while the dialog is shown, then closes with
    /// OK, or with Cancel when the work set <c>e.Cancel</c>. The work reads
    /// <see cref="CancellationPending"/>, which the Cancel button sets, and reports through
    /// <see cref="SetProgress"/>. An exception of the work closes the dialog with Cancel and goes
    /// to <see cref="Application.OnThreadException"/>.
    /// </summary>
    public class WaitDialog : FaviconForm
    {
        private readonly Label statusLabel = new Label { Text = Messages.WAITDIALOG_STATUS_TEXT_WAIT };
        private readonly ProgressBar progressBar = new ProgressBar { Minimum = 0, Maximum = 100 };
        private readonly Button cancelButton = FormLayout.CreateButton("Cancel", DialogResult.None);
        private volatile bool cancellationPending;
        private bool running;

        public event Action<WaitDialog, DoWorkEventArgs> DoWork;

        public bool CancellationPending => cancellationPending;

        public WaitDialog()
        {
            var grid = FormLayout.CreateGrid();
            FormLayout.AddRow(grid, null, statusLabel).AutoSize = false;
            statusLabel.Size = new System.Drawing.Size(320, 32);
            FormLayout.AddRow(grid, null, progressBar);
            progressBar.Width = 320;
            FormLayout.Arrange(this, grid, cancelButton);
            cancelButton.Click += (sender, e) => Cancel();
            Shown += This_Shown;
        }

        /// <summary>
        /// Safe to call from the worker thread.
        /// </summary>
        public void SetProgress(int percent, string text)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => SetProgress(percent, text)));
                return;
            }
            progressBar.Value = Math.Max(0, Math.Min(100, percent));
            if (!cancellationPending)
            {
                statusLabel.Text = text;
            }
        }

        private void Cancel()
        {
            cancellationPending = true;
            cancelButton.Enabled = false;
            statusLabel.Text = Messages.WAITDIALOG_LABEL_TEXT_CANCELING;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // While the work runs, closing only asks it to stop; it closes the dialog itself.
            if (running)
            {
                e.Cancel = true;
                Cancel();
            }
            base.OnFormClosing(e);
        }

        private async void This_Shown(object sender, EventArgs e)
        {
            var args = new DoWorkEventArgs(null);
            running = true;
            Exception error = null;
            try
            {
                await Task.Run(() => DoWork?.Invoke(this, args));
            }
            catch (Exception ex)
            {
                error = ex;
            }
            running = false;
            DialogResult = (error != null || args.Cancel) ? DialogResult.Cancel : DialogResult.OK;
            if (error != null)
            {
                Application.OnThreadException(error);
            }
        }
    }
}
