/*
 * Calls the service's "Service/..." REST endpoints for the partial ClientCore class, using
 * HttpWebRequest. Most endpoints have both a blocking and an async method, and each pair follows
 * the same sequence. First the path, plus any query arguments, goes through GetCompleteURL. If
 * _AuthRequestInfo is set, authentication runs. Then a request is built from the shared defaults
 * (_DefaultTimeout, _UserAgent, _CustomCertValidation) and any per-call RestJsonApiArgs overrides,
 * and it gets the _AuthInfo header. The response is decoded by HandleHttpResponse,
 * HandleHttpResponseStream or HandleHttpErrors. Authentication always runs before _AuthInfo is
 * read, so whatever it leaves there is what the request carries.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Web;
using ApiPolaris.Core.Models;
using TemplateObjet.API;
using WebServiceCore.Api;
using System.Runtime.CompilerServices;
using ApiPolaris.Core;
using ApiPolaris.Core.Service;

namespace solsaVex.ClientApi.Core
{
    public partial class ClientCore : RepClient.Api.IApiClient, IDisposable
    {
        #region RestServiceApi
        /// <summary>
        /// Get bdd current backup info
        /// </summary>
        public async Task<BackupInfo> ServiceGetBddCurrentBackupAsync(CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
            // Resolves the endpoint path against the client's base address through GetCompleteURL.
            // This call passes no query arguments, unlike the benchmark and log calls further
            // down.
            string url = GetCompleteURL("Service/BddCurrentBackup");
            // Authentication runs only when _AuthRequestInfo is set, and before the request object
            // exists. The cancellation token reaches only this step; GetResponseAsync below is not
            // given it.
            if (_AuthRequestInfo != null)
                await AuthenticateAsync(ct).ConfigureAwait(false);
                        // A new HttpWebRequest is created on every call, so the property changes
                        // below never leak between calls. Connection reuse still comes from
                        // KeepAlive.
                        HttpWebRequest wr = WebRequest.CreateHttp(url);
            wr.Method = "GET";
            wr.KeepAlive = true;
            // _DefaultTimeout is in milliseconds, as HttpWebRequest.Timeout expects, and covers
            // getting the response. The per-call override further down can replace it.
            wr.Timeout = _DefaultTimeout;
            // ReadWriteTimeout is the limit on each read or write of the request or response
            // stream, so it is aligned with the connect and response timeout rather than keeping
            // its own library default.
            wr.ReadWriteTimeout = wr.Timeout;
            // A zero ContinueTimeout means the request does not wait for a 100-Continue reply
            // before sending content. This matters only for requests that have a body.
            wr.ContinueTimeout = 0;
            wr.UserAgent = _UserAgent;
            wr.Accept = @"application/json";
            wr.AllowAutoRedirect = false; // all redirections must be declared in the API
            // The custom validation callback is attached to this request only when the client was
            // set up for it. Otherwise the normal certificate checks apply.
            if (_CustomCertValidation)
                wr.ServerCertificateValidationCallback = CustomCertificateValidation;
            // A null apiArgs keeps all defaults. Each nullable member overrides only its own
            // setting, so a caller can change buffering without touching timeouts.
            if (apiArgs != null) {
                // One Timeout value replaces both the response timeout and the read/write timeout.
                // For example, Timeout = 5000 gives 5000 ms for each.
                if (apiArgs.Timeout != null) {
                    wr.Timeout = apiArgs.Timeout.Value;
                    wr.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                // The buffering flags are copied only when they have a value. Disabling read
                // buffering can matter for large responses.
                if (apiArgs.AllowReadStreamBuffering != null) wr.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering != null) wr.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            // The header is added only when a value is present. When Authenticate is skipped and
            // _AuthInfo is null or empty, the request goes out without credentials.
            if (_AuthInfo?.Value != null)
                wr.Headers.Add(_AuthInfo.Header, _AuthInfo.Value);
            
            try {
                // GetResponseAsync throws a WebException for error status codes, so the code after
                // this line only runs for responses the runtime does not treat as failures.
                WebResponse response0 = await wr.GetResponseAsync().ConfigureAwait(false);
                // The cast yields null for a non-HTTP WebResponse. The using block disposes the
                // response, and with it the connection stream, once decoding returns.
                using (HttpWebResponse response = response0 as HttpWebResponse) {

                    // When the caller supplied a transfer-info object, it is filled from the
                    // response before the body is read.
                    if (apiArgs?.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);

                    // The body is decoded as BackupInfo while the response is still open inside
                    // the using block. Decoding after disposal would find the stream closed.
                    return await HandleHttpResponseAsync<BackupInfo>(response, apiArgs).ConfigureAwait(false);
                }
            }
            catch (WebException ex)
            {
                // For a protocol error, ex.Response carries the server's error response. For a
                // network failure with no response, it is null, and that null is what reaches
                // HandleHttpErrorsAsync.
                await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
                // If the error handler returns without throwing, the original WebException is
                // rethrown with its stack trace intact, so the call never ends silently.
                throw;
            }
        }
        /// <summary>
        /// Lance une maintenance
        /// </summary>
        public void ServicePostBddMaintenance(BddMaintenanceOptions opts, CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
            // This blocking POST posts a BddMaintenanceOptions body to Service/BddMaintenance and
            // returns nothing to the caller.
            string url = GetCompleteURL("Service/BddMaintenance");
            // The blocking Authenticate variant is used here, so the whole call runs on the
            // calling thread.
            if (_AuthRequestInfo != null)
                Authenticate(ct);
            
            HttpWebRequest wr = WebRequest.CreateHttp(url);
            // POST is set before any header or body work, because HttpWebRequest checks the method
            // when the request stream is opened.
            wr.Method = "POST";
            wr.KeepAlive = true;
            wr.Timeout = _DefaultTimeout;
            wr.ReadWriteTimeout = wr.Timeout;
            wr.ContinueTimeout = 0;
            wr.UserAgent = _UserAgent;
            wr.Accept = @"application/json";
            // With auto-redirect off, a redirect status reaches the handlers below as-is, in line
            // with the existing comment.
            wr.AllowAutoRedirect = false; // all redirections must be declared in the API
            if (_CustomCertValidation)
                wr.ServerCertificateValidationCallback = CustomCertificateValidation;
            if (apiArgs != null) {
                if (apiArgs.Timeout != null) {
                    wr.Timeout = apiArgs.Timeout.Value;
                    wr.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering != null) wr.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering != null) wr.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            // The header is attached before SendRequestBody, because headers cannot be changed
            // once the request stream has been opened.
            if (_AuthInfo?.Value != null)
                wr.Headers.Add(_AuthInfo.Header, _AuthInfo.Value);
            
            // Expect100Continue is a ServicePoint setting, so turning it off applies to the
            // connection shared by every request to this host, not just this one.
            wr.ServicePoint.Expect100Continue = false;
            // The body is written outside the try block, so a WebException raised while sending
            // opts propagates directly and skips HandleHttpErrors.
            SendRequestBody(wr, opts);
            try {
                // GetResponse blocks until the headers arrive or the timeout set above expires.
                using (HttpWebResponse response = wr.GetResponse() as HttpWebResponse) {

                    if (apiArgs?.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);

                    

                    // There is no result to decode, so the success path hands the response only to
                    // HandleHttpErrors for its status handling.
                    HandleHttpErrors(response);
                }
            }
            catch (WebException ex)
            {
                // Same error path as the other blocking calls: the error response, or null, goes
                // to the handler and the exception is rethrown.
                HandleHttpErrors(ex.Response as HttpWebResponse);
                throw;
            }
        }
        /// <summary>
        /// Lance une maintenance
        /// </summary>
        public async Task ServicePostBddMaintenanceAsync(BddMaintenanceOptions opts, CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
            // This is the async twin of ServicePostBddMaintenance, with the same path, body and
            // configuration.
            string url = GetCompleteURL("Service/BddMaintenance");
            // AuthenticateAsync is awaited with ConfigureAwait(false), as are all awaits in this
            // method, so continuations do not return to the caller's synchronization context.
            if (_AuthRequestInfo != null)
                await AuthenticateAsync(ct).ConfigureAwait(false);
            
            HttpWebRequest wr = WebRequest.CreateHttp(url);
            wr.Method = "POST";
            wr.KeepAlive = true;
            wr.Timeout = _DefaultTimeout;
            wr.ReadWriteTimeout = wr.Timeout;
            wr.ContinueTimeout = 0;
            wr.UserAgent = _UserAgent;
            wr.Accept = @"application/json";
            // Redirects are not followed here either.
            wr.AllowAutoRedirect = false; // all redirections must be declared in the API
            if (_CustomCertValidation)
                wr.ServerCertificateValidationCallback = CustomCertificateValidation;
            if (apiArgs != null) {
                if (apiArgs.Timeout != null) {
                    wr.Timeout = apiArgs.Timeout.Value;
                    wr.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering != null) wr.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering != null) wr.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            // Authentication has already completed at this point, so the header reflects its
            // outcome.
            if (_AuthInfo?.Value != null)
                wr.Headers.Add(_AuthInfo.Header, _AuthInfo.Value);
            
            // The Expect: 100-continue handshake is turned off before the body is sent, matching
            // the zero ContinueTimeout above.
            wr.ServicePoint.Expect100Continue = false;
            // The body is written and awaited before GetResponseAsync is called, so the request is
            // complete by the time the response is awaited.
            await SendRequestBodyAsync(wr, opts).ConfigureAwait(false);
            try {
                // A WebException from an error status lands in the catch below. A successful
                // status continues to the status check.
                WebResponse response0 = await wr.GetResponseAsync().ConfigureAwait(false);
                using (HttpWebResponse response = response0 as HttpWebResponse) {

                    if (apiArgs?.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);

                    // As in the blocking version, only status handling runs. The explicit return
                    // still leaves through the using block, so the response is disposed.
                    await HandleHttpErrorsAsync(response).ConfigureAwait(false);
                    return;
                }
            }
            catch (WebException ex)
            {
                // The error response is examined asynchronously, then the original exception is
                // rethrown.
                await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
                throw;
            }
        }
        /// <summary>
        /// Get benchmark results
        /// </summary>
        public BenchmarkResult ServiceGetBenchmark(int nbUsers = 10, int testDuration = 20, CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
            // The query arguments keep their defaults unless overridden. A plain call sends
            // nbUsers = 10 and testDuration = 20 to the endpoint; how these are encoded into the
            // URL is up to GetCompleteURL.
            QueryArg[] qry = {
                new QueryArg { Name = "nbUsers", Value = nbUsers },
                new QueryArg { Name = "testDuration", Value = testDuration },
            };

            // The path and query arguments are combined into one URL before authentication, so an
            // authentication failure throws after the URL is built and before any request exists.
            string url = GetCompleteURL("Service/Benchmark", qry);
            // The token is passed to Authenticate only. The benchmark request itself cannot be
            // cancelled through ct.
            if (_AuthRequestInfo != null)
                Authenticate(ct);

            HttpWebRequest wr = WebRequest.CreateHttp(url);
            // GET with no body, so neither Expect100Continue nor a request stream is involved.
            wr.Method = "GET";
            wr.KeepAlive = true;
            // A benchmark runs for testDuration on the server side, so a caller asking for a long
            // test may need apiArgs.Timeout above _DefaultTimeout to avoid timing out.
            wr.Timeout = _DefaultTimeout;
            wr.ReadWriteTimeout = wr.Timeout;
            wr.ContinueTimeout = 0;
            wr.UserAgent = _UserAgent;
            wr.Accept = @"application/json";
            wr.AllowAutoRedirect = false; // all redirections must be declared in the API
            if (_CustomCertValidation)
                wr.ServerCertificateValidationCallback = CustomCertificateValidation;
            if (apiArgs != null) {
                if (apiArgs.Timeout != null) {
                    wr.Timeout = apiArgs.Timeout.Value;
                    wr.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering != null) wr.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering != null) wr.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            if (_AuthInfo?.Value != null)
                wr.Headers.Add(_AuthInfo.Header, _AuthInfo.Value);
            
            try {
                // GetResponse blocks for the whole benchmark run, up to the timeout set above.
                using (HttpWebResponse response = wr.GetResponse() as HttpWebResponse) {

                    if (apiArgs?.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);

                    // The result is decoded as BenchmarkResult inside the using block, before the
                    // response is disposed.
                    return HandleHttpResponse<BenchmarkResult>(response, apiArgs);
                }
            } catch (WebException ex) {
                // A timeout or connection failure leaves ex.Response null, so the handler receives
                // null in that case before the rethrow.
                HandleHttpErrors(ex.Response as HttpWebResponse);
                throw;
            }
        }
        /// <summary>
        /// Get infos connected user
        /// </summary>
        public ConnectedUserInfos ServiceGetConnectedUser(CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
            // This endpoint takes no arguments and returns details about the authenticated user,
            // which depend on the header added below.
            string url = GetCompleteURL("Service/ConnectedUser");
            // Authentication runs before _AuthInfo is read further down, so the identity reported
            // is the one just set up.
            if (_AuthRequestInfo != null)
                Authenticate(ct);
            
            HttpWebRequest wr = WebRequest.CreateHttp(url);
            wr.Method = "GET";
            wr.KeepAlive = true;
            wr.Timeout = _DefaultTimeout;
            wr.ReadWriteTimeout = wr.Timeout;
            wr.ContinueTimeout = 0;
            wr.UserAgent = _UserAgent;
            wr.Accept = @"application/json";
            wr.AllowAutoRedirect = false; // all redirections must be declared in the API
            // The certificate callback is set per request, leaving other requests in the process
            // unaffected.
            if (_CustomCertValidation)
                wr.ServerCertificateValidationCallback = CustomCertificateValidation;
            if (apiArgs != null) {
                if (apiArgs.Timeout != null) {
                    wr.Timeout = apiArgs.Timeout.Value;
                    wr.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering != null) wr.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering != null) wr.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            // Without a header value, the server sees an unauthenticated request; how it answers
            // is left to HandleHttpResponse or the error path.
            if (_AuthInfo?.Value != null)
                wr.Headers.Add(_AuthInfo.Header, _AuthInfo.Value);
            
            try {
                // The response is disposed when the using block ends, whether decoding returns a
                // value or throws.
                using (HttpWebResponse response = wr.GetResponse() as HttpWebResponse) {

                    if (apiArgs?.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);

                    // HandleHttpResponse deserializes the body as ConnectedUserInfos, using
                    // apiArgs as its options.
                    return HandleHttpResponse<ConnectedUserInfos>(response, apiArgs);
                }
            } catch (WebException ex) {
                // Errors go through the shared handler and the WebException is rethrown unchanged.
                HandleHttpErrors(ex.Response as HttpWebResponse);
                throw;
            }
        }
        /// <summary>
        /// Get infos connected user
        /// </summary>
        public async Task<ConnectedUserInfos> ServiceGetConnectedUserAsync(CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
            // This is the async form of ServiceGetConnectedUser and builds the same URL.
            string url = GetCompleteURL("Service/ConnectedUser");
            // The token is honoured only while authenticating.
            if (_AuthRequestInfo != null)
                await AuthenticateAsync(ct).ConfigureAwait(false);
            
            HttpWebRequest wr = WebRequest.CreateHttp(url);
            wr.Method = "GET";
            wr.KeepAlive = true;
            wr.Timeout = _DefaultTimeout;
            wr.ReadWriteTimeout = wr.Timeout;
            wr.ContinueTimeout = 0;
            wr.UserAgent = _UserAgent;
            wr.Accept = @"application/json";
            wr.AllowAutoRedirect = false; // all redirections must be declared in the API
            if (_CustomCertValidation)
                wr.ServerCertificateValidationCallback = CustomCertificateValidation;
            if (apiArgs != null) {
                if (apiArgs.Timeout != null) {
                    wr.Timeout = apiArgs.Timeout.Value;
                    wr.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering != null) wr.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering != null) wr.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            // The header is copied from _AuthInfo as it stands after the awaited authentication.
            if (_AuthInfo?.Value != null)
                wr.Headers.Add(_AuthInfo.Header, _AuthInfo.Value);
            
            try {
                // Awaiting the response does not block the calling thread. An error status still
                // throws WebException.
                WebResponse response0 = await wr.GetResponseAsync().ConfigureAwait(false);
                using (HttpWebResponse response = response0 as HttpWebResponse) {

                    if (apiArgs?.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);

                    // The body is decoded asynchronously into ConnectedUserInfos before the using
                    // block disposes the response.
                    return await HandleHttpResponseAsync<ConnectedUserInfos>(response, apiArgs).ConfigureAwait(false);
                }
            }
            catch (WebException ex)
            {
                // Same async error path as the other methods in this file.
                await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
                throw;
            }
        }
        /// <summary>
        /// Get bdd infos
        /// </summary>
        public DbInfo ServiceGetDbInfos(CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
            // This call reads database information from Service/DbInfos, with no query string.
            string url = GetCompleteURL("Service/DbInfos");
            // Authentication happens only when request info has been configured.
            if (_AuthRequestInfo != null)
                Authenticate(ct);
            
            HttpWebRequest wr = WebRequest.CreateHttp(url);
            wr.Method = "GET";
            wr.KeepAlive = true;
            wr.Timeout = _DefaultTimeout;
            wr.ReadWriteTimeout = wr.Timeout;
            wr.ContinueTimeout = 0;
            wr.UserAgent = _UserAgent;
            wr.Accept = @"application/json";
            wr.AllowAutoRedirect = false; // all redirections must be declared in the API
            if (_CustomCertValidation)
                wr.ServerCertificateValidationCallback = CustomCertificateValidation;
            if (apiArgs != null) {
                if (apiArgs.Timeout != null) {
                    wr.Timeout = apiArgs.Timeout.Value;
                    wr.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering != null) wr.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering != null) wr.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            // The header is added after any apiArgs overrides; neither depends on the other.
            if (_AuthInfo?.Value != null)
                wr.Headers.Add(_AuthInfo.Header, _AuthInfo.Value);
            
            try {
                // A non-HTTP response would cast to null here and be passed on as null.
                using (HttpWebResponse response = wr.GetResponse() as HttpWebResponse) {

                    if (apiArgs?.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);

                    // The result is decoded as DbInfo.
                    return HandleHttpResponse<DbInfo>(response, apiArgs);
                }
            } catch (WebException ex) {
                // The WebException is rethrown after handling, so callers see the original failure
                // when the handler does not throw its own.
                HandleHttpErrors(ex.Response as HttpWebResponse);
                throw;
            }
        }
        /// <summary>
        /// Get bdd infos
        /// </summary>
        public async Task<DbInfo> ServiceGetDbInfosAsync(CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
            // This is the async version of ServiceGetDbInfos, with the same endpoint.
            string url = GetCompleteURL("Service/DbInfos");
            // Awaiting authentication keeps the order intact: credentials first, then the header.
            if (_AuthRequestInfo != null)
                await AuthenticateAsync(ct).ConfigureAwait(false);
            
            HttpWebRequest wr = WebRequest.CreateHttp(url);
            wr.Method = "GET";
            wr.KeepAlive = true;
            wr.Timeout = _DefaultTimeout;
            wr.ReadWriteTimeout = wr.Timeout;
            wr.ContinueTimeout = 0;
            wr.UserAgent = _UserAgent;
            wr.Accept = @"application/json";
            wr.AllowAutoRedirect = false; // all redirections must be declared in the API
            if (_CustomCertValidation)
                wr.ServerCertificateValidationCallback = CustomCertificateValidation;
            if (apiArgs != null) {
                if (apiArgs.Timeout != null) {
                    wr.Timeout = apiArgs.Timeout.Value;
                    wr.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering != null) wr.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering != null) wr.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            // An empty or null auth value means no header is added.
            if (_AuthInfo?.Value != null)
                wr.Headers.Add(_AuthInfo.Header, _AuthInfo.Value);
            
            try {
                // The WebResponse is kept as its base type first, then cast for the HTTP-specific
                // handlers.
                WebResponse response0 = await wr.GetResponseAsync().ConfigureAwait(false);
                using (HttpWebResponse response = response0 as HttpWebResponse) {

                    if (apiArgs?.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);

                    // Asynchronous decoding into DbInfo.
                    return await HandleHttpResponseAsync<DbInfo>(response, apiArgs).ConfigureAwait(false);
                }
            }
            catch (WebException ex)
            {
                // The error response, if any, is handled and the exception rethrown.
                await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
                throw;
            }
        }
        /// <summary>
        /// Get log service content
        /// </summary>
        public void ServiceGetDownloadAppLogs(ReceiveStreamCallback callback, bool gz = true, int page = 1, int pageSize = 1000, LogFilter filter = null, CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
            // Four query arguments are always sent, whatever their values: gz (default true), page
            // (default 1), pageSize (default 1000) and filter. The filter may be null;
            // GetCompleteURL decides how a null or object value is written into the URL.
            QueryArg[] qry = {
                new QueryArg { Name = "gz", Value = gz },
                new QueryArg { Name = "page", Value = page },
                new QueryArg { Name = "pageSize", Value = pageSize },
                new QueryArg { Name = "filter", Value = filter },
            };

            // Paging is done on the server through page and pageSize. For example, page = 2 with
            // pageSize = 1000 asks for the second block of 1000 entries.
            string url = GetCompleteURL("Service/DownloadAppLogs", qry);
            // The token is used only for authentication. The download itself is not cancellable
            // through it.
            if (_AuthRequestInfo != null)
                Authenticate(ct);

            HttpWebRequest wr = WebRequest.CreateHttp(url);
            wr.Method = "GET";
            wr.KeepAlive = true;
            wr.Timeout = _DefaultTimeout;
            wr.ReadWriteTimeout = wr.Timeout;
            wr.ContinueTimeout = 0;
            wr.UserAgent = _UserAgent;
            // The Accept header is the same one every call here sends. The body is not decoded by
            // this method but handed to the callback.
            wr.Accept = @"application/json";
            wr.AllowAutoRedirect = false; // all redirections must be declared in the API
            if (_CustomCertValidation)
                wr.ServerCertificateValidationCallback = CustomCertificateValidation;
            if (apiArgs != null) {
                if (apiArgs.Timeout != null) {
                    wr.Timeout = apiArgs.Timeout.Value;
                    wr.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering != null) wr.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                // With a large log, turning off read buffering through apiArgs lets the stream be
                // read without the runtime buffering the whole body first.
                if (apiArgs.AllowWriteStreamBuffering != null) wr.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            if (_AuthInfo?.Value != null)
                wr.Headers.Add(_AuthInfo.Header, _AuthInfo.Value);
            
            try {
                // The response is held open only for the duration of the using block.
                using (HttpWebResponse response = wr.GetResponse() as HttpWebResponse) {

                    if (apiArgs?.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);

                    // The callback is reached through HandleHttpResponseStream while the response
                    // is still open. Any stream it gets from the response is usable only until
                    // that helper returns, because the response is disposed right after.
                    HandleHttpResponseStream(response, callback, apiArgs);
                }
            } catch (WebException ex) {
                // Failures, including HTTP error statuses, go to the error handler and are
                // rethrown, so the callback is not invoked for them.
                HandleHttpErrors(ex.Response as HttpWebResponse);
                throw;
            }
        }
        /// <summary>
        /// Get log service content
        /// </summary>
        public async Task ServiceGetDownloadAppLogsAsync(ReceiveStreamAsyncCallback callback, bool gz = true, int page = 1, int pageSize = 1000, LogFilter filter = null, CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
            // Same query arguments and defaults as the blocking download, passed in the same
            // order.
            QueryArg[] qry = {
                new QueryArg { Name = "gz", Value = gz },
                new QueryArg { Name = "page", Value = page },
                new QueryArg { Name = "pageSize", Value = pageSize },
                new QueryArg { Name = "filter", Value = filter },
            };

            // The async variant takes a ReceiveStreamAsyncCallback so the caller can consume the
            // stream with awaits.
            string url = GetCompleteURL("Service/DownloadAppLogs", qry);
            // Authentication is awaited before the request is built.
            if (_AuthRequestInfo != null)
                await AuthenticateAsync(ct).ConfigureAwait(false);
            
            HttpWebRequest wr = WebRequest.CreateHttp(url);
            wr.Method = "GET";
            wr.KeepAlive = true;
            wr.Timeout = _DefaultTimeout;
            wr.ReadWriteTimeout = wr.Timeout;
            wr.ContinueTimeout = 0;
            wr.UserAgent = _UserAgent;
            wr.Accept = @"application/json";
            wr.AllowAutoRedirect = false; // all redirections must be declared in the API
            if (_CustomCertValidation)
                wr.ServerCertificateValidationCallback = CustomCertificateValidation;
            if (apiArgs != null) {
                if (apiArgs.Timeout != null) {
                    wr.Timeout = apiArgs.Timeout.Value;
                    wr.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering != null) wr.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering != null) wr.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            // The credentials header is added after authentication, as in every other method here.
            if (_AuthInfo?.Value != null)
                wr.Headers.Add(_AuthInfo.Header, _AuthInfo.Value);
            
            try {
                // Awaiting here returns once response headers arrive. The body is read later,
                // through the callback.
                WebResponse response0 = await wr.GetResponseAsync().ConfigureAwait(false);
                using (HttpWebResponse response = response0 as HttpWebResponse) {

                    if (apiArgs?.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);

                    // Awaiting the stream handler means the response stays open until the async
                    // callback has finished reading. The return that follows still disposes it on
                    // the way out.
                    await HandleHttpResponseStreamAsync(response, callback, apiArgs).ConfigureAwait(false);
                    return;
                }
            }
            catch (WebException ex)
            {
                // A failed download is routed through the async error handler and then rethrown.
                await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
                throw;
            }
        }
        /// <summary>
        /// Get service identity
        /// </summary>
        public ServiceIdentity ServiceGetIdentity(CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
            // This call returns the service's identity and takes no query arguments.
            string url = GetCompleteURL("Service/Identity");
            // Authentication is blocking here, consistent with the rest of the method.
            if (_AuthRequestInfo != null)
                Authenticate(ct);
            
            HttpWebRequest wr = WebRequest.CreateHttp(url);
            wr.Method = "GET";
            wr.KeepAlive = true;
            wr.Timeout = _DefaultTimeout;
            wr.ReadWriteTimeout = wr.Timeout;
            wr.ContinueTimeout = 0;
            wr.UserAgent = _UserAgent;
            wr.Accept = @"application/json";
            wr.AllowAutoRedirect = false; // all redirections must be declared in the API
            if (_CustomCertValidation)
                wr.ServerCertificateValidationCallback = CustomCertificateValidation;
            if (apiArgs != null) {
                if (apiArgs.Timeout != null) {
                    wr.Timeout = apiArgs.Timeout.Value;
                    wr.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering != null) wr.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering != null) wr.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            // The header is attached only when a value exists.
            if (_AuthInfo?.Value != null)
                wr.Headers.Add(_AuthInfo.Header, _AuthInfo.Value);
            
            try {
                // GetResponse blocks; an error status skips to the catch block.
                using (HttpWebResponse response = wr.GetResponse() as HttpWebResponse) {

                    if (apiArgs?.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);

                    // The result is decoded as ServiceIdentity inside the using block.
                    return HandleHttpResponse<ServiceIdentity>(response, apiArgs);
                }
            } catch (WebException ex) {
                // The handler sees the error response, or null on a transport failure, before the
                // rethrow.
                HandleHttpErrors(ex.Response as HttpWebResponse);
                throw;
            }
        }
        /// <summary>
        /// Get service identity
        /// </summary>
        public async Task<ServiceIdentity> ServiceGetIdentityAsync(CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
            // This is the async version of ServiceGetIdentity, with the same endpoint.
            string url = GetCompleteURL("Service/Identity");
            // Authentication completes before the request exists.
            if (_AuthRequestInfo != null)
                await AuthenticateAsync(ct).ConfigureAwait(false);
            
            HttpWebRequest wr = WebRequest.CreateHttp(url);
            wr.Method = "GET";
            wr.KeepAlive = true;
            wr.Timeout = _DefaultTimeout;
            wr.ReadWriteTimeout = wr.Timeout;
            wr.ContinueTimeout = 0;
            wr.UserAgent = _UserAgent;
            wr.Accept = @"application/json";
            wr.AllowAutoRedirect = false; // all redirections must be declared in the API
            if (_CustomCertValidation)
                wr.ServerCertificateValidationCallback = CustomCertificateValidation;
            if (apiArgs != null) {
                if (apiArgs.Timeout != null) {
                    wr.Timeout = apiArgs.Timeout.Value;
                    wr.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering != null) wr.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering != null) wr.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            // The auth header is read after the awaited authentication.
            if (_AuthInfo?.Value != null)
                wr.Headers.Add(_AuthInfo.Header, _AuthInfo.Value);
            
            try {
                // No token is passed to GetResponseAsync, so only the timeouts bound this wait.
                WebResponse response0 = await wr.GetResponseAsync().ConfigureAwait(false);
                using (HttpWebResponse response = response0 as HttpWebResponse) {

                    if (apiArgs?.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);

                    // The body is decoded as ServiceIdentity while the response is open.
                    return await HandleHttpResponseAsync<ServiceIdentity>(response, apiArgs).ConfigureAwait(false);
                }
            }
            catch (WebException ex)
            {
                // The error is handled asynchronously, then rethrown.
                await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
                throw;
            }
        }
        #endregion RestServiceApi
    }
}
