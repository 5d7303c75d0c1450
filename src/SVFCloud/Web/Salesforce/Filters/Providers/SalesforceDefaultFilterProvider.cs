/*
 * Assembles the active filter chain on first use: the basic filter always, plus a blocklist from a
 * file, a URL or both. The chain is cached in provider. Clear disposes the chain so that the next
 * Provide rebuilds it from the current BlacklistFile and BlacklistUrl. Disposing this object also
 * disposes the cached chain.
 */
namespace SVFCloud.Web.Salesforce.Filters.Providers {
    using System.Collections.Generic;
    using DraveNix.Utilities;

    public class SalesforceDefaultFilterProvider : EventDisposable, ISalesforceFilterProvider {
        private ISalesforceFilterProvider provider;

        public string BlacklistFile { get; set; }
        public string BlacklistUrl { get; set; }

        public SalesforceDefaultFilterProvider () {
            Disposing += (sender, e) => provider?.Dispose();
        }
        
        /// <summary>
        /// Returns the filter cached inside the chain, so changes to BlacklistFile or BlacklistUrl
        /// take effect only after Clear.
        /// </summary>
        public ISalesforceFilter Provide () {
            return AssignFilterProvider().Provide();
        }

        public void Clear () {
            provider?.Dispose();
            provider = null;
        }

        private ISalesforceFilterProvider GetFilterProvider () {
            return provider;
        }

        private ISalesforceFilterProvider AssignFilterProvider () {
            if (provider == null) provider = CreateFilterProvider();
            return provider;
        }

        private ISalesforceFilterProvider CreateFilterProvider () {
            var providers = new List<ISalesforceFilterProvider> {
                new SalesforceBasicFilterProvider(),
            };
            var blacklist = CreateBlacklistFilterProvider ();
            if (blacklist != null) providers.Add (blacklist);
            // The chain ANDs its members, so an item passes only if both the basic filter and the
            // blocklist accept it.
            return new SalesforceFilterAllProvider {
                Providers = providers
            };
        }

        private ISalesforceFilterProvider CreateBlacklistFilterProvider () {
            var list = new List<ISalesforceFilterProvider>();
            if (BlacklistFile != null) {
                list.Add (new SalesforceBlacklistFileFilterProvider {
                    Path = BlacklistFile,
                });
            }

            if (BlacklistUrl != null) {
                list.Add (new SalesforceBlacklistUrlFilterProvider {
                    Url = BlacklistUrl,
                });
            }

            // A single source is used as is; with none, no blacklist provider is added to the
            // chain.
            if (list.Count == 0) return null;
            if (list.Count == 1) return list [0];

            // With both sources set, the file is tried first, and the URL is used only if loading
            // the file throws.
            return new SalesforceFilterSelectProvider {
                Providers = list
            };
        }
    }
}
