/*
 * Reads Salesforce REST metadata as JSON: the service root, the global sobjects list and
 * per-object describe documents, each in a blocking and an async form. URLs are built from BaseUrl
 * plus a versioned services path. Every GET comes from a factory that adds SessionId as a bearer
 * token, and is then handed with an optional retry condition to a wrapped REST client. Calling
 * GetSObjects or its async form caches each object entry by name, so later describe calls can use
 * the describe URL that entry supplies instead of composing one. Disposing this client disposes
 * the wrapped one.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Codeplex.Data;
using SVFCloud.Web.WebAPI;
using DraveNix.Utilities;

namespace SVFCloud.Web.Salesforce
{
    public class RESTClient : EventDisposable
    {
        public string SessionId { get; set; }

        public string BaseUrl { get; set; }

        public string Version { get; set; }

        /// <summary>
        /// Used only when Version is null; an empty Version is bound as it stands.
        /// </summary>
        private const string DEFAULT_API_VERSION = "48.0";

        private const string SERVICE_PATH_PATTERN = "services/data/v{VERSION}/";

        private const string VERSION_PARAMETER_NAME = "VERSION";

        private RestAPIClient client = new RestAPIClient();

        /// <summary>
        /// Keyed case-insensitively by each object's name and empty at first, so describe URIs use
        /// the composed path until an sobjects list has been read.
        /// </summary>
        private IDictionary<string, DynamicJson> sobjects = new Dictionary<string, DynamicJson>(StringComparer.OrdinalIgnoreCase);

        #region (constructor)

        public RESTClient()
        {
            this.Disposing += (sender, e) => this.client.Dispose();
        }

        #endregion (constructor)

        #region Service

        public DynamicJson GetJsonObject(string path, Func<Exception, bool> retryCondition = null)
        {
            // The path resolves against BaseUrl by Uri rules, so a leading slash replaces any path
            // BaseUrl has; a result that is not DynamicJson comes back as null.
            return this.GetJson(this.GetUri(path), retryCondition) as DynamicJson;
        }

        public async Task<DynamicJson> GetJsonObjectAsync(string path, Func<Exception, CancellationToken?, Task<bool>> retryCondition = null, CancellationToken? token = null)
        {
            return await this.GetJsonAsync(this.GetUri(path), retryCondition, token).ConfigureAwait(false) as DynamicJson;
        }

        public DynamicJson GetService(Func<Exception, bool> retryCondition = null)
        {
            return this.GetJson(this.GetServiceUri(), retryCondition) as DynamicJson;
        }

        public async Task<DynamicJson> GetServiceAsync(Func<Exception, CancellationToken?, Task<bool>> retryCondition = null, CancellationToken? token = null)
        {
            return await this.GetJsonAsync(this.GetServiceUri(), retryCondition, token).ConfigureAwait(false) as DynamicJson;
        }

        public DynamicJson GetSObjects(Func<Exception, bool> retryCondition = null)
        {
            var result = this.GetJson(this.GetServiceUri("sobjects"), retryCondition) as DynamicJson;
            // The cache is replaced, not merged, and only after the request returns, so a call
            // that throws leaves the earlier cache in place.
            this.sobjects = this.CreateSObjects(result);

            return result;
        }

        public async Task<DynamicJson> GetSObjectsAsync(Func<Exception, CancellationToken?, Task<bool>> retryCondition = null, CancellationToken? token = null)
        {
            var result = await this.GetJsonAsync(this.GetServiceUri("sobjects"), retryCondition, token).ConfigureAwait(false) as DynamicJson;
            this.sobjects = this.CreateSObjects(result);

            return result;
        }

        public DynamicJson GetSObjectDescribe(string name, Func<Exception, bool> retryCondition = null)
        {
            return this.GetJson(this.GetSObjectDescribeUri(name), retryCondition) as DynamicJson;
        }

        public async Task<DynamicJson> GetSObjectDescribeAsync(string name, Func<Exception, CancellationToken?, Task<bool>> retryCondition = null, CancellationToken? token = null)
        {
            return await this.GetJsonAsync(this.GetSObjectDescribeUri(name), retryCondition, token).ConfigureAwait(false) as DynamicJson;
        }

        protected IDictionary<string, DynamicJson> CreateSObjects(DynamicJson json)
        {
            var result = new Dictionary<string, DynamicJson>(StringComparer.OrdinalIgnoreCase);
            // Each member of the sobjects value is read as one entry; a later entry whose name
            // differs only in case overwrites an earlier one.
            var sobjects = json.Get<DynamicJson>("sobjects");
            foreach (var item in sobjects.GetDynamicMemberNames())
            {
                var sobject = sobjects.Get<DynamicJson>(item);
                result[sobject.Get<string>("name")] = sobject;
            }

            return result;
        }

        protected Uri GetSObjectDescribeUri(string name)
        {
            // A cached entry's describe path wins; otherwise, with Version null, a name such as
            // Account gives services/data/v48.0/sobjects/Account/describe under BaseUrl.
            var describePath = GetSObjectDescribePath(name);
            if (describePath != null)
            {
                return GetUri(describePath);
            }

            return GetServiceUri("sobjects/" + name + "/describe");
        }

        protected string GetSObjectDescribePath(string name)
        {
            // Null here sends the caller to the composed describe path.
            if (!this.sobjects.ContainsKey(name))
            {
                return null;
            }

            var urls = this.sobjects[name].Get<DynamicJson>("urls");
            if (urls == null)
            {
                return null;
            }

            return urls.Get<string>("describe");
        }

        protected Uri GetServiceUri(string path = null)
        {
            var parameters = new Dictionary<string, string>()
            {
                [VERSION_PARAMETER_NAME] = this.Version ?? DEFAULT_API_VERSION
            };
            // With Version null this binds to services/data/v48.0/; the trailing slash makes a
            // sub-path such as sobjects append after v48.0 instead of replacing that segment.
            var service = this.GetUri(SERVICE_PATH_PATTERN, parameters);
            if (string.IsNullOrEmpty(path))
            {
                return service;
            }

            return new Uri(service, path);
        }

        protected Uri GetUri(string relativePath, IDictionary<string, string> parameters = null)
        {
            // A BaseUrl without a trailing slash loses its last path segment when a relative path
            // is resolved against it.
            var baseUri = this.GetBaseUri();
            if (parameters == null)
            {
                if (string.IsNullOrEmpty(relativePath))
                {
                    return baseUri;
                }

                return new Uri(baseUri, relativePath);
            }

            // The template's {VERSION} placeholder is filled by name from the parameters and the
            // result is joined to the base address.
            var template = new UriTemplate(relativePath);
            return template.BindByName(baseUri, parameters);
        }

        protected Uri GetBaseUri()
        {
            // Parsed on each call; a null or relative BaseUrl makes the Uri constructor throw.
            return new Uri(this.BaseUrl);
        }

        protected object GetJson(Uri url, Func<Exception, bool> retryCondition)
        {
            // Passes a factory rather than a request, so a request is built only when the wrapped
            // client invokes it; null is the content argument, as a GET has no body.
            return this.Execute(() => this.CreateGet(url), null, retryCondition);
        }

        protected async Task<object> GetJsonAsync(Uri url, Func<Exception, CancellationToken?, Task<bool>> retryCondition, CancellationToken? token)
        {
            return await this.ExecuteAsync(() => this.CreateGet(url), null, retryCondition, token).ConfigureAwait(false);
        }
        #endregion (Service)

        #region (utility)

        protected object Execute(Func<HttpWebRequest> factory, object content, Func<Exception, bool> retryCondition)
        {
            return this.client.ExecuteJson(factory, content, retryCondition);
        }

        protected Task<object> ExecuteAsync(Func<HttpWebRequest> factory, object content, Func<Exception, CancellationToken?, Task<bool>> retryCondition, CancellationToken? token)
        {
            return this.client.ExecuteJsonAsync(factory, content, retryCondition, token);
        }

        protected HttpWebRequest CreateGet(Uri url)
        {
            return this.Create(HttpMethod.Get, url);
        }

        protected HttpWebRequest Create(HttpMethod method, Uri url)
        {
            var request = WebRequest.CreateHttp(url);
            request.Method = method.Method;
            // The check runs after CreateHttp, so a bad URL fails before a missing SessionId is
            // reported.
            if (this.SessionId == null)
            {
                throw new InvalidOperationException("SessionId is required");
            }

            request.Headers[HttpRequestHeader.Authorization] = "Bearer " + this.SessionId;
            // Requests ask for the connection to close after each response; the 100-continue
            // change is set on the service point shared by requests to the same host.
            request.KeepAlive = false;
            request.ServicePoint.Expect100Continue = false;

            return request;
        }

        #endregion (utility)
    }
}
