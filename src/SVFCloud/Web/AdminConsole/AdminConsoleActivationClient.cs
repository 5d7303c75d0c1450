/*
 * Activates against an admin console web endpoint by running four HTTP calls in order: a HEAD
 * probe of the base URL, a form-encoded login POST, a session check and a logout. Every request is
 * built by one helper that adds an X-Requested-With header and attaches one shared cookie
 * container, so the session cookie set at login carries into the check and logout calls. Only the
 * login response is kept as the result, and its useSfdc flag is read from it afterwards.
 */
namespace SVFCloud.Web.AdminConsole
{
    using System;
    using System.Configuration;
    using System.Net;
    using System.Threading.Tasks;
    using System.Web;
    using DraveNix.Utilities;
    using SVFCloud.Activation;
    using SVFCloud.Web.WebAPI;

    using DynamicJson = Codeplex.Data.DynamicJson;

    public class AdminConsoleActivationClient : EventDisposable, IActivationClient
    {
        public string ClientName { get; set; }

        public string ClientVersion { get; set; }

        /// <summary>
        /// Stays null until ActivateAsync has finished all four calls; until then UseSalesforce
        /// returns false.
        /// </summary>
        public DynamicJson Result { get; private set; }

        private readonly RestAPIClient client = new RestAPIClient();
        private readonly CookieContainer cookieContainer = new CookieContainer();

        public AdminConsoleActivationClient()
        {
            // The REST client is owned by this object and released when it raises Disposing.
            Disposing += (sender, e) =>
            {
                client.Dispose();
            };
        }

        public Task ActivateAsync(object param)
        {
            // Any argument that is not an AdminConsoleActivationContext makes the cast throw
            // InvalidCastException.
            return ActivateAsync((AdminConsoleActivationContext)param);
        }

        public bool UseSalesforce()
        {
            return this.Result?.Get<bool>("useSfdc") ?? false;
        }

        public async Task ActivateAsync(AdminConsoleActivationContext param)
        {
            var url = this.ToUri(param.Url);
            await this.CheckPage(url).ConfigureAwait(false);
            var loginResult = await this.Login(url, param.TenantId, param.UserId, param.Password).ConfigureAwait(false);
            await this.GetState(url).ConfigureAwait(false);
            await this.Logout(url).ConfigureAwait(false);

            // Assigned only after logout returns, so if any step throws, Result keeps its earlier
            // value.
            this.Result = loginResult;
        }

        private Uri ToUri(string url)
        {
            return new Uri((url.EndsWith("/") ? url : url + "/"));
        }

        private async Task CheckPage(Uri url)
        {
            await this.client.GetClient().ExecuteAsync<object>(() =>
            {
                var form = this.CreateHttpRequest(url);
                form.Method = "HEAD";
                return form;
            }).ConfigureAwait(false);
        }

        private async Task<DynamicJson> Login(Uri url, string tenantId, string userId, string password)
        {
            // Parsing an empty string yields an empty writable collection whose pairs are
            // URL-encoded when it is turned into the form body.
            var query = HttpUtility.ParseQueryString(string.Empty);
            query["tenantId"] = tenantId;
            query["userId"] = userId;
            query["password"] = password;
            // Client name and version are sent only when they have been set.
            if (this.ClientName != null) query["clientName"] = this.ClientName;
            if (this.ClientVersion != null) query["clientVersion"] = this.ClientVersion;
            return await client.ExecuteQueryAsync(() =>
            {
                var request = this.CreateHttpRequest(new Uri(url, "rest/auth/login"));
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                return request;
            }, query).ConfigureAwait(false) as DynamicJson;
        }

        private async Task<DynamicJson> GetState(Uri url)
        {
            return await client.ExecuteJsonAsync(() =>
            {
                var request = this.CreateHttpRequest(new Uri(url, "rest/auth/check"));
                request.Method = "GET";
                return request;
            }).ConfigureAwait(false) as DynamicJson;
        }

        private async Task<DynamicJson> Logout(Uri url)
        {
            return await client.ExecuteJsonAsync(() =>
            {
                var request = this.CreateHttpRequest(new Uri(url, "rest/auth/logout"));
                request.Method = "GET";
                return request;
            }).ConfigureAwait(false) as DynamicJson;
        }

        private HttpWebRequest CreateHttpRequest(Uri uri)
        {
            var request = WebRequest.CreateHttp(uri);
            request.Headers.Add("X-Requested-With: XMLHttpRequest");
            request.CookieContainer = this.cookieContainer;
            return request;
        }
    }

    [SettingsSerializeAs(SettingsSerializeAs.Xml)]
    public class AdminConsoleActivationContext
    {
        public string Url { get; set; }

        public string TenantId { get; set; }

        public string UserId { get; set; }

        public string Password { get; set; }
    }
}
