/*
 * Models a result listing sobjects: a text encoding name, a maximum batch size and a list of
 * SObject entries, each exposed as a property whose setter goes through notifier.Set with the
 * property's name.
 */
using System.Collections.Generic;
using System.Text;

using System.Runtime.Serialization;

namespace SVFCloud.Web.Salesforce.Models
{
    /// <summary>
    /// Models/SObject/SObjectsResult
    /// </summary>
    public class SObjectsResult : SalesforceItem
    {
        /// <summary>
        /// Encoding
        /// </summary>
        private string encoding = null;

        /// <summary>
        /// MaxBatchSize
        /// </summary>
        private int maxBatchSize = default(int);

        /// <summary>
        /// SObjects
        /// </summary>
        private IList<SObject> sobjects = null;

        /// <summary>
        /// Encoding
        /// </summary>
        [DataMember(Name = "encoding")]
        public string Encoding
        {
            get { return this.encoding; }
            set { notifier.Set(ref encoding, value, nameof(Encoding)); }
        }

        /// <summary>
        /// MaxBatchSize
        /// </summary>
        [DataMember(Name = "maxBatchSize")]
        public int MaxBatchSize
        {
            // An int field starts at 0, so a result whose batch size was never set cannot be told
            // apart from one set to 0.
            get { return this.maxBatchSize; }
            set { notifier.Set(ref maxBatchSize, value, nameof(MaxBatchSize)); }
        }

        /// <summary>
        /// SObjects
        /// </summary>
        [DataMember(Name = "sobjects")]
        public IList<SObject> SObjects
        {
            // Typed as the base SObject, so the list can hold SObjectDescribe instances too; a
            // caller needing the describe members must cast each entry.
            get { return this.sobjects; }
            set { notifier.Set(ref sobjects, value, nameof(SObjects)); }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public SObjectsResult()
        {
        }
    }
}
