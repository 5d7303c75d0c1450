namespace SVFCloud.Web.Salesforce.Filters.Json
{
    /// <summary>
    /// Json/FilterResult
    /// </summary>
    public enum FilterResult
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// Accept
        /// </summary>
        Accept,

        /// <summary>
        /// Deny
        /// </summary>
        Deny,
    }
}
