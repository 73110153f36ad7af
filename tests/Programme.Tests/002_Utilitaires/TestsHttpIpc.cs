/*
 * Tests HttpClient against a local HttpListener that plays a scripted server on a background task,
 * and tests IPCcomm by sending to its own named pipe. The resume test answers two requests,
 * writing a body only for GET and honouring a Range header with a 206 partial reply. The chunk
 * test answers a start call with a token and collects the chunks in order. The pipe test sends a
 * long accented message. Server tasks are waited on with a five-second limit, so a client that
 * stops early fails instead of hanging.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using NetworkLayer.Utilitaires;
using TemplateObjet;

namespace Programme.Tests.Utilitaires
{
    /// <summary>
    /// HttpClient contre un serveur HTTP local, IPCcomm entre deux extrémités d'un tube nommé
    /// </summary>
    [TestClass]
    public class TestsHttpIpc
    {
        private static HttpListener Serveur(out string Adresse)
        {
            HttpListener s = new HttpListener();
            // Port from 40000 to 49999, a range separate from the one TestsFlux uses.
            int port = new Random().Next(40000, 50000);
            Adresse = "http://127.0.0.1:" + port + "/";
            s.Prefixes.Add(Adresse);
            s.Start();
            return s;
        }

        [TestMethod]
        public void HttpClient_TelechargementRepris()
        {
            // 100000 bytes cycling through 0 to 255, so any wrong offset changes the content.
            byte[] donnees = Enumerable.Range(0, 100000).Select(i => (byte)i).ToArray();
            string adresse;
            HttpListener s = Serveur(out adresse);
            string plage = null;
            Task t = Task.Run(() =>
            {
                for (int i = 0; i < 2; i++)
                {
                    HttpListenerContext c = s.GetContext();
                    int debut = 0;
                    if (c.Request.HttpMethod == "GET" && c.Request.Headers["Range"] != null)
                    {
                        plage = c.Request.Headers["Range"];
                        // "bytes=40000-" gives Substring(6) "40000-" and a start of 40000; the
                        // reply then advertises bytes 40000-99999/100000.
                        debut = int.Parse(plage.Substring(6).TrimEnd('-'));
                        c.Response.StatusCode = 206;
                        c.Response.AddHeader("Content-Range", "bytes " + debut + "-" + (donnees.Length - 1) + "/" + donnees.Length);
                    }
                    // Set on every request, so a reply without a body still reports the remaining
                    // length.
                    c.Response.ContentLength64 = donnees.Length - debut;
                    if (c.Request.HttpMethod == "GET")
                        c.Response.OutputStream.Write(donnees, debut, donnees.Length - debut);
                    c.Response.Close();
                }
            });
            string dest = Path.GetTempFileName();
            // The first 40000 bytes already on disk stand for an interrupted download; the client
            // must request and append the rest.
            File.WriteAllBytes(dest, donnees.Take(40000).ToArray());
            using (HttpClient h = new HttpClient())
                h.DownloadFile(new ProgressTraitment(), adresse + "fichier.bin", dest);
            Assert.IsTrue(t.Wait(5000));
            s.Stop();
            Assert.AreEqual("bytes=40000-", plage);
            CollectionAssert.AreEqual(donnees, File.ReadAllBytes(dest));
        }

        [TestMethod]
        public void HttpClient_EnvoiParMorceaux()
        {
            // Large enough to span the two chunks the server loop waits for before it ends.
            byte[] donnees = Enumerable.Range(0, 1500000).Select(i => (byte)(i * 7)).ToArray();
            string adresse;
            HttpListener s = Serveur(out adresse);
            MemoryStream recu = new MemoryStream();
            int morceaux = 0;
            Task t = Task.Run(() =>
            {
                while (morceaux < 2)
                {
                    HttpListenerContext c = s.GetContext();
                    byte[] reponse = new byte[0];
                    // _a=su starts the upload and gets position 0 with token j1; only uf requests
                    // carrying j1 to /envoi are accepted as chunks, and anything else gets 404.
                    if (c.Request.QueryString["_a"] == "su")
                        reponse = Encoding.UTF8.GetBytes("{\"position\":0,\"token\":\"j1\"}");
                    else if (c.Request.QueryString["_a"] == "uf" && c.Request.QueryString["_id"] == "j1" && c.Request.Url.AbsolutePath == "/envoi")
                    {
                        // Each chunk's _pos must equal the bytes received so far, so chunks arrive
                        // in order with no gap or overlap.
                        Assert.AreEqual(recu.Length, long.Parse(c.Request.QueryString["_pos"]));
                        c.Request.InputStream.CopyTo(recu);
                        morceaux++;
                    }
                    else
                        c.Response.StatusCode = 404;
                    c.Response.OutputStream.Write(reponse, 0, reponse.Length);
                    c.Response.Close();
                }
            });
            using (HttpClient h = new HttpClient())
                h.ChunkUploadFile(adresse + "envoi", "stock.csv", new MemoryStream(donnees));
            Assert.IsTrue(t.Wait(5000));
            s.Stop();
            CollectionAssert.AreEqual(donnees, recu.ToArray());
        }

        [TestMethod]
        public void IPCcomm_MessageLong()
        {
            string nom = "polaris-" + Guid.NewGuid().ToString("N");
            // 300 repetitions of a 12-character phrase, giving 3600 characters including accented
            // letters.
            string message = string.Concat(Enumerable.Repeat("Référence é ", 300));
            string recu = null;
            ManualResetEvent arrive = new ManualResetEvent(false);
            // The instance listens on the pipe named nom; the static SendMsg reaches it by the
            // same name.
            using (IPCcomm ipc = new IPCcomm(logger.ULog.AppLog, nom))
            {
                // The handler may run on another thread, so the event signals the test thread once
                // the message is stored.
                ipc.ReceivedMsg += (source, args) => { recu = args.Message; arrive.Set(); };
                IPCcomm.SendMsg(nom, message);
                Assert.IsTrue(arrive.WaitOne(5000));
            }
            Assert.AreEqual(message, recu);
        }
    }
}
