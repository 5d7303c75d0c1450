/*
 * Configures the shared form-based updater for the Excel add-in. It supplies the host application
 * name, the confirm dialog, and fallback update and download locations used when the base class
 * returns none.
 */
using System.Windows.Forms;
using SCRG.Properties;
using SVFCloud.Excel.Windows.Forms.Update;
using SVFCloud.Web.Update;

namespace SVFCloud.Excel.Update
{
    public class ApplicationUpdater : ApplicationFormUpdaterBase<UpdateConfirmForm>
    {
        private const string UPDATE_URL = "https://repo.vendor.example/service/sfdc/release-rg/download/excelAddin/version";
        /// <summary>
        /// Relative download path containing a {version} placeholder; used only when the base class
        /// supplies no file URL.
        /// </summary>
        private const string FILE_URL = "{version}/SVF_Cloud_Excel_Designer_Setup.exe";

        public ApplicationUpdater()
        {
            HostApplicationName = "Excel";
        }

        /// <summary>
        /// A value from ApplicationUpdaterConfig wins, even when it is false. Only when it is unset
        /// does the older USE_AUTO_UPDATE setting decide.
        /// </summary>
        protected override bool IsEnabled()
        {
            bool? enabled = ApplicationUpdaterConfig.Default.GetEnabled();
            if (enabled.HasValue)
            {
                return enabled.Value;
            }

            // 従来の設定
            return Settings.Default.USE_AUTO_UPDATE;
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
