/*
 * Runs FtpClient against test servers whose host:port pairs and shared user:password account come
 * from application settings. Session takes one protocol through a full cycle inside a fresh
 * directory and serves FTP, FTPS and SFTP. The IMAP test runs a similar cycle with a mailbox in
 * place of the directory. Other tests cover resuming an interrupted SFTP download and the errors
 * for a bad password, a missing file and cancellation. Random short names keep runs apart on
 * shared servers, and each client is closed in finally.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using NetworkLayer.Utilitaires;
using TemplateObjet;

namespace Programme.Tests.Utilitaires
{
    /// <summary>
    /// FtpClient sur les serveurs des tests (FTP/FTPS vsftpd, SFTP OpenSSH, IMAP Dovecot)
    /// </summary>
    [TestClass]
    public class TestsFtpClient
    {
        /// <summary>
        /// Used both to upload and to compare; ASCII only, so its string length equals the byte
        /// size the server reports.
        /// </summary>
        private const string Contenu = "ref;qte\n123;4\n";

        /// <summary>
        /// Adresse du serveur Cle des paramètres, avec le compte des tests
        /// </summary>
        internal static VNWURL Adresse(string Protocole, string Cle, string Chemin = "", string MotDePasse = null)
        {
            // Settings hold "host:port" and "user:password"; MotDePasse overrides the password so
            // error tests can log in with a wrong one.
            string[] serveur = ConfigurationManager.AppSettings[Cle].Split(':');
            string[] compte = ConfigurationManager.AppSettings["CompteServeurs"].Split(':');
            return new VNWURL { Protocol = Protocole, Host = serveur[0], Port = ushort.Parse(serveur[1]), User = compte[0], Password = MotDePasse ?? compte[1], Path = Chemin };
        }

        internal static string Fichier(string Texte)
        {
            string f = Path.GetTempFileName();
            File.WriteAllText(f, Texte);
            return f;
        }

        /// <summary>
        /// "t" followed by the first 8 hex digits of a GUID, usable as a file, directory or mailbox
        /// name.
        /// </summary>
        private static string Nouveau() { return "t" + Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>
        /// Envoi, liste avec tailles et dates, téléchargement, déplacement, suppression, dans un dossier créé puis supprimé
        /// </summary>
        private static void Session(VNWURL URL)
        {
            ProgressTraitment pt = new ProgressTraitment();
            string d = Nouveau();
            FtpClient f = new FtpClient(null) { URL = URL };
            f.Login(pt);
            try
            {
                f.MakeDirectory(pt, d);
                CollectionAssert.Contains(f.ListDirectories(pt), d);
                f.RemotePath = d;
                // The space in the name checks that names pass through the client unchanged.
                f.Upload(pt, Fichier(Contenu), "a b.csv");
                FtpClient.InfoFileFTP info = f.GetFileListAll(pt, "*.csv").Single();
                Assert.AreEqual("a b.csv", info.Name);
                Assert.AreEqual(Contenu.Length, info.Size);
                // A 25-hour tolerance accepts a server clock in another time zone.
                Assert.IsTrue(Math.Abs((info.Date - DateTime.Now).TotalHours) < 25, info.Date.ToString());
                Assert.AreEqual(Contenu.Length, f.GetFilesWithSize(pt)["a b.csv"]);

                string recu = Path.Combine(Path.GetTempPath(), Nouveau());
                f.Download(pt, "a b.csv", recu);
                Assert.AreEqual(Contenu, File.ReadAllText(recu));

                // FTP : la destination est relative au dossier de la source ; SFTP : au dossier du compte
                f.MoveFile(d + "/a b.csv", URL.Protocol == "sftp" ? d + "/c.csv" : "c.csv");
                // After the move, the directory must hold c.csv and nothing else.
                CollectionAssert.AreEqual(new[] { "c.csv" }, f.GetFileList(pt, "*"));
                f.DeleteRemoteFile(pt, "c.csv");
                Assert.AreEqual(0, f.GetFileList(pt, "*").Length);
                // Back to the account root before removing d, since the directory is deleted
                // relative to RemotePath.
                f.RemotePath = "";
                f.DeleteRemoteDir(pt, d);
                CollectionAssert.DoesNotContain(f.ListDirectories(pt), d);
            }
            finally
            {
                f.Close();
            }
        }

        [TestMethod]
        public void FTP_Session()
        {
            Session(Adresse("pftp", "ServeurFTP"));
        }

        [TestMethod]
        public void FTPS_Session()
        {
            // Wrapped so the test certificate is accepted only for this session.
            RemoteCertificateValidationCallbackSauve(() => Session(Adresse("pftps", "ServeurFTP")));
        }

        [TestMethod]
        public void SFTP_Session()
        {
            Session(Adresse("sftp", "ServeurSFTP"));
        }

        /// <summary>
        /// Le certificat fait par outils/serveurs.sh est accepté le temps de l'appel
        /// </summary>
        private static void RemoteCertificateValidationCallbackSauve(Action Appel)
        {
            var sauve = ServicePointManager.ServerCertificateValidationCallback;
            ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => c.Subject == "CN=127.0.0.1";
            try { Appel(); }
            finally { ServicePointManager.ServerCertificateValidationCallback = sauve; }
        }

        [TestMethod]
        public void IMAP_FichierEnPieceJointe()
        {
            ProgressTraitment pt = new ProgressTraitment();
            string boite = Nouveau();
            // The path is the mailbox name; the uploaded file travels as an attachment of a
            // message in it.
            FtpClient f = new FtpClient(null) { URL = Adresse("imap", "ServeurIMAP", boite) };
            f.Login(pt);
            try
            {
                f.MakeDirectory(pt, boite);
                CollectionAssert.Contains(f.ListDirectories(pt), boite);
                f.Upload(pt, Fichier(Contenu), "stock.csv");
                FtpClient.InfoFileFTP info = f.GetFileListAll(pt, "*.csv").Single();
                Assert.AreEqual("stock.csv", info.Name);
                Assert.AreEqual(Contenu.Length, info.Size);

                string recu = Path.Combine(Path.GetTempPath(), Nouveau());
                f.Download(pt, "stock.csv", recu);
                Assert.AreEqual(Contenu, File.ReadAllText(recu));
                f.DeleteRemoteFile(pt, "stock.csv");
                f.DeleteRemoteDir(pt, boite);
                CollectionAssert.DoesNotContain(f.ListDirectories(pt), boite);
            }
            finally
            {
                f.Close();
            }
        }

        [TestMethod]
        public void SFTP_TelechargementRepris()
        {
            ProgressTraitment pt = new ProgressTraitment();
            string nom = Nouveau() + ".csv", points = Path.GetTempFileName(), recu = Path.Combine(Path.GetTempPath(), Nouveau());
            // ResumePoint keeps its job records in the temp file points.
            FtpClient f = new FtpClient(null) { URL = Adresse("sftp", "ServeurSFTP"), ResumePoint = new ResumeTransfertCapability(points) };
            try
            {
                f.Upload(pt, Fichier(Contenu), nom);
                // un premier téléchargement interrompu a laissé le début du fichier
                f.ResumePoint.RegisterJob(nom, Fichier(Contenu.Substring(0, 5)));
                f.Download(pt, nom, recu);
                Assert.AreEqual(Contenu, File.ReadAllText(recu));
                // A completed download must clear its record, leaving the points file blank.
                Assert.AreEqual("", File.ReadAllText(points).Trim());
                f.DeleteRemoteFile(pt, nom);
            }
            finally
            {
                f.Close();
            }
        }

        [TestMethod]
        public void Erreurs_MotDePasse_FichierAbsent_Annulation()
        {
            ProgressTraitment pt = new ProgressTraitment();
            // FTP reports a bad password as a WebException whose response status is NotLoggedIn;
            // SFTP raises the SSH library's authentication exception.
            WebException refus = Assert.ThrowsException<WebException>(() => new FtpClient(null) { URL = Adresse("pftp", "ServeurFTP", "", "faux") }.Login(pt));
            Assert.AreEqual(FtpStatusCode.NotLoggedIn, ((FtpWebResponse)refus.Response).StatusCode);
            Assert.ThrowsException<Renci.SshNet.Common.SshAuthenticationException>(() => new FtpClient(null) { URL = Adresse("sftp", "ServeurSFTP", "", "faux") }.Login(pt));

            FtpClient f = new FtpClient(null) { URL = Adresse("sftp", "ServeurSFTP") };
            string recu = Path.Combine(Path.GetTempPath(), Nouveau());
            try
            {
                Assert.ThrowsException<Renci.SshNet.Common.SftpPathNotFoundException>(() => f.Download(pt, Nouveau() + ".csv", recu));
                // A failed download must not leave a local file behind.
                Assert.IsFalse(File.Exists(recu));

                // Cancelling before the upload makes it throw OperationCanceledException, and the
                // final name must not appear in the listing.
                pt.Cancel();
                string nom = Nouveau() + ".csv";
                Assert.ThrowsException<OperationCanceledException>(() => f.Upload(pt, Fichier(Contenu), nom));
                CollectionAssert.DoesNotContain(f.GetFileList(new ProgressTraitment(), "*"), nom);
                // The partial upload is left under the name with .uploading appended, which this
                // removes.
                f.DeleteRemoteFile(new ProgressTraitment(), nom + ".uploading");
            }
            finally
            {
                f.Close();
            }
        }
    }
}
