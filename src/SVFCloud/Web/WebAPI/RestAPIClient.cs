/*
 * Builds JSON web API calls on top of WebAPIClient. The public Execute methods take a request
 * factory and an optional form query or object. They wrap the factory so each request it yields
 * gets a JSON Accept header, and a Content-Type when a body exists. The body is turned into a
 * string once, and a fresh WebAPIClient is given the wrapped factory, SetContent and ReadJson.
 * Because the client calls the wrapped factory once per attempt, each retry starts from a new
 * request but writes the same body string.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Codeplex.Data;
using DraveNix.Utilities;

namespace SVFCloud.Web.WebAPI
{
	public class RestAPIClient : EventDisposable
	{
		private const string JSON_TYPE = "application/json; charset=UTF-8";
		private const string FORM_URLENCODED_TYPE = "application/x-www-form-urlencoded; charset=UTF-8";

		/// <summary>
		/// Copied into each WebAPIClient that GetClient creates, so a change applies to later calls
		/// only.
		/// </summary>
		public IWebProxy Proxy{ get; set; }

		public WebAPIClient GetClient()
		{
			return new WebAPIClient()
			{
				Proxy = this.Proxy
			};
		}

		public object ExecuteQuery(Func<HttpWebRequest> factory, NameValueCollection query = null, Func<Exception, bool> retryCondition = null)
		{
			// The query's string form becomes the request body; a null query sends no body and no
			// Content-Type.
			return this.Execute(this.GetQueryFactory(factory, query), query != null ? query.ToString() : null, retryCondition);
		}
		public Task<object> ExecuteQueryAsync(Func<HttpWebRequest> factory, NameValueCollection query = null, Func<Exception, CancellationToken?, Task<bool>> retryCondition = null, CancellationToken? token = null)
		{
			return this.ExecuteAsync(this.GetQueryFactory(factory, query), query != null ? query.ToString() : null, retryCondition, token);
		}
		private Func<WebRequest> GetQueryFactory(Func<HttpWebRequest> factory, NameValueCollection query)
		{
			// A delegate is returned rather than a request so that every attempt calls the
			// caller's factory again and decorates the new request it returns.
			return () =>
			{
				var request = factory();
				// Content-Type is set only when a body will be written, matching SetContent, which
				// writes nothing for null content.
				if(query != null)
				{
					request.ContentType = FORM_URLENCODED_TYPE;
				}
				this.InitRecieveJson(request);
				return request;
			};
		}

		public object ExecuteJson(Func<HttpWebRequest> factory, object content = null, Func<Exception, bool> retryCondition = null)
		{
			// Serialization runs here, before any attempt, so a serialization error reaches the
			// caller directly and never goes through the retry logic.
			return this.Execute(this.GetJsonFactory(factory, content), this.ToJson(content), retryCondition);
		}
		public Task<object> ExecuteJsonAsync(Func<HttpWebRequest> factory, object content = null, Func<Exception, CancellationToken?, Task<bool>> retryCondition = null, CancellationToken? token = null)
		{
			return this.ExecuteAsync(this.GetJsonFactory(factory, content), this.ToJson(content), retryCondition, token);
		}
		private Func<WebRequest> GetJsonFactory(Func<HttpWebRequest> factory, object content)
		{
			return () =>
			{
				var request = factory();
				if(content != null)
				{
					request.ContentType = JSON_TYPE;
				}
				this.InitRecieveJson(request);
				return request;
			};
		}

		protected void InitRecieveJson(HttpWebRequest request)
		{
			request.Accept = JSON_TYPE;
		}

		protected string ToJson(object content)
		{
			if(content == null)
			{
				return null;
			}
			return DynamicJson.Serialize(content);
		}

		protected object Execute(Func<WebRequest> factory, string content, Func<Exception,bool> retryCondition)
		{
			// The same content string is written on every attempt, and ReadJson turns the
			// successful response into the result.
			return this.GetClient().Execute(factory, req => this.SetContent(req, content), this.ReadJson, retryCondition);
		}
		protected Task<object> ExecuteAsync(Func<WebRequest> factory, string content, Func<Exception, CancellationToken?, Task<bool>> retryCondition, CancellationToken? token)
		{
			return this.GetClient().ExecuteAsync(factory, req => this.SetContentAsync(req, content), this.ReadJsonAsync, retryCondition, token);
		}

		protected void SetContent(WebRequest request, string content)
		{
			if(content != null)
			{
				// ContentLength must be the UTF-8 byte count, not the character count: "é" is one
				// char but two bytes, giving 2. It is set before GetRequestStream because the
				// length can't be changed once the request has started.
				var buff = Encoding.UTF8.GetBytes(content);
				request.ContentLength = buff.Length;
				using(var writer = request.GetRequestStream())
				{
					writer.Write(buff, 0, buff.Length);
				}
			}
		}
		protected async Task SetContentAsync(WebRequest request, string content)
		{
			if(content != null)
			{
				var buff = Encoding.UTF8.GetBytes(content);
				request.ContentLength = buff.Length;
				using(var writer = await request.GetRequestStreamAsync().ConfigureAwait(false))
				{
					writer.Write(buff, 0, buff.Length);
				}
			}
		}

		protected object ReadJson(WebResponse res)
		{
			var response = (HttpWebResponse)res;
			using(var st = response.GetResponseStream())
			{
				return DynamicJson.Parse(st, GetEncoding(response));
			}
		}
		protected Task<object> ReadJsonAsync(WebResponse res)
		{
			var response = (HttpWebResponse)res;
			using(var st = response.GetResponseStream())
			{
				// Parsing finishes synchronously inside the using block, so the stream is closed
				// only after the value is built; the value is then handed back as an already
				// completed task.
				return Task.FromResult((object)DynamicJson.Parse(st, GetEncoding(response)));
			}
		}

		private Encoding GetEncoding(HttpWebResponse response)
		{
			// A response with no charset is read as UTF-8; an unknown charset name makes
			// Encoding.GetEncoding throw ArgumentException, which then goes through the client's
			// error handling.
			var charset = response.CharacterSet;
			if(string.IsNullOrEmpty(charset))
			{
				return Encoding.UTF8;
			}
			return Encoding.GetEncoding(charset);
		}
	}
}
