/*
 * Adds Windows Forms dialogs to the base application updater. When the base check finds an update,
 * a confirm dialog lets the user decline, which clears NewVersionInfo and reports no update.
 * Download and install failures are shown in an error message box and then rethrown, while
 * OperationCanceledException passes through without a message. A successful update raises
 * UpdateCompleted and then shows a completion message naming HostApplicationName. Every dialog
 * goes through OwnerWindowUtils.Invoke with the owner object, and subclasses supply the confirm
 * form through CreateConfirmForm.
 */
using NLog;
using SVFCloud.UI;
using SVFCloud.Web.Update;
using SVFCloud.Windows.Forms;
using SVFCloud.Windows.Forms.Update;
using System;
using System.Windows.Forms;


namespace SVFCloud.Web.Update
{
    public abstract class ApplicationFormUpdaterBase<ConfirmForm> : ApplicationUpdaterBase where ConfirmForm : UpdateConfirmFormBase
    {
        public string              HostApplicationName { get; set; }
        /// <summary>
        /// Used with no null check on completion and on failure, so it must be set before any
        /// update runs.
        /// </summary>
        public IMessageBoxService  MessageBoxService   { get; set; }
        /// <summary>
        /// Raised by OnUpdateCompleted only after a successful UpdateCore, before the completion
        /// message is shown.
        /// </summary>
        public EventHandler        UpdateCompleted;
        protected override bool CheckUpdateCore( object owner )
        {
            bool updatable = base.CheckUpdateCore( owner );
            if ( updatable ) {
                // Any dialog result other than OK or Yes counts as declining.
                if ( ShowConfirmForm( owner ) == false ) {
                    logger.Info( "Cancel Update." );
                    // Cleared so the declined version is not kept as the pending update.
                    NewVersionInfo = null;
                    updatable      = false;
                }
            }
            return updatable;
        }
        protected override bool UpdateCore( object owner )
        {
            var result = base.UpdateCore( owner );
            if ( result ) {
                // Handlers run before the completion message box is shown.
                OnUpdateCompleted( EventArgs.Empty );
                OwnerWindowUtils.Invoke(
                    owner,
                    () =>
                        MessageBoxService.Show(
                            owner,
                            string.Format( SVFCloud.Windows.Forms.Properties.Resources.DIALOG_TEXT_ADDIN_UPDATE_COMPLATED, HostApplicationName ),
                            icon: MessageBoxIconType.Information
                        )
                );
            }
            return result;
        }
        protected override DownloadContext Download( object owner, VersionContext versionContext )
        {
            try {
                return base.Download( owner, versionContext );
            }
            catch ( OperationCanceledException ) {
                throw;
            }
            catch ( Exception e ) {
                OwnerWindowUtils.Invoke(
                    owner,
                    () =>
                        MessageBoxService.Show(
                            owner,
                            string.Format( SVFCloud.Windows.Forms.Properties.Resources.DIALOG_TEXT_ERR_DOWNLOAD_FAIL, e.Message ),
                            icon: MessageBoxIconType.Error
                        )
                );
                // A bare throw keeps the original stack trace after the user has been told of the
                // failure.
                throw;
            }
        }
        protected override void Install( object owner, string file )
        {
            try {
                base.Install( owner, file );
            }
            catch ( OperationCanceledException ) {
                // As in Download, cancellation skips the error message.
                throw;
            }
            catch ( Exception e ) {
                OwnerWindowUtils.Invoke(
                    owner,
                    () =>
                        MessageBoxService.Show(
                            owner,
                            string.Format( SVFCloud.Windows.Forms.Properties.Resources.DIALOG_TEXT_ERR_INSTALL_FAIL, e.Message ),
                            icon: MessageBoxIconType.Error
                        )
                );
                throw;
            }
        }
        protected abstract ConfirmForm CreateConfirmForm();
        protected bool ShowConfirmForm( object owner )
        {
            // The using block disposes the form once the modal dialog returns.
            using ( var form = CreateConfirmForm() )
            {
                form.HostApplicationName = HostApplicationName;
                var result = OwnerWindowUtils.Invoke( owner, () => form.ShowDialog( OwnerWindowUtils.ToWindow( owner ) ) );
                logger.Debug( "DialogResult: {0}", result );
                return (result == DialogResult.OK || result == DialogResult.Yes);
            }
        }
        protected virtual void OnUpdateCompleted( EventArgs e )
        {
            UpdateCompleted?.Invoke( this, e );
        }

        static readonly Logger logger = LogManager.GetCurrentClassLogger();
    }
}
