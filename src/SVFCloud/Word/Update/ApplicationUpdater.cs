/*
 * Configures the shared form-based updater for Word. It supplies the host name and the
 * confirmation form, plus fallbacks for whether updating is enabled and where version and
 * installer files are found.
 */
using SVFCloud.Web.Update;
using SVFCloud.Word.Windows.Forms.Update;

namespace SVFCloud.Word.Update
{
    public class ApplicationUpdater : ApplicationFormUpdaterBase<UpdateConfirmForm>
    {

        const string UPDATE_URL = "https://repo.reportservice.example/service/sfdc/release-rg/download/wordAddin/version";
        const string FILE_URL = "{version}/SVF_Cloud_Word_Designer_Setup.exe";

        public ApplicationUpdater()
        {
            HostApplicationName = "Word";
        }

        protected override bool IsEnabled()
        {
            var enabled = ApplicationUpdaterConfig.Default.GetEnabled();
            // A value from the updater config wins, including an explicit false. Only when it is
            // null does the USE_AUTO_UPDATE setting decide.
            return enabled ?? Word.Properties.Settings.Default.USE_AUTO_UPDATE;
        }

        protected override string GetUpdateUrl()
        {
            return base.GetUpdateUrl() ?? UPDATE_URL;
        }

        protected override string GetFileUrl()
        {
            return base.GetFileUrl() ?? FILE_URL;
        }

        protected override UpdateConfirmForm CreateConfirmForm()
        {
            return new UpdateConfirmForm();
        }

    }
}
