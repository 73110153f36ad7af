/*
 * Calls three GET endpoints of a remote service and turns each JSON response into a typed result,
 * as part of the ClientCore partial class. Each method builds its URL with GetCompleteURL, runs
 * AuthenticateAsync first when _AuthRequestInfo is set, and then sets up an HttpWebRequest. It
 * applies the shared defaults (_DefaultTimeout, _UserAgent, _CustomCertValidation) first, then any
 * per-call RestJsonApiArgs overrides, then the _AuthInfo header, which is read after the
 * authentication step. The response goes to FillTransferInfo when requested and then to
 * HandleHttpResponseAsync. On a WebException, HandleHttpErrorsAsync sees the error response before
 * the original exception is rethrown.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using TemplateObjet.API;

namespace solsaVex.ClientApi.Core
{
    public partial class ClientCore : RepClient.Api.IApiClient, IDisposable
    {
        #region Sub classes, enums and delegates

        /// <summary>
        /// Synchronous and Task-returning receive callbacks share one argument type, so a caller
        /// can supply either form.
        /// </summary>
        public delegate void ReceiveStreamCallback(ReceiveStreamCallbackArgs args);
        public delegate Task ReceiveStreamAsyncCallback(ReceiveStreamCallbackArgs args);

        /// <summary>
        /// The send callbacks follow the same pairing as the receive callbacks: one void form and
        /// one Task-returning form over the same argument type.
        /// </summary>
        public delegate void SendStreamCallback(SendStreamCallbackArgs args);
        public delegate Task SendStreamAsyncCallback(SendStreamCallbackArgs args);

        /// <summary>
        /// Private delegate that produces a URL string from an AuthRequestInfo.
        /// </summary>
        private delegate string AuthenticateURLGetter(AuthRequestInfo info);

        #endregion Sub classes, enums and delegates

        #region Service APIs

        /// <summary>
        /// Returns the benchmark result for the given user count and test duration, both sent as
        /// query arguments.
        /// </summary>
        public async Task<ApiPolaris.Core.Service.BenchmarkResult> Service_BenchmarkAsync(int nbUsers, int testDuration, RestJsonApiArgs apiArgs, CancellationToken ct)
        {
            // The argument values are stored as boxed ints, and GetCompleteURL is responsible for
            // formatting them into the query string.
            var args = new QueryArg[]
            {
                new QueryArg { Name = "nbUsers", Value = nbUsers },
                new QueryArg { Name = "testDuration", Value = testDuration },
            };

            string url = GetCompleteURL($"Service/Benchmark", args);
            // Authentication runs before the request is built, and the cancellation token is
            // passed only to this call.
            if (_AuthRequestInfo != null)
            {
                await AuthenticateAsync(ct).ConfigureAwait(false);
            }
            var request = WebRequest.CreateHttp(url);
            request.Method = "GET";
            request.KeepAlive = true;

            // ReadWriteTimeout copies the connect timeout, so reading and writing the body get the
            // same limit as getting the response.
            request.Timeout = _DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            // A ContinueTimeout of zero means the request does not wait for a 100-Continue reply
            // before sending.
            request.ContinueTimeout = 0;

            request.UserAgent = _UserAgent;
            request.Accept = "application/json";
            // With redirects turned off, a 3xx response goes to the response or error handlers as
            // it is, instead of being followed.
            request.AllowAutoRedirect = false;

            if (_CustomCertValidation)
            {
                // The custom validation callback is attached to this request only and replaces the
                // default certificate check for it.
                request.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(CustomCertificateValidation);
            }

            // Overrides are applied after the defaults so they take precedence, and a null apiArgs
            // keeps every default. For example, Timeout = 5000 sets both Timeout and
            // ReadWriteTimeout to 5000 ms.
            if (apiArgs != null)
            {
                if (apiArgs.Timeout.HasValue)
                {
                    request.Timeout = apiArgs.Timeout.Value;
                    request.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering.HasValue)
                {
                    request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                }
                if (apiArgs.AllowWriteStreamBuffering.HasValue)
                {
                    request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
                }
            }

            // The field is copied into a local so that the null checks and Headers.Add all see the
            // same object, even if _AuthInfo is replaced meanwhile.
            var authInfo = _AuthInfo;
            // The header is added only when both the info and its Value are non-null, so a request
            // can go out with no auth header.
            if (authInfo != null && authInfo.Value != null)
            {
                request.Headers.Add(authInfo.Header, authInfo.Value);
            }

            try
            {
                // Both using blocks dispose the response. If the response is not HTTP, the `as`
                // cast yields null, and that null is what the handlers receive.
                using (WebResponse wr = await request.GetResponseAsync().ConfigureAwait(false))
                using (HttpWebResponse hwr = wr as HttpWebResponse)
                {
                    // Transfer info is filled in from the response before the body is handled, and
                    // only when the caller supplied an XferInfo object.
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, hwr);
                    return await HandleHttpResponseAsync<ApiPolaris.Core.Service.BenchmarkResult>(hwr, apiArgs).ConfigureAwait(false);
                }
            }
            catch (WebException ex)
            {
                // ex.Response can be null, for example on a timeout with no response. In that case
                // the handler receives null.
                await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
                // A bare throw rethrows the original WebException with its stack trace, but only
                // if HandleHttpErrorsAsync returned without throwing its own exception.
                throw;
            }
        }

        /// <summary>
        /// Same request sequence as the benchmark call, but with no query arguments, deserialized
        /// as a list of job task infos.
        /// </summary>
        public async Task<List<RepDaemon.WebService2.CoreAPI.Health.JobTaskInfo>> Service_JobInfosAsync(RestJsonApiArgs apiArgs, CancellationToken ct)
        {

            // Passing null as the argument set leaves the URL without a query string, assuming
            // GetCompleteURL accepts null.
            string url = GetCompleteURL($"Service/JobInfos", null);
            if (_AuthRequestInfo != null)
            {
                await AuthenticateAsync(ct).ConfigureAwait(false);
            }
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
            {
                request.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(CustomCertificateValidation);
            }

            if (apiArgs != null)
            {
                if (apiArgs.Timeout.HasValue)
                {
                    request.Timeout = apiArgs.Timeout.Value;
                    request.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering.HasValue)
                {
                    request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                }
                if (apiArgs.AllowWriteStreamBuffering.HasValue)
                {
                    request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
                }
            }

            var authInfo = _AuthInfo;
            if (authInfo != null && authInfo.Value != null)
            {
                request.Headers.Add(authInfo.Header, authInfo.Value);
            }

            try
            {
                using (WebResponse wr = await request.GetResponseAsync().ConfigureAwait(false))
                using (HttpWebResponse hwr = wr as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, hwr);
                    // The element type given here decides how HandleHttpResponseAsync deserializes
                    // the JSON body.
                    return await HandleHttpResponseAsync<List<RepDaemon.WebService2.CoreAPI.Health.JobTaskInfo>>(hwr, apiArgs).ConfigureAwait(false);
                }
            }
            catch (WebException ex)
            {
                await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
                throw;
            }
        }

        /// <summary>
        /// Same request sequence again for the NURsList path, returning the deserialized list.
        /// </summary>
        public async Task<List<RepDaemon.RepDaemon.NUR>> Service_NurListAsync(RestJsonApiArgs apiArgs, CancellationToken ct)
        {

            string url = GetCompleteURL($"Service/NURsList", null);
            if (_AuthRequestInfo != null)
            {
                await AuthenticateAsync(ct).ConfigureAwait(false);
            }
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
            {
                request.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(CustomCertificateValidation);
            }

            if (apiArgs != null)
            {
                if (apiArgs.Timeout.HasValue)
                {
                    request.Timeout = apiArgs.Timeout.Value;
                    request.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering.HasValue)
                {
                    request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                }
                if (apiArgs.AllowWriteStreamBuffering.HasValue)
                {
                    request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
                }
            }

            var authInfo = _AuthInfo;
            if (authInfo != null && authInfo.Value != null)
            {
                request.Headers.Add(authInfo.Header, authInfo.Value);
            }

            try
            {
                using (WebResponse wr = await request.GetResponseAsync().ConfigureAwait(false))
                using (HttpWebResponse hwr = wr as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        FillTransferInfo(apiArgs.XferInfo, hwr);
                    // Any failure to deserialize surfaces from HandleHttpResponseAsync, outside
                    // the WebException catch.
                    return await HandleHttpResponseAsync<List<RepDaemon.RepDaemon.NUR>>(hwr, apiArgs).ConfigureAwait(false);
                }
            }
            catch (WebException ex)
            {
                await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
                throw;
            }
        }

        #endregion Service APIs
    }
}
