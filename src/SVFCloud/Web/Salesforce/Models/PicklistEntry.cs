/*
 * Represents one picklist entry with active and default flags, a label, a value and a validFor
 * string, each bound to its JSON key and written through notifier.Set.
 */
using System.Runtime.Serialization;

namespace SVFCloud.Web.Salesforce.Models
{
    public class PicklistEntry : SalesforceItem
    {
        #region プロパティ

        [DataMember(Name = "active")]
        public bool Active
        {
            get { return active; }
            set { notifier.Set(ref active, value); }
        }

        [DataMember(Name = "defaultValue")]
        public bool DefaultValue
        {
            get { return defaultValue; }
            set { notifier.Set(ref defaultValue, value); }
        }

        [DataMember(Name = "label")]
        public string Label
        {
            get { return label; }
            set { notifier.Set(ref label, value); }
        }

        /// <summary>
        /// validFor is kept as the raw string from the response; no decoding happens here.
        /// </summary>
        [DataMember(Name = "validFor")]
        public string ValidFor
        {
            get { return validFor; }
            set { notifier.Set(ref validFor, value); }
        }

        [DataMember(Name = "value")]
        public string Value
        {
            // Inside the getter, value means the field. The setter writes this.value because there
            // value is the incoming parameter, so without this. the setter would target the
            // parameter instead of the field.
            get { return value; }
            set { notifier.Set(ref this.value, value); }
        }

        #endregion


        #region フィールド

        private bool active;

        private bool defaultValue;

        private string label;

        private string validFor;

        private string value;

        #endregion
    }
}
