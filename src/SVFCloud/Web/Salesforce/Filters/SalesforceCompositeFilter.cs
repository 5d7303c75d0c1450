/*
 * Accepts an item only if every filter in Filters accepts it, checking the filters in order and
 * stopping at the first refusal.
 */
namespace SVFCloud.Web.Salesforce.Filters {
    using Codeplex.Data;
    using System.Collections.Generic;

    public class SalesforceCompositeFilter : ISalesforceFilter {
        public IEnumerable<ISalesforceFilter> Filters { get; set; }

        public bool AcceptSObject (IEnumerable<DynamicJson> sobjects, DynamicJson sobject) {
            // A null or empty Filters list accepts everything. Unlike SalesforceAndFilter, this
            // class does not need a non-null list.
            if (Filters != null) foreach (var filter in Filters) {
                    if (!filter.AcceptSObject (sobjects, sobject)) return false;
                }

            return true;
        }

        public bool AcceptChildRelationship (IEnumerable<DynamicJson> sobjects, DynamicJson sobject, DynamicJson childRelationship) {
            if (Filters != null) foreach (var filter in Filters) {
                    if (!filter.AcceptChildRelationship (sobjects, sobject, childRelationship)) return false;
                }

            return true;
        }

        public bool AcceptField (IEnumerable<DynamicJson> sobjects, DynamicJson sobject, DynamicJson field) {
            if (Filters != null) foreach (var filter in Filters) {
                    if (!filter.AcceptField (sobjects, sobject, field)) return false;
                }

            return true;
        }
    }
}
