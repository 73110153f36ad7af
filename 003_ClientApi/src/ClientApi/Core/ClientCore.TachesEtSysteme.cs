/*
 * Calls the server's Service endpoints (process info, QR code image, SSL redirect address, cron
 * task runs, system information and system usage) through the partial ClientCore, mostly as
 * synchronous and asynchronous pairs. Each method builds its URL with GetCompleteURL, calls
 * Authenticate first when _AuthRequestInfo is set, and then creates an HttpWebRequest with the
 * same defaults: _DefaultTimeout, _UserAgent, a JSON Accept header, redirects off and an optional
 * certificate callback. RestJsonApiArgs can then override the timeouts and buffering, and
 * _AuthInfo supplies an auth header. Replies go to a handler chosen by return kind: typed JSON,
 * string, stream callback or status check only. A WebException is passed to HandleHttpErrors and
 * then rethrown.
 */
#pragma warning disable 1591
#region Using Directives
using ApiPolaris.Core.Models;
using ralrifen_Systeme.Utilitaire;
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using TemplateObjet.API;
#endregion

namespace solsaVex.ClientApi.Core {
  public partial class ClientCore : RepClient.Api.IApiClient, System.IDisposable {
    #region /Service/ProcessInfo (GET)
    /// <summary>
    /// Sends GET Service/ProcessInfo with the id as a query argument and turns the reply into a
    /// ProcessInfo through HandleHttpResponse&lt;ProcessInfo&gt;. The token ct is passed only to
    /// Authenticate and is not tied to the web request itself.
    /// </summary>
    public ProcessInfo ServiceGetProcessInfo(ulong id, CancellationToken ct = default, RestJsonApiArgs apiArgs = null) {
      // The id goes into the query list as a boxed ulong, and GetCompleteURL turns it into text.
      // For example, id 42 is sent as an id entry with value 42.
      QueryArg[] queryArgs = new QueryArg[] {
          new QueryArg() { Name = "id", Value = id }
      };
      // The URL is built before authentication, so the query string does not depend on anything
      // Authenticate changes.
      var url = this.GetCompleteURL("Service/ProcessInfo", queryArgs);
      // Authentication runs before the request is built and before _AuthInfo is read below, so any
      // value that call stores there is used by this same request.
      if (_AuthRequestInfo != null)
        Authenticate(ct);

      // WebRequest.CreateHttp returns an HttpWebRequest typed as such, so the cast keeps access to
      // the HTTP-only properties set below.
      var request = (HttpWebRequest)WebRequest.CreateHttp(url);
      request.Method = "GET";
      request.KeepAlive = true;
      // Timeout and ReadWriteTimeout start equal. A non-null apiArgs.Timeout replaces both
      // together further down.
      request.Timeout = _DefaultTimeout;
      request.ReadWriteTimeout = request.Timeout;
      // A zero ContinueTimeout means the client does not wait for an interim 100 Continue reply.
      request.ContinueTimeout = 0;
      request.UserAgent = this._UserAgent;
      request.Accept = "application/json";
      // Redirects are not followed, so the handlers get the server's first reply rather than the
      // reply from a redirected location.
      request.AllowAutoRedirect = false;
      // The custom certificate callback is attached per request, and only when
      // _CustomCertValidation is set. Otherwise the default certificate checks stay in place.
      if (this._CustomCertValidation)
        request.ServerCertificateValidationCallback = CustomCertificateValidation;
      
      // With apiArgs null every default above stays. Otherwise each nullable field overrides only
      // when it has a value. For example, Timeout 30000 sets both Timeout and ReadWriteTimeout to
      // 30000 ms and leaves the buffering flags untouched.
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

      // The field is copied to a local so that the null checks and the header write all use the
      // same AuthInfo object.
      AuthInfo authInfo = this._AuthInfo;
      // A header is added only when both the AuthInfo and its Value are non-null. The header name
      // comes from AuthInfo.Header.
      if (authInfo != null && authInfo.Value != null)
        request.Headers.Add(authInfo.Header, authInfo.Value);

      try {
        // The response is disposed when the using block ends, so the handler has to finish reading
        // the body before it returns.
        using (var response = request.GetResponse() as HttpWebResponse) {
          // Transfer details are filled from the response before the body handler runs, and only
          // when the caller supplied an XferInfo object.
          if (apiArgs != null && apiArgs.XferInfo != null)
            FillTransferInfo(apiArgs.XferInfo, response);
          return this.HandleHttpResponse<ProcessInfo>(response, apiArgs);
        }
      } catch (WebException e) {
        HandleHttpErrors(e.Response as HttpWebResponse);
        // The bare throw rethrows the original WebException with its stack trace whenever
        // HandleHttpErrors returns instead of throwing.
        throw;
      }
    }

    /// <summary>
    /// Asynchronous form of ServiceGetProcessInfo with the same URL, headers and overrides.
    /// ConfigureAwait(false) on each await lets continuations run without the caller's
    /// synchronization context.
    /// </summary>
    public async Task<ProcessInfo> ServiceGetProcessInfoAsync(ulong id, CancellationToken ct = default, RestJsonApiArgs apiArgs = null) {
      QueryArg[] queryArgs = new QueryArg[] {
          new QueryArg() { Name = "id", Value = id }
      };
      var url = this.GetCompleteURL("Service/ProcessInfo", queryArgs);
      if (_AuthRequestInfo != null)
        await AuthenticateAsync(ct).ConfigureAwait(false);

      var request = (HttpWebRequest)WebRequest.CreateHttp(url);
      request.Method = "GET";
      request.KeepAlive = true;
      request.Timeout = _DefaultTimeout;
      request.ReadWriteTimeout = request.Timeout;
      request.ContinueTimeout = 0;
      request.UserAgent = this._UserAgent;
      request.Accept = "application/json";
      request.AllowAutoRedirect = false;
      if (this._CustomCertValidation)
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
      
      AuthInfo authInfo = this._AuthInfo;
      if (authInfo != null && authInfo.Value != null)
        request.Headers.Add(authInfo.Header, authInfo.Value);

      try {
        // GetResponseAsync is awaited inside the using so the response stays open for the awaited
        // handler.
        using (var response = await request.GetResponseAsync().ConfigureAwait(false) as HttpWebResponse) {
          if (apiArgs != null && apiArgs.XferInfo != null)
            FillTransferInfo(apiArgs.XferInfo, response);
          // The handler is awaited inside the using. Returning its task without awaiting would
          // dispose the response before the body is read.
          return await this.HandleHttpResponseAsync<ProcessInfo>(response, apiArgs).ConfigureAwait(false);
        }
      } catch (WebException e) {
        // Awaiting inside a catch block requires C# 6 or later. The rethrow below runs only after
        // the error handler completes.
        await HandleHttpErrorsAsync(e.Response as HttpWebResponse).ConfigureAwait(false);
        throw;
      }
    }
    #endregion
    #region /Service/QRCodeFor (GET)
    /// <summary>
    /// Sends GET Service/QRCodeFor with data and scale (default 8) as query arguments. The body is
    /// handed to the caller's callback through HandleHttpResponseStream instead of being
    /// deserialized, so the method returns nothing.
    /// </summary>
    public void ServiceGetQRCodeFor(ReceiveStreamCallback callback, string data, int scale = 8, CancellationToken ct = default, RestJsonApiArgs apiArgs = null) {
      // Both entries are always in the query list, including the default scale of 8 and a null
      // data value, and GetCompleteURL formats them.
      QueryArg[] queryArgs = new QueryArg[] {
          new QueryArg() { Name = "data", Value = data },
          new QueryArg() { Name = "scale", Value = scale }
      };
      var url = this.GetCompleteURL("Service/QRCodeFor", queryArgs);
      if (_AuthRequestInfo != null)
        Authenticate(ct);

      var request = (HttpWebRequest)WebRequest.CreateHttp(url);
      request.Method = "GET";
      request.KeepAlive = true;
      request.Timeout = _DefaultTimeout;
      request.ReadWriteTimeout = request.Timeout;
      request.ContinueTimeout = 0;
      request.UserAgent = this._UserAgent;
      // The Accept header stays application/json here as well, even though the reply body is
      // passed on as a raw stream.
      request.Accept = "application/json";
      request.AllowAutoRedirect = false;
      if (this._CustomCertValidation)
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

      AuthInfo authInfo = this._AuthInfo;
      if (authInfo != null && authInfo.Value != null)
        request.Headers.Add(authInfo.Header, authInfo.Value);

      try {
        using (var response = request.GetResponse() as HttpWebResponse) {
          if (apiArgs != null && apiArgs.XferInfo != null)
            FillTransferInfo(apiArgs.XferInfo, response);
          // The stream handler runs inside the using, so the callback must finish with the
          // response stream before this method returns. The stream is not usable after that.
          HandleHttpResponseStream(response, callback, apiArgs);
        }
      } catch (WebException e) {
        // Errors follow the same path as the JSON endpoints: the failed response is inspected, and
        // then the WebException is rethrown.
        HandleHttpErrors(e.Response as HttpWebResponse);
        throw;
      }
    }

    /// <summary>
    /// Asynchronous form of ServiceGetQRCodeFor. It takes a ReceiveStreamAsyncCallback, which
    /// HandleHttpResponseStreamAsync receives along with the response.
    /// </summary>
    public async Task ServiceGetQRCodeForAsync(ReceiveStreamAsyncCallback callback, string data, int scale = 8, CancellationToken ct = default, RestJsonApiArgs apiArgs = null) {
      QueryArg[] queryArgs = new QueryArg[] {
          new QueryArg() { Name = "data", Value = data },
          new QueryArg() { Name = "scale", Value = scale }
      };
      var url = this.GetCompleteURL("Service/QRCodeFor", queryArgs);
      if (_AuthRequestInfo != null)
        await AuthenticateAsync(ct).ConfigureAwait(false);

      var request = (HttpWebRequest)WebRequest.CreateHttp(url);
      request.Method = "GET";
      request.KeepAlive = true;
      request.Timeout = _DefaultTimeout;
      request.ReadWriteTimeout = request.Timeout;
      request.ContinueTimeout = 0;
      request.UserAgent = this._UserAgent;
      request.Accept = "application/json";
      request.AllowAutoRedirect = false;
      if (this._CustomCertValidation)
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
      
      AuthInfo authInfo = this._AuthInfo;
      if (authInfo != null && authInfo.Value != null)
        request.Headers.Add(authInfo.Header, authInfo.Value);

      try {
        using (var response = await request.GetResponseAsync().ConfigureAwait(false) as HttpWebResponse) {
          if (apiArgs != null && apiArgs.XferInfo != null)
            FillTransferInfo(apiArgs.XferInfo, response);
          // Awaited inside the using so that the asynchronous callback has finished with the
          // stream before the response is disposed.
          await HandleHttpResponseStreamAsync(response, callback, apiArgs).ConfigureAwait(false);
        }
      } catch (WebException e) {
        await HandleHttpErrorsAsync(e.Response as HttpWebResponse).ConfigureAwait(false);
        throw;
      }
    }
    #endregion
    #region /Service/RedirectToSSL (GET)
    /// <summary>
    /// Sends GET Service/RedirectToSSL with onlyGetAddress (default false) as a query argument and
    /// returns the reply body as a string through HandleHttpResponseString.
    /// </summary>
    public string ServiceGetRedirectToSSL(bool onlyGetAddress = default, CancellationToken ct = default, RestJsonApiArgs apiArgs = null) {
      // The flag is always placed in the query list, even when it is false.
      QueryArg[] queryArgs = new QueryArg[] {
          new QueryArg() { Name = "onlyGetAddress", Value = onlyGetAddress }
      };
      var url = this.GetCompleteURL("Service/RedirectToSSL", queryArgs);
      if (_AuthRequestInfo != null)
        Authenticate(ct);

      var request = (HttpWebRequest)WebRequest.CreateHttp(url);
      request.Method = "GET";
      request.KeepAlive = true;
      request.Timeout = _DefaultTimeout;
      request.ReadWriteTimeout = request.Timeout;
      request.ContinueTimeout = 0;
      request.UserAgent = this._UserAgent;
      request.Accept = "application/json";
      // Because redirects are not followed, a redirect reply from this endpoint reaches the string
      // handler and is not replaced by the target's reply.
      request.AllowAutoRedirect = false;
      if (this._CustomCertValidation)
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

      AuthInfo authInfo = this._AuthInfo;
      if (authInfo != null && authInfo.Value != null)
        request.Headers.Add(authInfo.Header, authInfo.Value);

      try {
        using (var response = request.GetResponse() as HttpWebResponse) {
          if (apiArgs != null && apiArgs.XferInfo != null)
            FillTransferInfo(apiArgs.XferInfo, response);
          // The string is read inside the using, while the response is still open.
          return HandleHttpResponseString(response, apiArgs);
        }
      } catch (WebException e) {
        HandleHttpErrors(e.Response as HttpWebResponse);
        throw;
      }
    }

    /// <summary>
    /// Asynchronous form of ServiceGetRedirectToSSL. The body is read with
    /// HandleHttpResponseStringAsync before the response is disposed.
    /// </summary>
    public async Task<string> ServiceGetRedirectToSSLAsync(bool onlyGetAddress = default, CancellationToken ct = default, RestJsonApiArgs apiArgs = null) {
      QueryArg[] queryArgs = new QueryArg[] {
          new QueryArg() { Name = "onlyGetAddress", Value = onlyGetAddress }
      };
      var url = this.GetCompleteURL("Service/RedirectToSSL", queryArgs);
      if (_AuthRequestInfo != null)
        await AuthenticateAsync(ct).ConfigureAwait(false);

      var request = (HttpWebRequest)WebRequest.CreateHttp(url);
      request.Method = "GET";
      request.KeepAlive = true;
      request.Timeout = _DefaultTimeout;
      request.ReadWriteTimeout = request.Timeout;
      request.ContinueTimeout = 0;
      request.UserAgent = this._UserAgent;
      request.Accept = "application/json";
      request.AllowAutoRedirect = false;
      if (this._CustomCertValidation)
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
      
      AuthInfo authInfo = this._AuthInfo;
      if (authInfo != null && authInfo.Value != null)
        request.Headers.Add(authInfo.Header, authInfo.Value);

      try {
        using (var response = await request.GetResponseAsync().ConfigureAwait(false) as HttpWebResponse) {
          if (apiArgs != null && apiArgs.XferInfo != null)
            FillTransferInfo(apiArgs.XferInfo, response);
          // Awaiting here, rather than returning the task, keeps the response open until the
          // string has been read.
          return await HandleHttpResponseStringAsync(response, apiArgs).ConfigureAwait(false);
        }
      } catch (WebException e) {
        await HandleHttpErrorsAsync(e.Response as HttpWebResponse).ConfigureAwait(false);
        throw;
      }
    }
    #endregion
    #region /Service/RunCronTask (POST)
    /// <summary>
    /// Sends POST Service/RunCronTask with no query arguments and with noTask written as the
    /// request body. Nothing is read back: the method only checks the status and returns nothing.
    /// </summary>
    public void ServicePostRunCronTask(long noTask, CancellationToken ct = default, RestJsonApiArgs apiArgs = null) {
      // A null query list gives GetCompleteURL nothing to append to the path.
      var url = this.GetCompleteURL("Service/RunCronTask", null);
      if (_AuthRequestInfo != null)
        Authenticate(ct);

      var request = (HttpWebRequest)WebRequest.CreateHttp(url);
      request.Method = "POST";
      request.KeepAlive = true;
      request.Timeout = _DefaultTimeout;
      request.ReadWriteTimeout = request.Timeout;
      request.ContinueTimeout = 0;
      request.UserAgent = this._UserAgent;
      request.Accept = "application/json";
      request.AllowAutoRedirect = false;
      if (this._CustomCertValidation)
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

      AuthInfo authInfo = this._AuthInfo;
      if (authInfo != null && authInfo.Value != null)
        request.Headers.Add(authInfo.Header, authInfo.Value);

      // Turning off Expect100Continue, together with the zero ContinueTimeout, makes the body go
      // out without waiting for a 100 Continue. The setting is on the ServicePoint, which can be
      // shared by other requests to the same host.
      request.ServicePoint.Expect100Continue = false;
      // The body has to be written before GetResponse is called. This call is outside the try, so
      // a WebException raised while sending the body is not passed to HandleHttpErrors and
      // propagates as it is.
      SendRequestBody(request, noTask);
      try {
        using (var response = request.GetResponse() as HttpWebResponse) {
          if (apiArgs != null && apiArgs.XferInfo != null)
            FillTransferInfo(apiArgs.XferInfo, response);
          // A response that GetResponse returned without throwing is still passed to
          // HandleHttpErrors, so its status is checked there. No body is read.
          HandleHttpErrors(response);
        }
      } catch (WebException e) {
        // The error path repeats the check on the failed response and then rethrows.
        HandleHttpErrors(e.Response as HttpWebResponse);
        throw;
      }
    }

    /// <summary>
    /// Asynchronous form of ServicePostRunCronTask. The body is awaited out before
    /// GetResponseAsync, in the same order as the synchronous path.
    /// </summary>
    public async Task ServicePostRunCronTaskAsync(long noTask, CancellationToken ct = default, RestJsonApiArgs apiArgs = null) {
      var url = this.GetCompleteURL("Service/RunCronTask", null);
      if (_AuthRequestInfo != null)
        await AuthenticateAsync(ct).ConfigureAwait(false);

      var request = (HttpWebRequest)WebRequest.CreateHttp(url);
      request.Method = "POST";
      request.KeepAlive = true;
      request.Timeout = _DefaultTimeout;
      request.ReadWriteTimeout = request.Timeout;
      request.ContinueTimeout = 0;
      request.UserAgent = this._UserAgent;
      request.Accept = "application/json";
      request.AllowAutoRedirect = false;
      if (this._CustomCertValidation)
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
      
      AuthInfo authInfo = this._AuthInfo;
      if (authInfo != null && authInfo.Value != null)
        request.Headers.Add(authInfo.Header, authInfo.Value);

      // Same ServicePoint setting as the synchronous path, so the body is sent at once.
      request.ServicePoint.Expect100Continue = false;
      // This is also outside the try, so a WebException from sending the body skips
      // HandleHttpErrorsAsync.
      await SendRequestBodyAsync(request, noTask).ConfigureAwait(false);
      try {
        using (var response = await request.GetResponseAsync().ConfigureAwait(false) as HttpWebResponse) {
          if (apiArgs != null && apiArgs.XferInfo != null)
            FillTransferInfo(apiArgs.XferInfo, response);
          // The status check is awaited inside the using, while the response is still open.
          await HandleHttpErrorsAsync(response).ConfigureAwait(false);
        }
      } catch (WebException e) {
        await HandleHttpErrorsAsync(e.Response as HttpWebResponse).ConfigureAwait(false);
        throw;
      }
    }
    #endregion
    #region /Service/RunNewCronTask (POST)
    /// <summary>
    /// Sends POST Service/RunNewCronTask with the CronTaskDefinition as the request body. Like
    /// RunCronTask, it only checks the status of the reply and returns nothing.
    /// </summary>
    public void ServicePostRunNewCronTask(CronTaskDefinition definition, CancellationToken ct = default, RestJsonApiArgs apiArgs = null) {
      var url = this.GetCompleteURL("Service/RunNewCronTask", null);
      if (_AuthRequestInfo != null)
        Authenticate(ct);

      var request = (HttpWebRequest)WebRequest.CreateHttp(url);
      request.Method = "POST";
      request.KeepAlive = true;
      request.Timeout = _DefaultTimeout;
      request.ReadWriteTimeout = request.Timeout;
      request.ContinueTimeout = 0;
      request.UserAgent = this._UserAgent;
      request.Accept = "application/json";
      request.AllowAutoRedirect = false;
      if (this._CustomCertValidation)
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

      AuthInfo authInfo = this._AuthInfo;
      if (authInfo != null && authInfo.Value != null)
        request.Headers.Add(authInfo.Header, authInfo.Value);

      // The body is sent without waiting for a 100 Continue, as in the other POST methods. The
      // setting applies through the shared ServicePoint.
      request.ServicePoint.Expect100Continue = false;
      // The body is written before the try, so a failure while sending it is not routed through
      // HandleHttpErrors.
      SendRequestBody(request, definition);
      try {
        using (var response = request.GetResponse() as HttpWebResponse) {
          if (apiArgs != null && apiArgs.XferInfo != null)
            FillTransferInfo(apiArgs.XferInfo, response);
          // A response that did not throw is still checked by HandleHttpErrors. No body is read
          // here.
          HandleHttpErrors(response);
        }
      } catch (WebException e) {
        HandleHttpErrors(e.Response as HttpWebResponse);
        throw;
      }
    }

    /// <summary>
    /// Asynchronous form of ServicePostRunNewCronTask, with the same order of steps: authenticate,
    /// build the request, send the body, then check the response.
    /// </summary>
    public async Task ServicePostRunNewCronTaskAsync(CronTaskDefinition definition, CancellationToken ct = default, RestJsonApiArgs apiArgs = null) {
      var url = this.GetCompleteURL("Service/RunNewCronTask", null);
      if (_AuthRequestInfo != null)
        await AuthenticateAsync(ct).ConfigureAwait(false);

      var request = (HttpWebRequest)WebRequest.CreateHttp(url);
      request.Method = "POST";
      request.KeepAlive = true;
      request.Timeout = _DefaultTimeout;
      request.ReadWriteTimeout = request.Timeout;
      request.ContinueTimeout = 0;
      request.UserAgent = this._UserAgent;
      request.Accept = "application/json";
      request.AllowAutoRedirect = false;
      if (this._CustomCertValidation)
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
      
      AuthInfo authInfo = this._AuthInfo;
      if (authInfo != null && authInfo.Value != null)
        request.Headers.Add(authInfo.Header, authInfo.Value);

      request.ServicePoint.Expect100Continue = false;
      // As in the synchronous path, this await is outside the try.
      await SendRequestBodyAsync(request, definition).ConfigureAwait(false);
      try {
        using (var response = await request.GetResponseAsync().ConfigureAwait(false) as HttpWebResponse) {
          if (apiArgs != null && apiArgs.XferInfo != null)
            FillTransferInfo(apiArgs.XferInfo, response);
          // The status check is awaited before the using block disposes the response.
          await HandleHttpErrorsAsync(response).ConfigureAwait(false);
        }
      } catch (WebException e) {
        await HandleHttpErrorsAsync(e.Response as HttpWebResponse).ConfigureAwait(false);
        throw;
      }
    }
    #endregion
    #region /Service/SystemInfos (GET)
    /// <summary>
    /// Sends GET Service/SystemInfos with no query arguments and deserializes the reply into
    /// EnvironmentInfos through HandleHttpResponse&lt;EnvironmentInfos&gt;.
    /// </summary>
    public EnvironmentInfos ServiceGetSystemInfos(CancellationToken ct = default, RestJsonApiArgs apiArgs = null) {
      // With no parameters, the URL is just the path resolved by GetCompleteURL.
      var url = this.GetCompleteURL("Service/SystemInfos", null);
      if (_AuthRequestInfo != null)
        Authenticate(ct);

      var request = (HttpWebRequest)WebRequest.CreateHttp(url);
      request.Method = "GET";
      request.KeepAlive = true;
      request.Timeout = _DefaultTimeout;
      request.ReadWriteTimeout = request.Timeout;
      request.ContinueTimeout = 0;
      request.UserAgent = this._UserAgent;
      request.Accept = "application/json";
      request.AllowAutoRedirect = false;
      if (this._CustomCertValidation)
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

      AuthInfo authInfo = this._AuthInfo;
      if (authInfo != null && authInfo.Value != null)
        request.Headers.Add(authInfo.Header, authInfo.Value);

      try {
        using (var response = request.GetResponse() as HttpWebResponse) {
          if (apiArgs != null && apiArgs.XferInfo != null)
            FillTransferInfo(apiArgs.XferInfo, response);
          // The typed read happens inside the using, before the response is disposed.
          return this.HandleHttpResponse<EnvironmentInfos>(response, apiArgs);
        }
      } catch (WebException e) {
        // On failure the error response, or null when there was none, goes to HandleHttpErrors
        // before the rethrow.
        HandleHttpErrors(e.Response as HttpWebResponse);
        throw;
      }
    }

    /// <summary>
    /// Asynchronous form of ServiceGetSystemInfos. ct reaches only AuthenticateAsync.
    /// </summary>
    public async Task<EnvironmentInfos> ServiceGetSystemInfosAsync(CancellationToken ct = default, RestJsonApiArgs apiArgs = null) {
      var url = this.GetCompleteURL("Service/SystemInfos", null);
      if (_AuthRequestInfo != null)
        await AuthenticateAsync(ct).ConfigureAwait(false);

      var request = (HttpWebRequest)WebRequest.CreateHttp(url);
      request.Method = "GET";
      request.KeepAlive = true;
      request.Timeout = _DefaultTimeout;
      request.ReadWriteTimeout = request.Timeout;
      request.ContinueTimeout = 0;
      request.UserAgent = this._UserAgent;
      request.Accept = "application/json";
      request.AllowAutoRedirect = false;
      if (this._CustomCertValidation)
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
      
      AuthInfo authInfo = this._AuthInfo;
      if (authInfo != null && authInfo.Value != null)
        request.Headers.Add(authInfo.Header, authInfo.Value);

      try {
        using (var response = await request.GetResponseAsync().ConfigureAwait(false) as HttpWebResponse) {
          if (apiArgs != null && apiArgs.XferInfo != null)
            FillTransferInfo(apiArgs.XferInfo, response);
          // Awaited inside the using so the body is fully read before the response is disposed.
          return await this.HandleHttpResponseAsync<EnvironmentInfos>(response, apiArgs).ConfigureAwait(false);
        }
      } catch (WebException e) {
        await HandleHttpErrorsAsync(e.Response as HttpWebResponse).ConfigureAwait(false);
        throw;
      }
    }
    #endregion
    #region /Service/SystemUsage (GET)
    /// <summary>
    /// Sends GET Service/SystemUsage and deserializes the reply into ServiceUsage. This is the one
    /// endpoint here with only a synchronous method. ct is passed only to Authenticate.
    /// </summary>
    public ServiceUsage ServiceGetSystemUsage(CancellationToken ct = default, RestJsonApiArgs apiArgs = null) {
      var url = this.GetCompleteURL("Service/SystemUsage", null);
      if (_AuthRequestInfo != null)
        Authenticate(ct);

      var request = (HttpWebRequest)WebRequest.CreateHttp(url);
      request.Method = "GET";
      request.KeepAlive = true;
      request.Timeout = _DefaultTimeout;
      request.ReadWriteTimeout = request.Timeout;
      request.ContinueTimeout = 0;
      request.UserAgent = this._UserAgent;
      request.Accept = "application/json";
      request.AllowAutoRedirect = false;
      if (this._CustomCertValidation)
        request.ServerCertificateValidationCallback = CustomCertificateValidation;
      
      // Overrides follow the same rules as the other endpoints: only non-null fields of apiArgs
      // replace the defaults.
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

      AuthInfo authInfo = this._AuthInfo;
      if (authInfo != null && authInfo.Value != null)
        request.Headers.Add(authInfo.Header, authInfo.Value);

      try {
        using (var response = request.GetResponse() as HttpWebResponse) {
          if (apiArgs != null && apiArgs.XferInfo != null)
            FillTransferInfo(apiArgs.XferInfo, response);
          // The typed handler reads the body while the response is still open inside the using.
          return this.HandleHttpResponse<ServiceUsage>(response, apiArgs);
        }
      } catch (WebException e) {
        // As elsewhere, a WebException is inspected and then rethrown unchanged.
        HandleHttpErrors(e.Response as HttpWebResponse);
        throw;
      }
    }
    #endregion
  }
}
