/*
 * Returns the filter from the first child provider that can build one. Each failure is logged at
 * debug level before moving on to the next child.
 */
namespace SVFCloud.Web.Salesforce.Filters.Providers {
    using global::NLog;
    using System;
    using System.Collections.Generic;

    public class SalesforceFilterSelectProvider : SalesforceFilterCollectionProvider {
        private readonly Logger logger = LogManager.GetCurrentClassLogger ();

        protected override ISalesforceFilter Create () {
            var exceptions = new List<Exception>();

            foreach (var provider in Providers) {
                try {
                    return provider.Provide ();
                }
                catch (Exception ex) {
                    logger.Debug (ex);
                    exceptions.Add (ex);
                }
            }

            // Reached only when every child throws or the list is empty. All the collected
            // exceptions are carried in the AggregateException.
            throw new AggregateException ($"All Providers cannot create {typeof(ISalesforceFilter)}.",exceptions);
        }
    }
}
