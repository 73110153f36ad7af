/*
 * Runs the EDI export task through the program's task runner with XML parameters, against data
 * inserted once for the class by DonneesEDI.Inserer. VersDossier starts from DonneesEDI's
 * parameters, sets the export type and a file URL to a folder, and Executer serialises the
 * parameters to XML before handing them to ExecutionTache.Executer. The first test depends on the
 * order of its runs: a sales report export flags the exported header, a reception advice export
 * flags order headers, and a second sales report run into a new folder must write nothing. The
 * second test sends an inventory report by email and polls the test account's Maildir for it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using mellaNia.ExportationEDI;
using mellaNia.TacheCron;
using NetworkLayer.Utilitaires;
using PlugIns;
using ralrifen_Systeme.Utilitaire;
using TemplateObjet;
using static Programme.Tests.mellaNia.DonneesEDI;

namespace Programme.Tests.mellaNia
{
    /// <summary>
    /// La tâche « Exportation EDI » exécutée depuis ses paramètres comme le programme l'exécute
    /// </summary>
    [TestClass]
    public class TestsTacheExportEDI
    {
        // la tâche telle que le module Referencier l'inscrit
        private static readonly PluginCronTache Tache = global::Programme.ExecutionTache.Trouver("Exportation EDI");

        /// <summary>
        /// Runs once before any test in the class, so the header flags set by one test stay set for
        /// the tests that follow.
        /// </summary>
        [ClassInitialize]
        public static void Initialiser(TestContext Contexte)
        {
            Inserer();
        }

        private static CronTache.CronTacheRunOutArgs Executer(CronArgsExportEDI Parametres, ProgressTraitment Traitment)
        {
            // The task receives its parameters as an XML string, the same form the other task
            // tests pass after saving.
            return global::Programme.ExecutionTache.Executer(Tache, Parametres.ToXml(), Traitment);
        }

        private static CronArgsExportEDI VersDossier(TypeExportEdit Type, string Dossier)
        {
            CronArgsExportEDI p = Parametres();
            p.TypeExportEdit = Type;
            p.XJouDebut = 100000;
            // The file protocol writes the export into Dossier, and the last run shows that the
            // folder is created only when something is written.
            p.URL = new VNWURL { Protocol = "file", Path = Dossier };
            return p;
        }

        [TestMethod]
        public void ZALTAZO_LivreDansLeDossier_EtMarqueLesEntetesExportees()
        {
            // A unique folder per run keeps files from other runs out of the exact file list
            // checked below.
            string dossier = Path.Combine(Path.GetTempPath(), "edi-tache-" + Guid.NewGuid().ToString("N"));
            ProgressTraitment t = new ProgressTraitment();
            CronTache.CronTacheRunOutArgs r = Executer(VersDossier(TypeExportEdit.SlsrptZALTAZO, dossier), t);
            // A failure message carries the task message and every log line to help diagnosis.
            Assert.IsFalse(r.IsError, r.Message + "\n" + string.Join("\n", t.Logs.Lignes));
            // CollectionAssert.AreEqual is order- and length-sensitive, so the folder must hold
            // exactly this one file.
            CollectionAssert.AreEqual(new[] { "SLSRPT_MAG1_20261201.edi" }, Directory.GetFiles(dossier).Select(Path.GetFileName).ToList());
            StringAssert.Contains(File.ReadAllText(Path.Combine(dossier, "SLSRPT_MAG1_20261201.edi")), "LIN+1++3000000000011:EN'");
            Assert.IsTrue(t.Logs.Lignes.Any(l => l.Contains("NF525 110 Exportation : SLSRPT ZALTAZO dans le fichier : SLSRPT_MAG1_20261201.edi")));
            // Only header 1 was exported, so only its flag becomes 1 and header 2 stays at 0.
            Assert.AreEqual(1, Convert.ToInt32(Lire("select flag from entvte where no_entvte = 1")));
            Assert.AreEqual(0, Convert.ToInt32(Lire("select flag from entvte where no_entvte = 2")));

            // The same ProgressTraitment is reused, so its log lines build up across both runs.
            r = Executer(VersDossier(TypeExportEdit.RecadvZALTAZO, dossier), t);
            Assert.IsFalse(r.IsError, r.Message);
            Assert.IsTrue(File.Exists(Path.Combine(dossier, "RECADV_MAG1_TAG123456789.edi")));
            // The reception advice export sets flag2 on both order headers, 1 and 2.
            Assert.AreEqual(1, Convert.ToInt32(Lire("select flag2 from entcde where no_entcde = 1")));
            Assert.AreEqual(1, Convert.ToInt32(Lire("select flag2 from entcde where no_entcde = 2")));

            // déjà exportés : rien de plus
            string autre = Path.Combine(Path.GetTempPath(), "edi-tache-" + Guid.NewGuid().ToString("N"));
            // Every header is already flagged, so this run has nothing to write and the new folder
            // is never created.
            r = Executer(VersDossier(TypeExportEdit.SlsrptZALTAZO, autre), new ProgressTraitment());
            Assert.IsFalse(r.IsError, r.Message);
            Assert.IsFalse(Directory.Exists(autre));
        }

        /// <summary>
        /// Returns the file with its text, or with an empty string on IOException (which includes a
        /// file that is no longer there), so a message moved during the scan fails to match instead
        /// of failing the test.
        /// </summary>
        private static KeyValuePair<string, string> LireCourriel(string Fichier)
        {
            try
            {
                return new KeyValuePair<string, string>(Fichier, File.ReadAllText(Fichier));
            }
            catch (IOException)
            {
                return new KeyValuePair<string, string>(Fichier, "");
            }
        }

        [TestMethod]
        public void MessageEdi_LeFichierEstLeCorpsDuCourriel()
        {
            CronArgsExportEDI p = Parametres();
            p.TypeExportEdit = TypeExportEdit.Invrpt_35_Stock;
            // With RetourAlaLigne off the segments are written one after another, which the
            // single-line Contains at the LIN segment relies on.
            p.RetourAlaLigne = false;
            p.MessageEdi = true;
            p.URL = new VNWURL { Protocol = "email" };
            // The trailing semicolon is kept in the recipient list passed to the task.
            p.EmailAddress = ConfigurationManager.AppSettings["BoiteCourriel"] + ";";
            // A random subject picks out this run's message among any others in the mailbox.
            p.EmailSubject = "EDI " + Guid.NewGuid().ToString("N");
            CronTache.CronTacheRunOutArgs r = Executer(p, new ProgressTraitment());
            Assert.IsFalse(r.IsError, r.Message);

            // livré dans le Maildir du compte des tests
            string boite = "/home/" + ConfigurationManager.AppSettings["BoiteCourriel"].Split('@')[0] + "/Maildir";
            // Polls up to 50 times with 200 ms between attempts, which gives delivery about 10
            // seconds before Assert.Fail.
            for (int i = 0; i < 50; i++)
            {
                // un client IMAP peut déplacer un courriel de new à cur pendant la lecture
                KeyValuePair<string, string> recu = Directory.GetFiles(boite, "*", SearchOption.AllDirectories)
                    .Select(LireCourriel).FirstOrDefault(c => c.Value.Contains(p.EmailSubject));
                // FirstOrDefault on a KeyValuePair returns the default pair whose Value is null
                // when nothing matched, hence the null check.
                string courriel = recu.Value;
                if (courriel != null)
                {
                    // The message is deleted so that it does not pile up in the mailbox, and an
                    // IOException is ignored if a mail client has already moved it.
                    try { File.Delete(recu.Key); } catch (IOException) { }
                    // The subject must be followed by the file name INVRPT_, eight digits, '_',
                    // nine digits and ".edi".
                    StringAssert.Matches(courriel, new System.Text.RegularExpressions.Regex("Subject: " + p.EmailSubject + @" INVRPT_\d{8}_\d{9}\.edi"));
                    // The body starts after the first blank line that ends the headers, and
                    // quoted-printable soft breaks "=\n" are removed so that wrapped segments join
                    // again.
                    string corps = courriel.Substring(courriel.IndexOf("\n\n") + 2).Replace("=\n", "");
                    StringAssert.Contains(corps, "UNB+UNOA:3+EMET:14+DEST:14+");
                    StringAssert.Contains(corps, "LIN+1++3000000000011:EN'PIA+1+MOD?+A:SA'QTY+145:5:PCE'");
                    // With MessageEdi set the EDI text is the body, so no attachment part may
                    // appear.
                    Assert.IsFalse(courriel.Contains("Content-Disposition: attachment"));
                    return;
                }
                Thread.Sleep(200);
            }
            Assert.Fail("courriel non reçu");
        }
    }
}
