/*
 * MSTest tests that run the Splio scheduled tasks and the duplicate-control task through
 * DonneesSplio.ExecuterTache against freshly seeded data. Each test then checks the effects: the
 * state returned by Etat, files delivered to a temporary folder, or rows read back with
 * DonneesEDI.Lire. Initialiser reseeds before every test, so any test may change data without
 * affecting the others. Two tests run the same task twice and insert VenteDansLaMemeSeconde in
 * between, to check that a sale stamped with the last sent timestamp is still picked up. Assertion
 * messages carry the task message and the log text from Journal, so a failure shows what the task
 * reported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using lansaVex;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using NetworkLayer.Utilitaires;
using PlugIns;
using Newtonsoft.Json.Linq;
using Programme.Tests.mellaNia;
using ralrifen_Systeme.Utilitaire;
using TemplateObjet;
using static Programme.Tests.Splio.DonneesSplio;

namespace Programme.Tests.Splio
{
    /// <summary>
    /// Les cinq tâches Splio exécutées comme le programme les exécute, contre le remplaçant de Splio et la base de test
    /// </summary>
    [TestClass]
    public class TestsSplio
    {
        /// <summary>
        /// Runs before each test method, so the result does not depend on the order in which tests
        /// run.
        /// </summary>
        [TestInitialize]
        public void Initialiser()
        {
            Inserer();
        }

        /// <summary>
        /// Joins every log line of the run with newlines. The text serves both as an assertion
        /// message and as the text searched for expected errors such as customer unknown or 401.
        /// </summary>
        private static string Journal(ProgressTraitment t) { return string.Join("\n", t.Logs.Lignes); }

        /// <summary>
        /// Builds a unique folder name under the temp directory. Path.Combine only builds the path,
        /// so creating the folder is left to the delivering task.
        /// </summary>
        private static string Dossier() { return Path.Combine(Path.GetTempPath(), "splio-" + Guid.NewGuid().ToString("N")); }

        /// <summary>
        /// Shared parameters for the API V1.0 task: stores 9001 and 9002, no_magasin_ccv 9001, and
        /// Listes as URL2, the location of the blacklist files. The CSV test passes an empty VNWURL
        /// here.
        /// </summary>
        private static CronArgsSplioAPI ParametresAPI(VNWURL Listes)
        {
            return new CronArgsSplioAPI { DSN = DSN, CleAPI = CleAPI, ListMagasin = new List<string> { "9001", "9002" }, no_magasin_ccv = 9001, URL2 = Listes };
        }

        /// <summary>
        /// Looks for the named entry in the object's custom_fields array, or in fields when
        /// custom_fields is absent. It returns null when neither array exists or no entry has that
        /// name. Example: on {fields:[{name:"Ville",value:"Lille"}]}, Champ(o, "Ville") gives
        /// "Lille".
        /// </summary>
        private static string Champ(JToken Objet, string Nom)
        {
            return (string)(Objet["custom_fields"] ?? Objet["fields"] ?? new JArray()).FirstOrDefault(f => (string)f["name"] == Nom)?["value"];
        }

        /// <summary>
        /// Opens the settings window of each plugin task and of the duplicate-control task, and
        /// checks that each one can save. It then checks that saved control settings are read back
        /// unchanged.
        /// </summary>
        [TestMethod]
        public void Parametrage_LesCinqFenetres_TrouventLeurControle_EtEnregistrent()
        {
            // Stops WinForms from installing its synchronization context when the windows are
            // created on the test thread.
            System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;
            PluginCronTache controle = ExecutionTache.Trouver("Contrôle des clients en doublons");
            foreach (PluginCronTache e in new PlugInfos().Entrees.OfType<PluginCronTache>().Concat(new[] { controle }))
            {
                // Clearing the stored parameters makes each window start from defaults, and
                // Enregistrer must still return something non-null.
                ExecutionTache.EnregistrerParametres(e.Titre, "");
                using (FenetreTache f = new FenetreTache(e))
                    Assert.IsNotNull(f.Enregistrer(), e.Titre);
            }
            // Stores settings with TelInvalide and one store, then reads them back through the
            // window. Email must stay false, and SynchroTotal, never set, must come back as
            // DateTime.MaxValue.
            ExecutionTache.EnregistrerParametres(controle.Titre, new CronArgsControle { TelInvalide = true, Magasins = new List<string> { "9001" } }.ToXml());
            using (FenetreTache f = new FenetreTache(controle))
            {
                CronArgsControle relu = SerializableXml<CronArgsControle>.LoadFromXML(f.Enregistrer());
                Assert.IsTrue(relu.TelInvalide && !relu.Email);
                CollectionAssert.AreEqual(new[] { "9001" }, relu.Magasins);
                Assert.AreEqual(DateTime.MaxValue, relu.SynchroTotal);
            }
        }

        [TestMethod]
        public void S1_API18_EnvoieMagasinsContactsEtVentes_ClientInconnuRefuse()
        {
            ProgressTraitment t = new ProgressTraitment();
            // The 1.8 endpoint is reached by appending /api/data/1.8/ to DSN, and only store 9001
            // is sent.
            CronArgsSplio p = new CronArgsSplio { DSN = DSN + "/api/data/1.8/", Univers = Univers, CleAPI = CleAPI, ListMagasin = new List<string> { "9001" } };
            CronTache.CronTacheRunOutArgs r = ExecuterTache("Splio API 1.8", p, t);
            Assert.IsFalse(r.IsError, r.Message + "\n" + Journal(t));
            JObject e = Etat();
            // In the 1.8 state, contacts are keyed by email, stores by store code (91 for store
            // 9001) and orders by sale line number.
            JToken alice = e["contacts18"]["alice@exemple.fr"];
            Assert.AreEqual("Alice", (string)alice["firstname"]);
            Assert.AreEqual("MARTIN", (string)alice["lastname"]);
            Assert.AreEqual("Lille", Champ(e["stores18"]["91"], "Ville"));
            // jourouverture 2 : ouvert le lundi seulement
            Assert.AreEqual("Lundi", Champ(e["stores18"]["91"], "Jours d'ouverture"));
            Assert.AreEqual("alice@exemple.fr", (string)e["orders18"]["9001"]["customer"]);
            // The product extid must be the type 1 code 3700000000017, not the type 14 code 123456
            // linked to the same critmod and size.
            Assert.AreEqual("3700000000017", (string)e["orders18"]["9001"]["products"][0]["extid"]);
            // Chloé, cliente d'un magasin sans code, n'est pas envoyée : sa vente est refusée (client inconnu)
            Assert.IsNull(e["orders18"]["9003"]);
            StringAssert.Contains(Journal(t), "customer unknown");

            // la vente enregistrée ensuite dans la même seconde part à l'exécution suivante
            DonneesEDI.Executer(VenteDansLaMemeSeconde);
            // A new ProgressTraitment keeps the first run's lines out of the second run's log.
            t = new ProgressTraitment();
            r = ExecuterTache("Splio API 1.8", p, t);
            Assert.IsNotNull(Etat()["orders18"]["9002"], Journal(t));
        }

        [TestMethod]
        public void S2_API_ListesNoiresSFTP_MagasinsContactsVentes()
        {
            // liste noire des courriels, compressée, déposée sur le serveur SFTP
            VNWURL sftp = Utilitaires.TestsFtpClient.Adresse("sftp", "ServeurSFTP");
            // A random eight-character folder name keeps runs from colliding on the shared SFTP
            // server. GetTempFileName creates the file, so it is deleted first, because
            // ZipFile.Open in Create mode needs a path that does not exist yet.
            string d = "splio-" + Guid.NewGuid().ToString("N").Substring(0, 8), zip = Path.GetTempFileName();
            File.Delete(zip);
            // The archive holds one semicolon-separated CSV with an ID_POLARIS;email header and a
            // single row for Alice (member 9001).
            using (ZipArchive a = ZipFile.Open(zip, ZipArchiveMode.Create))
            using (StreamWriter w = new StreamWriter(a.CreateEntry("export_blacklists_email.csv").Open()))
                w.Write("\"ID_POLARIS\";\"email\"\n\"9001\";\"alice@exemple.fr\"\n");
            // Logs in, creates the folder, moves into it and uploads the archive under the name
            // given here. sftp.Path is then set to that folder, so the task reads only this test's
            // file.
            FtpClient f = new FtpClient(null) { URL = sftp };
            f.Login(new ProgressTraitment());
            f.MakeDirectory(new ProgressTraitment(), d);
            f.RemotePath = d;
            f.Upload(new ProgressTraitment(), zip, "univers_blacklists_email.zip");
            sftp.Path = d;

            ProgressTraitment t = new ProgressTraitment();
            CronArgsSplioAPI p = ParametresAPI(sftp);
            // DeleteServeur asks the task to remove the files it read; the empty file list checked
            // below confirms this.
            p.DeleteServeur = true;
            CronTache.CronTacheRunOutArgs r = ExecuterTache("API Splio Marketing Automation V1.0", p, t);
            Assert.IsFalse(r.IsError, r.Message + "\n" + Journal(t));
            // After the blacklist import, Alice's link to diffusion 32768 must be gone.
            Assert.AreEqual(0L, DonneesEDI.Lire("select count(*) from clidiffusionlien where no_membre = 9001 and no_clidiffusion = 32768"));
            Assert.AreEqual(0, f.GetFileList(new ProgressTraitment(), "*").Length);
            f.Close();

            JObject e = Etat();
            // Here contacts form an array, so Alice is found through her ID_POLARIS custom field
            // rather than by key.
            JToken alice = e["contacts"].Single(c => Champ(c, "ID_POLARIS") == "9001");
            Assert.AreEqual("Alice", (string)alice["firstname"]);
            // The blacklist turns off the email opt-in only: optin_email is 0 and optin_sms stays
            // 1.
            Assert.AreEqual("0", Champ(alice, "optin_email"));
            Assert.AreEqual("1", Champ(alice, "optin_sms"));
            Assert.IsTrue(alice["lists"].All(l => !((string)l["id"]).StartsWith("+")), alice["lists"].ToString());
            // Store 91 is active, while store 92, whose row has quarantaine = 1, is sent as
            // inactive.
            Assert.AreEqual("true", Champ(e["stores"]["91"], "active"));
            Assert.AreEqual("false", Champ(e["stores"]["92"], "active"));
            Assert.AreEqual("9001", (string)e["orders"]["9001"]["contact_id"]);
            Assert.AreEqual(2, e["orders"]["9001"]["products"].Count());
            // Products are keyed here by the type 14 code 123456, and the brand Gamma is sent in
            // upper case.
            Assert.AreEqual("GAMMA", (string)e["products"]["123456"]["brand"]);

            // la vente enregistrée ensuite dans la même seconde part à l'exécution suivante
            DonneesEDI.Executer(VenteDansLaMemeSeconde);
            t = new ProgressTraitment();
            r = ExecuterTache("API Splio Marketing Automation V1.0", p, t);
            Assert.IsNotNull(Etat()["orders"]["9002"], Journal(t));

            // Alice mise en quarantaine : son contact et ses ventes sont supprimés de Splio sans erreur
            DonneesEDI.Executer("update membre set quarantaine = 1, t_lastmodif = now() + interval '1 second' where no_membre = 9001");
            t = new ProgressTraitment();
            r = ExecuterTache("API Splio Marketing Automation V1.0", p, t);
            Assert.IsFalse(r.IsError, r.Message + "\n" + Journal(t));
            // The regex matches ID : 9001 and ID : 9002, so the log must mention neither Alice's
            // member number nor her new sale line.
            StringAssert.DoesNotMatch(Journal(t), new System.Text.RegularExpressions.Regex("ID : 900[12]"));
        }

        [TestMethod]
        public void S2_CSV_LivreLesFichiersDansLeDossier()
        {
            string livraison = Dossier();
            // sans source de listes noires
            CronArgsSplioAPI p = ParametresAPI(new VNWURL());
            // JSONvsCSV = true switches to CSV files, written through a file URL into the local
            // delivery folder.
            p.JSONvsCSV = true;
            p.URL = new VNWURL { Protocol = "file", Path = livraison };
            ProgressTraitment t = new ProgressTraitment();
            CronTache.CronTacheRunOutArgs r = ExecuterTache("API Splio Marketing Automation V1.0", p, t);
            Assert.IsFalse(r.IsError, r.Message + "\n" + Journal(t));
            // Names are sorted and their third underscore-separated part is compared, for example
            // x_y_contacts_… gives contacts. Once sorted, the contacts file comes first and the
            // orders file second, which the two content checks below rely on.
            string[] fichiers = Directory.GetFiles(livraison).Select(Path.GetFileName).OrderBy(n => n).ToArray();
            CollectionAssert.AreEqual(new[] { "contacts", "orders", "ordersitems", "products" }, fichiers.Select(n => n.Split('_')[2]).ToArray(), string.Join(", ", fichiers));
            StringAssert.Contains(File.ReadAllText(Path.Combine(livraison, fichiers[0])), "\"alice@exemple.fr\"");
            StringAssert.Contains(File.ReadAllText(Path.Combine(livraison, fichiers[1])), "\"9001\"");
        }

        [TestMethod]
        public void S2_CleFausse_SansJeton_ExecutionEnErreur()
        {
            // URL2 points at the local temp folder, and only the key is wrong.
            CronArgsSplioAPI p = ParametresAPI(new VNWURL { Path = Path.GetTempPath() });
            p.CleAPI = "fausse";
            ProgressTraitment t = new ProgressTraitment();
            CronTache.CronTacheRunOutArgs r = ExecuterTache("API Splio Marketing Automation V1.0", p, t);
            Assert.IsTrue(r.IsError);
            // The run must end in error, and the log must show the HTTP 401 status.
            StringAssert.Contains(Journal(t), "401");
        }

        [TestMethod]
        public void S3_CSV2023_LivreLesSixFichiers()
        {
            string livraison = Dossier();
            CronArgsSplio2023 p = new CronArgsSplio2023 { URL = new VNWURL { Protocol = "file", Path = livraison }, Magasins = new List<string> { "9001" } };
            ProgressTraitment t = new ProgressTraitment();
            CronTache.CronTacheRunOutArgs r = ExecuterTache("Splio CSV 2023", p, t);
            Assert.IsFalse(r.IsError, r.Message + "\n" + Journal(t));
            // The expected date comes from local time, read after the run, in yyyyMMdd form, as in
            // contacts_polaris_20260115.csv.
            string jour = DateTime.Now.ToString("yyyyMMdd");
            foreach (string type in new[] { "contacts", "consents", "products", "orders", "ordersitems", "stores" })
                Assert.IsTrue(File.Exists(Path.Combine(livraison, type + "_polaris_" + jour + ".csv")), type);
            string contacts = File.ReadAllText(Path.Combine(livraison, "contacts_polaris_" + jour + ".csv"));
            StringAssert.Contains(contacts, "alice@exemple.fr");
            StringAssert.Contains(File.ReadAllText(Path.Combine(livraison, "orders_polaris_" + jour + ".csv")), "9001");
        }

        [TestMethod]
        public void S4_10Mag_RattacheLaFamilleAuMagasinDeSesDixDerniersAchats()
        {
            ProgressTraitment t = new ProgressTraitment();
            CronTache.CronTacheRunOutArgs r = ExecuterTache("Magasin des 10 derniers achats", new CronArgs10Mag { Magasins = new List<string> { "9001", "9002" } }, t);
            Assert.IsFalse(r.IsError, r.Message + "\n" + Journal(t));
            // Family 9002 (Bruno) moves to store 9002, where all ten of his sales took place.
            // Family 9001 (Alice), whose sale was at store 9001, keeps store 9001.
            Assert.AreEqual(9002L, DonneesEDI.Lire("select no_magasin from familleclient where no_familleclient = 9002"));
            Assert.AreEqual(9001L, DonneesEDI.Lire("select no_magasin from familleclient where no_familleclient = 9001"));
        }

        [TestMethod]
        public void S5_Controle_FusionneLesCourrielsEnDouble_MarqueLesTelephones()
        {
            ProgressTraitment t = new ProgressTraitment();
            CronTache.CronTacheRunOutArgs r = ExecuterTache("Contrôle des clients en doublons", new CronArgsControle { Email = true, TelInvalide = true, Magasins = new List<string> { "9001" } }, t);
            // des doublons trouvés : le compte rendu est envoyé comme une erreur
            Assert.IsTrue(r.IsError);
            StringAssert.Contains(r.Message, "Fusion double@exemple.fr : 9101 et 9102");
            Assert.AreEqual(0L, DonneesEDI.Lire("select count(*) from membre where no_membre = 9101"));
            Assert.AreEqual(9102L, DonneesEDI.Lire("select no_membre from carte where no_carte = 9101"));
            Assert.AreEqual(2L, DonneesEDI.Lire("select count(*) from clidiffusionlien where no_membre = 9102"));
            Assert.AreEqual(9102L, DonneesEDI.Lire("select no_interne from mappage where nomtable = 'membre' and vno_interne = 9101"));
            // Of the two members sharing 0699999999, only 9103, the one modified earlier, gets the
            // ?! prefix; 9104 keeps its number unchanged.
            Assert.AreEqual("?!0699999999", DonneesEDI.Lire("select tel1 from membre where no_membre = 9103"));
            Assert.AreEqual("0699999999", DonneesEDI.Lire("select tel1 from membre where no_membre = 9104"));
        }
    }
}
