/*
 * Extends WebClient so every HTTP request it builds passes through InitWebRequest. That method
 * applies the shared cookie container, per-domain Basic credentials, a SESSION_ID cookie, a bearer
 * token and the redirect setting, then records the URI. On top of this sit several helpers.
 * DownloadFile and Download resume a transfer with a Range header and retry on failures. Upload
 * sends a POST body. ChunkUploadFile drives a start-then-chunks upload protocol. TestsRedirections
 * follows redirects by hand. Settings such as Cookies, PolarisSessionID, credentials and the
 * bearer are read only when a request is built, so changes apply only to requests created
 * afterwards.
 */
using System;
using System.Net;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.Web;

namespace NetworkLayer.Utilitaires {
   /// <summary>
   /// Client http utilisable dans polaris
   /// </summary>
   public class HttpClient : WebClient {
      private CookieContainer _Cookies = null;
      private CredentialCache _Credentials = null;
      private string _PolarisSessionID = null;
      private string _LastQuery = null;
      private string _Bearer = null;

      /// <summary>
      /// retourne la derniere requete effectuée
      /// </summary>
      public string LastQuery { get { return this._LastQuery; } }

      /// <summary>
      /// Returns a status code only when the exception is a WebException carrying an
      /// HttpWebResponse. It returns null for any other exception and for a WebException raised
      /// before a response arrived.
      /// </summary>
      public static HttpStatusCode? GetHttpErrorCode(Exception ex) {
         WebException wex = ex as WebException;
         if (wex != null) {
            HttpWebResponse hwr = wex.Response as HttpWebResponse;
            if (hwr != null) {
               return hwr.StatusCode;
            }
         }
         return null;
      }

      /// <summary>
      /// Applies the client state to a request in a fixed order and calls the OnInitWebRequest hook
      /// after all defaults are set, so an override can change any of them. The URI is recorded and
      /// logged last.
      /// </summary>
      protected void InitWebRequest(HttpWebRequest request, string method = null) {
         request.UserAgent = "Polaris " + LoadResources.LoadPack.ProductVersionToString();
         request.AllowAutoRedirect = this._AllowAutoRedirect;
         if (this._Cookies != null) {
            request.CookieContainer = this._Cookies;
         }
         if (this._Credentials != null) {
            request.PreAuthenticate = true;
            request.Credentials = this._Credentials;
         }
         if (this._PolarisSessionID != null) {
            // The session value is URL-encoded and appended with ";" to any cookie header already
            // present, rather than replacing it.
            string cookie = "SESSION_ID=" + HttpUtility.UrlEncode(this._PolarisSessionID);
            if (request.Headers["cookie"] != null) {
               request.Headers["cookie"] = (request.Headers["cookie"] + ";" + cookie);
            } else {
               request.Headers["cookie"] = cookie;
            }
         }
         if (this._Bearer != null) {
            request.Headers.Add("Authorization", "Bearer " + this._Bearer);
         }
         // A null method leaves the request's existing method untouched.
         if (method != null) {
            request.Method = method;
         }

         // Subclass hook; its changes are applied before LastQuery is recorded.
         this.OnInitWebRequest(request);
         this._LastQuery = request.RequestUri.ToString();
         logger.ULog.AppLog.Debug("Requête http ({0}) {1}", request.Method, request.RequestUri);
      }

      /// <summary>
      /// Empty by default; subclasses override it to adjust each request.
      /// </summary>
      protected virtual void OnInitWebRequest(HttpWebRequest request) { }
      /// <summary>
      /// Both Uri overloads go through WebClient's own factory, and the cast requires an http or
      /// https address.
      /// </summary>
      protected WebRequest GetWebRequest(Uri address, string method) {
         HttpWebRequest request = (HttpWebRequest)base.GetWebRequest(address);
         this.InitWebRequest(request, method);
         return request;
      }

      protected override WebRequest GetWebRequest(Uri address) {
         HttpWebRequest request = (HttpWebRequest)base.GetWebRequest(address);
         this.InitWebRequest(request);
         return request;
      }

      /// <summary>
      /// A null value means no cookie container is attached to requests.
      /// </summary>
      public CookieContainer Cookies {
         get {
            return this._Cookies;
         }
         set {
            this._Cookies = value;
         }
      }

      public string PolarisSessionID {
         get {
            return this._PolarisSessionID;
         }
         set {
            this._PolarisSessionID = value;
         }
      }

      /// <summary>
      /// Read by InitWebRequest, so changing it affects only requests built afterwards.
      /// </summary>
      private bool _AllowAutoRedirect = true;
      public bool AllowAutoRedirect {
         get {
            return _AllowAutoRedirect;
         }
         set {
            _AllowAutoRedirect = value;
         }
      }


      public void SetCredentials(string Domain, string Username, string Password) {
         this._Credentials = new CredentialCache();
         this._Credentials.Add(new Uri("http://" + Domain), "Basic", new NetworkCredential(Username, Password));
         this._Credentials.Add(new Uri("https://" + Domain), "Basic", new NetworkCredential(Username, Password));
      }

      /// <summary>
      /// A non-null token is added as an "Authorization: Bearer" header to each request built
      /// afterwards; null turns this off.
      /// </summary>
      public void SetBearer( string Bearer)
      {
            this._Bearer = Bearer;
      }


      /// <summary>
      /// Resolves relative URLs the same way GetWebRequest(string) does; the caller must dispose
      /// the returned response.
      /// </summary>
      public WebResponse Head(string url) {
         return this.GetWebRequest(url, "HEAD").GetResponse();
      }

      public HttpWebRequest GetWebRequest(string url, string method = null) {
         if (!url.StartsWith("http://") && !url.StartsWith("https://")) {
            StringBuilder fullUrl = new StringBuilder();
            fullUrl.Append(this.BaseAddress);
            if (this.BaseAddress.EndsWith("/")) {
               if (url.StartsWith("/")) {
                  fullUrl.Append(url.Substring(1));
               } else {
                  fullUrl.Append(url);
               }
            } else {
               if (!url.StartsWith("/")) {
                  fullUrl.Append("/");
               }
               fullUrl.Append(url);
            }
            url = fullUrl.ToString();
         }

         // Created directly with WebRequest.Create rather than through the WebClient factory, so
         // only the settings applied by InitWebRequest are on it.
         HttpWebRequest wr = (HttpWebRequest)System.Net.WebRequest.Create(url);
         this.InitWebRequest(wr, method);

         return wr;
      }

      /// <summary>
      /// Takes everything after the first case-insensitive "filename=" in Content-Disposition, up
      /// to the end of the header.
      /// </summary>
      public string GetContentFilename(WebResponse webResponse) {
         string cd = webResponse.Headers["content-disposition"];
         if (!String.IsNullOrEmpty(cd)) {
            string key= "filename=";
            int insertAt = cd.IndexOf(key, StringComparison.CurrentCultureIgnoreCase);
            if (insertAt >= 0) {
                  string name = cd.Substring(insertAt + key.Length);
                  // For a quoted value the first and last characters are dropped: attachment;
                  // filename="a b.pdf" gives a b.pdf.
                  if (name.StartsWith("\"")){
                      name = name.Substring(1);
                      name = name.Substring(0, name.Length - 1);
                  }
                  // An empty name is reported as null, like a missing header.
                  return ((name=="")?null:name);

            }
         }
         return null;
      }

      /// <summary>
      /// Keeps only the last path segment of the server's name and falls back to defaultName when
      /// nothing usable remains.
      /// </summary>
      private static string LocalFileName(string serverFilename, string defaultName) {
         string name = String.IsNullOrEmpty(serverFilename) ? null : Path.GetFileName(serverFilename);
         // Names made only of dots and spaces count as empty: ".." and ". ." both give
         // defaultName.
         if (String.IsNullOrEmpty(name) || name.Trim().Trim('.').Trim() == "") return defaultName;
         return name;
      }

      /// <summary>
      /// Télécharge un fichier depuis une URL
      /// </summary>
      public string DownloadFile(TemplateObjet.ProgressTraitment downloadTraitment, string url, string destinationFilename = null, bool resume = true, int maxRetries = 10) {
         // Returns the content type of the response. When resume is set, a HEAD request is sent
         // first, and a local file whose length equals Content-Length is treated as already
         // complete.
         string ContentType="";
         long clen = 0;
         if (resume) {
            using (WebResponse webResponse = this.Head(url)) {
               if (File.Exists(destinationFilename)) {
                  ContentType = webResponse.ContentType;
                  long length = 0;
                  string slen = webResponse.Headers[HttpResponseHeader.ContentLength];
                  // A missing or unparsable Content-Length leaves length at 0, so only an empty
                  // local file then counts as complete.
                  if ((slen != null) && (slen != "")) long.TryParse(slen, out length);
                  bool isComplete;
                  using (Stream inStream = File.Open(destinationFilename,FileMode.Open,FileAccess.Read,FileShare.Read)) {
                     isComplete = (inStream.Length == length);
                  }
                  // Returns the HEAD content type without downloading anything.
                  if (isComplete) {
                     return ContentType;
                  }
               }
            }
         } else {
            // Without resume, any existing file is deleted so the transfer starts from byte zero.
            if (File.Exists(destinationFilename)) {
               File.Delete(destinationFilename);
            }
         }

         // The post-decrement allows maxRetries + 1 attempts: with 10, attempts run while the
         // value goes 10, 9 … 0, and after the eleventh failure it is -1, so the error is
         // rethrown.
         while (maxRetries-- >= 0) {
            try {
               // Opening with OpenOrCreate keeps bytes from an earlier attempt; their count
               // becomes the resume offset.
               using (Stream outStream = downloadTraitment.OpenFile(destinationFilename, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None)) {
                  long OutLength = outStream.Length;

                  HttpWebRequest request = this.GetWebRequest(url);
                  request.AllowAutoRedirect = true;
                  // Asks the server only for the bytes from OutLength to the end.
                  if (OutLength > 0) request.AddRange(OutLength);

                  using (WebResponse webResponse = request.GetResponse()) {
                     ContentType = webResponse.ContentType;
                     using (Stream inStream = webResponse.GetResponseStream()) {
                        string contentRange = webResponse.Headers[HttpResponseHeader.ContentRange];
                        // A header such as "bytes 100-199/200" yields 100, and the output is
                        // positioned there so the received bytes land at the offset the server
                        // chose. With no Content-Range there is no seek.
                        if ((contentRange != null) && (contentRange.IndexOf("-") > 0)) {
                           outStream.Seek(long.Parse(contentRange.Substring("bytes ".Length, contentRange.IndexOf("-") - "bytes ".Length)), SeekOrigin.Begin);
                        }
                        string slen = webResponse.Headers[HttpResponseHeader.ContentLength];
                        // Passes the Content-Length of this response, which for a range reply is
                        // the length of the part only.
                        if ((slen != null) && (slen != "")) long.TryParse(slen, out clen);
                        downloadTraitment.Copy(inStream, outStream, (clen >= 0) ? clen : -1L);
                     }
                  }
               }
               // One full copy ends the retry loop.
               break;
            } catch (WebException wex) {
               bool RestreamIfError = true;

               HttpWebResponse wsr = wex.Response as HttpWebResponse;
               if (wsr != null) {
                  // 503 and 404 are rethrown at once, without a retry.
                  if (wsr.StatusCode == HttpStatusCode.ServiceUnavailable
                      || wsr.StatusCode == HttpStatusCode.NotFound) {
                     throw;
                  }
                  // 416 and 501 make the partial file unusable, so it is deleted and the next
                  // attempt starts from scratch instead of being rethrown as a 4xx or 5xx error.
                  if (wsr.StatusCode == HttpStatusCode.RequestedRangeNotSatisfiable || wsr.StatusCode == HttpStatusCode.NotImplemented) {
                     if (File.Exists(destinationFilename)) {
                        File.Delete(destinationFilename);
                     }
                     RestreamIfError = false;
                  }
                  // Any other 3xx or 4xx status is rethrown; 5xx statuses and failures without a
                  // response fall through to a retry.
                  if (RestreamIfError) {
                     int scgroup = (int)(wsr.StatusCode) / 100;
                     if (scgroup == 3 || scgroup == 4) throw;
                  }
               }

               // Rethrows once the retries are used up.
               if (maxRetries < 0) throw;
            } catch (IOException) {
               // I/O errors are retried under the same limit.
               if (maxRetries < 0) throw;
            }
         }
         return ContentType;
      }

      /// <summary>
      /// Result of Download: the requested URL, the local path, the name chosen from the server or
      /// URL, and the content type.
      /// </summary>
      public class DownloadedFile {
         public readonly string URL;
         public readonly string Path;
         public readonly string ServerFilename;
         public readonly string MimeType;

         public DownloadedFile(string url, string path, string serverFilename, string mimeType) {
            this.URL = url;
            this.Path = path;
            this.ServerFilename = serverFilename;
            this.MimeType = mimeType;
         }
      }

      /// <summary>
      /// Télécharge et nomme un fichier
      /// </summary>
      /// <returns>les informations du fichier téléchargé</returns>
      public DownloadedFile Download(TemplateObjet.ProgressTraitment downloadTraitment, string url, string outPath = null, bool resume = true, int maxRetries = 10) {

         // The temporary name depends only on the URL, so a later call for the same URL finds and
         // resumes the same partial file.
         int hashlen = 32;
         // Base64 of the last 32 characters of the URL, or of the whole URL when it is shorter,
         // with padding removed.
         string hasherr = Convert.ToBase64String(Encoding.UTF8.GetBytes((url.Length >= hashlen)?url.Substring(url.Length-hashlen,hashlen):url)).Replace("=","");


         byte[] aUrlHash1 = Encoding.UTF8.GetBytes(url);
         StringBuilder aUrlHashBuilder = new StringBuilder();
         aUrlHashBuilder.Append("dwld-");
         aUrlHashBuilder.Append(url.Length);
         aUrlHashBuilder.Append("-");
         aUrlHashBuilder.Append(hasherr);
         aUrlHashBuilder.Append("-");

         aUrlHashBuilder.Append(BitConverter.ToString(new SHA256Managed().ComputeHash(aUrlHash1)).Replace("-", "").ToLower());
         aUrlHashBuilder.Append("-");

         // Array.Reverse changes aUrlHash1 in place, so the second hash is taken over the reversed
         // bytes.
         Array.Reverse(aUrlHash1);
         aUrlHashBuilder.Append(BitConverter.ToString(new SHA256Managed().ComputeHash(aUrlHash1)).Replace("-", "").ToLower());

         // Base64 can produce '/', so path separators and ':' are replaced to keep a single file
         // name.
         aUrlHashBuilder.Replace( @"\", @"_" );
         aUrlHashBuilder.Replace( @"/", @"_" );
         aUrlHashBuilder.Replace( @":", @"_" );


         // Shape: "dwld-" + URL length + "-" + base64 tail + "-" + 64 hex digits + "-" + 64 hex
         // digits.
         string UrlHashName = aUrlHashBuilder.ToString();
         string tmpPath = Path.Combine(Path.GetTempPath(), UrlHashName);

         // The first guess at the server name is the last segment of the decoded URL;
         // Content-Disposition overrides it later.
         string ServerFilename = Path.GetFileName(HttpUtility.UrlDecode(url)) ;


         string ContentType = null;
         long clen = 0;

         // The completeness check runs only when outPath is given, and it looks at the final
         // destination, not the temporary file.
         if (resume) {
            if (outPath != null) {
               using (WebResponse webResponse = this.Head(url)) {
                  // A proxy reporting a cache hit in X-Cache-Status is only logged.
                  if (webResponse.Headers["X-Cache-Status"]== "HIT") {
                      downloadTraitment.Logs.Debug("Le proxy a une copie en cache du {0}",webResponse.Headers["X-Cache-Date"]);
                  }

                  string cntFilename = GetContentFilename(webResponse);
                  if (cntFilename != null) ServerFilename = cntFilename;

                  // When outPath is a directory, the file inside it is named after the server
                  // name, or after UrlHashName when there is none.
                  string CheckFile = outPath;
                  if (Directory.Exists(outPath)) {
                     CheckFile = outPath;
                     if (ServerFilename == null || ServerFilename == "") {
                        CheckFile = Path.Combine(CheckFile, UrlHashName);
                     } else {
                        CheckFile = Path.Combine(CheckFile, LocalFileName(ServerFilename, UrlHashName));
                     }
                     
                  }

                  // A file whose length equals Content-Length is returned as already downloaded.
                  if (File.Exists(CheckFile)) {
                     long length = 0;
                     string slen = webResponse.Headers[HttpResponseHeader.ContentLength];
                     if ((slen != null) && (slen != "")) long.TryParse(slen, out length);
                     bool isComplete;
                     using (Stream inStream = File.Open(CheckFile, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                        isComplete = (inStream.Length == length);
                     }
                     if (isComplete) {
                        return new DownloadedFile(url, CheckFile, ServerFilename,webResponse.ContentType);
                     }
                  }
               }
            }
         } else {
            // Without resume, only the temporary file is deleted; an existing destination is
            // replaced during the final move.
            if (File.Exists(tmpPath)) {
               File.Delete(tmpPath);
            }
         }

         // Same retry rules as DownloadFile, except that 503 is retried here; 404 is still
         // rethrown as a 4xx status.
         while (maxRetries-- >=0)  {
            try {
               using (Stream outStream = downloadTraitment.OpenFile(tmpPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None)) {
                  long OutLength = outStream.Length;

                  HttpWebRequest request = this.GetWebRequest(url);
                  request.AllowAutoRedirect = true;
                  if (OutLength > 0) request.AddRange(OutLength);

                  using (WebResponse webResponse = request.GetResponse()) {
                     ContentType = webResponse.ContentType;
                     using (Stream inStream = webResponse.GetResponseStream()) {
                        string contentRange = webResponse.Headers[HttpResponseHeader.ContentRange];
                        if ((contentRange != null) && (contentRange.IndexOf("-") > 0)) {
                           outStream.Seek(long.Parse(contentRange.Substring("bytes ".Length, contentRange.IndexOf("-") - "bytes ".Length)), SeekOrigin.Begin);
                        }
                        // Content-Disposition on the GET response overrides the name from the URL
                        // or from the HEAD request.
                        string cntFilename = this.GetContentFilename(webResponse);
                        if (cntFilename != null) ServerFilename = cntFilename;
                        string slen = webResponse.Headers[HttpResponseHeader.ContentLength];
                        if ((slen != null) && (slen != "")) long.TryParse(slen, out clen);
                        downloadTraitment.Copy(inStream, outStream, (clen >= 0) ? clen : -1L);
                     }
                  }
               }
               break;
            } catch (WebException wex) {
               bool RestreamIfError = true;

               HttpWebResponse wsr = wex.Response as HttpWebResponse;
               if (wsr != null) {
                  // 416 and 501 discard the partial temporary file and allow a fresh attempt.
                  if (wsr.StatusCode == HttpStatusCode.RequestedRangeNotSatisfiable || wsr.StatusCode == HttpStatusCode.NotImplemented) {
                     if (File.Exists(tmpPath)) {
                        File.Delete(tmpPath);
                     }
                     RestreamIfError = false;
                  }
                  if (RestreamIfError) {
                     int scgroup = (int)(wsr.StatusCode) / 100;
                     if (scgroup == 3 || scgroup == 4) throw;
                  }
               }
               if (maxRetries < 0) throw;
            } catch (IOException) {
               if (maxRetries < 0) throw;
            }
         }

         // Moves the temporary file to outPath itself, or into it when outPath is a directory.
         // Without outPath the result points at the temporary file.
         if (outPath != null) {//si on souhaitait renommer suivant le nom de fichier
            string CheckFile = outPath;
            if (Directory.Exists(CheckFile)) {
               CheckFile = Path.Combine(outPath, (ServerFilename == null || ServerFilename == "") ? UrlHashName : LocalFileName(ServerFilename, UrlHashName));
            }

            // The destination is deleted first, since File.Move fails when the target already
            // exists.
            if (File.Exists(CheckFile)) File.Delete(CheckFile);
            File.Move(tmpPath, CheckFile);
            tmpPath = CheckFile;
         }

         return new DownloadedFile(url, tmpPath, ServerFilename,ContentType);
      }

      /// <summary>
      /// Uploader des donnes POST
      /// </summary>
      public string Upload(TemplateObjet.ProgressTraitment uploadTraitment, string url, Stream sourceStream, long length = -1, bool directTransfert=true, string contentType = "application/binary") {
         // With no length given, a seekable source supplies the count of bytes left from its
         // current position.
         if (length <= 0 && sourceStream.CanSeek)
            length = sourceStream.Length - sourceStream.Position;

         HttpWebRequest request = this.GetWebRequest(url, "POST");
         // directTransfert switches off request buffering, so the body is sent while it is
         // written.
         request.AllowWriteStreamBuffering = !directTransfert;
         request.ContentType = contentType;
         // A known length is sent as Content-Length; otherwise the body is sent in chunked
         // encoding.
         if (length > 0)
            request.ContentLength = length;
         else
            request.SendChunked = true;

         using (Stream outStream = request.GetRequestStream()) {
            if (uploadTraitment == null)
               sourceStream.CopyTo(outStream);
            else
               uploadTraitment.Copy(sourceStream, outStream, length);
         }

         // The response body is returned as text.
         using (Stream responseStream = request.GetResponse().GetResponseStream())
         using (StreamReader sr = new StreamReader(responseStream)) {
            return sr.ReadToEnd();
         }
      }


      /// <summary>
      /// Shape of the JSON reply to the upload start call: the offset the server already holds and
      /// the upload token.
      /// </summary>
      private class HttpUploadStatus {
         public long position = 0;
         public string token = "";
      }

      /// <summary>
      /// Calls the start action (_a=su) with the name and size, reads the offset and token from the
      /// JSON reply, then POSTs 1 MiB chunks (_a=uf) from that offset. Any exception restarts from
      /// the start call, so the server-reported offset decides where the upload resumes. The stream
      /// must support Length and Seek.
      /// </summary>
      public void ChunkUploadFile(string Url, string fileName, Stream file, System.Collections.Specialized.NameValueCollection Args = null) {
         bool uploadOk = false;
         int tryCount = 0;

         Uri src_uri = new Uri(Url);
         var uri_args = HttpUtility.ParseQueryString(src_uri.Query);
         if (Args != null && Args.Count > 0) uri_args.Add(Args);

         while (!uploadOk) {
            try {
               StringBuilder uri_builder = new StringBuilder();
               uri_builder.Append(src_uri.Scheme + "://" + src_uri.Authority + src_uri.AbsolutePath);
               // When Url has no query string, the address ends in "?" and Args are not sent. The
               // appended parameters then begin with "?&_a=".
               if (src_uri.Query == "") {
                  uri_builder.Append("?");
               } else {
                  uri_builder.Append("?" + uri_args.ToString());
               }
               // The start call asks the server where to resume.
               string initUpload = this.DownloadString(uri_builder.ToString() + "&_a=su&_file=" + fileName + "&_size=" + file.Length.ToString());
               var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
               // The chunk loop starts from the server's offset, so bytes it already holds are not
               // sent again.
               HttpUploadStatus status = serializer.Deserialize<HttpUploadStatus>(initUpload);
               long pos = status.position;
               string postId = status.token;

               byte[] buffer = new byte[1024 * 1024];
               file.Seek(pos, SeekOrigin.Begin);
               int count = file.Read(buffer, 0, buffer.Length);

               while (count > 0) {
                  // A full buffer is sent as it is. The last, shorter chunk is copied to an array
                  // of exact size, so no stale bytes from the previous chunk are posted. Each
                  // chunk reply is decoded but not used.
                  if (count == buffer.Length) {
                     System.Text.Encoding.UTF8.GetString(this.UploadData(uri_builder.ToString() + "&_a=uf&_pos=" + pos + "&_id=" + postId, "POST", buffer));
                  } else {
                     byte[] sendBuffer = new byte[count];
                     Buffer.BlockCopy(buffer, 0, sendBuffer, 0, count);
                     System.Text.Encoding.UTF8.GetString(this.UploadData(uri_builder.ToString() + "&_a=uf&_pos=" + pos + "&_id=" + postId, "POST", sendBuffer));
                  }

                  pos = pos + count;
                  count = file.Read(buffer, 0, buffer.Length);

               }
               uploadOk = true;
            } catch (Exception err) {
               // Allows six failed rounds in all, with 200 ms between them, before the last error
               // is rethrown.
               tryCount = tryCount + 1;
               if (tryCount > 5) throw err;
               System.Threading.Thread.Sleep(200);
            }
         }
      }


      /// <summary>
      /// Opens the URL with a plain WebClient that carries none of this client's settings, only to
      /// read the response headers.
      /// </summary>
      public static HttpFileInfos GetFileInfos(string Url) {
         int tryCount = 0;
         bool GetResult = false;

         while (!GetResult) {
            try {
               WebClient wc = new WebClient();
               // The body stream is disposed without being read.
               using (Stream strm = wc.OpenRead(Url)) {
                  string filename = String.Empty;
                  string str = wc.ResponseHeaders["content-disposition"];


                  // A missing Content-Length makes Parse throw, which counts as a failed attempt.
                  long length = Int64.Parse(wc.ResponseHeaders["content-length"]);
                  if (!String.IsNullOrEmpty(str)) {
                     // Unlike GetContentFilename, the text after "filename=" is kept as is, quotes
                     // included.
                     string key = "filename=";
                     int insertAt = str.IndexOf(key, StringComparison.CurrentCultureIgnoreCase);
                     if (insertAt >= 0) {
                        filename = str.Substring(insertAt + key.Length);
                     }
                  }

                  return new HttpFileInfos(length, filename);
               }
            }
            catch (Exception e) {
               tryCount = tryCount + 1;
               // After three failed attempts with no pause, the last error message is wrapped in
               // an ArgumentException.
               if (tryCount >= 3) {
                  throw new ArgumentException(String.Format("Erreur durant l'obtention des informations à {0} l'erreur retournée est {1}: ", Url, e.Message));
               }
            }

         }
         return null;
      }

      /// <summary>
      /// Follows 301, 302 and 307 responses one request at a time with automatic redirects off, and
      /// returns the first URL whose response is not one of them. A relative Location goes through
      /// GetWebRequest(string), so it is joined to BaseAddress, not to the current URL.
      /// </summary>
      public string TestsRedirections(string originalURL) {
         bool saved = this.AllowAutoRedirect;
         try {
            string ToReturn = originalURL;
            // With automatic redirects off, a 3xx response is returned by GetResponse instead of
            // being followed.
            AllowAutoRedirect = false;
            int redirectCount = 10;
            for (;;) {
               // At most ten requests are sent, so a chain needing more than nine redirects
               // throws.
               if (redirectCount-- <= 0) throw new Exception("Trop de redirections dans l'appel au serveur");


               WebResponse response = null;
               HttpWebRequest request = this.GetWebRequest(ToReturn);
               try {
                  request.Method = "GET";
                  response = request.GetResponse();
                  HttpWebResponse httpResponse = response as HttpWebResponse;
                  if (httpResponse != null) {
                     switch (httpResponse.StatusCode) {
                        case HttpStatusCode.MovedPermanently:
                        case HttpStatusCode.Found:
                        case HttpStatusCode.TemporaryRedirect:
                           // request a redirection at the supplied uri
                           string[] redirect = httpResponse.Headers.GetValues("Location");
                           // A redirect without a Location header is an error.
                           if (redirect.Length < 1) throw new Exception("redirection demandée mais non fournie");
                           ToReturn = redirect[0];
                           break;

                        // Any other status ends the search with the current URL. Error statuses
                        // have already thrown a WebException out of GetResponse.
                        default:
                           return ToReturn;
                     }
                  }

               }
               finally {
                  // Each response is closed before the next request.
                  if (response != null)
                     response.Close();
               }
            }
         }
         finally {
            // Restores the caller's setting even when an exception escapes.
            this.AllowAutoRedirect = saved;
         }

      }
   }
}
