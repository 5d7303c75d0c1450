/*
 * Builds OAuth2 authorization request URLs and exchanges an authorization code for an access token
 * over HttpWebRequest, with virtual hooks at each stage. GetAccessTokenAsync builds a form body
 * and passes it to RequestAsync, which creates the request, calls OnRequestAsync, sets the content
 * type, calls OnRequestBodyAsync, writes the body, awaits the response, calls OnResponseAsync and
 * hands the response to a handler. The handler reads the text through ReadTextAsync, which calls
 * OnResponseBodyAsync, and parses it by media type. A WebException goes to OnWebExceptionAsync,
 * which for an error response with a readable body throws OAuth2ErrorException in its place;
 * otherwise the original exception is rethrown.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using Codeplex.Data;
using DraveNix.Utilities;
using DraveNix.Utilities.Web;
using DraveNix.Utilities.IO;
using DraveNix.Utilities.Net;

namespace SVFCloud.Web.WebAPI.OAuth2
{
    /// <summary>
    /// OAuth2 クライアントを表します。
    /// </summary>
    public class OAuth2ClientBase : EventDisposable
    {
        private readonly IWebRequestCreate requestFactory;

        /// <summary>
        /// OAuth2 クライアントを初期化します。
        /// </summary>
        public OAuth2ClientBase()
            : this(null)
        {
        }

        /// <summary>
        /// OAuth2 クライアントを初期化します。
        /// </summary>
        /// <param name="requestFactory">WebRequest 生成ファクトリ</param>
        public OAuth2ClientBase(IWebRequestCreate requestFactory)
        {
            // A null factory falls back to WebRequestCreateDefault, and the parameterless
            // constructor always takes that path.
            this.requestFactory = requestFactory ?? new WebRequestCreateDefault(); 
        }

        /// <summary>
        /// クライアント ID を取得、設定します。
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// クライアント秘密を取得、設定します。
        /// </summary>
        public string ClientSecret { get; set; }

        /// <summary>
        /// 認証リクエスト Url を取得します。
        /// </summary>
        /// <param name="url">認証エンドポイント</param>
        /// <param name="responseType">認可レスポンスタイプ</param>
        /// <param name="redirectUri">リダイレクト先</param>
        /// <param name="scope">スコープ</param>
        /// <param name="state">state</param>
        /// <param name="additionalQuery">追加 Query</param>
        /// <returns>認証リクエスト Url</returns>
        public string GetAuthorizationRequestUrl(string url, string responseType, string redirectUri = null, string scope = null, string state = null, NameValueCollection additionalQuery = null)
        {
            // A null or empty responseType is rejected before any URL parsing happens.
            if (string.IsNullOrEmpty(responseType))
            {
                throw new ArgumentException("'responseType' is required");
            }

            var builder = new UriBuilder(url);
            
            // Keys already in the URL's query are kept. The indexer assignments below replace a
            // key of the same name, while additionalQuery is appended with Add, so a duplicate key
            // ends up with both values.
            var query = HttpUtils.CreateQueryParams(builder.Query);
            {
                query["response_type"] = responseType;
                query["client_id"] = ClientId;

                if (!string.IsNullOrEmpty(redirectUri))
                {
                    query["redirect_uri"] = redirectUri;
                }

                if (!string.IsNullOrEmpty(scope))
                {
                    query["scope"] = scope;
                }

                if (!string.IsNullOrEmpty(state))
                {
                    query["state"] = state;
                }

                if (additionalQuery != null)
                {
                    query.Add(additionalQuery);
                }
            }
            // The collection's ToString output becomes the query. For example, responseType
            // "code", ClientId "abc" and state "xyz" add response_type=code, client_id=abc and
            // state=xyz next to any existing parameters.
            builder.Query = query.ToString();

            return builder.ToString();
        }

        /// <summary>
        /// アクセストークンを取得します。
        /// </summary>
        /// <param name="url">トークンエンドポイント</param>
        /// <param name="authCode">認可コード</param>
        /// <param name="redirectUrl">リダイレクト先</param>
        /// <param name="additionalBody">追加フォーム値</param>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>タスク</returns>
        public async Task<AccessTokenResult> GetAccessTokenAsync(string url, string authCode, string redirectUrl, NameValueCollection additionalBody, CancellationToken cancelToken)
        {
            // Cancellation is checked before the body is built and before any network work starts.
            cancelToken.ThrowIfCancellationRequested();

            var body = CreateRequestAccessTokenBody(authCode, redirectUrl, additionalBody);

            // The handler runs inside RequestAsync's using block, so the token is read completely
            // before the response is disposed.
            return await RequestAsync(
                "POST",
                url,
                "application/x-www-form-urlencoded",
                body.ToString(),
                (response) => ReadAccessTokenAsync(response, cancelToken),
                cancelToken
            );
        }

        private NameValueCollection CreateRequestAccessTokenBody(string authCode, string redirectUrl, NameValueCollection additionalBody)
        {
            var body = HttpUtils.CreateQueryParams(null);
            body["grant_type"] = "authorization_code";
            body["code"] = authCode;
            // redirect_uri and client_id are set even when their values are null. Entries from
            // additionalBody are added afterwards, so a duplicate key gains a second value instead
            // of replacing the first.
            body["redirect_uri"] = redirectUrl;
            body["client_id"] = ClientId;

            if (additionalBody != null)
            {
                body.Add(additionalBody);
            }

            return body;
        }

        private async Task<AccessTokenResult> ReadAccessTokenAsync(HttpWebResponse response, CancellationToken cancelToken)
        {
            // The content type is taken before the body is read, and ReadTextAsync also fires
            // OnResponseBodyAsync for token responses.
            var responseType = response.GetContentType();
            var text = await ReadTextAsync(response, cancelToken);
            return ReadAccessToken(responseType, text);
        }

        /// <summary>
        /// アクセストークンを読み込みます。
        /// </summary>
        /// <param name="contentType">コンテンツタイプ</param>
        /// <param name="data">データ</param>
        /// <returns>アクセストークン</returns>
        protected virtual AccessTokenResult ReadAccessToken(MediaTypeHeaderValue contentType, string data)
        {
            // Only the media type is compared, so parameters such as charset do not affect the
            // choice; any other type throws OAuth2Exception.
            switch (contentType.MediaType)
            {
                case "application/json":
                    return AccessTokenResult.Parse(DynamicJson.Parse(data) as DynamicJson);
                case "application/x-www-form-urlencoded":
                    return AccessTokenResult.Parse(HttpUtils.CreateQueryParams(data));
                default:
                    throw new OAuth2Exception(string.Format("Cannot read AccessToken body: {0}", contentType));
            }
        }

        /// <summary>
        /// リクエストします。
        /// </summary>
        /// <typeparam name="T">結果型</typeparam>
        /// <param name="method">メソッド</param>
        /// <param name="url">Url</param>
        /// <param name="contentType">Content-Type</param>
        /// <param name="body">リクエストボディ</param>
        /// <param name="handler">レスポンスハンドラ</param>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>結果</returns>
        protected virtual async Task<T> RequestAsync<T>(string method, string url, string contentType, string body, Func<HttpWebResponse, Task<T>> handler, CancellationToken cancelToken)
        {
            var request = await CreateRequestAsync(method, url, cancelToken);

            await OnRequestAsync(request, cancelToken).ConfigureAwait(false);

            // A null body skips the content type, the body hook and the write entirely.
            // GetAccessTokenAsync always passes a body.
            if (body != null)
            {
                request.ContentType = contentType;

                await OnRequestBodyAsync(request, body, cancelToken).ConfigureAwait(false);

                await WriteTextAsync(request, body, Encoding.UTF8, cancelToken).ConfigureAwait(false);
            }

            try
            {
                // HttpWebRequest reports error statuses as a WebException with a response, and
                // that is handled in the catch below.
                using (var response = (HttpWebResponse)await request.GetResponseAsync(cancelToken).ConfigureAwait(false))
                {
                    await OnResponseAsync(response, cancelToken).ConfigureAwait(false);
                    
                    return await handler(response).ConfigureAwait(false);
                }
            }
            catch (WebException e)
            {
                // The hook may throw OAuth2ErrorException in place of this exception; if it
                // returns normally, the original WebException is rethrown.
                await OnWebExceptionAsync(e, cancelToken).ConfigureAwait(false);
                throw;
            }
        }

        /// <summary>
        /// リクエストを作成をします。
        /// </summary>
        /// <param name="method">メソッド</param>
        /// <param name="url">Url</param>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>リクエスト</returns>
        protected virtual async Task<HttpWebRequest> CreateRequestAsync(string method, string url, CancellationToken cancelToken)
        {
            // The factory's request is cast to HttpWebRequest, so a factory that returns another
            // WebRequest type fails here with InvalidCastException.
            var request = (HttpWebRequest)requestFactory.Create(new Uri(url));
            request.Method = method;
            return request;
        }

        /// <summary>
        /// テキストを書き込みます。
        /// </summary>
        /// <param name="request">リクエスト</param>
        /// <param name="body">本文</param>
        /// <param name="encoding">エンコーディング</param>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>タスク</returns>
        protected virtual async Task WriteTextAsync(HttpWebRequest request, string body, Encoding encoding, CancellationToken cancelToken)
        {
            // ContentLength counts encoded bytes, not characters: in UTF-8 the body "a=é" is 4
            // bytes for 3 characters.
            var bodyBytes = encoding.GetBytes(body);
            request.ContentLength = bodyBytes.Length;
            
            using (var writer = await request.GetRequestStreamAsync(cancelToken).ConfigureAwait(false))
            {
                await writer.WriteAsync(bodyBytes, 0, bodyBytes.Length, cancelToken).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// テキストを読み取ります。
        /// </summary>
        /// <param name="response">レスポンス</param>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>本文</returns>
        protected virtual async Task<string> ReadTextAsync(HttpWebResponse response, CancellationToken cancelToken)
        {
            using (var reader = response.GetResponseStreamReader(Encoding.UTF8))
            {
                // The body hook runs after the whole text is read and before it is returned. It
                // fires for both success and error responses because both are read here.
                var responseText = await reader.ReadToEndAsync(cancelToken).ConfigureAwait(false);
                await OnResponseBodyAsync(response, responseText, cancelToken);
                return responseText;
            }
        }

        /// <summary>
        /// エラー結果を読み取ります。
        /// </summary>
        /// <param name="response">レスポンス</param>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>タスク</returns>
        protected virtual async Task<ErrorResult> ReadErrorAsync(HttpWebResponse response, CancellationToken cancelToken)
        {
            var responseType = response.GetContentType();
            var text = await ReadTextAsync(response, cancelToken).ConfigureAwait(false);

            return await ReadErrorAsync(responseType, text, cancelToken).ConfigureAwait(false);
        }

        /// <summary>
        /// エラー結果を読み取ります。
        /// </summary>
        /// <param name="contentType">コンテンツタイプ</param>
        /// <param name="data">データ</param>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>エラー結果</returns>
        protected virtual async Task<ErrorResult> ReadErrorAsync(MediaTypeHeaderValue contentType, string data, CancellationToken cancelToken)
        {
            // A response without a content type gives null here and falls to the default branch,
            // the same as an unknown type.
            switch (contentType?.MediaType)
            {
                case "application/json":
                    return ErrorResult.Parse(DynamicJson.Parse(data) as DynamicJson);
                case "application/x-www-form-urlencoded":
                    return ErrorResult.Parse(HttpUtils.CreateQueryParams(data));
                default:
                    // A null result makes OnWebExceptionAsync return without throwing, so the
                    // caller gets the original WebException.
                    return null;
            }
        }

        /// <summary>
        /// リクエスト前イベントハンドラです。完了すると <see cref="RequestAsync{T}"/> 前の処理が実行されます。
        /// </summary>
        /// <param name="request">リクエスト</param>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns></returns>
        protected virtual Task OnRequestAsync(HttpWebRequest request, CancellationToken cancelToken)
        {
            // The default hooks return completed tasks, so overrides can inspect or adjust
            // requests and responses without affecting the base flow.
            return Task.FromResult(true);
        }

        /// <summary>
        /// リクエストボディ 書き込み時イベントハンドラです。完了すると <see cref="WriteTextAsync(HttpWebRequest, string, Encoding, CancellationToken)"/> 前の処理が実行されます。
        /// </summary>
        /// <param name="request">リクエスト</param>
        /// <param name="body">本文</param>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>タスク</returns>
        protected virtual Task OnRequestBodyAsync(HttpWebRequest request, string body, CancellationToken cancelToken)
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// レスポンス受信時イベントハンドラです。完了すると <see cref="RequestAsync{T}"/> のレスポンスハンドラ前の処理が実行されます。
        /// </summary>
        /// <param name="response">レスポンス</param>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>タスク</returns>
        protected virtual Task OnResponseAsync(HttpWebResponse response, CancellationToken cancelToken)
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// レスポンスボディ 読み取り時イベントハンドラです。完了すると <see cref="ReadTextAsync(HttpWebResponse, CancellationToken)"/> 前の処理が実行されます。
        /// </summary>
        /// <param name="response">レスポンス</param>
        /// <param name="body">本文</param>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>タスク</returns>
        protected virtual Task OnResponseBodyAsync(HttpWebResponse response, string body, CancellationToken cancelToken)
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// WebException 発生時イベントハンドラです。完了すると WebException 処理が実行されます。
        /// </summary>
        /// <param name="e">発生した WebException</param>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>タスク</returns>
        protected virtual async Task OnWebExceptionAsync(WebException e, CancellationToken cancelToken)
        {
            // Only ProtocolError carries a server response. Other statuses, such as timeouts or
            // failed connections, leave this method without any action.
            if (e.Status == WebExceptionStatus.ProtocolError)
            {
                var response = e.Response as HttpWebResponse;

                if (response != null)
                {
                    // The response hook also fires for error responses, so an override sees every
                    // response that arrives.
                    await OnResponseAsync(response, cancelToken).ConfigureAwait(false);
                
                    var error = await ReadErrorAsync(response, cancelToken);
                    if (error != null)
                    {
                        // The server's error code, description and URI replace the WebException,
                        // which is kept as the inner exception.
                        throw new OAuth2ErrorException(error.Code, error.Description, error.Uri, e);
                    }
                }
            }
        }
    }
}
