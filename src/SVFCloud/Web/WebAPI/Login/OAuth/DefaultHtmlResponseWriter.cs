using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SVFCloud.Web.Salesforce.Properties;

namespace SVFCloud.Web.WebAPI.Login.OAuth
{
    /// <summary>
    /// Writes the HTML page the browser shows after the OAuth redirect reached the local server.
    /// The page texts are the HTML_LOGIN_* resources; the tokens are never written to the page.
    /// </summary>
    public class DefaultHtmlResponseWriter : IResponseWriter
    {
        private const string ERROR_DESCRIPTION_PLACEHOLDER = "<<error-description>>";

        /// <summary>
        /// Write Success
        /// </summary>
        /// <param name="response">response</param>
        /// <param name="cancelToken">cancel token</param>
        /// <returns>task</returns>
        public Task WriteSuccessAsync(HttpListenerResponse response, CancellationToken cancelToken)
        {
            // {1}.. of the page are the return URL and tokens, which are left empty here.
            var html = Fill(Resources.HTML_LOGIN_SUCCESS_DESCRIPTION, Encode(Resources.HTML_LOGIN_SUCCESS_TITLE), "", "", "");
            return WriteHtmlAsync(response, html, cancelToken);
        }

        /// <summary>
        /// Write Fail
        /// </summary>
        /// <param name="response">response</param>
        /// <param name="code">error code</param>
        /// <param name="description">description</param>
        /// <param name="cancelToken">cancel token</param>
        /// <returns>task</returns>
        public Task WriteFailAsync(HttpListenerResponse response, string code, string description, CancellationToken cancelToken)
        {
            var error = Resources.HTML_LOGIN_FAIL_ERROR_DESCRIPTION.Replace(ERROR_DESCRIPTION_PLACEHOLDER, string.Format("[{0}] {1}", code, description));
            var html = Fill(Resources.HTML_LOGIN_FAIL_DESCRIPTION, Encode(Resources.HTML_LOGIN_FAIL_TITLE), Encode(error));
            return WriteHtmlAsync(response, html, cancelToken);
        }

        /// <summary>
        /// Puts the values in place of {0}, {1}, ...; the pages hold CSS braces, so string.Format
        /// cannot be used.
        /// </summary>
        private static string Fill(string template, params string[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                template = template.Replace("{" + i + "}", values[i]);
            }
            return template;
        }

        private static string Encode(string text)
        {
            return WebUtility.HtmlEncode(text);
        }

        private static async Task WriteHtmlAsync(HttpListenerResponse response, string body, CancellationToken cancelToken)
        {
            var bytes = Encoding.UTF8.GetBytes("<!DOCTYPE html>\n<html>\n" + body);
            response.ContentType = "text/html; charset=UTF-8";
            response.ContentLength64 = bytes.Length;
            await response.OutputStream.WriteAsync(bytes, 0, bytes.Length, cancelToken).ConfigureAwait(false);
        }
    }
}
