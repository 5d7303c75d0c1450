/*
 * Supplies the fixed SalesforceBasicFilter, which the base provider builds once and caches.
 */
namespace SVFCloud.Web.Salesforce.Filters.Providers {
    public class SalesforceBasicFilterProvider : SalesforceFilterProvider {
        protected override ISalesforceFilter Create () {
            return new SalesforceBasicFilter ();
        }
    }
}
