/*
 * Base class for providers built from child providers. Disposing it disposes each child, and a
 * null Providers list is skipped.
 */
namespace SVFCloud.Web.Salesforce.Filters.Providers {
    using System;
    using System.Collections.Generic;

    public abstract class SalesforceFilterCollectionProvider : SalesforceFilterProvider {
        public IEnumerable<ISalesforceFilterProvider> Providers { get; set; }

        public SalesforceFilterCollectionProvider () {
            Disposing += (sender, e) => ForEach( provider => provider.Dispose() );
        }

        /// <summary>
        /// Resets this provider's own cached filter and then each child's, so the next Provide
        /// rebuilds the whole tree.
        /// </summary>
        public override void Clear () {
            base.Clear ();
            ForEach(provider => provider.Clear());
        }

        private void ForEach (Action<ISalesforceFilterProvider> action) {
            if (Providers != null) foreach (var provider in Providers) {
                    action.Invoke (provider);
                }
        }
    }
}
