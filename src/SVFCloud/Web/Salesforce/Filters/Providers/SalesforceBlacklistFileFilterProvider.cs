/*
 * Builds the blocklist filter from a local JSON file. The file is opened read-only and closed once
 * parsing ends, and a missing file throws from Create.
 */
namespace SVFCloud.Web.Salesforce.Filters.Providers {
    using Codeplex.Data;
    using System.IO;

    public class SalesforceBlacklistFileFilterProvider : SalesforceBlacklistFilterProvider {
        public string Path { get; set; }

        protected override ISalesforceFilter Create () {
            using (var stream = new FileStream (Path, FileMode.Open, FileAccess.Read)) {
                return CreateBlocklistFilter (stream);
            }
        }
    }
}
