/*
 * Wraps HTTP endpoints under the App/ and Service/ routes as methods on the partial ClientCore,
 * most of them in blocking and Task-based pairs that repeat the same request setup. Each call
 * builds its URL with GetCompleteURL, authenticates first when _AuthRequestInfo is set, configures
 * a new HttpWebRequest from instance defaults and optional RestJsonApiArgs overrides, then
 * attaches the header held in _AuthInfo. POST calls write their argument with SendRequestBody
 * before asking for the response. A response goes through FillTransferInfo when the caller asked
 * for it, then to HandleHttpResponse for typed results or to HandleHttpErrors for calls with no
 * result, and a WebException is routed to the error handler and rethrown.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;

using WebPush;
using TemplateObjet.API;
using ApiPolaris.CommonApi.Models;
using ApiPolaris.Core.Models;

#pragma warning disable CS1591

namespace solsaVex.ClientApi.Core
{

    public partial class ClientCore : RepClient.Api.IApiClient, IDisposable
    {

    #region ApiPolaris.CommonApi.Controllers.AppController
        
        /// <summary>
        /// Blocking GET of App/CurrentEndpointInfo whose body is turned into a CurrentEndpointInfo
        /// by HandleHttpResponse. The cancellation token is only handed to Authenticate; the HTTP
        /// exchange below does not observe it.
        /// </summary>
        public ApiPolaris.Core.Models.CurrentEndpointInfo AppGetCurrentEndpointInfo(CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
		    // The endpoint takes no query arguments, so null is passed instead of a QueryArg
		    // array.
		    string url = GetCompleteURL("App/CurrentEndpointInfo", null);
		    
		    // Authentication runs before _AuthInfo is read further down, so the request carries
		    // whatever _AuthInfo holds after this step.
		    if (_AuthRequestInfo != null)
		        Authenticate(ct);

		    // A fresh request object is built on each call, so the per-call overrides applied
		    // below never carry over to later calls.
		    var request = WebRequest.CreateHttp(url);
		    request.Method = "GET";
		    // Keep-alive lets the underlying connection be reused by later calls to the same host.
		    request.KeepAlive = true;
            // The instance default applies first; a Timeout in apiArgs replaces it below.
            request.Timeout = _DefaultTimeout;
            // The read/write timeout is tied to the same value, so a slow body read is bounded
            // like the initial wait.
            request.ReadWriteTimeout = request.Timeout;
            // Zero means no wait for a 100-Continue reply before any body is sent.
            request.ContinueTimeout = 0;
            request.UserAgent = _UserAgent;
		    request.Accept = "application/json";
		    // Redirects are not followed, so a redirect status comes back from GetResponse as an
		    // ordinary response instead of a new request to another URL.
		    request.AllowAutoRedirect = false;
		    // The custom validation callback is set on this request only when the instance flag
		    // asks for it; otherwise default certificate checks apply.
		    if (_CustomCertValidation)
                request.ServerCertificateValidationCallback = CustomCertificateValidation;
            
		    // Each override is applied only when its nullable value is set. Example: with
		    // _DefaultTimeout at 100000 and apiArgs.Timeout at 5000, both Timeout and
		    // ReadWriteTimeout end up at 5000, while unset buffering flags keep their defaults.
		    if (apiArgs != null) {
		        if (apiArgs.Timeout != null) {
		            request.Timeout = apiArgs.Timeout.Value;
                    request.ReadWriteTimeout = apiArgs.Timeout.Value;
		        }
		        if (apiArgs.AllowReadStreamBuffering != null)
		            request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
		        if (apiArgs.AllowWriteStreamBuffering != null)
		            request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
		    }

		    // _AuthInfo is copied into a local once, so the null checks and the header values
		    // below all come from the same object even if the field is replaced meanwhile.
		    var auth = _AuthInfo;
            // The header is added only when both the info object and its value exist; a null Value
            // sends the request with no auth header.
            if (auth != null && auth.Value != null)
                request.Headers.Add(auth.Header, auth.Value);
		    
		    // Only the response exchange sits inside the try; failures during setup above are not
		    // routed through HandleHttpErrors.
		    try {
		        // A response that is not an HttpWebResponse becomes null through the as-cast; the
		        // using block disposes the response after it has been handled.
		        using (var response = request.GetResponse() as HttpWebResponse) {
                    // Transfer details are recorded before handling, so they are kept even if
                    // HandleHttpResponse then throws.
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);
                    // The return sits inside the using, so the response is disposed only after the
                    // handler has finished reading it.
                    return HandleHttpResponse<ApiPolaris.Core.Models.CurrentEndpointInfo>(response, apiArgs);
                }
		    }
		    catch (WebException ex) {
		        // GetResponse throws WebException for error statuses; ex.Response is null when no
		        // response arrived at all, and that null is passed on as is.
		        HandleHttpErrors(ex.Response as HttpWebResponse);
		        // A bare throw keeps the original stack trace; it is reached only when
		        // HandleHttpErrors returns without throwing.
		        throw;
		    }
		}
		
		/// <summary>
		/// Task-based twin of AppGetCurrentEndpointInfo with the same setup, awaiting
		/// authentication, the response and its handling.
		/// </summary>
		public async Task<ApiPolaris.Core.Models.CurrentEndpointInfo> AppGetCurrentEndpointInfoAsync(CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
		    string url = GetCompleteURL("App/CurrentEndpointInfo", null);
		    
		    // Awaited before the request is built, keeping the same order as the blocking version.
		    if (_AuthRequestInfo != null)
		        await AuthenticateAsync(ct).ConfigureAwait(false);

		    var request = WebRequest.CreateHttp(url);
		    request.Method = "GET";
		    request.KeepAlive = true;
            request.Timeout = _DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = _UserAgent;
		    request.Accept = "application/json";
		    request.AllowAutoRedirect = false;
		    if (_CustomCertValidation)
                request.ServerCertificateValidationCallback = CustomCertificateValidation;
            
		    if (apiArgs != null) {
		        if (apiArgs.Timeout != null) {
		            request.Timeout = apiArgs.Timeout.Value;
                    request.ReadWriteTimeout = apiArgs.Timeout.Value;
		        }
		        if (apiArgs.AllowReadStreamBuffering != null)
		            request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
		        if (apiArgs.AllowWriteStreamBuffering != null)
		            request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
		    }

		    var auth = _AuthInfo;
            if (auth != null && auth.Value != null)
                request.Headers.Add(auth.Header, auth.Value);
		    
		    try {
		        // ConfigureAwait(false) lets continuations run without returning to the caller's
		        // synchronization context.
		        using (var response = await request.GetResponseAsync().ConfigureAwait(false) as HttpWebResponse) {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);
                    return await HandleHttpResponseAsync<ApiPolaris.Core.Models.CurrentEndpointInfo>(response, apiArgs).ConfigureAwait(false);
                }
		    }
		    catch (WebException ex) {
		        // The async error handler is awaited before rethrowing, so its work is done before
		        // the exception leaves.
		        await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
		        throw;
		    }
		}
		/// <summary>
		/// Blocking GET of App/Notifications, returning the notification list built by
		/// HandleHttpResponse from the JSON body.
		/// </summary>
		public List<RepDaemon.WebService2.WebServiceSession.Notification> AppGetNotifications(CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
		    string url = GetCompleteURL("App/Notifications", null);
		    
		    if (_AuthRequestInfo != null)
		        Authenticate(ct);

		    var request = WebRequest.CreateHttp(url);
		    request.Method = "GET";
		    request.KeepAlive = true;
            request.Timeout = _DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = _UserAgent;
		    request.Accept = "application/json";
		    request.AllowAutoRedirect = false;
		    if (_CustomCertValidation)
                request.ServerCertificateValidationCallback = CustomCertificateValidation;
            
		    if (apiArgs != null) {
		        if (apiArgs.Timeout != null) {
		            request.Timeout = apiArgs.Timeout.Value;
                    request.ReadWriteTimeout = apiArgs.Timeout.Value;
		        }
		        if (apiArgs.AllowReadStreamBuffering != null)
		            request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
		        if (apiArgs.AllowWriteStreamBuffering != null)
		            request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
		    }

		    var auth = _AuthInfo;
            if (auth != null && auth.Value != null)
                request.Headers.Add(auth.Header, auth.Value);
		    
		    try {
		        using (var response = request.GetResponse() as HttpWebResponse) {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);
                    // The generic argument picks the shape of the result; the JSON body is
                    // expected to hold a list of Notification objects.
                    return HandleHttpResponse<List<RepDaemon.WebService2.WebServiceSession.Notification>>(response, apiArgs);
                }
		    }
		    catch (WebException ex) {
		        HandleHttpErrors(ex.Response as HttpWebResponse);
		        throw;
		    }
		}
		
		/// <summary>
		/// Task-based twin of AppGetNotifications with the same request setup and error path.
		/// </summary>
		public async Task<List<RepDaemon.WebService2.WebServiceSession.Notification>> AppGetNotificationsAsync(CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
		    string url = GetCompleteURL("App/Notifications", null);
		    
		    if (_AuthRequestInfo != null)
		        await AuthenticateAsync(ct).ConfigureAwait(false);

		    var request = WebRequest.CreateHttp(url);
		    request.Method = "GET";
		    request.KeepAlive = true;
            request.Timeout = _DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = _UserAgent;
		    request.Accept = "application/json";
		    request.AllowAutoRedirect = false;
		    if (_CustomCertValidation)
                request.ServerCertificateValidationCallback = CustomCertificateValidation;
            
		    if (apiArgs != null) {
		        if (apiArgs.Timeout != null) {
		            request.Timeout = apiArgs.Timeout.Value;
                    request.ReadWriteTimeout = apiArgs.Timeout.Value;
		        }
		        if (apiArgs.AllowReadStreamBuffering != null)
		            request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
		        if (apiArgs.AllowWriteStreamBuffering != null)
		            request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
		    }

		    var auth = _AuthInfo;
            if (auth != null && auth.Value != null)
                request.Headers.Add(auth.Header, auth.Value);
		    
		    try {
		        using (var response = await request.GetResponseAsync().ConfigureAwait(false) as HttpWebResponse) {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);
                    return await HandleHttpResponseAsync<List<RepDaemon.WebService2.WebServiceSession.Notification>>(response, apiArgs).ConfigureAwait(false);
                }
		    }
		    catch (WebException ex) {
		        await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
		        throw;
		    }
		}
		/// <summary>
		/// Blocking POST of a push subscription to App/PushSubscription; the call returns nothing
		/// and only checks the response status.
		/// </summary>
		public void AppPostPushSubscription(WebPush.PushSubscription subscription, CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
		    string url = GetCompleteURL("App/PushSubscription", null);
		    
		    if (_AuthRequestInfo != null)
		        Authenticate(ct);

		    var request = WebRequest.CreateHttp(url);
		    request.Method = "POST";
		    request.KeepAlive = true;
            request.Timeout = _DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = _UserAgent;
		    request.Accept = "application/json";
		    request.AllowAutoRedirect = false;
		    if (_CustomCertValidation)
                request.ServerCertificateValidationCallback = CustomCertificateValidation;
            
		    if (apiArgs != null) {
		        if (apiArgs.Timeout != null) {
		            request.Timeout = apiArgs.Timeout.Value;
                    request.ReadWriteTimeout = apiArgs.Timeout.Value;
		        }
		        if (apiArgs.AllowReadStreamBuffering != null)
		            request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
		        if (apiArgs.AllowWriteStreamBuffering != null)
		            request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
		    }

		    var auth = _AuthInfo;
            if (auth != null && auth.Value != null)
                request.Headers.Add(auth.Header, auth.Value);
		    
            // Expect100Continue is set on the shared ServicePoint before the body goes out, so the
            // body is sent without first waiting for a 100 reply; the setting applies to that
            // service point, not just this request.
            request.ServicePoint.Expect100Continue = false;
            // The body is written outside the try, so a failure while sending it reaches the
            // caller directly instead of passing through HandleHttpErrors.
            SendRequestBody(request, subscription);
		    
		    try {
		        using (var response = request.GetResponse() as HttpWebResponse) {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);
                    // With no result to read, the successful response is still handed to
                    // HandleHttpErrors so its status is checked.
                    HandleHttpErrors(response);
                }
		    }
		    catch (WebException ex) {
		        HandleHttpErrors(ex.Response as HttpWebResponse);
		        throw;
		    }
		}
		
		/// <summary>
		/// Task-based twin of AppPostPushSubscription; the body write and the status check are both
		/// awaited.
		/// </summary>
		public async Task AppPostPushSubscriptionAsync(WebPush.PushSubscription subscription, CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
		    string url = GetCompleteURL("App/PushSubscription", null);
		    
		    if (_AuthRequestInfo != null)
		        await AuthenticateAsync(ct).ConfigureAwait(false);

		    var request = WebRequest.CreateHttp(url);
		    request.Method = "POST";
		    request.KeepAlive = true;
            request.Timeout = _DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = _UserAgent;
		    request.Accept = "application/json";
		    request.AllowAutoRedirect = false;
		    if (_CustomCertValidation)
                request.ServerCertificateValidationCallback = CustomCertificateValidation;
            
		    if (apiArgs != null) {
		        if (apiArgs.Timeout != null) {
		            request.Timeout = apiArgs.Timeout.Value;
                    request.ReadWriteTimeout = apiArgs.Timeout.Value;
		        }
		        if (apiArgs.AllowReadStreamBuffering != null)
		            request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
		        if (apiArgs.AllowWriteStreamBuffering != null)
		            request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
		    }

		    var auth = _AuthInfo;
            if (auth != null && auth.Value != null)
                request.Headers.Add(auth.Header, auth.Value);
		    
            request.ServicePoint.Expect100Continue = false;
            // Awaited before GetResponseAsync, so the request body is finished before the response
            // is requested.
            await SendRequestBodyAsync(request, subscription).ConfigureAwait(false);
		    
		    try {
		        using (var response = await request.GetResponseAsync().ConfigureAwait(false) as HttpWebResponse) {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);
                    // As in the blocking version, a non-throwing response still goes through the
                    // status check.
                    await HandleHttpErrorsAsync(response).ConfigureAwait(false);
                }
		    }
		    catch (WebException ex) {
		        await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
		        throw;
		    }
		}
		/// <summary>
		/// Blocking GET of App/SharedKeyProof for the given guid; the method returns nothing, so
		/// any body is not deserialized and only the status is checked.
		/// </summary>
		public void AppGetSharedKeyProof(string guid, CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
		    // The guid travels as a single query argument built into the URL by GetCompleteURL.
		    var qargs = new QueryArg[] { 
		        new QueryArg { Name = "guid", Value = guid }
		    };
		    string url = GetCompleteURL("App/SharedKeyProof", qargs);
		    
		    if (_AuthRequestInfo != null)
		        Authenticate(ct);

		    var request = WebRequest.CreateHttp(url);
		    request.Method = "GET";
		    request.KeepAlive = true;
            request.Timeout = _DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = _UserAgent;
		    request.Accept = "application/json";
		    request.AllowAutoRedirect = false;
		    if (_CustomCertValidation)
                request.ServerCertificateValidationCallback = CustomCertificateValidation;
            
		    if (apiArgs != null) {
		        if (apiArgs.Timeout != null) {
		            request.Timeout = apiArgs.Timeout.Value;
                    request.ReadWriteTimeout = apiArgs.Timeout.Value;
		        }
		        if (apiArgs.AllowReadStreamBuffering != null)
		            request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
		        if (apiArgs.AllowWriteStreamBuffering != null)
		            request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
		    }

		    var auth = _AuthInfo;
            if (auth != null && auth.Value != null)
                request.Headers.Add(auth.Header, auth.Value);
		    
		    try {
		        using (var response = request.GetResponse() as HttpWebResponse) {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);
                    // Handles the status of a successful response since no result is returned to
                    // the caller.
                    HandleHttpErrors(response);
                }
		    }
		    catch (WebException ex) {
		        HandleHttpErrors(ex.Response as HttpWebResponse);
		        throw;
		    }
		}
		
		/// <summary>
		/// Task-based twin of AppGetSharedKeyProof with the same query argument and status check.
		/// </summary>
		public async Task AppGetSharedKeyProofAsync(string guid, CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
		    var qargs = new QueryArg[] { 
		        new QueryArg { Name = "guid", Value = guid }
		    };
		    string url = GetCompleteURL("App/SharedKeyProof", qargs);
		    
		    if (_AuthRequestInfo != null)
		        await AuthenticateAsync(ct).ConfigureAwait(false);

		    var request = WebRequest.CreateHttp(url);
		    request.Method = "GET";
		    request.KeepAlive = true;
            request.Timeout = _DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = _UserAgent;
		    request.Accept = "application/json";
		    request.AllowAutoRedirect = false;
		    if (_CustomCertValidation)
                request.ServerCertificateValidationCallback = CustomCertificateValidation;
            
		    if (apiArgs != null) {
		        if (apiArgs.Timeout != null) {
		            request.Timeout = apiArgs.Timeout.Value;
                    request.ReadWriteTimeout = apiArgs.Timeout.Value;
		        }
		        if (apiArgs.AllowReadStreamBuffering != null)
		            request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
		        if (apiArgs.AllowWriteStreamBuffering != null)
		            request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
		    }

		    var auth = _AuthInfo;
            if (auth != null && auth.Value != null)
                request.Headers.Add(auth.Header, auth.Value);
		    
		    try {
		        using (var response = await request.GetResponseAsync().ConfigureAwait(false) as HttpWebResponse) {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);
                    await HandleHttpErrorsAsync(response).ConfigureAwait(false);
                }
		    }
		    catch (WebException ex) {
		        await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
		        throw;
		    }
		}
    #endregion

    #region ApiPolaris.CommonApi.Controllers.ServiceController

        /// <summary>
        /// Blocking GET of one page of application logs from Service/AppLogs, deserialized into
        /// PagedLogsResults.
        /// </summary>
        public ApiPolaris.CommonApi.Models.PagedLogsResults ServiceGetAppLogs(int page = 1, int pageSize = 1000, ApiPolaris.Core.Models.LogFilter filter = null, CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
		    // All three values are always passed to GetCompleteURL, defaults included. Example:
		    // ServiceGetAppLogs(page: 2) passes page=2, pageSize=1000 and filter=null.
		    var qargs = new QueryArg[] { 
		        new QueryArg { Name = "page", Value = page },
		        new QueryArg { Name = "pageSize", Value = pageSize },
		        new QueryArg { Name = "filter", Value = filter }
		    };
		    string url = GetCompleteURL("Service/AppLogs", qargs);
		    
		    if (_AuthRequestInfo != null)
		        Authenticate(ct);

		    var request = WebRequest.CreateHttp(url);
		    request.Method = "GET";
		    request.KeepAlive = true;
            request.Timeout = _DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = _UserAgent;
		    request.Accept = "application/json";
		    request.AllowAutoRedirect = false;
		    if (_CustomCertValidation)
                request.ServerCertificateValidationCallback = CustomCertificateValidation;
            
		    if (apiArgs != null) {
		        if (apiArgs.Timeout != null) {
		            request.Timeout = apiArgs.Timeout.Value;
                    request.ReadWriteTimeout = apiArgs.Timeout.Value;
		        }
		        if (apiArgs.AllowReadStreamBuffering != null)
		            request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
		        if (apiArgs.AllowWriteStreamBuffering != null)
		            request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
		    }

		    var auth = _AuthInfo;
            if (auth != null && auth.Value != null)
                request.Headers.Add(auth.Header, auth.Value);
		    
		    try {
		        using (var response = request.GetResponse() as HttpWebResponse) {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);
                    // The paged result type comes straight from the JSON body through
                    // HandleHttpResponse.
                    return HandleHttpResponse<ApiPolaris.CommonApi.Models.PagedLogsResults>(response, apiArgs);
                }
		    }
		    catch (WebException ex) {
		        HandleHttpErrors(ex.Response as HttpWebResponse);
		        throw;
		    }
		}
		
		/// <summary>
		/// Task-based twin of ServiceGetAppLogs with the same defaults, query arguments and error
		/// path.
		/// </summary>
		public async Task<ApiPolaris.CommonApi.Models.PagedLogsResults> ServiceGetAppLogsAsync(int page = 1, int pageSize = 1000, ApiPolaris.Core.Models.LogFilter filter = null, CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
		    var qargs = new QueryArg[] { 
		        new QueryArg { Name = "page", Value = page },
		        new QueryArg { Name = "pageSize", Value = pageSize },
		        new QueryArg { Name = "filter", Value = filter }
		    };
		    string url = GetCompleteURL("Service/AppLogs", qargs);
		    
		    if (_AuthRequestInfo != null)
		        await AuthenticateAsync(ct).ConfigureAwait(false);

		    var request = WebRequest.CreateHttp(url);
		    request.Method = "GET";
		    request.KeepAlive = true;
            request.Timeout = _DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = _UserAgent;
		    request.Accept = "application/json";
		    request.AllowAutoRedirect = false;
		    if (_CustomCertValidation)
                request.ServerCertificateValidationCallback = CustomCertificateValidation;
            
		    if (apiArgs != null) {
		        if (apiArgs.Timeout != null) {
		            request.Timeout = apiArgs.Timeout.Value;
                    request.ReadWriteTimeout = apiArgs.Timeout.Value;
		        }
		        if (apiArgs.AllowReadStreamBuffering != null)
		            request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
		        if (apiArgs.AllowWriteStreamBuffering != null)
		            request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
		    }

		    var auth = _AuthInfo;
            if (auth != null && auth.Value != null)
                request.Headers.Add(auth.Header, auth.Value);
		    
		    try {
		        using (var response = await request.GetResponseAsync().ConfigureAwait(false) as HttpWebResponse) {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);
                    return await HandleHttpResponseAsync<ApiPolaris.CommonApi.Models.PagedLogsResults>(response, apiArgs).ConfigureAwait(false);
                }
		    }
		    catch (WebException ex) {
		        await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
		        throw;
		    }
		}
		/// <summary>
		/// Blocking POST of backup options to Service/BddBackup, returning the BackupInfo that the
		/// server sends back.
		/// </summary>
		public ApiPolaris.Core.Models.BackupInfo ServicePostBddBackup(ApiPolaris.Core.Models.BackupOptions options, CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
		    string url = GetCompleteURL("Service/BddBackup", null);
		    
		    if (_AuthRequestInfo != null)
		        Authenticate(ct);

		    var request = WebRequest.CreateHttp(url);
		    request.Method = "POST";
		    request.KeepAlive = true;
            request.Timeout = _DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = _UserAgent;
		    request.Accept = "application/json";
		    request.AllowAutoRedirect = false;
		    if (_CustomCertValidation)
                request.ServerCertificateValidationCallback = CustomCertificateValidation;
            
		    if (apiArgs != null) {
		        if (apiArgs.Timeout != null) {
		            request.Timeout = apiArgs.Timeout.Value;
                    request.ReadWriteTimeout = apiArgs.Timeout.Value;
		        }
		        if (apiArgs.AllowReadStreamBuffering != null)
		            request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
		        if (apiArgs.AllowWriteStreamBuffering != null)
		            request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
		    }

		    var auth = _AuthInfo;
            if (auth != null && auth.Value != null)
                request.Headers.Add(auth.Header, auth.Value);
		    
            // Disabled before the options are written, as in the other POST calls, so the body is
            // sent without waiting for a 100 reply.
            request.ServicePoint.Expect100Continue = false;
            // The options object is written as the request body before GetResponse; failures here
            // are not caught by the WebException handler below.
            SendRequestBody(request, options);
		    
		    try {
		        using (var response = request.GetResponse() as HttpWebResponse) {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);
                    // Unlike the push-subscription POST, this call reads a typed result from the
                    // response body.
                    return HandleHttpResponse<ApiPolaris.Core.Models.BackupInfo>(response, apiArgs);
                }
		    }
		    catch (WebException ex) {
		        HandleHttpErrors(ex.Response as HttpWebResponse);
		        throw;
		    }
		}
		
		/// <summary>
		/// Task-based twin of ServicePostBddBackup; the body write, response and deserialization
		/// are all awaited.
		/// </summary>
		public async Task<ApiPolaris.Core.Models.BackupInfo> ServicePostBddBackupAsync(ApiPolaris.Core.Models.BackupOptions options, CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
		    string url = GetCompleteURL("Service/BddBackup", null);
		    
		    if (_AuthRequestInfo != null)
		        await AuthenticateAsync(ct).ConfigureAwait(false);

		    var request = WebRequest.CreateHttp(url);
		    request.Method = "POST";
		    request.KeepAlive = true;
            request.Timeout = _DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = _UserAgent;
		    request.Accept = "application/json";
		    request.AllowAutoRedirect = false;
		    if (_CustomCertValidation)
                request.ServerCertificateValidationCallback = CustomCertificateValidation;
            
		    if (apiArgs != null) {
		        if (apiArgs.Timeout != null) {
		            request.Timeout = apiArgs.Timeout.Value;
                    request.ReadWriteTimeout = apiArgs.Timeout.Value;
		        }
		        if (apiArgs.AllowReadStreamBuffering != null)
		            request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
		        if (apiArgs.AllowWriteStreamBuffering != null)
		            request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
		    }

		    var auth = _AuthInfo;
            if (auth != null && auth.Value != null)
                request.Headers.Add(auth.Header, auth.Value);
		    
            request.ServicePoint.Expect100Continue = false;
            // Awaited before requesting the response, so the body is fully written first.
            await SendRequestBodyAsync(request, options).ConfigureAwait(false);
		    
		    try {
		        using (var response = await request.GetResponseAsync().ConfigureAwait(false) as HttpWebResponse) {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);
                    return await HandleHttpResponseAsync<ApiPolaris.Core.Models.BackupInfo>(response, apiArgs).ConfigureAwait(false);
                }
		    }
		    catch (WebException ex) {
		        await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
		        throw;
		    }
		}
		/// <summary>
		/// Blocking GET of Service/BddCurrentBackup with no query arguments and no body, returning
		/// the BackupInfo read from the response.
		/// </summary>
		public ApiPolaris.Core.Models.BackupInfo ServiceGetBddCurrentBackup(CancellationToken ct = default(CancellationToken), RestJsonApiArgs apiArgs = null)
        {
		    string url = GetCompleteURL("Service/BddCurrentBackup", null);
		    
		    if (_AuthRequestInfo != null)
		        Authenticate(ct);

		    var request = WebRequest.CreateHttp(url);
		    request.Method = "GET";
		    request.KeepAlive = true;
            request.Timeout = _DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = _UserAgent;
		    request.Accept = "application/json";
		    request.AllowAutoRedirect = false;
		    if (_CustomCertValidation)
                request.ServerCertificateValidationCallback = CustomCertificateValidation;
            
		    if (apiArgs != null) {
		        if (apiArgs.Timeout != null) {
		            request.Timeout = apiArgs.Timeout.Value;
                    request.ReadWriteTimeout = apiArgs.Timeout.Value;
		        }
		        if (apiArgs.AllowReadStreamBuffering != null)
		            request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
		        if (apiArgs.AllowWriteStreamBuffering != null)
		            request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
		    }

		    var auth = _AuthInfo;
            if (auth != null && auth.Value != null)
                request.Headers.Add(auth.Header, auth.Value);
		    
		    try {
		        using (var response = request.GetResponse() as HttpWebResponse) {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, response);
                    // The BackupInfo is built from the response body before the using block
                    // disposes the response.
                    return HandleHttpResponse<ApiPolaris.Core.Models.BackupInfo>(response, apiArgs);
                }
		    }
		    catch (WebException ex) {
		        // The error response, or null when none arrived, goes to HandleHttpErrors before
		        // the original exception is rethrown.
		        HandleHttpErrors(ex.Response as HttpWebResponse);
		        throw;
		    }
		}

    #endregion

    }

}
