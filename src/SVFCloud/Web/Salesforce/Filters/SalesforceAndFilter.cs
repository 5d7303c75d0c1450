/*
 * Accepts an sobject, field or child relationship only when every inner filter accepts it, and
 * stops at the first refusal.
 */
namespace SVFCloud.Web.Salesforce.Filters {
    using Codeplex.Data;
    using System.Collections.Generic;
    using System.Linq;

    public class SalesforceAndFilter : ISalesforceFilter {
        public IEnumerable<ISalesforceFilter> Filters { get; set; }

        public bool AcceptChildRelationship (IEnumerable<DynamicJson> sobjects, DynamicJson sobject, DynamicJson childRelationship) {
            // All returns true for an empty list, so an empty Filters accepts everything. A null
            // Filters makes All throw ArgumentNullException.
            return Filters.All (filter => filter.AcceptChildRelationship (sobjects, sobject, childRelationship));
        }

        public bool AcceptField (IEnumerable<DynamicJson> sobjects, DynamicJson sobject, DynamicJson field) {
            return Filters.All (filter => filter.AcceptField (sobjects, sobject, field));
        }

        public bool AcceptSObject (IEnumerable<DynamicJson> sobjects, DynamicJson sobject) {
            return Filters.All (filter => filter.AcceptSObject (sobjects, sobject));
        }
    }
}
