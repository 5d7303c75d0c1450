/*
 * Pairs a scope's display label with its name, both plain strings that start null and are set
 * through notifier.Set with the property's name.
 */
using System.Runtime.Serialization;

namespace SVFCloud.Web.Salesforce.Models
{
    /// <summary>
    /// Models/SObject/ScopeInfo
    /// </summary>
    public class ScopeInfo : SalesforceItem
    {
        /// <summary>
        /// Label
        /// </summary>
        private string label = null;

        /// <summary>
        /// Name
        /// </summary>
        private string name = null;

        /// <summary>
        /// Label
        /// </summary>
        [DataMember(Name = "label")]
        public string Label
        {
            get { return this.label; }
            set { notifier.Set(ref label, value, nameof(Label)); }
        }

        /// <summary>
        /// Name
        /// </summary>
        [DataMember(Name = "name")]
        public string Name
        {
            // Both properties may be null on a fresh instance, so comparing Name needs a
            // null-tolerant call such as string.Equals.
            get { return this.name; }
            set { notifier.Set(ref name, value, nameof(Name)); }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public ScopeInfo()
        {
        }
    }
}
