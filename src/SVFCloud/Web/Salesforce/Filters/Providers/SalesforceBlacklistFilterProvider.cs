/*
 * Builds a blocklist from JSON holding 'sobject', 'field' and 'childRelationship' pattern sets.
 * Each set is wrapped in a NotFilter, so an item that a pattern accepts comes out as Deny.
 */
namespace SVFCloud.Web.Salesforce.Filters.Providers {
    using Codeplex.Data;
    using System.IO;
    using System.Text;
    using SVFCloud.Web.Salesforce.Filters.Json;

    public abstract class SalesforceBlacklistFilterProvider : SalesforceFilterProvider {
        protected ISalesforceFilter CreateBlocklistFilter (Stream input) {
            // The stream is decoded as UTF-8 before parsing.
            var json = (DynamicJson) DynamicJson.Parse(input, Encoding.UTF8);
            return CreateBlocklistFilter (json);
        }

        protected ISalesforceFilter CreateBlocklistFilter (DynamicJson json) {
            var factory = new SimpleJsonFilterFactory();
            // Each of the three properties is passed to the factory, which handles either a single
            // pattern object or an array of them. SalesforceJsonFilter then rejects an item only
            // on Deny.
            return new SalesforceJsonFilter {
                SObjectFilter = new NotFilter {
                    Value = factory.Create (json.Get<DynamicJson>("sobject"))
                },
                FieldFilter = new NotFilter {
                    Value = factory.Create (json.Get<DynamicJson>("field"))
                },
                ChildRelationshipFilter = new NotFilter {
                    Value = factory.Create (json.Get<DynamicJson>("childRelationship"))
                }
            };
        }
    }
}
