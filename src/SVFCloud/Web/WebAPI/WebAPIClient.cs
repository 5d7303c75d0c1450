/*
 * Runs one HTTP exchange with retries and turns failures into SVFCloudWebException. The public
 * Execute methods build a delegate that creates a request from the factory, applies the proxy and
 * drives it through WebAPIRequester. The request and response callbacks are wrapped by WithRetry,
 * so an error they raise is checked against the retry condition at once. That error is carried out
 * as a RetryException recording the decision. The private Execute loop then either reruns the
 * whole delegate, factory included, or throws the wrapped and already converted exception. Errors
 * raised outside the callbacks are checked and converted in the loop itself, while cancellation
 * and SVFCloudWebException are never converted.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Mime;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Services.Protocols;
using Codeplex.Data;
using NLog;
using DraveNix.Utilities.IO;
using DraveNix.Utilities.Linq;

namespace SVFCloud.Web.WebAPI
{
	public class WebAPIClient
	{
		/// <summary>
		/// ロガー オブジェクトを取得します。
		/// </summary>
		private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// 再試行可能な例外コンテナを表します。
		/// </summary>
		[Serializable]
		private class RetryException : Exception
		{
			/// <summary>
			/// 再試行を行うかどうかを取得します。
			/// </summary>
			public bool Retry{ get; }

			/// <summary>
			/// インスタンスを初期化します。
			/// </summary>
			/// <param name="e">ラップする例外。</param>
			/// <param name="retry">再試行を行うかどうか。</param>
			public RetryException(Exception e, bool retry) : base(e.Message, e)
			{
				// For a non-retry decision the wrapped exception is already the converted one,
				// which the loop unwraps and throws in place of this container.
				this.Retry = retry;
			}
		}

		/// <summary>
		/// When set, replaces the proxy on each request the factory creates; null leaves the
		/// request's own proxy.
		/// </summary>
		public IWebProxy Proxy{ get; set; }

		/// <summary>
		/// リクエストの実行結果を返すデリゲートにより、
		/// 再試行を自動実行します。
		/// </summary>
		/// <param name="func">リクエストを実行するデリゲート。</param>
		/// <param name="isRetry">再試行条件を検査するデリゲート。</param>
		/// <returns>リクエストの実行結果。</returns>
		private T Execute<T>(Func<T> func, Func<Exception, bool> isRetry)
		{
			if(func == null)
			{
				return default(T);
			}
			// There is no attempt limit or delay: the loop ends only on success or when an error
			// is not retried, so the retry condition alone decides how many attempts run.
			while(true)
			{
				try
				{
					return func();
				}
				catch(RetryException e)
				{
					// The callback wrapper already asked the retry condition, so it is not asked
					// again here.
					if(e.Retry)
					{
						continue;
					}
					// A non-retry container holds the exception to surface: the converted
					// SVFCloudWebException, or the original when conversion passed it through.
					var inner = e.InnerException;
					if(inner == null)
					{
						throw;
					}
					// A freshly created exception has no stack trace and is thrown plainly; one
					// that was already thrown is rethrown through ExceptionDispatchInfo to keep
					// its original stack trace.
					if(inner.StackTrace != null)
					{
						ExceptionDispatchInfo.Capture(inner).Throw();
					}
					throw inner;
				}
				catch(Exception e)
				{
					// Errors reaching here come from outside the wrapped callbacks, for example
					// the factory or GetResponse; cancellation and already converted errors skip
					// the retry check.
					if(IsPassThruException(e))
					{
						throw;
					}
					if(isRetry(e))
					{
						continue;
					}
					// ThrowException always throws, so the rethrow after it is not reached.
					this.ThrowException(e);
					throw;
				}
			}
		}

		/// <summary>
		/// リクエストの実行結果を返すデリゲートにより、
		/// 非同期に再試行を自動実行します。
		/// </summary>
		/// <param name="func">リクエストを実行するデリゲート。</param>
		/// <param name="isRetryAsync">再試行条件を非同期に検査するデリゲート。</param>
		/// <returns>リクエストの実行結果タスク。</returns>
		private async Task<T> ExecuteAsync<T>(Func<Task<T>> func, Func<Exception, Task<bool>> isRetryAsync)
		{
			if(func == null)
			{
				return default(T);
			}
			while(true)
			{
				try
				{
					return await func().ConfigureAwait(false);
				}
				catch(RetryException e)
				{
					if(e.Retry)
					{
						continue;
					}
					var inner = e.InnerException;
					if(inner == null)
					{
						throw;
					}
					if(inner.StackTrace != null)
					{
						ExceptionDispatchInfo.Capture(inner).Throw();
					}
					throw inner;
				}
				catch(Exception e)
				{
					if(IsPassThruException(e))
					{
						throw;
					}
					// Same flow as the synchronous loop, but the retry condition is awaited, and a
					// true result falls through to the next pass.
					if(!await isRetryAsync(e).ConfigureAwait(false))
					{
						this.ThrowException(e);
						throw;
					}
				}
			}
		}

		/// <summary>
		/// 指定した Action デリゲートを、エラー時に再試行を行う Action デリゲートにラップして返します。
		/// </summary>
		/// <typeparam name="T">指定および返す Action デリゲートに渡す引数の型。</typeparam>
		/// <param name="action">対象の Action デリゲート。</param>
		/// <param name="isRetry">再試行を行うための条件を実装したデリゲート。</param>
		/// <returns>指定した Action デリゲートを、エラー時に再試行を行う Action デリゲートにラップした Action デリゲート。</returns>
		private Action<T> WithRetry<T>(Action<T> action, Func<Exception, bool> isRetry)
		{
			if(action == null)
			{
				return null;
			}
			return t =>
			{
				try
				{
					// Every failure leaves as a RetryException built by ThrowRetry, whether or not
					// it is to be retried; ThrowRetry never returns normally.
					action(t);
				}
				catch(Exception e)
				{
					this.ThrowRetry(isRetry, e);
					throw;
				}
			};
		}

		/// <summary>
		/// 指定した Func デリゲートを、エラー時に再試行を行う Func デリゲートにラップして返します。
		/// </summary>
		/// <typeparam name="T">指定および返す Func デリゲートに渡す引数の型。</typeparam>
		/// <typeparam name="R">指定および返す Func デリゲートから返される値の型。</typeparam>
		/// <param name="action">対象の Func デリゲート。</param>
		/// <param name="isRetry">再試行を行うための条件を実装したデリゲート。</param>
		/// <returns>指定した Func デリゲートを、エラー時に再試行を行う Func デリゲートにラップした Func デリゲート。</returns>
		private Func<T, R> WithRetry<T, R>(Func<T, R> action, Func<Exception, bool> isRetry)
		{
			if(action == null)
			{
				return null;
			}
			return t =>
			{
				try
				{
					return action(t);
				}
				catch(Exception e)
				{
					this.ThrowRetry(isRetry, e);
					throw;
				}
			};
		}

		/// <summary>
		/// 指定した Action デリゲートを、エラー時に再試行を行う Func デリゲートにラップして返します。
		/// </summary>
		/// <typeparam name="T">指定および返す Action デリゲートに渡す引数の型。</typeparam>
		/// <param name="action">対象の Action デリゲート。</param>
		/// <param name="isRetryAsync">再試行を行うための条件を非同期に実装したデリゲート。</param>
		/// <returns>指定した Action デリゲートを、エラー時に再試行を行う Func デリゲートにラップした Func デリゲート。</returns>
		private Func<T, Task> WithAsyncRetry<T>(Func<T, Task> action, Func<Exception, Task<bool>> isRetryAsync)
		{
			if(action == null)
			{
				return null;
			}
			return async t =>
			{
				try
				{
					await action(t).ConfigureAwait(false);
				}
				catch(Exception e)
				{
					// As in WithRetry, the decision is awaited and the failure leaves as a
					// RetryException.
					await this.ThrowRetryAsync(isRetryAsync, e).ConfigureAwait(false);
					throw;
				}
			};
		}

		/// <summary>
		/// 指定した Func デリゲートを、エラー時に再試行を行う Func デリゲートにラップして返します。
		/// </summary>
		/// <typeparam name="T">指定および返す Func デリゲートに渡す引数の型。</typeparam>
		/// <typeparam name="R">指定および返す Func デリゲートから返される値の型。</typeparam>
		/// <param name="action">対象の Func デリゲート。</param>
		/// <param name="isRetryAsync">再試行を行うための条件を非同期に実装したデリゲート。</param>
		/// <returns>指定した Func デリゲートを、エラー時に再試行を行う Func デリゲートにラップした Func デリゲート。</returns>
		private Func<T, Task<R>> WithAsyncRetry<T, R>(Func<T, Task<R>> action, Func<Exception, Task<bool>> isRetryAsync)
		{
			if(action == null)
			{
				return null;
			}
			return async t =>
			{
				try
				{
					return await action(t).ConfigureAwait(false);
				}
				catch(Exception e)
				{
					await this.ThrowRetryAsync(isRetryAsync, e).ConfigureAwait(false);
					throw;
				}
			};
		}

		/// <summary>
		/// 指定した例外をラップした <see cref="RetryException"/> を送出します。
		/// </summary>
		/// <param name="isRetry">再試行条件を検査するデリゲート。</param>
		/// <param name="e">検査する例外。</param>
		private void ThrowRetry(Func<Exception, bool> isRetry, Exception e)
		{
			// The condition is asked once, where the error occurs, so the outer loop acts on the
			// stored decision without asking again.
			var retry = isRetry(e);
			throw this.CreateRetryException(retry, e);
		}

		/// <summary>
		/// 指定した例外をラップした <see cref="RetryException"/> を送出します。
		/// </summary>
		/// <param name="isRetryAsync">再試行条件を非同期に検査するデリゲート。</param>
		/// <param name="e">検査する例外。</param>
		private async Task ThrowRetryAsync(Func<Exception, Task<bool>> isRetryAsync, Exception e)
		{
			var retry = await isRetryAsync(e).ConfigureAwait(false);
			throw this.CreateRetryException(retry, e);
		}

		//検出したエラーをラップした RetryException を作成して返します。
		private Exception CreateRetryException(bool retry, Exception e)
		{
			// A retried error is wrapped unchanged because it will be discarded; a final one is
			// converted first, falling back to the original when CreateException returns null.
			if(retry)
			{
				logger.Trace(e, "Retry Error: {0}", e.Message);
				return new RetryException(e, true);
			}
			else
			{
				logger.Trace(e, "Not Retry Error: {0}", e.Message);
				return new RetryException(this.CreateException(e) ?? e, false);
			}
		}

		//Exception を新しいタイプに変換して返します。
		private Exception CreateException(Exception e)
		{
			// Null means the exception keeps its own type, and callers then rethrow the original.
			if(IsPassThruException(e))
			{
				return null;
			}
			logger.Debug(e, "Create Exception: {0}", e.Message);
			if(e is SoapException)
			{
				return this.CreateSoapException((SoapException)e);
			}
			if(e is WebException)
			{
				return this.CreateWebException((WebException)e);
			}
			if(e is IOException)
			{
				return this.CreateIOException((IOException)e);
			}
			// Anything not SOAP, web or IO related gets the code "System Error" with the original
			// message.
			return new SVFCloudWebException("System Error", e.Message, e);
		}
		private Exception CreateSoapException(SoapException e)
		{
			return new SVFCloudWebException(e.Code.Name, e.Message, e);
		}
		private Exception CreateWebException(WebException e)
		{
			// Only ProtocolError carries an HTTP response worth reading; other statuses use the
			// status name, such as Timeout, as the error code.
			if(e.Status == WebExceptionStatus.ProtocolError)
			{
				return this.CreateProtocolWebException(e);
			}
			return new SVFCloudWebException(e.Status.ToString(), e.Message, e);
		}
		private Exception CreateIOException(IOException e)
		{
			return new SVFCloudWebException("Network Error", e.Message, e);
		}
		private Exception CreateProtocolWebException(WebException e)
		{
			// The error response is disposed once its body has been read; a null Response makes
			// StatusCode throw, which the outer catch turns into a Network Error.
			using(var response = (HttpWebResponse)e.Response)
			{
				try
				{
					// Defaults are the status name, such as NotFound, as code and the raw body
					// text as message.
					var errorCode = string.Format("{0}", response.StatusCode);
					var message = this.GetResponseText(response);
					// Only a 401 whose media type is JSON is searched for a service error code;
					// MediaType excludes any charset parameter, so "application/json;
					// charset=UTF-8" still matches.
					if(response.StatusCode == HttpStatusCode.Unauthorized && !string.IsNullOrEmpty(response.ContentType)&& new ContentType(response.ContentType).MediaType == "application/json")
					{
						try
						{
							var json = DynamicJson.Parse(message) as DynamicJson;
							// An array body uses its first element, and an empty array leaves json
							// null, keeping the defaults. Example:
							// [{"errorCode":"E1","message":"m"}] gives code E1 and message m.
							if(json.IsArray)
							{
								if(json.Get<int>("Length") > 0)
								{
									json = json.Get<DynamicJson>(0);
								}
								else
								{
									json = null;
								}
							}
							if(json != null && json.IsDefined("errorCode"))
							{
								errorCode = json.Get<string>("errorCode");
								message = json.Get<string>("message");
							}
						}
						catch(Exception jsonError)
						{
							// A body that isn't valid JSON only logs a warning and keeps the
							// status name and raw body.
							logger.Warn(jsonError, "Fail to Parse JSON: {0}", jsonError.Message);
						}
					}
					return new SVFCloudWebException(errorCode, message, e);
				}
				catch(Exception webError)
				{
					logger.Warn(webError, "Fail to read Error Information from Response: {0}", webError.Message);
					// Falls back to the WebException's own message when the response can't be
					// read.
					return new SVFCloudWebException("Network Error", e.Message, e);
				}
			}
		}

		//指定した Response からメッセージを取り出して返します。
		private string GetResponseText(WebResponse response)
		{
			if(response == null)
			{
				return string.Empty;
			}
			try
			{
				// The body is always decoded as UTF-8 whatever charset the response declares; read
				// failures give an empty message so the original error is still reported.
				using(var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
				{
					return reader.ReadToEnd();
				}
			}
			catch(Exception e)
			{
				logger.Warn(e, "Fail to read Response content: {0}", e.Message);
				return string.Empty;
			}
		}

		//指定した例外をスローします。
		private void ThrowException(Exception e)
		{
			// Converted exceptions are thrown new; pass-through ones are rethrown with their
			// original stack trace when they have one.
			var ex = this.CreateException(e);
			if(ex != null)
			{
				throw ex;
			}
			if(e.StackTrace != null)
			{
				ExceptionDispatchInfo.Capture(e).Throw();
			}
			throw e;
		}

		private static bool IsPassThruException(Exception e)
		{
			// These types are never converted: cancellation reaches the caller unchanged and
			// SVFCloudWebException is already in final form.
			return e is OperationCanceledException
				|| e is SVFCloudWebException;
		}

		#region リクエスト/レスポンス

		/// <summary>
		/// リクエストを実行し、応答結果を取得するメソッドです。
		/// </summary>
		public T Execute<T>(Func<WebRequest> factory, Action<WebRequest> requestAction = null, Func<WebResponse, T> responseAction = null, Func<Exception, bool> retryCondition = null)
		{
			// The whole lambda is one attempt, so a retry asks the factory for a new request.
			return this.Execute(() =>
			{
				var request = factory();
				logger.Info("WebAPI request start: {0} {1}", request.Method, request.RequestUri);
				try
				{
					if(this.Proxy != null)
					{
						request.Proxy = this.Proxy;
					}
					// Only the request and response callbacks are wrapped; errors from the
					// factory, GetResponse or this code reach the loop's own retry check. A null
					// retryCondition means no error is retried.
					var requester = WebAPIRequester.Create(request);
					var result = requester.Execute(
						this.WithRetry<WebRequest>(requestAction, e => retryCondition == null ? false : retryCondition(e)),
						this.WithRetry<WebResponse, T>(responseAction, e => retryCondition == null ? false : retryCondition(e))
					);
					logger.Trace("WebAPI request success: {0}", result);
					return result;
				}
				catch(Exception e1)
				{
					logger.Debug(e1, "WebAPI request fail: {0}", e1.Message);
					throw;
				}
				finally
				{
					logger.Info("WebAPI request end");
				}
			}, 
			e => retryCondition == null ? false : retryCondition(e)
			);
		}

		/// <summary>
		/// リクエストを非同期に実行し、応答結果を非同期に取得するメソッドです。
		/// </summary>
		public Task<T> ExecuteAsync<T>(Func<WebRequest> factory, Func<WebRequest, Task> requestAction = null, Func<WebResponse, Task<T>> responseAction = null, Func<Exception, CancellationToken?, Task<bool>> retryCondition = null, CancellationToken? token = null)
		{
			return this.ExecuteAsync(async () =>
			{
				var request = factory();
				logger.Info("WebAPI request start: {0} {1}", request.Method, request.RequestUri);
				// Cancelling the token aborts this request; the registration ends with the
				// attempt, so a later attempt registers its own new request.
				using(token?.Register(request.Abort))
				{
					try
					{
						if(this.Proxy != null)
						{
							request.Proxy = this.Proxy;
						}
						var requester = WebAPIRequester.Create(request);
						// The token also goes to the requester and to every retry check, so the
						// condition can tell whether cancellation was asked for.
						var result = await requester.ExecuteAsync(
							this.WithAsyncRetry<WebRequest>(requestAction, e => retryCondition == null ? Task.FromResult(false) : retryCondition(e, token)),
							this.WithAsyncRetry<WebResponse, T>(responseAction, e => retryCondition == null ? Task.FromResult(false) : retryCondition(e, token)),
							token
						).ConfigureAwait(false);
						logger.Trace("WebAPI request success: {0}", result);
						return result;
					}
					catch(Exception e)
					{
						logger.Debug(e, "WebAPI request fail: {0}", e.Message);
						throw;
					}
					finally
					{
						logger.Info("WebAPI request end");
					}
				}
			}, 
			e => retryCondition == null ? Task.FromResult(false) : retryCondition(e, token)
			);
		}

		#endregion
	}
}
