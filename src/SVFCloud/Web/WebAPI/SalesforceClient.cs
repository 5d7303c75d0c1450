/*
 * Reads the Salesforce object list and per-object describe data over REST and caches both in
 * memory for the life of the instance. Each public call first asks the session service for a
 * current session and copies its URL, version and session ID onto the one shared RESTClient, then
 * serves cached data or fetches and stores it. Failed requests are handed to the session service
 * through a retry condition, which re-applies the refreshed session before it reports that a retry
 * may happen. Callers get clones, so changing returned JSON never alters the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Codeplex.Data;
using SVFCloud.Web.Salesforce;
using SVFCloud.Web.WebAPI;
using DraveNix.Utilities;

namespace SVFCloud.Web.WebAPI
{
    using Json = DynamicJson;

    /// <summary>
    /// WebAPI(REST)を利用しSalesforceと通信をするクラスです。
    /// </summary>
    public class SalesforceClient : EventDisposable
    {
        /// <summary>
        /// コンストラクターです。
        /// </summary>
        public SalesforceClient()
        {
            // The RESTClient is owned by this instance and disposed with it.
            Disposing += (sender, e) =>
            {
                client.Dispose();
            };
        }

        /// <summary>
        /// キャッシュしているSObjects情報をクリアします。
        /// </summary>
        public void Clear()
        {
            sobjects.Clear();
            sobjectDiscribes.Clear();
        }

        /// <summary>
        /// Salesforceから取得したSObjects情報リストを取得します。
        /// </summary>
        /// <param name="service">セッション情報取得や、セッションエラー発生時の再ログインクラスを指定します。</param>
        /// <param name="token">非同期キャンセルトークンを指定します。</param>
        /// <returns>SObjects情報一覧を返却します。</returns>
        public async Task<IEnumerable<Json>> GetSObjectsAsync(ISalesforceSessionService service, CancellationToken? token = null)
        {
            await SetupSessionAsync(service, token).ConfigureAwait(false);

            // An empty cache means the list has not been loaded, so a server answer with no
            // objects is fetched again on every call.
            var result = sobjects.Count > 0 ? sobjects :
                await CollectSObjectsAsync(service, token).ConfigureAwait(false);

            return result.Select(Clone).ToList();
        }

        /// <summary>
        /// 指定したオブジェクト名の情報を取得します。
        /// </summary>
        /// <param name="service">セッション情報取得や、セッションエラー発生時の再ログインクラスを指定します。</param>
        /// <param name="name">オブジェクト名を指定します。</param>
        /// <param name="token">非同期キャンセルトークンを指定します。</param>
        /// <returns>オブジェクト情報を返却します。</returns>
        public async Task<Json> GetSObjectDescribeAsync(ISalesforceSessionService service, string name, CancellationToken? token = null)
        {
            await SetupSessionAsync(service, token).ConfigureAwait(false);

            // Describes are looked up case-insensitively, so 'account' hits a cached 'Account'
            // entry.
            var result = GetSObjectDescribe(name) ??
                await CollectSObjectDescribeAsync(service, name, token).ConfigureAwait(false);

            return Clone(result);
        }

        private async Task SetupSessionAsync(ISalesforceSessionService service, CancellationToken? token)
        {
            var session = await service.GetSessionAsync(token).ConfigureAwait(false);

            client.BaseUrl = session.Url;
            client.Version = session.Version;
            client.SessionId = session.SessionId;
        }

        private async Task<IEnumerable<Json>> CollectSObjectsAsync(ISalesforceSessionService service, CancellationToken? token)
        {
            var result = await client.GetSObjectsAsync(GetRetryConditionAsync(service), token).ConfigureAwait(false);

            return SetSObjects(result);
        }

        private Json GetSObjectDescribe(string name)
        {
            return sobjectDiscribes.ContainsKey(name) ? sobjectDiscribes[name] : null;
        }

        private async Task<Json> CollectSObjectDescribeAsync(ISalesforceSessionService service, string name, CancellationToken? token)
        {
            var result = await client.GetSObjectDescribeAsync(name, GetRetryConditionAsync(service), token).ConfigureAwait(false);

            return SetSObjectDescribe(result);
        }

        private Func<Exception, CancellationToken?, Task<bool>> GetRetryConditionAsync(ISalesforceSessionService service)
        {
            return async (e, token) =>
            {
                // Non-session errors return false and the request is not retried.
                if (!await service.CheckRetryErrorAsync(e, token))
                {
                    return false;
                }

                // The service has just logged in again, so the new URL, version and session ID are
                // applied to the RESTClient before returning true, and any retry uses the new
                // session rather than the rejected one.
                await SetupSessionAsync(service, token);

                return true;
            };
        }

        private IEnumerable<Json> SetSObjects(Json result)
        {
            var sobjectsJson = result.Get<Json>("sobjects");

            var sobjectList = new List<Json>();
            var sobjectDic = new Dictionary<string, Json>(StringComparer.OrdinalIgnoreCase);

            // The JSON array's Length property gives the count; each element is read by index into
            // a new list.
            var length = sobjectsJson.Get<int>("Length");
            for (var i = 0; i < length; i++)
            {
                var json = sobjectsJson.Get<Json>(i);
                sobjectList.Add(json);
            }

            sobjects = sobjectList;
            // A fresh empty dictionary replaces the describe cache, so loading the object list
            // drops every describe cached before it.
            sobjectDiscribes = sobjectDic;

            return sobjectList;
        }

        private Json SetSObjectDescribe(Json result)
        {
            var name = result.Get<string>("name");
            // Keyed by the name in the response rather than the requested name, overwriting any
            // earlier entry for that object.
            sobjectDiscribes[name] = result;

            return result;
        }

        private Json Clone(Json json)
        {
            return json.Clone();
        }

        private IList<Json> sobjects = new List<Json>();
        private IDictionary<string, Json> sobjectDiscribes = new Dictionary<string, Json>(StringComparer.OrdinalIgnoreCase);
        private RESTClient client = new RESTClient();
    }
}
