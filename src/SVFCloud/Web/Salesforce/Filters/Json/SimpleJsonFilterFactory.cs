/*
 * Turns plain JSON patterns into filters: an object becomes an And of exact property matches, and
 * an array of objects becomes an Or over those patterns.
 */
namespace SVFCloud.Web.Salesforce.Filters.Json {
    using Codeplex.Data;
    using System.Collections.Generic;

    public class SimpleJsonFilterFactory {
        public IJsonFilter Create (DynamicJson json) {
            if (!json.IsArray) return CreateFilter(json);

            var list = new List <IJsonFilter>();
            for (int i = 0, n = DynamicJson.LENGTH.Get(json); i < n; i++) {
                var element = json.Get<DynamicJson>(i);
                var filter = CreateFilter (element);
                list.Add (filter);
            }

            // Example: [{"name":"A"},{"name":"B"}] becomes an Or of And(name equals A) and
            // And(name equals B), tried in that order.
            return new OrFilter {
                Value = list,
                Unmatch = FilterResult.Deny
            };
        }

        /// <summary>
        /// Each member name and value pair becomes one EqualFilter that accepts on a match. An
        /// object with no members gives an And over an empty list.
        /// </summary>
        public IJsonFilter CreateFilter (DynamicJson json) {
            var list = new List<IJsonFilter>();
            foreach (var name in json.GetDynamicMemberNames()) {
                var value = json.Get(name);

                list.Add (new EqualFilter {
                    Name = name,
                    Value = value,
                    Match = FilterResult.Accept
                });
            }

            return new AndFilter { Value = list };
        }
    }
}
