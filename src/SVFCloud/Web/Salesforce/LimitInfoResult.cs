/*
 * Base result that carries the limit entries a SOAP response reports; the setter stores the array
 * through the inherited notifier under the name LimitInfo.
 */
using DraveNix.Utilities.ComponentModel;

namespace SVFCloud.Web.Salesforce
{
    public class LimitInfoResult : NotifyPropertyChanged
    {
        private LimitInfo[] limitInfo;

        public LimitInfo[] LimitInfo
        {
            get => limitInfo;
            set => notifier.Set(ref limitInfo, value, "LimitInfo");
        }
    }
}
