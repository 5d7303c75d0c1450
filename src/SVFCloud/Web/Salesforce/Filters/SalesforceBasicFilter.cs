/*
 * Applies fixed rules to describe metadata: it keeps only queryable sobjects, drops reference
 * fields lacking a relationship name, and drops child relationships lacking one. A null item is
 * rejected in every check.
 */
namespace SVFCloud.Web.Salesforce.Filters {
    using Codeplex.Data;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class SalesforceBasicFilter : ISalesforceFilter {
        public bool AcceptSObject (IEnumerable<DynamicJson> sobjects, DynamicJson sobject) {
            if (sobject == null) return false;

            return sobject.Get<bool>("queryable");
        }

        public bool AcceptField (IEnumerable<DynamicJson> sobjects, DynamicJson sobject, DynamicJson field) {
            if (field == null) return false;

            // A field whose type is "reference" is kept only when relationshipName is set. Every
            // other field type passes.
            if (field.Get<string>("type") == "reference" && field.Get<string>("relationshipName") == null) {
                return false;
            }

            return true;
        }

        public bool AcceptChildRelationship (IEnumerable<DynamicJson> sobjects, DynamicJson sobject, DynamicJson childRelationship) {
            if (childRelationship == null) return false;

            // A child relationship without a relationshipName is dropped.
            if (childRelationship.Get<string> ("relationshipName") == null) {
                return false;
            }

            return true;
        }

        private DynamicJson GetSObject (IEnumerable<DynamicJson> sobjects, string name) {
            // Matches the name ignoring case, so "account" finds an sobject named "Account".
            return sobjects.FirstOrDefault (s => name.Equals (s.Get<string>("name"), StringComparison.OrdinalIgnoreCase));
        }
    }
}
