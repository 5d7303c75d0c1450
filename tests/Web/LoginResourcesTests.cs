/*
 * Checks the text shown for login failures. A known error code maps to a fixed message, while
 * another code gets a communication message that embeds the summary, the code and the message. The
 * redirect page rendered for a failed sign-in must show the error code and description it is
 * given.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using SVFCloud.Web;
using SVFCloud.Web.WebAPI.Login.OAuth;
using SVFCloud.Windows.Forms.Properties;
using Xunit;

namespace Tests.Web
{
    public class LoginResourcesTests
    {
        [Fact]
        public void LoginErrorCodesMapToMessages()
        {
            // For INVALID_LOGIN the {0} placeholder stays unformatted, and neither the summary nor
            // the exception message appears.
            Assert.Equal("認証に失敗しました。\n{0}", MessageResources.GetErrorMessage("x", new SVFCloudWebException("INVALID_LOGIN", "bad", null)));
            // Forbidden is not a known code, so the message is built as "summary: [code] message"
            // after a fixed first line.
            Assert.Equal("Web API との通信エラーが発生しました。\nsum: [Forbidden] no", MessageResources.GetErrorMessage("sum", new SVFCloudWebException("Forbidden", "no", null)));
        }

        [Fact]
        public void RedirectPageShowsTheError()
        {
            using (var server = new LocalHttpServer((request, response) =>
                new DefaultHtmlResponseWriter().WriteFailAsync(response, "access_denied", "end-user denied", CancellationToken.None).Wait()))
            using (var client = new WebClient())
            {
                var html = client.DownloadString(server.Url);
                Assert.Contains("SVF Cloud Login Fail", html);
                Assert.Contains("[access_denied] end-user denied", html);
            }
        }
    }
}
