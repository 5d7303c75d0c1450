/*
 * Asks whether to update the add-in; its buttons close it with Yes or No. Callers set
 * HostApplicationName and ReleaseNotesUrl before showing it, and the Load handler then builds the
 * message and hides the link when no URL was given.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using NLog;
using DraveNix.Utilities.Windows.Forms;

namespace SVFCloud.Windows.Forms.Update
{
    /// <summary>
    /// アドインの更新を確認するフォームです。「更新する」で <see cref="DialogResult.Yes"/>、
    /// 「後で」で <see cref="DialogResult.No"/> を返します。
    /// </summary>
    public class UpdateConfirmFormBase : BaseForm
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private Label messageLabel;
        private LinkLabel releaseNotesLink;

        public UpdateConfirmFormBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ホストアプリケーション名 (Excel, Word) を取得、設定します。
        /// </summary>
        public string HostApplicationName { get; set; }

        /// <summary>
        /// リリースノートの URL を取得、設定します。null の場合はリンクを表示しません。
        /// </summary>
        public string ReleaseNotesUrl { get; set; }

        private void This_Load(object sender, EventArgs e)
        {
            // Built at Load rather than in the constructor, so properties set after construction
            // are used; a null host name just leaves the name blank.
            messageLabel.Text = String.Format("{0} アドインの新しいバージョンがあります。\n更新しますか?", HostApplicationName);
            releaseNotesLink.Visible = !String.IsNullOrEmpty(ReleaseNotesUrl);
        }

        private void ReleaseNotesLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // A failure to open the URL is only logged as a warning, so the dialog stays open
                // and usable.
                Process.Start(ReleaseNotesUrl);
            }
            catch (Exception ex)
            {
                logger.Warn(ex, "Cannot open release notes: {0}", ReleaseNotesUrl);
            }
        }

        private void InitializeComponent()
        {
            var table = DialogLayout.CreateTable(1);
            messageLabel = DialogLayout.CreateLabel("messageLabel", "");
            messageLabel.Dock = DockStyle.Fill;
            releaseNotesLink = new LinkLabel { AutoSize = true, Name = "releaseNotesLink", TabStop = true, Text = "リリースノート" };
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            table.Controls.Add(messageLabel, 0, 0);
            table.Controls.Add(releaseNotesLink, 0, 1);
            table.RowCount = 2;
            releaseNotesLink.LinkClicked += ReleaseNotesLink_LinkClicked;
            Load += This_Load;
            DialogLayout.InitDialog(this, "UpdateConfirmFormBase", "アドインの更新", table,
                DialogLayout.CreateButton("yesButton", "更新する", DialogResult.Yes),
                DialogLayout.CreateButton("noButton", "後で", DialogResult.No));
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
