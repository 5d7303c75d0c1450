/*
 * Adapts three JSON filters, one each for sobjects, fields and child relationships, to the
 * Salesforce filter interface. Only the item itself reaches the JSON filter; the sobject list and
 * the parent sobject are not passed.
 */
namespace SVFCloud.Web.Salesforce.Filters {
    using Codeplex.Data;
    using SVFCloud.Web.Salesforce.Filters.Json;
    using System.Collections.Generic;

    public class SalesforceJsonFilter : ISalesforceFilter {
        public SVFCloud.Web.Salesforce.Filters.Json.IJsonFilter SObjectFilter { get; set; }
        public SVFCloud.Web.Salesforce.Filters.Json.IJsonFilter FieldFilter { get; set; }
        public SVFCloud.Web.Salesforce.Filters.Json.IJsonFilter ChildRelationshipFilter { get; set; }

        public bool AcceptSObject (IEnumerable<DynamicJson> sobjects, DynamicJson sobject) {
            // Only an explicit Deny rejects. Accept, None and a null filter all accept, because
            // with a null filter the comparison is false.
            return !(SObjectFilter?.Filter(sobject) == SVFCloud.Web.Salesforce.Filters.Json.FilterResult.Deny);
        }

        public bool AcceptChildRelationship (IEnumerable<DynamicJson> sobjects, DynamicJson sobject, DynamicJson childRelationship) {
            return !(ChildRelationshipFilter?.Filter(childRelationship) == SVFCloud.Web.Salesforce.Filters.Json.FilterResult.Deny);
        }

        public bool AcceptField (IEnumerable<DynamicJson> sobjects, DynamicJson sobject, DynamicJson field) {
            return !(FieldFilter?.Filter(field) == SVFCloud.Web.Salesforce.Filters.Json.FilterResult.Deny);
        }
    }
}
