using System;

using Codeplex.Data;

namespace SVFCloud.Web.Salesforce.Filters
{
    /// <summary>
    /// Filters/ISalesforceFilterProvider
    /// </summary>
    public interface ISalesforceFilterProvider : IDisposable
    {
        /// <summary>
        /// Filterを取得する
        /// </summary>
        /// <returns></returns>
        ISalesforceFilter Provide();

        /// <summary>
        /// clear
        /// </summary>
        void Clear();
    }
}
