using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ApiPolaris.Core.Models;
using Newtonsoft.Json;
using TemplateObjet.API;

namespace solsaVex.ClientApi.Core
{
    /// <summary>
    /// Client de l'API REST du démon : le cœur commun aux appels (adresse, session, envoi et lecture JSON, erreurs)
    /// </summary>
    public partial class ClientCore : RepClient.Api.IApiClient, IDisposable
    {
        #region Sous-classes

        /// <summary>
        /// Argument de la requête : Value vide n'est pas envoyée ; un objet (filtre) part en JSON
        /// </summary>
        public class QueryArg
        {
            public string Name;
            public object Value;
        }

        /// <summary>
        /// En-tête d'authentification ajouté à chaque requête
        /// </summary>
        public class AuthInfo
        {
            public string Header;
            public string Value;
        }

        /// <summary>
        /// Identifiants avec lesquels le client ouvre lui-même sa session (Service/Login) avant le premier appel
        /// </summary>
        public class AuthRequestInfo
        {
            public string Login;
            public string Password;
        }

        /// <summary>
        /// Flux reçu du démon, passé au rappel ; il n'est lisible que pendant le rappel
        /// </summary>
        public class ReceiveStreamCallbackArgs
        {
            public Stream Stream;
            public string ContentType;
            public long ContentLength;
            /// <summary>
            /// Nom de fichier de Content-Disposition, s'il y en a un
            /// </summary>
            public string FileName;
        }

        /// <summary>
        /// Flux à envoyer au démon
        /// </summary>
        public class SendStreamCallbackArgs
        {
            public Stream Stream;
        }

        /// <summary>
        /// Erreur renvoyée par le démon (statut HTTP 4xx/5xx et son message)
        /// </summary>
        public class ApiException : Exception
        {
            public HttpStatusCode StatusCode { get; private set; }

            public ApiException(HttpStatusCode StatusCode, string Message) : base(Message)
            {
                this.StatusCode = StatusCode;
            }
        }

        #endregion Sous-classes

        #region Champs et constructeurs

        private readonly string _BaseURL;
        private AuthRequestInfo _AuthRequestInfo;
        private AuthInfo _AuthInfo;
        /// <summary>
        /// In milliseconds (100 s), used for both Timeout and ReadWriteTimeout.
        /// </summary>
        private int _DefaultTimeout = 100000;
        private string _UserAgent = "Polaris ClientApi/" + Assembly.GetExecutingAssembly().GetName().Version;
        private bool _CustomCertValidation;
        private string _CertThumbprint;

        /// <summary>
        /// Client sans session, ou qui ouvre la sienne avec authRequestInfo au premier appel
        /// </summary>
        /// <param name="baseURL">adresse de l'API du démon</param>
        /// <param name="certThumbprint">empreinte SHA1 du certificat du démon, acceptée même s'il n'est pas reconnu</param>
        public ClientCore(string baseURL, AuthRequestInfo authRequestInfo = null, string certThumbprint = null)
        {
            _BaseURL = baseURL.EndsWith("/") ? baseURL : baseURL + "/";
            _AuthRequestInfo = authRequestInfo;
            _CertThumbprint = certThumbprint;
            // The validation callback is installed only when a thumbprint is given; otherwise the
            // platform's default check applies.
            _CustomCertValidation = certThumbprint != null;
        }

        /// <summary>
        /// Client d'une session déjà ouverte (en-tête donné, par exemple Authorization: Bearer &lt;session&gt;)
        /// </summary>
        public ClientCore(string baseURL, AuthInfo authInfo, string certThumbprint = null) : this(baseURL, (AuthRequestInfo)null, certThumbprint)
        {
            // This header is used as is; with no credentials a 401 keeps it, because Erreur only
            // clears it when it can log in again.
            _AuthInfo = authInfo;
        }

        /// <summary>
        /// Oublie la session et les identifiants
        /// </summary>
        public void Dispose()
        {
            _AuthInfo = null;
            _AuthRequestInfo = null;
        }

        #endregion Champs et constructeurs

        #region Adresse, session, certificat

        /// <summary>
        /// Adresse complète de path, avec les arguments non vides en requête
        /// </summary>
        private string GetCompleteURL(string path, QueryArg[] args = null)
        {
            StringBuilder url = new StringBuilder(_BaseURL).Append(path.TrimStart('/'));
            char sep = '?';
            foreach (QueryArg a in args ?? new QueryArg[0])
            {
                // Only null values are skipped; an empty string is still sent as "name=".
                if (a.Value == null)
                    continue;
                string v;
                if (a.Value is string s) v = s;
                else if (a.Value is bool b) v = b ? "true" : "false";
                else if (a.Value is Enum) v = a.Value.ToString();
                else if (a.Value is IFormattable f) v = f.ToString(null, CultureInfo.InvariantCulture);
                else v = JsonConvert.SerializeObject(a.Value);
                // Both name and value are escaped, so a space becomes %20 and '&' or '=' cannot
                // split the query.
                url.Append(sep).Append(Uri.EscapeDataString(a.Name)).Append('=').Append(Uri.EscapeDataString(v));
                sep = '&';
            }
            return url.ToString();
        }

        /// <summary>
        /// Requête d'ouverture de session avec _AuthRequestInfo
        /// </summary>
        private HttpWebRequest RequeteLogin()
        {
            HttpWebRequest wr = WebRequest.CreateHttp(GetCompleteURL("Service/Login"));
            wr.Method = "POST";
            wr.Timeout = _DefaultTimeout;
            wr.ReadWriteTimeout = _DefaultTimeout;
            wr.UserAgent = _UserAgent;
            wr.Accept = "application/json";
            // Redirects are not followed; HandleHttpResponseString returns their Location instead.
            wr.AllowAutoRedirect = false;
            if (_CustomCertValidation)
                wr.ServerCertificateValidationCallback = CustomCertificateValidation;
            // The body goes out at once, without waiting for a 100 Continue round trip. This
            // setting applies to the shared service point of the host.
            wr.ServicePoint.Expect100Continue = false;
            return wr;
        }

        private LoginRequest Identifiants()
        {
            // _AuthRequestInfo must be set here.
            return new LoginRequest { Login = _AuthRequestInfo.Login, Password = _AuthRequestInfo.Password };
        }

        private void OuvrirSession(ConnectedUserInfos u)
        {
            _AuthInfo = new AuthInfo { Header = "Authorization", Value = "Bearer " + u.Session };
        }

        /// <summary>
        /// Ouvre la session avec _AuthRequestInfo si elle ne l'est pas
        /// </summary>
        private void Authenticate(CancellationToken ct)
        {
            // An existing session, whether given or opened earlier, is reused without a request.
            if (_AuthInfo != null)
                return;
            ct.ThrowIfCancellationRequested();
            HttpWebRequest wr = RequeteLogin();
            // The body is written before GetResponse; failures while sending are outside the try
            // and propagate as they are.
            SendRequestBody(wr, Identifiants());
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)wr.GetResponse())
                    OuvrirSession(HandleHttpResponse<ConnectedUserInfos>(response, null, false));
            }
            catch (WebException ex)
            {
                // An HTTP error becomes ApiException. Without a response (timeout, unreachable
                // host) the original WebException is rethrown with its stack.
                HandleHttpErrors(ex.Response as HttpWebResponse);
                throw;
            }
        }

        private async Task AuthenticateAsync(CancellationToken ct)
        {
            if (_AuthInfo != null)
                return;
            ct.ThrowIfCancellationRequested();
            HttpWebRequest wr = RequeteLogin();
            await SendRequestBodyAsync(wr, Identifiants()).ConfigureAwait(false);
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)await wr.GetResponseAsync().ConfigureAwait(false))
                    OuvrirSession(await HandleHttpResponseAsync<ConnectedUserInfos>(response, null, false).ConfigureAwait(false));
            }
            catch (WebException ex)
            {
                await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
                throw;
            }
        }

        /// <summary>
        /// Accepte un certificat reconnu, ou celui du démon dont l'empreinte a été donnée
        /// </summary>
        private bool CustomCertificateValidation(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // GetCertHashString returns uppercase SHA1 hex, so the comparison ignores case.
            return sslPolicyErrors == SslPolicyErrors.None
                || (certificate != null && string.Equals(certificate.GetCertHashString(), _CertThumbprint, StringComparison.OrdinalIgnoreCase));
        }

        #endregion Adresse, session, certificat

        #region Envoi et lecture

        /// <summary>
        /// Corps de la requête : body en JSON
        /// </summary>
        private void SendRequestBody(HttpWebRequest request, object body)
        {
            byte[] octets = CorpsJSON(request, body);
            using (Stream s = request.GetRequestStream())
                s.Write(octets, 0, octets.Length);
        }

        private async Task SendRequestBodyAsync(HttpWebRequest request, object body)
        {
            byte[] octets = CorpsJSON(request, body);
            using (Stream s = await request.GetRequestStreamAsync().ConfigureAwait(false))
                await s.WriteAsync(octets, 0, octets.Length).ConfigureAwait(false);
        }

        private static byte[] CorpsJSON(HttpWebRequest request, object body)
        {
            // UTF-8 without BOM, so the body starts directly with the JSON.
            byte[] octets = new UTF8Encoding(false).GetBytes(JsonConvert.SerializeObject(body));
            request.ContentType = "application/json; charset=utf-8";
            // ContentLength counts bytes, not characters ("é" is 2), and must be set before
            // GetRequestStream.
            request.ContentLength = octets.Length;
            return octets;
        }

        private void FillTransferInfo(XferInfo info, HttpWebResponse response)
        {
            info.StatusCode = response.StatusCode;
            info.ContentType = response.ContentType;
            info.ContentLength = response.ContentLength;
            info.Headers = response.Headers;
        }

        /// <summary>
        /// Flux de la réponse (décompressé s'il est en gzip)
        /// </summary>
        private static Stream FluxReponse(HttpWebResponse response)
        {
            Stream s = response.GetResponseStream();
            // Only gzip is decompressed. Disposing the GZipStream also closes the response stream.
            return string.Equals(response.ContentEncoding, "gzip", StringComparison.OrdinalIgnoreCase) ? new GZipStream(s, CompressionMode.Decompress) : s;
        }

        private static string LireCorps(HttpWebResponse response)
        {
            using (StreamReader r = new StreamReader(FluxReponse(response), Encoding.UTF8))
                return r.ReadToEnd();
        }

        private static async Task<string> LireCorpsAsync(HttpWebResponse response)
        {
            using (StreamReader r = new StreamReader(FluxReponse(response), Encoding.UTF8))
                return await r.ReadToEndAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Objet T lu du JSON de la réponse ; un corps vide donne default(T) si allowEmpty, sinon une erreur
        /// </summary>
        private T HandleHttpResponse<T>(HttpWebResponse response, RestJsonApiArgs apiArgs, bool allowEmpty = true)
        {
            HandleHttpErrors(response);
            return LireJSON<T>(response, LireCorps(response), allowEmpty);
        }

        private async Task<T> HandleHttpResponseAsync<T>(HttpWebResponse response, RestJsonApiArgs apiArgs, bool allowEmpty = true)
        {
            await HandleHttpErrorsAsync(response).ConfigureAwait(false);
            return LireJSON<T>(response, await LireCorpsAsync(response).ConfigureAwait(false), allowEmpty);
        }

        private static T LireJSON<T>(HttpWebResponse response, string corps, bool allowEmpty)
        {
            // A whitespace-only body counts as empty.
            if (string.IsNullOrWhiteSpace(corps))
            {
                if (allowEmpty)
                    return default(T);
                throw new ApiException(response.StatusCode, "Réponse vide du démon pour " + response.ResponseUri.AbsolutePath);
            }
            return JsonConvert.DeserializeObject<T>(corps);
        }

        /// <summary>
        /// Texte de la réponse ; l'adresse de destination pour une redirection
        /// </summary>
        private string HandleHttpResponseString(HttpWebResponse response, RestJsonApiArgs apiArgs)
        {
            HandleHttpErrors(response);
            // Statuses of 400 and above have already thrown, so this branch is a 3xx; the result
            // is null if Location is absent.
            return (int)response.StatusCode >= 300 ? response.Headers[HttpResponseHeader.Location] : TexteJSON(LireCorps(response));
        }

        private async Task<string> HandleHttpResponseStringAsync(HttpWebResponse response, RestJsonApiArgs apiArgs)
        {
            await HandleHttpErrorsAsync(response).ConfigureAwait(false);
            return (int)response.StatusCode >= 300 ? response.Headers[HttpResponseHeader.Location] : TexteJSON(await LireCorpsAsync(response).ConfigureAwait(false));
        }

        private static string TexteJSON(string corps)
        {
            // A JSON string body such as "\"a\\nb\"" is unquoted and unescaped; any other body is
            // returned raw.
            return corps.StartsWith("\"") ? JsonConvert.DeserializeObject<string>(corps) : corps;
        }

        /// <summary>
        /// Passe le flux de la réponse au rappel
        /// </summary>
        private void HandleHttpResponseStream(HttpWebResponse response, ReceiveStreamCallback callback, RestJsonApiArgs apiArgs)
        {
            HandleHttpErrors(response);
            // The stream is disposed when the callback returns, so the callback must finish
            // reading before then.
            using (Stream s = response.GetResponseStream())
                callback(ArgumentsFlux(response, s));
        }

        private async Task HandleHttpResponseStreamAsync(HttpWebResponse response, ReceiveStreamAsyncCallback callback, RestJsonApiArgs apiArgs)
        {
            await HandleHttpErrorsAsync(response).ConfigureAwait(false);
            using (Stream s = response.GetResponseStream())
                await callback(ArgumentsFlux(response, s)).ConfigureAwait(false);
        }

        private static ReceiveStreamCallbackArgs ArgumentsFlux(HttpWebResponse response, Stream s)
        {
            string disposition = response.Headers["Content-Disposition"] ?? "";
            // Only filename= is matched (9 characters skipped): `attachment; filename="a.pdf"`
            // gives a.pdf. A filename*= part yields null.
            string nom = disposition.Split(';').Select(p => p.Trim()).Where(p => p.StartsWith("filename=")).Select(p => p.Substring(9).Trim('"')).FirstOrDefault();
            return new ReceiveStreamCallbackArgs { Stream = s, ContentType = response.ContentType, ContentLength = response.ContentLength, FileName = nom };
        }

        /// <summary>
        /// Lève ApiException si la réponse est une erreur (4xx, 5xx) ; sur 401 la session est oubliée pour être
        /// rouverte au prochain appel. Sans réponse (délai dépassé, démon injoignable) : rien, l'appelant relance.
        /// </summary>
        private void HandleHttpErrors(HttpWebResponse response)
        {
            // A null response or a status below 400 passes silently.
            if (response != null && (int)response.StatusCode >= 400)
                throw Erreur(response, LireCorps(response));
        }

        private async Task HandleHttpErrorsAsync(HttpWebResponse response)
        {
            if (response != null && (int)response.StatusCode >= 400)
                throw Erreur(response, await LireCorpsAsync(response).ConfigureAwait(false));
        }

        private ApiException Erreur(HttpWebResponse response, string corps)
        {
            // The session is cleared only when credentials exist, so the next call's Authenticate
            // logs in again; this call still fails.
            if (response.StatusCode == HttpStatusCode.Unauthorized && _AuthRequestInfo != null)
                _AuthInfo = null;
            // For example "404 Not Found (/api/x) body". Trim removes the trailing space when the
            // body is empty.
            return new ApiException(response.StatusCode, string.Format("{0} {1} ({2}) {3}", (int)response.StatusCode, response.StatusDescription, response.ResponseUri.AbsolutePath, corps).Trim());
        }

        #endregion Envoi et lecture
    }
}
