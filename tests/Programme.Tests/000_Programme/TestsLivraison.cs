/*
 * Drives the delivery path of a scheduled task from end to end. A test writes a temporary file and
 * wraps it in a TacheLivraison whose arguments name a destination. It runs the task, then reads
 * the delivered file back from that destination. TacheLivraison passes its path and name arrays
 * straight to the inherited SendFiles, so the destination comes only from the URL or the e-mail
 * address in ArgsLivraison. The three tests cover a local folder, an SFTP server and an IMAP
 * mailbox, each with a GUID-based name so runs do not collide.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using NetworkLayer.Utilitaires;
using RepGestionBase;
using TemplateObjet;
using ralrifen_Systeme.Utilitaire;
using Programme.Tests.Utilitaires;

namespace Programme.Tests.Livraison
{
    /// <summary>
    /// Paramètres de la tâche d'essai : où livrer
    /// </summary>
    public class ArgsLivraison : SerializableXml<ArgsLivraison>
    {
        /// <summary>
        /// Destination URL; its Protocol selects the transport, as the file and sftp tests show.
        /// </summary>
        public VNWURL URL = new VNWURL();
        /// <summary>
        /// Mail recipients, left empty when delivering through URL; the mail test passes the
        /// configured mailbox followed by a semicolon.
        /// </summary>
        public string EmailAddress = "";
    }

    /// <summary>
    /// Tâche qui livre ses fichiers résultats comme les tâches d'exportation
    /// </summary>
    public class TacheLivraison : CronTacheWithArgs<ArgsLivraison>
    {
        /// <summary>
        /// Paired by index with Noms: Chemins holds the local source files, Noms the name each one
        /// gets at the destination.
        /// </summary>
        public string[] Chemins = new string[0];
        public string[] Noms = new string[0];

        public TacheLivraison(ArgsLivraison Args) { _Configuration = Args; }

        protected override void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
        {
            // Sends every file in Chemins under its matching name; the literal subject and body
            // are what a mail delivery carries.
            SendFiles(ctx, _Configuration.URL, _Configuration.EmailAddress, NoProfil, "", "Exportation", "<p>Bonjour</p>", Chemins, Noms, true, false);
        }
    }

    [TestClass]
    public class TestsLivraison
    {
        /// <summary>
        /// Writes Contenu to a new temp file, delivers it as Nom and fails the test on an error
        /// result, so callers only have to check the arrival.
        /// </summary>
        internal static CronTache.CronTacheRunOutArgs Livrer(ArgsLivraison Args, string Contenu, string Nom, ProgressTraitment pt = null)
        {
            string f = Path.GetTempFileName();
            File.WriteAllText(f, Contenu);
            TacheLivraison t = new TacheLivraison(Args) { Chemins = new[] { f }, Noms = new[] { Nom } };
            // The context gets the temp folder as its working path; a progress tracker is created
            // when the caller passes none.
            CronTache.CronTacheRunOutArgs r = t.Executer(new ContexteReplicateur(null, pt ?? new ProgressTraitment(), Path.GetTempPath()));
            Assert.IsFalse(r.IsError, r.Message);
            return r;
        }

        [TestMethod]
        public void SendFiles_DansUnDossier()
        {
            // A fresh folder per run, so an export.csv left by an earlier run cannot satisfy the
            // assertion.
            string dossier = Path.Combine(Path.GetTempPath(), "livraison-" + Guid.NewGuid().ToString("N"));
            Livrer(new ArgsLivraison { URL = new VNWURL { Protocol = "file", Path = dossier } }, "ligne;1", "export.csv");
            Assert.AreEqual("ligne;1", File.ReadAllText(Path.Combine(dossier, "export.csv")));
        }
    
        [TestMethod]
        public void SendFiles_SurSFTP()
        {
            string nom = "export-" + Guid.NewGuid().ToString("N") + ".csv";
            Livrer(new ArgsLivraison { URL = TestsFtpClient.Adresse("sftp", "ServeurSFTP") }, "ligne;2", nom);
            FtpClient f = new FtpClient(null) { URL = TestsFtpClient.Adresse("sftp", "ServeurSFTP") };
            ProgressTraitment pt = new ProgressTraitment();
            try
            {
                string recu = Path.GetTempFileName();
                f.Download(pt, nom, recu);
                Assert.AreEqual("ligne;2", File.ReadAllText(recu));
                // Removes the uploaded file so the shared server account does not accumulate test
                // files.
                f.DeleteRemoteFile(pt, nom);
            }
            finally
            {
                f.Close();
            }
        }

        [TestMethod]
        public void SendFiles_ParCourriel()
        {
            string nom = "export-" + Guid.NewGuid().ToString("N") + ".csv";
            Livrer(new ArgsLivraison { EmailAddress = ConfigurationManager.AppSettings["BoiteCourriel"] + ";" }, "ligne;3", nom);
            // le courriel est livré dans la boîte du compte des tests, lue par IMAP : la pièce jointe y est un fichier
            ProgressTraitment pt = new ProgressTraitment();
            // Mail arrives asynchronously, so this polls up to 50 times and reconnects on each
            // pass. The 200 ms pause in finally gives about ten seconds, plus connection time,
            // before the test fails.
            for (int i = 0; i < 50; i++)
            {
                FtpClient f = new FtpClient(null) { URL = TestsFtpClient.Adresse("imap", "ServeurIMAP") };
                f.Login(pt);
                try
                {
                    // continue still runs finally, so the connection is closed and the pause
                    // applies before the next attempt.
                    if (f.GetFileList(pt, nom).Length == 0)
                        continue;
                    string recu = Path.GetTempFileName();
                    f.Download(pt, nom, recu);
                    // The message is deleted before the assertion, so it is removed even when the
                    // content differs.
                    f.DeleteRemoteFile(pt, nom);
                    Assert.AreEqual("ligne;3", File.ReadAllText(recu));
                    return;
                }
                finally
                {
                    f.Close();
                    Thread.Sleep(200);
                }
            }
            Assert.Fail("courriel non reçu");
        }
}
}
