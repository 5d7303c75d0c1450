/*
 * Base model that pairs typed properties with an optional raw DynamicJson payload kept beside
 * them.
 */
using System;
using Codeplex.Data;
using DraveNix.Utilities.ComponentModel;

namespace SVFCloud.Web.Salesforce.Models
{
    [Serializable]
    public class SalesforceItem : NotifyPropertyChanged
    {
        /// <summary>
        /// Marked NonSerialized, so formatter-based serialization skips it and GetModel returns
        /// null afterwards.
        /// </summary>
        [NonSerialized]
        private DynamicJson model;
        public DynamicJson GetModel()
        {
            return model;
        }

        public void SetModel(DynamicJson model)
        {
            this.model = model;
        }
    }
}
