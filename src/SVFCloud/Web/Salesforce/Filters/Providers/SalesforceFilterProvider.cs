/*
 * Caches the filter that Create builds, making it on the first Provide. Clear replaces the lazy
 * holder so the next call builds the filter again.
 */
namespace SVFCloud.Web.Salesforce.Filters.Providers {
    using System;
    using DraveNix.Utilities;

    public abstract class SalesforceFilterProvider : EventDisposable, ISalesforceFilterProvider {
        private Lazy<ISalesforceFilter> filter;

        public SalesforceFilterProvider () {
            NewLazy ();
        }

        public ISalesforceFilter Provide() {
            return filter.Value;
        }

        protected abstract ISalesforceFilter Create ();

        public virtual void Clear () {
            NewLazy ();
        }

        private void NewLazy () {
            // Thread-safe mode runs Create only once, even under concurrent calls. An exception
            // from Create is cached and rethrown on later calls until Clear.
            filter = new Lazy<ISalesforceFilter> (Create, true);
        }
    }
}
