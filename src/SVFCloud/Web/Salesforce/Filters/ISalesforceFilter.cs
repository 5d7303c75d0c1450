using System.Collections.Generic;

using Codeplex.Data;

namespace SVFCloud.Web.Salesforce.Filters
{
    /// <summary>
    /// Filters/ISalesforceFilter
    /// </summary>
    public interface ISalesforceFilter
    {
        /// <summary>
        /// check the sobject
        /// </summary>
        /// <param name="sobjects">object list</param>
        /// <param name="sobject">target object</param>
        /// <returns>result</returns>
        bool AcceptSObject(IEnumerable<DynamicJson> sobjects, DynamicJson sobject);

        /// <summary>
        /// check the field
        /// </summary>
        /// <param name="sobjects">object list</param>
        /// <param name="sobject">target object</param>
        /// <param name="field">target field</param>
        /// <returns>result</returns>
        bool AcceptField(IEnumerable<DynamicJson> sobjects, DynamicJson sobject, DynamicJson field);

        /// <summary>
        /// check the childRelationship
        /// </summary>
        /// <param name="sobjects">object list</param>
        /// <param name="sobject">target object</param>
        /// <param name="childRelationship">target field</param>
        /// <returns>result</returns>
        bool AcceptChildRelationship(IEnumerable<DynamicJson> sobjects, DynamicJson sobject, DynamicJson childRelationship);
    }
}
