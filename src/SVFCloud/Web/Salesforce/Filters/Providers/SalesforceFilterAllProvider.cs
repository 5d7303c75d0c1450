/*
 * Asks every child provider for its filter and combines the results in a SalesforceAndFilter, so
 * an item must pass all of them.
 */
namespace SVFCloud.Web.Salesforce.Filters.Providers {
    using System.Linq;

    public class SalesforceFilterAllProvider :SalesforceFilterCollectionProvider {
        protected override ISalesforceFilter Create () {
            return new SalesforceAndFilter {
                Filters = Providers.Select( provider => provider.Provide()).ToArray()
            };
        }
    }
}
