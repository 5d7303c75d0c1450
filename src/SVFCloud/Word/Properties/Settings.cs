using DraveNix.Utilities.Configuration;
using SVFCloud.Web.WebAPI.Login;

namespace SVFCloud.Word.Properties {

    /// <summary>
    /// The settings read through methods: the Salesforce use and login choices.
    /// </summary>
    internal sealed partial class Settings {

        public Settings() {
            // Under Mono a save would empty the settings that still hold their defaults.
            this.KeepDefaultValuesOnSave();
        }

        /// <summary>
        /// Whether the activated account may use Salesforce, as the last activation answered.
        /// </summary>
        public bool UseSalesforce() {
            return USE_SFDC_LAST;
        }

        /// <summary>
        /// SOAP when chosen in the options, else the external or the embedded browser.
        /// </summary>
        public SalesforceLoginType GetSalesforceLoginType() {
            if (SFDC_USE_SOAP_LOGIN) {
                return SalesforceLoginType.SOAP;
            }
            return SFDC_USE_EXTERNAL_BROWSER ? SalesforceLoginType.ExternalBrowser : SalesforceLoginType.WebBrowser;
        }

        /// <summary>
        /// The custom domain when one is set and turned on, else null.
        /// </summary>
        public string GetSalesforceCustomDomain() {
            return SFDC_USE_CUSTOM_DOMAIN && !string.IsNullOrEmpty(SFDC_CUSTOM_DOMAIN) ? SFDC_CUSTOM_DOMAIN : null;
        }
    }
}
