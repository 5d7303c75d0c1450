/*
 * Tests the admin-console activation client against a LocalHttpServer whose handler answers each
 * request and records its method and path. A successful activation probes the page with HEAD and
 * posts form-encoded credentials to the login endpoint, then checks and logs out. The useSfdc flag
 * in the login answer decides UseSalesforce. A non-success status, whether from login or from the
 * page probe, surfaces as SVFCloudWebException and leaves UseSalesforce false.
 */
using System.IO;
using System.Threading.Tasks;
using SVFCloud.Web;
using SVFCloud.Web.AdminConsole;
using Xunit;

namespace Tests.Web
{
    public class AdminConsoleActivationClientTests
    {
        private const string JSON = "application/json; charset=UTF-8";

        private static AdminConsoleActivationContext Context(LocalHttpServer server)
        {
            // The URL ends in "admin" with no slash, while the request log shows the probe going
            // to "/admin/".
            return new AdminConsoleActivationContext { Url = server.Url + "admin", TenantId = "t1", UserId = "u1", Password = "p1" };
        }

        [Fact]
        public async Task SuccessReadsUseSfdc()
        {
            string loginBody = null;
            using (var server = new LocalHttpServer((request, response) =>
            {
                if (request.Url.AbsolutePath.EndsWith("/rest/auth/login"))
                {
                    // The login body is kept so the fact can check field names and order.
                    loginBody = new StreamReader(request.InputStream).ReadToEnd();
                    LocalHttpServer.Write(response, 200, JSON, "{\"useSfdc\":true}");
                    return;
                }
                // HEAD gets an empty body, and every other call gets an empty JSON object.
                LocalHttpServer.Write(response, 200, JSON, request.HttpMethod == "HEAD" ? "" : "{}");
            }))
            using (var client = new AdminConsoleActivationClient { ClientName = "Excel" })
            {
                Assert.False(client.UseSalesforce());

                await client.ActivateAsync(Context(server));

                Assert.True(client.UseSalesforce());
                // Exactly four requests in this order: page probe, login, check, logout.
                Assert.Equal(new[] { "HEAD /admin/", "POST /admin/rest/auth/login", "GET /admin/rest/auth/check", "GET /admin/rest/auth/logout" }, server.Requests);
                // Credentials go form-encoded, with the client name last.
                Assert.Equal("tenantId=t1&userId=u1&password=p1&clientName=Excel", loginBody);
            }
        }

        [Fact]
        public async Task NonSuccessAnswerIsARefusal()
        {
            using (var server = new LocalHttpServer((request, response) =>
            {
                if (request.HttpMethod == "HEAD")
                {
                    LocalHttpServer.Write(response, 200, null, "");
                    return;
                }
                // Every non-HEAD request gets 401 with an error body. Its errorCode becomes the
                // exception's ErrorCode, and the client stops after the login request, leaving
                // Result null.
                LocalHttpServer.Write(response, 401, JSON, "{\"errorCode\":\"ACTIVATION_REFUSED\",\"message\":\"refused\"}");
            }))
            using (var client = new AdminConsoleActivationClient())
            {
                var e = await Assert.ThrowsAsync<SVFCloudWebException>(() => client.ActivateAsync(Context(server)));

                Assert.Equal("ACTIVATION_REFUSED", e.ErrorCode);
                Assert.False(client.UseSalesforce());
                Assert.Null(client.Result);
                Assert.Equal(new[] { "HEAD /admin/", "POST /admin/rest/auth/login" }, server.Requests);
            }
        }

        [Fact]
        public async Task UnavailablePageIsARefusal()
        {
            using (var server = new LocalHttpServer((request, response) => LocalHttpServer.Write(response, 503, null, "")))
            using (var client = new AdminConsoleActivationClient())
            {
                var e = await Assert.ThrowsAsync<SVFCloudWebException>(() => client.ActivateAsync(Context(server)));

                // When the page probe itself fails with an empty 503, the error code is the status
                // name, ServiceUnavailable.
                Assert.Equal("ServiceUnavailable", e.ErrorCode);
                Assert.False(client.UseSalesforce());
            }
        }
    }
}
