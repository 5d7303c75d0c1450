/*
 * Runs RestAPIClient against a local server that answers every request with one fixed status,
 * content type and body. Each test checks how the client reports that answer: a JSON body comes
 * back as a parsed object, a JSON error as an exception carrying its errorCode and message, and
 * any other HTTP error as an exception carrying the status name and the raw body. The request is
 * passed as a factory delegate, so the client builds it when it needs it.
 */
using System.Net;
using System.Threading.Tasks;
using Codeplex.Data;
using SVFCloud.Web;
using SVFCloud.Web.WebAPI;
using Xunit;

namespace Tests.Web
{
    public class WebAPIClientTests
    {
        private const string JSON = "application/json; charset=UTF-8";

        private static LocalHttpServer Serve(int status, string contentType, string body)
        {
            // Every request gets the same answer, whatever its method or path.
            return new LocalHttpServer((request, response) => LocalHttpServer.Write(response, status, contentType, body));
        }

        private static object Get(string url)
        {
            using (var client = new RestAPIClient())
            {
                // A REST-style path is appended so the server log shows the exact path the client
                // asked for. The client is disposed after this one call.
                return client.ExecuteJson(() => WebRequest.CreateHttp(url + "services/data/v48.0/sobjects"));
            }
        }

        [Fact]
        public void JsonAnswerIsRead()
        {
            using (var server = Serve(200, JSON, "{\"sobjects\":[{\"name\":\"Account\"}]}"))
            {
                var json = (DynamicJson)Get(server.Url);
                Assert.Equal("Account", json.Get<DynamicJson>("sobjects").Get<DynamicJson>(0).Get<string>("name"));
                // Exactly one request reached the server, so the successful call was not repeated.
                Assert.Equal(new[] { "GET /services/data/v48.0/sobjects" }, server.Requests);
            }
        }

        [Fact]
        public void UnauthorizedJsonErrorGivesItsCode()
        {
            // The 401 error arrives as a JSON array, and the code and message are taken from its
            // element.
            using (var server = Serve(401, JSON, "[{\"message\":\"Session expired or invalid\",\"errorCode\":\"INVALID_SESSION_ID\"}]"))
            {
                var e = Assert.Throws<SVFCloudWebException>(() => Get(server.Url));
                Assert.Equal("INVALID_SESSION_ID", e.ErrorCode);
                Assert.Equal("Session expired or invalid", e.ErrorMessage);
            }
        }

        [Fact]
        public async Task UnauthorizedJsonObjectErrorGivesItsCodeAsync()
        {
            // The same kind of error as a single JSON object rather than an array, read through
            // the async path.
            using (var server = Serve(401, JSON, "{\"message\":\"bad\",\"errorCode\":\"INVALID_AUTH_HEADER\"}"))
            using (var client = new RestAPIClient())
            {
                var e = await Assert.ThrowsAsync<SVFCloudWebException>(() => client.ExecuteJsonAsync(() => WebRequest.CreateHttp(server.Url)));
                Assert.Equal("INVALID_AUTH_HEADER", e.ErrorCode);
                Assert.Equal("bad", e.ErrorMessage);
            }
        }

        [Fact]
        public void OtherHttpErrorGivesStatusNameAndBody()
        {
            using (var server = Serve(403, "text/plain; charset=UTF-8", "no access"))
            {
                var e = Assert.Throws<SVFCloudWebException>(() => Get(server.Url));
                // The body is not JSON, so the code is the HttpStatusCode name (403 gives
                // Forbidden) and the message is the body text as sent.
                Assert.Equal("Forbidden", e.ErrorCode);
                Assert.Equal("no access", e.ErrorMessage);
            }
        }
    }
}
