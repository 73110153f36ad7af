/*
 * Checks two network helpers in isolation. The CRLF-protecting stream encoder encodes a text, and
 * the same class decodes it back. The cookie-aware web client runs against a local HttpListener
 * that sets a cookie on the first request and records the Cookie header of the second. Both tests
 * wait at most five seconds, so a hang fails instead of blocking.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using NetworkLayer.Utilitaires;

namespace Programme.Tests.Utilitaires
{
    [TestClass]
    public class TestsFlux
    {
        [TestMethod]
        public void EncodeurCRLF_AllerRetour_JusquALaFin()
        {
            // Mixes CRLF, a lone LF and a lone CR with the escape marker itself, standing alone
            // and followed by n.
            string texte = "ligne 1\r\nligne 2\nligne 3\rfin $$ et $$n brut";
            MemoryStream code = new MemoryStream();
            byte[] octets = Encoding.UTF8.GetBytes(texte);
            new CRLFProtectedStreamEncoder(code, "$$").Write(octets, 0, octets.Length);
            string encode = Encoding.UTF8.GetString(code.ToArray());
            Assert.IsFalse(encode.Contains("\r") || encode.Contains("\n"));

            code.Position = 0;
            MemoryStream decode = new MemoryStream();
            // Run on a task with a timeout because a decoder that never reports end of stream
            // would block CopyTo indefinitely.
            Task copie = Task.Run(() => new CRLFProtectedStreamEncoder(code, "$$").CopyTo(decode));
            Assert.IsTrue(copie.Wait(5000), "la lecture n'atteint pas la fin du flux");
            // The expected value shows that a literal "$$n" in the input decodes to a newline.
            Assert.AreEqual(texte.Replace("$$n", "\n"), Encoding.UTF8.GetString(decode.ToArray()));
        }

        [TestMethod]
        public void CookieAwareWebClient_GardeLeCookie()
        {
            HttpListener serveur = new HttpListener();
            // Random port from 20000 to 39999 to lower the chance of clashing with another
            // listener.
            int port = new Random().Next(20000, 40000);
            serveur.Prefixes.Add("http://127.0.0.1:" + port + "/");
            serveur.Start();
            string cookieRecu = null;
            // Serves exactly two requests in order; the second records the cookie the client sends
            // back.
            Task t = Task.Run(() =>
            {
                HttpListenerContext c1 = serveur.GetContext();
                c1.Response.AppendHeader("Set-Cookie", "SESSION_ID=abc; Path=/");
                c1.Response.Close();
                HttpListenerContext c2 = serveur.GetContext();
                cookieRecu = c2.Request.Headers["Cookie"];
                c2.Response.Close();
            });
            using (CookieAwareWebClient client = new CookieAwareWebClient())
            {
                client.DownloadString("http://127.0.0.1:" + port + "/login");
                client.DownloadString("http://127.0.0.1:" + port + "/suite");
            }
            Assert.IsTrue(t.Wait(5000));
            serveur.Stop();
            Assert.AreEqual("SESSION_ID=abc", cookieRecu);
        }
    }
}
