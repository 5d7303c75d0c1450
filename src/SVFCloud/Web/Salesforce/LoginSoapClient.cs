/*
 * Wraps a SOAP client for three calls: login, logout and reading the server timestamp, each with a
 * blocking and an async form. All calls share one cached channel, which GetClient rebuilds when
 * the resolved URL changes or the channel is faulted or closed. The calls also share the
 * callOptions and sessionHeader fields. Until SetSession points Url at a login result's serverUrl,
 * calls go to the default login URL. Login does not store the session it returns, so the caller
 * passes the result to SetSession before Logout or GetServerTimestamp, which throw without a
 * session id. Every failure goes through ThrowException, which logs it and rethrows it as
 * SVFCloudWebException, OperationCanceledException or the original exception. Disposing closes the
 * channel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Runtime.ExceptionServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using DraveNix.Utilities;
using DraveNix.Utilities.ServiceModel;

namespace SVFCloud.Web.Salesforce
{
    public class LoginSoapClient : EventDisposable
    {
        /// <summary>
        /// GetLoginUrl fills the {VERSION} placeholder of the path pattern with this version when
        /// none is given.
        /// </summary>
        private const string DEFAULT_VERSION = "48.0";
        private const string DEFAULT_URL_PREFIX = "https://login.salesforce.com";
        private const string DEFAULT_PATH_PATTERN = "/services/Soap/u/{VERSION}";
        private const string VERSION_PARAMETER_NAME = "VERSION";

        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Null means the default login URL (see GetUrl). Changing it makes the next call build a
        /// new channel, because GetClient compares it with the current endpoint.
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// Null selects the system default proxy. It is read only when CreateClient builds a
        /// channel, so a change applies once the channel is rebuilt.
        /// </summary>
        public IWebProxy Proxy { get; set; }

        /// <summary>
        /// Held in callOptions, which every call sends.
        /// </summary>
        public string ClientId
        {
            get => callOptions.client;
            set => callOptions.client = value;
        }

        /// <summary>
        /// Held in sessionHeader, which Logout and GetServerTimestamp send. Both throw
        /// InvalidOperationException while it is null.
        /// </summary>
        public string SessionId 
        { 
            get => sessionHeader.sessionId;
            set => sessionHeader.sessionId= value;
        }

        /// <summary>
        /// Cached channel that GetClient replaces when needed. CloseClient closes it but leaves the
        /// reference, and the resulting Closed state triggers a rebuild on the next call.
        /// </summary>
        private SoapClient client;
        private CallOptions callOptions = new CallOptions();
        private SessionHeader sessionHeader = new SessionHeader();

        public LoginSoapClient()
        {
            // Disposing the wrapper closes or aborts the cached channel.
            Disposing += (object sender, DisposingEventArgs e) =>
            {
                CloseClient();
            };
        }

        public string GetLoginUrl(string baseUrl, string version)
        {
            var template = new UriTemplate(DEFAULT_PATH_PATTERN);
            var parameters = new Dictionary<string, string>()
            {
                [VERSION_PARAMETER_NAME] = (version ?? DEFAULT_VERSION),
            };
            var uri = template.BindByName(new Uri(baseUrl ?? DEFAULT_URL_PREFIX), parameters);
            return uri.ToString();
        }

        /// <summary>
        /// Keeps only the scheme, host and port of serverUrl; the path is dropped.
        /// </summary>
        public Uri GetBaseUrl(LoginResult login)
        {
            // login must be non-null and carry an absolute serverUrl that Uri can parse.
            var uri = new Uri(login.serverUrl);
            var builder = new UriBuilder(uri.Scheme, uri.Host, uri.Port);
            return builder.Uri;
        }

        /// <summary>
        /// A null login clears both values, so the next call goes back to the default login URL and
        /// the session-bound calls throw until a new session is set.
        /// </summary>
        public void SetSession(LoginResult login)
        {
            if (login == null)
            {
                Url = null;
                SessionId = null;
                return;
            }
            Url = login.serverUrl;
            SessionId = login.sessionId;
        }

        /// <summary>
        /// Aborting fails any call in flight, and ThrowExceptionImpl reports that as
        /// OperationCanceledException. The aborted channel ends up Closed, so the next call builds
        /// a new one.
        /// </summary>
        public void Abort()
        {
            client?.Abort();
        }

        /// <summary>
        /// Sent to the current Url, which is the default login URL while Url is null. Only
        /// callOptions go with the login; the session header is not sent.
        /// </summary>
        public LoginResult Login(string name, string password)
        {
            SoapClient client = GetClient();
            var header = new LoginScopeHeader();
            logger.Info("login start: url = {0}, user = {1}", Url, name);
            try
            {
                return client.login(header, callOptions, name, password);
            }
            catch (Exception ex)
            {
                // ThrowException always throws, so the following return is never reached.
                ThrowException(ex);
                return null;
            }
            finally
            {
                logger.Info("login end.");
            }
        }

        /// <summary>
        /// Canceling the token aborts the channel for the duration of the call (see ClientAsync),
        /// and the resulting error surfaces as OperationCanceledException.
        /// </summary>
        public async Task<LoginResult> LoginAsync(string name, string password, CancellationToken? token = null)
        {
            logger.Info("login start: url = {0}, user = {1}", Url, name);
            try
            {
                return await ClientAsync(token, async (client) =>
                {
                    var header = new LoginScopeHeader();
                    var ret = await client.loginAsync(header, callOptions, name, password).ConfigureAwait(false);
                    return ret.result;
                }).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                ThrowException(ex);
                return null;
            }
            finally
            {
                logger.Info("login end.");
            }
        }

        public LogoutResult Logout()
        {
            if (sessionHeader.sessionId == null)
            {
                throw new InvalidOperationException("sessionId is required");
            }
            SoapClient client = GetClient();
            logger.Info("logout start: url = {0}", Url);
            try
            {
                // The blocking call returns the limit header as its value, while the async form
                // exposes it as LimitInfoHeader on the response object.
                LimitInfo[] limitInfo = client.logout(sessionHeader, callOptions);
                LogLimitInfo(limitInfo);
                return new LogoutResult()
                {
                    LimitInfo = limitInfo,
                };
            }
            catch (Exception ex)
            {
                ThrowException(ex);
                return null;
            }
            finally
            {
                logger.Info("logout end.");
            }
        }

        public async Task<LogoutResult> LogoutAsync(CancellationToken? token = null)
        {
            if (sessionHeader.sessionId == null)
            {
                throw new InvalidOperationException("sessionId is required");
            }
            logger.Info("logout start: url = {0}", Url);
            try
            {
                return await ClientAsync(token, async (client) =>
                {
                    var ret = await client.logoutAsync(sessionHeader, callOptions).ConfigureAwait(false);
                    LogLimitInfo(ret.LimitInfoHeader);
                    return new LogoutResult()
                    {
                        LimitInfo = ret.LimitInfoHeader,
                    };
                }).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                ThrowException(ex);
                return null;
            }
            finally
            {
                logger.Info("logout end.");
            }
        }

        public TimestampResult GetServerTimestamp()
        {
            if (sessionHeader.sessionId == null)
            {
                throw new InvalidOperationException("sessionId is required");
            }
            SoapClient client = GetClient();
            // This instance is replaced by the out argument of the call below; only the value
            // written there is read.
            GetServerTimestampResult result = new GetServerTimestampResult();
            logger.Info("getServerTimestamp start: url = {0}", Url);
            try
            {
                // The timestamp arrives through the out parameter, and the limit header arrives as
                // the return value.
                LimitInfo[] limitInfo = client.getServerTimestamp(sessionHeader, callOptions, out result);
                LogLimitInfo(limitInfo);
                return new TimestampResult()
                {
                    LimitInfo = limitInfo,
                    Timestamp = result.timestamp,
                };
            }
            catch (Exception ex)
            {
                ThrowException(ex);
                return null;
            }
            finally
            {
                logger.Info("getServerTimestamp end.");
            }
        }

        public async Task<TimestampResult> GetServerTimestampAsync(CancellationToken? token = null)
        {
            if (sessionHeader.sessionId == null)
            {
                throw new InvalidOperationException("sessionId is required");
            }
            logger.Info("getServerTimestamp start: url = {0}", Url);
            try
            {
                return await ClientAsync(token, async (client) =>
                {
                    var ret = await client.getServerTimestampAsync(sessionHeader, callOptions).ConfigureAwait(false);
                    LogLimitInfo(ret.LimitInfoHeader);
                    return new TimestampResult()
                    {
                        LimitInfo = ret.LimitInfoHeader,
                        Timestamp = ret.result.timestamp,
                    };
                }).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                ThrowException(ex);
                return null;
            }
            finally
            {
                logger.Info("getServerTimestamp end.");
            }
        }

        /// <summary>
        /// Builds a basic HTTP binding with an 8 second receive timeout and transport security
        /// chosen by scheme. It applies the Proxy setting, then wraps the binding so keep-alive can
        /// be turned off.
        /// </summary>
        private SoapClient CreateClient(string url)
        {
            var uri = new Uri(url);
            var http = new BasicHttpBinding()
            {
                ReceiveTimeout = TimeSpan.FromSeconds(8),
            };
            // Transport security takes https only; an http URL (SFDC_LOGIN_URL_PREFIX) goes without.
            http.Security.Mode = uri.Scheme == Uri.UriSchemeHttps ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None;

            NetworkCredential proxyCredential = null;

            var proxy = Proxy;
            // No proxy set means the binding uses the system default proxy. Otherwise the proxy
            // address comes from Proxy itself.
            http.UseDefaultWebProxy = (proxy == null);
            if (!http.UseDefaultWebProxy)
            {
                // A bypassed URI gets no proxy address, so the request goes direct, because
                // UseDefaultWebProxy is already false.
                if (!proxy.IsBypassed(uri))
                {
                    http.ProxyAddress = Proxy.GetProxy(uri);
                }
                else
                {
                    http.ProxyAddress = null;
                }
                var credential = proxy.Credentials;
                if (credential != null)
                {
                    // Only a credential for the Basic scheme is looked up. When one exists, the
                    // proxy is told to use Basic authentication, and no client authentication is
                    // asked for at the target.
                    proxyCredential = credential.GetCredential(uri, "BASIC");
                    if (proxyCredential != null)
                    {
                        http.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                        http.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.Basic;
                    }
                }
            }
            
            // BasicHttpBinding has no keep-alive switch, so it is wrapped in a CustomBinding to
            // reach the HTTP transport element and turn keep-alive off.
            var customBinding = new CustomBinding(http);
            customBinding.Elements.Find<HttpTransportBindingElement>().KeepAliveEnabled = false;
            var endpointAddress = new EndpointAddress(url);
            var client = new SoapClient(customBinding, endpointAddress);
            if (proxyCredential != null)
            {
                // The proxy user and password go on the client credentials so the channel can
                // answer the proxy's Basic challenge.
                client.ClientCredentials.UserName.UserName = proxyCredential.UserName;
                client.ClientCredentials.UserName.Password = proxyCredential.Password;
            }
            return client;
        }

        private SoapClient GetClient()
        {
            string url = GetUrl();
            // A new channel is built when none exists, when the current one is faulted or closed
            // (aborted), or when the resolved URL differs from the current endpoint, e.g. after
            // login changes Url to serverUrl.
            if (IsRefreshClient(url))
            {
                CloseClient();
                client = CreateClient(url);
            }
            return client;
        }

        /// <summary>
        /// Tries a graceful close first. Communication and timeout errors end in Abort and are
        /// swallowed, so disposing does not throw for them. Any other error still aborts the
        /// channel but is rethrown.
        /// </summary>
        private void CloseClient()
        {
            if (client == null)
            {
                return;
            }
            try
            {
                client.Close();
            }
            catch (CommunicationException)
            {
                client.Abort();
            }
            catch (TimeoutException)
            {
                client.Abort();
            }
            catch
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Links the token to the channel only while the action runs: cancellation aborts the
        /// channel, and the registration is disposed afterwards. A token that is already canceled
        /// aborts the channel at once, so the call fails immediately.
        /// </summary>
        private async Task<T> ClientAsync<T>(CancellationToken? token, Func<SoapClient, Task<T>> action)
        {
            SoapClient client = GetClient();
            using (CancelableClient(token ?? CancellationToken.None, client))
            {
                return await action(client).ConfigureAwait(false);
            }
        }

        private CancellationTokenRegistration CancelableClient(CancellationToken token, SoapClient client)
        {
            return token.Register(client.Abort);
        }

        /// <summary>
        /// Resolves the endpoint for the next call: the session's server URL once set, else the
        /// default login URL.
        /// </summary>
        private string GetUrl()
        {
            return Url ?? GetLoginUrl(null, null);
        }

        private void LogLimitInfo(IEnumerable<LimitInfo> limitInfo)
        {
            // A response without the limit info header (null, always so under Mono) logs nothing.
            foreach (var item in limitInfo ?? new LimitInfo[0])
            {
                logger.Info("LimitInfo[{0}]: {1} / {2}", item.type, item.current, item.limit);
            }
        }

        /// <summary>
        /// Any one of the four conditions makes GetClient close the current channel and create a
        /// new one.
        /// </summary>
        private bool IsRefreshClient(string url)
        {
            return client == null || client.State == CommunicationState.Faulted || client.State == CommunicationState.Closed || client.Endpoint.Address.Uri.ToString() != url;
        }

        /// <summary>
        /// Logs the failure at warning level before mapping it, then always throws.
        /// </summary>
        private void ThrowException(Exception e)
        {
            logger.Warn(e);
            ThrowExceptionImpl(e);
        }

        /// <summary>
        /// Checks run in order, and each matching case throws. An AggregateException is unwrapped
        /// to its first inner exception and mapped again. A SOAP fault becomes
        /// SVFCloudWebException, taking its code and message from the ApiFault detail when one is
        /// found and from the fault itself otherwise. A canceled web request, an aborted channel
        /// and a canceled task all become OperationCanceledException. Anything else is rethrown
        /// with its stack trace preserved.
        /// </summary>
        private void ThrowExceptionImpl(Exception e)
        {
            if (e is AggregateException aggregation)
            {
                ThrowExceptionImpl(aggregation.InnerException);
            }
            if (e is FaultException fault)
            {
                var faultDetail = fault.GetDetail<ApiFault>();
                if (faultDetail != null)
                {
                    throw new SVFCloudWebException(faultDetail.exceptionCode.ToString(), faultDetail.exceptionMessage, e);
                }
                throw new SVFCloudWebException(fault.Code.Name, fault.Message, fault);
            }
            if (e is CommunicationException)
            {
                if (e.InnerException is WebException webException)
                {
                    if (webException.Status == WebExceptionStatus.RequestCanceled)
                    {
                        throw new OperationCanceledException(webException.Message, e);
                    }
                }
            }
            if (e is CommunicationObjectAbortedException)
            {
                throw new OperationCanceledException(e.Message, e);
            }
            if (e is System.Threading.Tasks.TaskCanceledException)
            {
                throw new OperationCanceledException(e.Message, e);
            }
            ExceptionDispatchInfo.Capture(e).Throw();
        }
    }

    /// <summary>
    /// Logout returns nothing but the limit entries.
    /// </summary>
    public class LogoutResult : LimitInfoResult
    {
    }
}
