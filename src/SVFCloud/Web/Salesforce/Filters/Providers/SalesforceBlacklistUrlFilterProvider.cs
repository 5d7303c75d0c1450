/*
 * Fetches the blocklist JSON with an HTTP GET to Url, using a REST client owned by this provider,
 * and builds the filter from the response.
 */
namespace SVFCloud.Web.Salesforce.Filters.Providers {
    using Codeplex.Data;
    using SVFCloud.Web.WebAPI;
    using System.Net;
    using DraveNix.Utilities;

    public class SalesforceBlacklistUrlFilterProvider : SalesforceBlacklistFilterProvider {
        public string Url { get; set; }

        private RestAPIClient client = new RestAPIClient();

        public SalesforceBlacklistUrlFilterProvider () {
            // The client lives as long as the provider and is disposed along with it.
            Disposing += (sender, e) => client.Dispose();
        }

        protected override ISalesforceFilter Create () {
            var json = (DynamicJson) client.ExecuteJson (() => {
                var request = WebRequest.CreateHttp (Url);
                request.Method = "GET";
                return request;
            });

            return CreateBlocklistFilter (json);
        }
    }
}
