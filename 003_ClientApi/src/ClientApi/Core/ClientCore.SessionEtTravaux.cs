/*
 * Exposes a set of server routes under "Service/" as pairs of calls on the shared client: one
 * blocks and returns the result, the other returns a Task. Each method follows the same order. It
 * builds the URL with GetCompleteURL and runs Authenticate when _AuthRequestInfo is set. It then
 * configures an HttpWebRequest from the client fields and the optional RestJsonApiArgs overrides,
 * and adds the _AuthInfo header. POST routes then send a body. Finally it reads the response
 * through FillTransferInfo and HandleHttpResponse or HandleHttpErrors. A WebException raised while
 * getting or handling the response goes to HandleHttpErrors and is then rethrown. The only state
 * involved is the client's fields _DefaultTimeout, _UserAgent, _CustomCertValidation,
 * _AuthRequestInfo and _AuthInfo.
 */
using ApiPolaris.Core.Models;
using RepClient.Api;
using RepCommon;
using RepDaemon.RepDaemon;
using RepDaemon.WebService2.CoreAPI.Health;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Threading;
using System.Threading.Tasks;
using TemplateObjet.API;

namespace solsaVex.ClientApi.Core
{
    public partial class ClientCore : IApiClient, IDisposable
    {
        /// <summary>
        /// Blocking GET of "Service/JobInfos" that returns whatever HandleHttpResponse produces for
        /// List&lt;JobTaskInfo&gt;. The token ct is passed only to Authenticate; GetResponse and
        /// the response handling below take no token.
        /// </summary>
        public List<JobTaskInfo> ServiceGetJobInfos(CancellationToken ct = new CancellationToken(), RestJsonApiArgs apiArgs = null)
        {
            // Only the route is given here, with no query arguments, unlike the NF525 log and
            // photo repair calls further down.
            string completeURL = GetCompleteURL("Service/JobInfos");
            // Authentication runs before the request is built and before _AuthInfo is read further
            // down, so the header step sees whatever state Authenticate leaves. When
            // _AuthRequestInfo is null, no authentication runs and the current _AuthInfo is used
            // as it is.
            if (this._AuthRequestInfo != null)
                this.Authenticate(ct);
            // CreateHttp gives a typed HttpWebRequest without a cast, and for a GET nothing goes
            // on the wire until GetResponse, so all the settings below take effect for this
            // exchange.
            HttpWebRequest httpWebRequest = WebRequest.CreateHttp(completeURL);
            httpWebRequest.Method = "GET";
            // Keep-alive lets the connection be reused; the using block around the response below
            // disposes it, which is what hands the connection back for reuse.
            httpWebRequest.KeepAlive = true;
            // Both timeouts are in milliseconds and both start from _DefaultTimeout. If
            // apiArgs.Timeout is 5000, both become 5000; if it has no value, both stay at
            // _DefaultTimeout.
            httpWebRequest.Timeout = this._DefaultTimeout;
            httpWebRequest.ReadWriteTimeout = httpWebRequest.Timeout;
            // A zero ContinueTimeout means no waiting for a 100-Continue reply before a body would
            // be sent; it is set the same way in each method, including the GETs that send no
            // body.
            httpWebRequest.ContinueTimeout = 0;
            httpWebRequest.UserAgent = this._UserAgent;
            httpWebRequest.Accept = "application/json";
            // With redirects off, a 3xx reply is not followed and GetResponse does not throw for
            // it, so the redirect response itself reaches HandleHttpResponse instead of the catch
            // block.
            httpWebRequest.AllowAutoRedirect = false;
            // The callback is attached to this request only, so the CustomCertificateValidation
            // decision applies per request rather than through a process-wide setting; with the
            // flag off, the default certificate check stays in place.
            if (this._CustomCertValidation)
                httpWebRequest.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(this.CustomCertificateValidation);
            // A null apiArgs keeps all defaults. Each nullable field overrides only when HasValue,
            // so a RestJsonApiArgs whose fields are all null behaves the same as passing null.
            if (apiArgs != null)
            {
                if (apiArgs.Timeout.HasValue)
                {
                    httpWebRequest.Timeout = apiArgs.Timeout.Value;
                    httpWebRequest.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                // The buffering flags are applied only when given; otherwise the HttpWebRequest
                // defaults remain.
                if (apiArgs.AllowReadStreamBuffering.HasValue)
                    httpWebRequest.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering.HasValue)
                    httpWebRequest.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            // The header is added only when _AuthInfo and its Value are both non-null. For
            // example, an _AuthInfo with a null Value adds no header; the Header name itself is
            // not checked here.
            AuthInfo authInfo = this._AuthInfo;
            if ((authInfo != null ? (authInfo.Value != null ? 1 : 0) : 0) != 0)
                httpWebRequest.Headers.Add(this._AuthInfo.Header, this._AuthInfo.Value);
            // Only getting and handling the response sit inside the try. Exceptions from
            // GetCompleteURL, Authenticate or the request setup above propagate without passing
            // through HandleHttpErrors.
            try
            {
                // GetResponse raises WebException for 4xx and 5xx statuses, with the reply in
                // ex.Response. It also raises WebException when no reply arrives at all, such as
                // on a timeout or a failed connection.
                HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse();
                List<JobTaskInfo> httpResponse;
                // The response is disposed as soon as handling ends, so HandleHttpResponse must
                // finish reading the body inside this block; the value it returns is kept in
                // httpResponse and returned after disposal.
                using (response)
                {
                    // Transfer details are gathered only when the caller supplied an XferInfo
                    // object, and this happens before HandleHttpResponse touches the response.
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        this.FillTransferInfo(apiArgs.XferInfo, (HttpWebResponse)response);
                    // The type argument fixes what HandleHttpResponse returns; this call uses its
                    // two-argument form.
                    httpResponse = this.HandleHttpResponse<List<JobTaskInfo>>((HttpWebResponse)response, apiArgs);
                }
                return httpResponse;
            }
            catch (WebException ex)
            {
                // For a status error, ex.Response is the server's HttpWebResponse. When no reply
                // was received, ex.Response is null, and the `as` cast passes null to
                // HandleHttpErrors.
                this.HandleHttpErrors(ex.Response as HttpWebResponse);
                // If HandleHttpErrors returns without throwing, the original WebException is
                // rethrown with its stack intact. The caller therefore sees either the exception
                // HandleHttpErrors raises or the first one.
                throw;
            }
        }

        /// <summary>
        /// Task-returning form of ServiceGetJobInfos with the same steps in the same order. Each
        /// await uses ConfigureAwait(false), so continuations do not resume on the caller's
        /// synchronization context. As a result, the method does not need that context to finish
        /// even if the caller blocks on the returned task.
        /// </summary>
        public async Task<List<JobTaskInfo>> ServiceGetJobInfosAsync(
          CancellationToken ct = new CancellationToken(),
          RestJsonApiArgs apiArgs = null)
        {
            // The alias points to the same instance; every field and method below is reached
            // through it.
            ClientCore clientCore = this;
            string uri = clientCore.GetCompleteURL("Service/JobInfos");
            // AuthenticateAsync is awaited to completion before the request is created, which
            // keeps the same order rule as the blocking form: the header step reads _AuthInfo only
            // after authentication.
            if (clientCore._AuthRequestInfo != null)
                await clientCore.AuthenticateAsync(ct).ConfigureAwait(false);
            HttpWebRequest request = WebRequest.CreateHttp(uri);
            request.Method = "GET";
            request.KeepAlive = true;
            request.Timeout = clientCore._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = clientCore._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;
            if (clientCore._CustomCertValidation)
                request.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(clientCore.CustomCertificateValidation);
            if (apiArgs != null)
            {
                if (apiArgs.Timeout.HasValue)
                {
                    request.Timeout = apiArgs.Timeout.Value;
                    request.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering.HasValue)
                    request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering.HasValue)
                    request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            AuthInfo authInfo = clientCore._AuthInfo;
            if ((authInfo != null ? (authInfo.Value != null ? 1 : 0) : 0) != 0)
                request.Headers.Add(clientCore._AuthInfo.Header, clientCore._AuthInfo.Value);
            try
            {
                // GetResponseAsync raises WebException for error statuses and transport failures
                // in the same way as GetResponse, so the catch below covers both cases.
                WebResponse gz = await request.GetResponseAsync().ConfigureAwait(false);
                List<JobTaskInfo> jobTaskInfoList;
                // The WebResponse is cast to HttpWebResponse for FillTransferInfo and the
                // handlers. The using block keeps the response open across the awaited handling.
                using (HttpWebResponse response = (HttpWebResponse)gz)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        clientCore.FillTransferInfo(apiArgs.XferInfo, (HttpWebResponse)response);
                    // The await sits inside the using block, so the response is disposed only
                    // after HandleHttpResponseAsync has finished with it.
                    jobTaskInfoList = await clientCore.HandleHttpResponseAsync<List<JobTaskInfo>>((HttpWebResponse)response, apiArgs).ConfigureAwait(false);
                }
                return jobTaskInfoList;
            }
            catch (WebException ex)
            {
                // The error handler is awaited inside the catch block, and the bare throw that
                // follows rethrows the caught WebException unchanged.
                await clientCore.HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
                throw;
            }
        }

        /// <summary>
        /// Blocking POST of loginRequest to "Service/Login" that returns the ConnectedUserInfos
        /// produced by HandleHttpResponse. Authentication still runs first whenever
        /// _AuthRequestInfo is set, even for this login route.
        /// </summary>
        public ConnectedUserInfos ServicePostLogin(
          LoginRequest loginRequest,
          CancellationToken ct = new CancellationToken(),
          RestJsonApiArgs apiArgs = null)
        {
            string completeUrl = GetCompleteURL("Service/Login");
            if (this._AuthRequestInfo != null)
                this.Authenticate(ct);
            HttpWebRequest httpWebRequest1 = WebRequest.CreateHttp(completeUrl);
            httpWebRequest1.Method = "POST";
            httpWebRequest1.KeepAlive = true;
            httpWebRequest1.Timeout = this._DefaultTimeout;
            httpWebRequest1.ReadWriteTimeout = httpWebRequest1.Timeout;
            httpWebRequest1.ContinueTimeout = 0;
            httpWebRequest1.UserAgent = this._UserAgent;
            httpWebRequest1.Accept = "application/json";
            httpWebRequest1.AllowAutoRedirect = false;
            if (this._CustomCertValidation)
                httpWebRequest1.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(this.CustomCertificateValidation);
            if (apiArgs != null)
            {
                if (apiArgs.Timeout.HasValue)
                {
                    httpWebRequest1.Timeout = apiArgs.Timeout.Value;
                    httpWebRequest1.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering.HasValue)
                    httpWebRequest1.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering.HasValue)
                    httpWebRequest1.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            AuthInfo authInfo = this._AuthInfo;
            if ((authInfo != null ? (authInfo.Value != null ? 1 : 0) : 0) != 0)
                httpWebRequest1.Headers.Add(this._AuthInfo.Header, this._AuthInfo.Value);
            // This turns off the Expect: 100-continue handshake, so the body goes out straight
            // after the headers. The ServicePoint is shared by requests to the same host, so the
            // setting also applies to other requests that go through it.
            httpWebRequest1.ServicePoint.Expect100Continue = false;
            // The body is sent after all headers are set, because HttpWebRequest refuses header
            // changes once its request stream is open. The call sits outside the try, so a failure
            // while writing the body propagates without reaching HandleHttpErrors. The cast to
            // HttpWebRequest has no effect.
            this.SendRequestBody((HttpWebRequest)httpWebRequest1, (object)loginRequest);
            try
            {
                // A second name for the same request; GetResponse reads the reply to the body
                // already written above.
                HttpWebRequest httpWebRequest = httpWebRequest1;
                HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse();
                ConnectedUserInfos httpResponse;
                using (response)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        this.FillTransferInfo(apiArgs.XferInfo, (HttpWebResponse)response);
                    // This call passes false as the third HandleHttpResponse argument; the meaning
                    // of that flag is decided inside HandleHttpResponse.
                    httpResponse = this.HandleHttpResponse<ConnectedUserInfos>((HttpWebResponse)response, apiArgs, false);
                }
                return httpResponse;
            }
            catch (WebException ex)
            {
                this.HandleHttpErrors(ex.Response as HttpWebResponse);
                throw;
            }
        }

        /// <summary>
        /// Task-returning login. SendRequestBodyAsync is awaited before GetResponseAsync starts, so
        /// the body has been fully handed over before the reply is requested.
        /// </summary>
        public async Task<ConnectedUserInfos> ServicePostLoginAsync(
          LoginRequest loginRequest,
          CancellationToken ct = new CancellationToken(),
          RestJsonApiArgs apiArgs = null)
        {
            ClientCore clientCore = this;
            string uri = clientCore.GetCompleteURL("Service/Login");
            if (clientCore._AuthRequestInfo != null)
                await clientCore.AuthenticateAsync(ct).ConfigureAwait(false);
            HttpWebRequest request = WebRequest.CreateHttp(uri);
            request.Method = "POST";
            request.KeepAlive = true;
            request.Timeout = clientCore._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = clientCore._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;
            if (clientCore._CustomCertValidation)
                request.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(clientCore.CustomCertificateValidation);
            if (apiArgs != null)
            {
                if (apiArgs.Timeout.HasValue)
                {
                    request.Timeout = apiArgs.Timeout.Value;
                    request.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering.HasValue)
                    request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering.HasValue)
                    request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            AuthInfo authInfo = clientCore._AuthInfo;
            if ((authInfo != null ? (authInfo.Value != null ? 1 : 0) : 0) != 0)
                request.Headers.Add(clientCore._AuthInfo.Header, clientCore._AuthInfo.Value);
            // As in the blocking form, this is set before the body goes out, and it affects the
            // shared ServicePoint for this host.
            request.ServicePoint.Expect100Continue = false;
            await clientCore.SendRequestBodyAsync(request, (object)loginRequest).ConfigureAwait(false);
            try
            {
                WebResponse gz = await request.GetResponseAsync().ConfigureAwait(false);
                ConnectedUserInfos connectedUserInfos;
                using (HttpWebResponse response = (HttpWebResponse)gz)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        clientCore.FillTransferInfo(apiArgs.XferInfo, (HttpWebResponse)response);
                    // The same false flag is passed as in ServicePostLogin, so both forms handle
                    // the reply alike.
                    connectedUserInfos = await clientCore.HandleHttpResponseAsync<ConnectedUserInfos>((HttpWebResponse)response, apiArgs, false).ConfigureAwait(false);
                }
                return connectedUserInfos;
            }
            catch (WebException ex)
            {
                await clientCore.HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
                throw;
            }
        }

        /// <summary>
        /// Blocking POST to "Service/Logout" that sends the string body and returns the bool
        /// produced by HandleHttpResponse.
        /// </summary>
        public bool ServicePostLogout(
          string body,
          CancellationToken ct = new CancellationToken(),
          RestJsonApiArgs apiArgs = null)
        {
            string completeURL = GetCompleteURL("Service/Logout");
            if (this._AuthRequestInfo != null)
                this.Authenticate(ct);
            HttpWebRequest httpWebRequest = WebRequest.CreateHttp(completeURL);
            httpWebRequest.Method = "POST";
            httpWebRequest.KeepAlive = true;
            httpWebRequest.Timeout = this._DefaultTimeout;
            httpWebRequest.ReadWriteTimeout = httpWebRequest.Timeout;
            httpWebRequest.ContinueTimeout = 0;
            httpWebRequest.UserAgent = this._UserAgent;
            httpWebRequest.Accept = "application/json";
            httpWebRequest.AllowAutoRedirect = false;
            if (this._CustomCertValidation)
                httpWebRequest.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(this.CustomCertificateValidation);
            if (apiArgs != null)
            {
                if (apiArgs.Timeout.HasValue)
                {
                    httpWebRequest.Timeout = apiArgs.Timeout.Value;
                    httpWebRequest.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering.HasValue)
                    httpWebRequest.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering.HasValue)
                    httpWebRequest.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            AuthInfo authInfo = this._AuthInfo;
            if ((authInfo != null ? (authInfo.Value != null ? 1 : 0) : 0) != 0)
                httpWebRequest.Headers.Add(this._AuthInfo.Header, this._AuthInfo.Value);
            httpWebRequest.ServicePoint.Expect100Continue = false;
            // The string is passed as object, so SendRequestBody decides how it is encoded on the
            // wire; nothing here changes or checks it first.
            this.SendRequestBody(httpWebRequest, (object)body);
            try
            {
                HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse();
                bool httpResponse;
                using (response)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        this.FillTransferInfo(apiArgs.XferInfo, (HttpWebResponse)response);
                    // The reply is read as bool with the third flag set to false, in the same way
                    // as the login call.
                    httpResponse = this.HandleHttpResponse<bool>((HttpWebResponse)response, apiArgs, false);
                }
                return httpResponse;
            }
            catch (WebException ex)
            {
                this.HandleHttpErrors(ex.Response as HttpWebResponse);
                throw;
            }
        }

        /// <summary>
        /// Task-returning logout with the same sequence as ServicePostLogout: optional
        /// authentication, setup, header, awaited body, then awaited response handling.
        /// </summary>
        public async Task<bool> ServicePostLogoutAsync(
          string body,
          CancellationToken ct = new CancellationToken(),
          RestJsonApiArgs apiArgs = null)
        {
            ClientCore clientCore = this;
            string uri = clientCore.GetCompleteURL("Service/Logout");
            if (clientCore._AuthRequestInfo != null)
                await clientCore.AuthenticateAsync(ct).ConfigureAwait(false);
            HttpWebRequest request = WebRequest.CreateHttp(uri);
            request.Method = "POST";
            request.KeepAlive = true;
            request.Timeout = clientCore._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = clientCore._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;
            if (clientCore._CustomCertValidation)
                request.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(clientCore.CustomCertificateValidation);
            if (apiArgs != null)
            {
                if (apiArgs.Timeout.HasValue)
                {
                    request.Timeout = apiArgs.Timeout.Value;
                    request.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering.HasValue)
                    request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering.HasValue)
                    request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            AuthInfo authInfo = clientCore._AuthInfo;
            if ((authInfo != null ? (authInfo.Value != null ? 1 : 0) : 0) != 0)
                request.Headers.Add(clientCore._AuthInfo.Header, clientCore._AuthInfo.Value);
            request.ServicePoint.Expect100Continue = false;
            // Awaiting here means a failure while sending the body surfaces before the try block
            // and skips HandleHttpErrorsAsync.
            await clientCore.SendRequestBodyAsync(request, (object)body).ConfigureAwait(false);
            try
            {
                WebResponse gz = await request.GetResponseAsync().ConfigureAwait(false);
                bool flag;
                using (HttpWebResponse response = (HttpWebResponse)gz)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        clientCore.FillTransferInfo(apiArgs.XferInfo, (HttpWebResponse)response);
                    flag = await clientCore.HandleHttpResponseAsync<bool>((HttpWebResponse)response, apiArgs, false).ConfigureAwait(false);
                }
                return flag;
            }
            catch (WebException ex)
            {
                await clientCore.HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
                throw;
            }
        }

        /// <summary>
        /// Blocking GET of one page of NF525 log results. The defaults are page 1 with 1000
        /// entries, and an optional filter is sent as a query argument. For example, calling with
        /// no arguments asks for page 1 of size 1000 with a null filter value.
        /// </summary>
        public PagedNF525LogsResults ServiceGetNF525Logs(
          int page = 1,
          int pageSize = 1000,
          NF525LogFilter filter = null,
          CancellationToken ct = new CancellationToken(),
          RestJsonApiArgs apiArgs = null)
        {
            // The three query arguments are listed in a fixed order: page, pageSize, filter. Each
            // value is boxed to object, so GetCompleteURL receives the ints and the filter the
            // same way. A null filter is still placed in the array, and GetCompleteURL decides how
            // a null value appears in the URL.
            ClientCore.QueryArg[] queryArgs = new ClientCore.QueryArg[3]
            {
        new ClientCore.QueryArg() { Name = "page", Value = (object) page },
        new ClientCore.QueryArg() { Name = "pageSize", Value = (object) pageSize },
        new ClientCore.QueryArg() { Name = "filter", Value = (object) filter }
            };
            // The URL, including its query string, is fixed before authentication runs, so the
            // query does not depend on anything Authenticate changes.
            string completeUrl = GetCompleteURL("Service/NF525Logs", queryArgs);
            if (this._AuthRequestInfo != null)
                this.Authenticate(ct);
            HttpWebRequest httpWebRequest = WebRequest.CreateHttp(completeUrl);
            httpWebRequest.Method = "GET";
            httpWebRequest.KeepAlive = true;
            httpWebRequest.Timeout = this._DefaultTimeout;
            httpWebRequest.ReadWriteTimeout = httpWebRequest.Timeout;
            httpWebRequest.ContinueTimeout = 0;
            httpWebRequest.UserAgent = this._UserAgent;
            httpWebRequest.Accept = "application/json";
            httpWebRequest.AllowAutoRedirect = false;
            if (this._CustomCertValidation)
                httpWebRequest.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(this.CustomCertificateValidation);
            if (apiArgs != null)
            {
                if (apiArgs.Timeout.HasValue)
                {
                    httpWebRequest.Timeout = apiArgs.Timeout.Value;
                    httpWebRequest.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering.HasValue)
                    httpWebRequest.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering.HasValue)
                    httpWebRequest.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            AuthInfo authInfo = this._AuthInfo;
            if ((authInfo != null ? (authInfo.Value != null ? 1 : 0) : 0) != 0)
                httpWebRequest.Headers.Add(this._AuthInfo.Header, this._AuthInfo.Value);
            try
            {
                HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse();
                PagedNF525LogsResults httpResponse;
                using (response)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        this.FillTransferInfo(apiArgs.XferInfo, (HttpWebResponse)response);
                    // This sync call passes false as the third HandleHttpResponse argument.
                    httpResponse = this.HandleHttpResponse<PagedNF525LogsResults>((HttpWebResponse)response, apiArgs, false);
                }
                return httpResponse;
            }
            catch (WebException ex)
            {
                this.HandleHttpErrors(ex.Response as HttpWebResponse);
                throw;
            }
        }

        /// <summary>
        /// Task-returning NF525 page query. The query array is built before the first await, so
        /// that part runs synchronously on the caller's thread.
        /// </summary>
        public async Task<PagedNF525LogsResults> ServiceGetNF525LogsAsync(
          int page = 1,
          int pageSize = 1000,
          NF525LogFilter filter = null,
          CancellationToken ct = new CancellationToken(),
          RestJsonApiArgs apiArgs = null)
        {
            ClientCore.QueryArg[] queryArgs = new ClientCore.QueryArg[3]
            {
        new ClientCore.QueryArg() { Name = "page", Value = (object) page },
        new ClientCore.QueryArg() { Name = "pageSize", Value = (object) pageSize },
        new ClientCore.QueryArg() { Name = "filter", Value = (object) filter }
            };
            ClientCore clientCore = this;
            // The same three query arguments are passed, so both forms request the same URL for
            // the same inputs.
            string uri = clientCore.GetCompleteURL("Service/NF525Logs", queryArgs);
            if (clientCore._AuthRequestInfo != null)
                await clientCore.AuthenticateAsync(ct).ConfigureAwait(false);
            HttpWebRequest request = WebRequest.CreateHttp(uri);
            request.Method = "GET";
            request.KeepAlive = true;
            request.Timeout = clientCore._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = clientCore._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;
            if (clientCore._CustomCertValidation)
                request.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(clientCore.CustomCertificateValidation);
            if (apiArgs != null)
            {
                if (apiArgs.Timeout.HasValue)
                {
                    request.Timeout = apiArgs.Timeout.Value;
                    request.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering.HasValue)
                    request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering.HasValue)
                    request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            AuthInfo authInfo = clientCore._AuthInfo;
            if ((authInfo != null ? (authInfo.Value != null ? 1 : 0) : 0) != 0)
                request.Headers.Add(clientCore._AuthInfo.Header, clientCore._AuthInfo.Value);
            try
            {
                WebResponse gz = await request.GetResponseAsync().ConfigureAwait(false);
                PagedNF525LogsResults nF525LogsResults;
                using (HttpWebResponse response = (HttpWebResponse)gz)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        clientCore.FillTransferInfo(apiArgs.XferInfo, (HttpWebResponse)response);
                    // The reply is read as PagedNF525LogsResults through the two-argument form of
                    // HandleHttpResponseAsync.
                    nF525LogsResults = await clientCore.HandleHttpResponseAsync<PagedNF525LogsResults>((HttpWebResponse)response, apiArgs).ConfigureAwait(false);
                }
                return nF525LogsResults;
            }
            catch (WebException ex)
            {
                await clientCore.HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
                throw;
            }
        }

        /// <summary>
        /// Blocking GET of "Service/NURsList" that returns the List&lt;NUR&gt; produced by
        /// HandleHttpResponse; it takes no query arguments and sends no body.
        /// </summary>
        public List<NUR> ServiceGetNURsList(
          CancellationToken ct = new CancellationToken(),
          RestJsonApiArgs apiArgs = null)
        {
            string completeURL = GetCompleteURL("Service/NURsList");
            if (this._AuthRequestInfo != null)
                this.Authenticate(ct);
            HttpWebRequest httpWebRequest = WebRequest.CreateHttp(completeURL);
            httpWebRequest.Method = "GET";
            httpWebRequest.KeepAlive = true;
            httpWebRequest.Timeout = this._DefaultTimeout;
            httpWebRequest.ReadWriteTimeout = httpWebRequest.Timeout;
            httpWebRequest.ContinueTimeout = 0;
            httpWebRequest.UserAgent = this._UserAgent;
            httpWebRequest.Accept = "application/json";
            httpWebRequest.AllowAutoRedirect = false;
            if (this._CustomCertValidation)
                httpWebRequest.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(this.CustomCertificateValidation);
            if (apiArgs != null)
            {
                if (apiArgs.Timeout.HasValue)
                {
                    httpWebRequest.Timeout = apiArgs.Timeout.Value;
                    httpWebRequest.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering.HasValue)
                    httpWebRequest.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering.HasValue)
                    httpWebRequest.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            AuthInfo authInfo = this._AuthInfo;
            if ((authInfo != null ? (authInfo.Value != null ? 1 : 0) : 0) != 0)
                httpWebRequest.Headers.Add(this._AuthInfo.Header, this._AuthInfo.Value);
            try
            {
                HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse();
                List<NUR> httpResponse;
                using (response)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        this.FillTransferInfo(apiArgs.XferInfo, (HttpWebResponse)response);
                    // This call passes false as the third argument.
                    httpResponse = this.HandleHttpResponse<List<NUR>>((HttpWebResponse)response, apiArgs, false);
                }
                return httpResponse;
            }
            catch (WebException ex)
            {
                this.HandleHttpErrors(ex.Response as HttpWebResponse);
                throw;
            }
        }

        /// <summary>
        /// Task-returning form of ServiceGetNURsList with the same URL, authentication order and
        /// request settings.
        /// </summary>
        public async Task<List<NUR>> ServiceGetNURsListAsync(
          CancellationToken ct = new CancellationToken(),
          RestJsonApiArgs apiArgs = null)
        {
            ClientCore clientCore = this;
            string uri = clientCore.GetCompleteURL("Service/NURsList");
            if (clientCore._AuthRequestInfo != null)
                await clientCore.AuthenticateAsync(ct).ConfigureAwait(false);
            HttpWebRequest request = WebRequest.CreateHttp(uri);
            request.Method = "GET";
            request.KeepAlive = true;
            request.Timeout = clientCore._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = clientCore._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;
            if (clientCore._CustomCertValidation)
                request.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(clientCore.CustomCertificateValidation);
            if (apiArgs != null)
            {
                if (apiArgs.Timeout.HasValue)
                {
                    request.Timeout = apiArgs.Timeout.Value;
                    request.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering.HasValue)
                    request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering.HasValue)
                    request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            AuthInfo authInfo = clientCore._AuthInfo;
            if ((authInfo != null ? (authInfo.Value != null ? 1 : 0) : 0) != 0)
                request.Headers.Add(clientCore._AuthInfo.Header, clientCore._AuthInfo.Value);
            try
            {
                WebResponse gz = await request.GetResponseAsync().ConfigureAwait(false);
                List<NUR> nurList;
                using (HttpWebResponse response = (HttpWebResponse)gz)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        clientCore.FillTransferInfo(apiArgs.XferInfo, (HttpWebResponse)response);
                    // The list is read through the two-argument form of HandleHttpResponseAsync.
                    nurList = await clientCore.HandleHttpResponseAsync<List<NUR>>((HttpWebResponse)response, apiArgs).ConfigureAwait(false);
                }
                return nurList;
            }
            catch (WebException ex)
            {
                await clientCore.HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
                throw;
            }
        }

        /// <summary>
        /// Blocking POST to "Service/PhotoRepair" that sends the string body and the size as a
        /// query argument, and returns nothing. The size is added even when it is left at
        /// PhotoSize.Undefined.
        /// </summary>
        public void ServicePostPhotoRepair(
          string body,
          PhotoSize size = PhotoSize.Undefined,
          CancellationToken ct = new CancellationToken(),
          RestJsonApiArgs apiArgs = null)
        {
            // A one-element query array; the enum value is boxed, and its textual form in the URL
            // is left to GetCompleteURL.
            ClientCore.QueryArg[] queryArgs = new ClientCore.QueryArg[1]
            {
        new ClientCore.QueryArg() { Name = "size", Value = (object) size }
            };
            string completeUrl = GetCompleteURL("Service/PhotoRepair", queryArgs);
            if (this._AuthRequestInfo != null)
                this.Authenticate(ct);
            HttpWebRequest httpWebRequest = WebRequest.CreateHttp(completeUrl);
            httpWebRequest.Method = "POST";
            httpWebRequest.KeepAlive = true;
            httpWebRequest.Timeout = this._DefaultTimeout;
            httpWebRequest.ReadWriteTimeout = httpWebRequest.Timeout;
            httpWebRequest.ContinueTimeout = 0;
            httpWebRequest.UserAgent = this._UserAgent;
            httpWebRequest.Accept = "application/json";
            httpWebRequest.AllowAutoRedirect = false;
            if (this._CustomCertValidation)
                httpWebRequest.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(this.CustomCertificateValidation);
            if (apiArgs != null)
            {
                if (apiArgs.Timeout.HasValue)
                {
                    httpWebRequest.Timeout = apiArgs.Timeout.Value;
                    httpWebRequest.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering.HasValue)
                    httpWebRequest.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering.HasValue)
                    httpWebRequest.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            AuthInfo authInfo = this._AuthInfo;
            if ((authInfo != null ? (authInfo.Value != null ? 1 : 0) : 0) != 0)
                httpWebRequest.Headers.Add(this._AuthInfo.Header, this._AuthInfo.Value);
            // As in the other POSTs, the handshake is disabled on the shared ServicePoint before
            // the body is written.
            httpWebRequest.ServicePoint.Expect100Continue = false;
            // The body is written before the try, so errors during the upload bypass
            // HandleHttpErrors and propagate directly.
            this.SendRequestBody((HttpWebRequest)httpWebRequest, (object)body);
            try
            {
                HttpWebRequest httpWebRequest1 = httpWebRequest;
                HttpWebResponse response = (HttpWebResponse)httpWebRequest1.GetResponse();
                using (response)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        this.FillTransferInfo(apiArgs.XferInfo, response);
                    // No value is read from a successful reply, so the response goes to
                    // HandleHttpErrors instead of HandleHttpResponse. GetResponse returns a
                    // response only for non-error statuses, so this sees 2xx replies and, with
                    // redirects off, 3xx replies.
                    this.HandleHttpErrors(response);
                }
            }
            catch (WebException ex)
            {
                // For a status error, the error response is passed to HandleHttpErrors here; the
                // bare throw keeps the original exception when that call returns.
                this.HandleHttpErrors(ex.Response as HttpWebResponse);
                throw;
            }
        }

        /// <summary>
        /// Task-returning photo repair. It completes with no value once the reply has passed
        /// HandleHttpErrorsAsync, and faults with whatever that call or the rethrown WebException
        /// raises.
        /// </summary>
        public async Task ServicePostPhotoRepairAsync(
          string body,
          PhotoSize size = PhotoSize.Undefined,
          CancellationToken ct = new CancellationToken(),
          RestJsonApiArgs apiArgs = null)
        {
            ClientCore.QueryArg[] queryArgs = new ClientCore.QueryArg[1]
            {
        new ClientCore.QueryArg() { Name = "size", Value = (object) size }
            };
            ClientCore clientCore = this;
            string uri = clientCore.GetCompleteURL("Service/PhotoRepair", queryArgs);
            if (clientCore._AuthRequestInfo != null)
                await clientCore.AuthenticateAsync(ct).ConfigureAwait(false);
            HttpWebRequest request = WebRequest.CreateHttp(uri);
            request.Method = "POST";
            request.KeepAlive = true;
            request.Timeout = clientCore._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = clientCore._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;
            if (clientCore._CustomCertValidation)
                request.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(clientCore.CustomCertificateValidation);
            if (apiArgs != null)
            {
                if (apiArgs.Timeout.HasValue)
                {
                    request.Timeout = apiArgs.Timeout.Value;
                    request.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering.HasValue)
                    request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering.HasValue)
                    request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            AuthInfo authInfo = clientCore._AuthInfo;
            if ((authInfo != null ? (authInfo.Value != null ? 1 : 0) : 0) != 0)
                request.Headers.Add(clientCore._AuthInfo.Header, clientCore._AuthInfo.Value);
            request.ServicePoint.Expect100Continue = false;
            // The body upload is awaited outside the try, matching the blocking form.
            await clientCore.SendRequestBodyAsync(request, (object)body).ConfigureAwait(false);
            try
            {
                WebResponse gz = await request.GetResponseAsync().ConfigureAwait(false);
                using (HttpWebResponse httpWebResponse = (HttpWebResponse)gz)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        clientCore.FillTransferInfo(apiArgs.XferInfo, httpWebResponse);
                    // Status checking is awaited inside the using block, so the response stays
                    // open until HandleHttpErrorsAsync has finished with it.
                    await clientCore.HandleHttpErrorsAsync(httpWebResponse).ConfigureAwait(false);
                }
            }
            catch (WebException ex)
            {
                await clientCore.HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
                throw;
            }
        }

        /// <summary>
        /// Blocking POST to "Service/ProcessCancel" that returns the bool produced by
        /// HandleHttpResponse. The id is carried in the request body, not in the URL, so the URL is
        /// the same for every id.
        /// </summary>
        public bool ServicePostProcessCancel(
          ulong id,
          CancellationToken ct = new CancellationToken(),
          RestJsonApiArgs apiArgs = null)
        {
            string completeURL = GetCompleteURL("Service/ProcessCancel");
            if (this._AuthRequestInfo != null)
                this.Authenticate(ct);
            HttpWebRequest httpWebRequest = WebRequest.CreateHttp(completeURL);
            httpWebRequest.Method = "POST";
            httpWebRequest.KeepAlive = true;
            httpWebRequest.Timeout = this._DefaultTimeout;
            httpWebRequest.ReadWriteTimeout = httpWebRequest.Timeout;
            httpWebRequest.ContinueTimeout = 0;
            httpWebRequest.UserAgent = this._UserAgent;
            httpWebRequest.Accept = "application/json";
            httpWebRequest.AllowAutoRedirect = false;
            if (this._CustomCertValidation)
                httpWebRequest.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(this.CustomCertificateValidation);
            if (apiArgs != null)
            {
                if (apiArgs.Timeout.HasValue)
                {
                    httpWebRequest.Timeout = apiArgs.Timeout.Value;
                    httpWebRequest.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering.HasValue)
                    httpWebRequest.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering.HasValue)
                    httpWebRequest.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            AuthInfo authInfo = this._AuthInfo;
            if ((authInfo != null ? (authInfo.Value != null ? 1 : 0) : 0) != 0)
                httpWebRequest.Headers.Add(this._AuthInfo.Header, this._AuthInfo.Value);
            httpWebRequest.ServicePoint.Expect100Continue = false;
            // The ulong id is boxed to object, and SendRequestBody decides how the number is
            // written into the body.
            this.SendRequestBody((HttpWebRequest)httpWebRequest, (object)id);
            try
            {
                HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse();
                bool httpResponse;
                using (response)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        this.FillTransferInfo(apiArgs.XferInfo, (HttpWebResponse)response);
                    // The result is read as bool with the third flag set to false, in the same way
                    // as the logout call.
                    httpResponse = this.HandleHttpResponse<bool>((HttpWebResponse)response, apiArgs, false);
                }
                return httpResponse;
            }
            catch (WebException ex)
            {
                this.HandleHttpErrors(ex.Response as HttpWebResponse);
                throw;
            }
        }

        /// <summary>
        /// Task-returning cancel with the same body, URL and response handling as
        /// ServicePostProcessCancel.
        /// </summary>
        public async Task<bool> ServicePostProcessCancelAsync(
          ulong id,
          CancellationToken ct = new CancellationToken(),
          RestJsonApiArgs apiArgs = null)
        {
            ClientCore clientCore = this;
            string uri = clientCore.GetCompleteURL("Service/ProcessCancel");
            if (clientCore._AuthRequestInfo != null)
                await clientCore.AuthenticateAsync(ct).ConfigureAwait(false);
            HttpWebRequest request = WebRequest.CreateHttp(uri);
            request.Method = "POST";
            request.KeepAlive = true;
            request.Timeout = clientCore._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = clientCore._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;
            if (clientCore._CustomCertValidation)
                request.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(clientCore.CustomCertificateValidation);
            if (apiArgs != null)
            {
                if (apiArgs.Timeout.HasValue)
                {
                    request.Timeout = apiArgs.Timeout.Value;
                    request.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering.HasValue)
                    request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering.HasValue)
                    request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            AuthInfo authInfo = clientCore._AuthInfo;
            if ((authInfo != null ? (authInfo.Value != null ? 1 : 0) : 0) != 0)
                request.Headers.Add(clientCore._AuthInfo.Header, clientCore._AuthInfo.Value);
            request.ServicePoint.Expect100Continue = false;
            // The id body is fully sent before GetResponseAsync is awaited; a failure here skips
            // HandleHttpErrorsAsync because it sits outside the try.
            await clientCore.SendRequestBodyAsync(request, (object)id).ConfigureAwait(false);
            try
            {
                WebResponse gz = await request.GetResponseAsync().ConfigureAwait(false);
                bool flag;
                using (HttpWebResponse response = (HttpWebResponse)gz)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        clientCore.FillTransferInfo(apiArgs.XferInfo, (HttpWebResponse)response);
                    flag = await clientCore.HandleHttpResponseAsync<bool>((HttpWebResponse)response, apiArgs, false).ConfigureAwait(false);
                }
                return flag;
            }
            catch (WebException ex)
            {
                await clientCore.HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
                throw;
            }
        }
    }
}
