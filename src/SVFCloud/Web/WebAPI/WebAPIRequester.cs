/*
 * Wraps one WebRequest and runs it in two steps. Send applies the proxy and lets a callback
 * prepare the request, such as writing its body. Recieve then gets the response, passes it to a
 * callback and disposes it when the callback returns. Execute and ExecuteAsync chain the two in
 * that order, and the async forms tie an optional cancellation token to the request's Abort.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using NLog;

namespace SVFCloud.Web.WebAPI
{
	/// <summary>
	/// WebRequest を実行するための機能を提供します。
	/// </summary>
	public class WebAPIRequester
	{
		private static Logger logger = LogManager.GetCurrentClassLogger();

		private WebRequest request;

		/// <summary>
		/// WebAPIRequester クラスの新しいインスタンスを作成します。
		/// </summary>
		/// <param name="request">操作対象となる WebRequest。</param>
		public static WebAPIRequester Create(WebRequest request)
		{
			return new WebAPIRequester(request);
		}

		/// <summary>
		/// Applied in Send only when non-null; WebAPIClient sets the proxy on the request itself
		/// rather than here.
		/// </summary>
		public IWebProxy Proxy{ get; set; }

		/// <summary>
		/// WebAPIRequester クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="request">操作対象となる WebRequest。</param>
		protected WebAPIRequester(WebRequest request)
		{
			this.request = request;
		}

		/// <summary>
		/// リクエストを送信します。
		/// </summary>
		/// <param name="action">リクエストの送信前に実行する内容。</param>
		/// <returns>リクエストを送信した自インスタンス。</returns>
		public WebAPIRequester Send(Action<WebRequest> action = null)
		{
			// The proxy is applied before the callback, which may open the request stream.
			if(this.Proxy != null)
			{
				this.request.Proxy = this.Proxy;
			}
			if(action != null)
			{
				action(this.request);
			}
			return this;
		}

		/// <summary>
		/// リクエストを送信します。
		/// </summary>
		/// <param name="action">リクエストの送信前に実行する内容。</param>
		/// <returns>リクエストを送信した自インスタンス。</returns>
		public async Task<WebAPIRequester> SendAsync(Func<WebRequest,Task> action = null, CancellationToken? token = null)
		{
			using(this.CancelableRequest(this.request, token))
			{
				if(this.Proxy != null)
				{
					this.request.Proxy = this.Proxy;
				}
				if(action != null)
				{
					await action(this.request).ConfigureAwait(false);
				}
				return this;
			}
		}

		/// <summary>
		/// リクエストから応答を取得し、
		/// 指定された内容を実行します。
		/// </summary>
		/// <typeparam name="T">指定した処理の実行結果の型。</typeparam>
		/// <param name="action">応答の取得後に実行する内容。</param>
		/// <returns>指定した処理の実行結果。</returns>
		public T Recieve<T>(Func<WebResponse, T> action)
		{
			// GetResponse runs even when the action is null, so the request is still sent and an
			// HTTP error still throws; the response is disposed as soon as the action returns, so
			// the action must finish reading it first.
			using(var response = this.request.GetResponse())
			{
				if(action == null)
				{
					return default(T);
				}
				return action(response);
			}
		}

		/// <summary>
		/// リクエストから応答を取得し、
		/// 指定された内容を実行します。
		/// </summary>
		/// <typeparam name="T">指定した処理の実行結果の型。</typeparam>
		/// <param name="action">応答の取得後に実行する内容。</param>
		/// <returns>指定した処理の実行結果。</returns>
		public async Task<T> RecieveAsync<T>(Func<WebResponse, Task<T>> action, CancellationToken? token = null)
		{
			// The token aborts the request while the response is awaited and while the action
			// runs.
			using(this.CancelableRequest(this.request, token))
			using(var response = await this.request.GetResponseAsync().ConfigureAwait(false))
			{
				if(action == null)
				{
					return default(T);
				}
				return await action(response).ConfigureAwait(false);
			}
		}

		/// <summary>
		/// リクエストを送信してから応答を取得し、
		/// 指定された内容を順に実行します。
		/// </summary>
		/// <typeparam name="T">指定した処理の実行結果の型。</typeparam>
		/// <param name="requestAction">リクエストの送信前に実行する内容。</param>
		/// <param name="responseAction">応答の取得後に実行する内容。</param>
		/// <returns>指定した処理の実行結果。</returns>
		public T Execute<T>(Action<WebRequest> requestAction, Func<WebResponse, T> responseAction)
		{
			return this.Send(requestAction).Recieve(responseAction);
		}

		/// <summary>
		/// リクエストを送信してから応答を取得し、
		/// 指定された内容を順に実行します。
		/// </summary>
		/// <typeparam name="T">指定した処理の実行結果の型。</typeparam>
		/// <param name="requestAction">リクエストの送信前に実行する内容。</param>
		/// <param name="responseAction">応答の取得後に実行する内容。</param>
		/// <returns>指定した処理の実行結果。</returns>
		public async Task<T> ExecuteAsync<T>(Func<WebRequest,Task> requestAction, Func<WebResponse, Task<T>> responseAction, CancellationToken? token = null)
		{
			// One registration covers both steps, since SendAsync and RecieveAsync get no token
			// here and register on CancellationToken.None.
			using(this.CancelableRequest(this.request, token))
			{
				await this.SendAsync(requestAction).ConfigureAwait(false);
				return await this.RecieveAsync(responseAction).ConfigureAwait(false);
			}
		}

		private CancellationTokenRegistration CancelableRequest(WebRequest request, CancellationToken? token)
		{
			// A null token falls back to CancellationToken.None, whose registration never fires,
			// so callers can always dispose the result.
			return (token ?? CancellationToken.None).Register(request.Abort);
		}
	}
}
