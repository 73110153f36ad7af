/*
 * Runs the automatic import task on a model file and a size file uploaded to a fresh folder on the
 * SFTP server, using parameters saved and then re-saved by the task's window. Initialiser inserts
 * a brand, a store, a tax group and a sub-family, builds an import option set that maps CSV
 * columns, and stores it as XML in a referencing parameter set together with mappings from the
 * codes GIL and MAI to the new rows. The test runs the task once and checks the imported rows, the
 * local archive and the emptied server folder. It then uploads the same files again and checks
 * that they are skipped and left on the server.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using mellaNia.Common;
using mellaNia.TacheCron;
using NetworkLayer.Utilitaires;
using PlugIns;
using ralrifen_Systeme.Utilitaire;
using TemplateObjet;
using static Programme.Tests.mellaNia.DonneesEDI;

namespace Programme.Tests.mellaNia
{
    /// <summary>
    /// La tâche « Importation automatique » exécutée comme le programme l'exécute, avec les paramètres enregistrés par
    /// son contrôle (ArgsImportations), sur un fichier de modèles et un fichier de tailles d'un dossier SFTP
    /// </summary>
    [TestClass]
    public class TestsTacheImportation
    {
        private static readonly PluginCronTache Tache = global::Programme.ExecutionTache.Trouver("Importation automatique");

        /// <summary>
        /// Filled by Initialiser with the ids returned by the inserts, and read by the test to
        /// build parameters and queries.
        /// </summary>
        private static string _Referencier, _Magasin;

        [ClassInitialize]
        public static void Initialiser(TestContext Contexte)
        {
            // Lire returns the value of the RETURNING clause, and it is turned into a string so it
            // can be concatenated into later SQL.
            string marque = Convert.ToString(Lire("insert into marque (no_marque, nom) values (9171, 'Mailles') returning no_marque"));
            _Magasin = Convert.ToString(Lire("insert into magasin (no_magasin, code_magasin, nom) values (9171, 9171, 'Arras') returning no_magasin"));
            string taxe = Convert.ToString(Lire("insert into groupe_taxe (libelle) values ('TVA 20') returning no_groupe_taxe"));
            string sousFamille = Convert.ToString(Lire("insert into sous_famille (libelle, no_groupe_taxe, no_etiquette) values ('Gilets', " + taxe + ", 1) returning no_sous_famille"));
            // modèles : code, libellé, sous-famille, marque, couleur, taille, gencod, achat, vente ; tailles : code, libellé, grille
            OptionImp o = new OptionImp();
            // The array order sets the CSV columns: index i maps to column i + 1, so Gencod at
            // index 6 reads column 7, the barcode in each model line.
            ChampDImportation[] colonnes = { ChampDImportation.Code_modele, ChampDImportation.LibModele, ChampDImportation.Critere1, ChampDImportation.Marque,
                ChampDImportation.Niveau1, ChampDImportation.Taille, ChampDImportation.Gencod, ChampDImportation.PA, ChampDImportation.PV };
            for (int i = 0; i < colonnes.Length; i++)
                o[TImp.Modele][colonnes[i]].Colonne = i + 1;
            // The size file uses three columns, matching the three fields of each line in the size
            // CSV.
            o[TImp.Taille][ChampDImportation.Code_Fournisseur].Colonne = 1;
            o[TImp.Taille][ChampDImportation.Code_Polaris].Colonne = 2;
            o[TImp.Taille][ChampDImportation.Code_Grille].Colonne = 3;
            // Single quotes in the XML are doubled so the option set fits inside a SQL string
            // literal.
            _Referencier = Convert.ToString(Lire("insert into param_referencier (libelle, donneexml) values ('tâche', '" + o.ToXml().Replace("'", "''") + "') returning no_param_referencier"));
            // Two statements in one call map the CSV codes GIL and MAI to the created sub-family
            // and brand, only for this parameter set.
            Executer(string.Format("insert into ref_sous_famille (no_param_referencier, code_sous_famille, no_sous_famille) values ({0}, 'GIL', {1});" +
                "insert into ref_marque (no_param_referencier, code_marque, no_marque) values ({0}, 'MAI', {2})", _Referencier, sousFamille, marque));
        }

        private static void Deposer(FtpClient Client, string Nom, string Contenu)
        {
            string f = Path.GetTempFileName();
            File.WriteAllText(f, Contenu);
            Client.Upload(new ProgressTraitment(), f, Nom);
        }

        [TestMethod]
        public void ModelesEtTailles_DuDossierSFTP_ImportesArchivesSupprimes_PuisNonRetelecharges()
        {
            // Eight hex characters of a new GUID give a folder name unlikely to clash with earlier
            // runs on the shared server.
            string dossier = "imp" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string archive = Path.Combine(Path.GetTempPath(), "archive-" + dossier);
            VNWURL url = Utilitaires.TestsFtpClient.Adresse("sftp", "ServeurSFTP");
            FtpClient serveur = new FtpClient(null) { URL = url };
            serveur.Login(new ProgressTraitment());
            serveur.MakeDirectory(new ProgressTraitment(), dossier);
            // Setting RemotePath makes the following uploads land in the new folder.
            serveur.RemotePath = dossier;
            // Two rows of one model and colour in sizes S and M with distinct barcodes, which is
            // why two critcode rows are expected; the prices use a decimal comma.
            const string modeles = "T17-GILET;Gilet;GIL;MAI;Vert;S;3760009170018;20;49,90\nT17-GILET;Gilet;GIL;MAI;Vert;M;3760009170025;20;49,90\n";
            const string tailles = "XS;Très petit;T17\nXL;Très grand;T17\n";
            Deposer(serveur, "modeles-t17.csv", modeles);
            Deposer(serveur, "tailles-t17.csv", tailles);

            // paramètres saisis puis enregistrés par le contrôle de la tâche
            url.Path = dossier;
            // NameFiles selects every CSV, and each TypeFileImport pattern sends a file to the
            // model or size import; Archive, DeleteServeur and NonReTelechargement drive the
            // checks after each run.
            CronArgsImportation saisis = new CronArgsImportation
            {
                URL = url, NameFiles = "*.csv", No_Param_Referencier = _Referencier, TypeImportations = TImp.Modele | TImp.Taille,
                Archive = true, CheminArchive = archive, DeleteServeur = true, NonReTelechargement = true
            };
            saisis.ListMagasin.Add(_Magasin);
            saisis.TypeFileImport.Add(new CronArgsImportation.ImportFile { TImp = TImp.Modele, TypeFile = "modeles-*.csv" });
            saisis.TypeFileImport.Add(new CronArgsImportation.ImportFile { TImp = TImp.Taille, TypeFile = "tailles-*.csv" });
            // enregistrés, puis relus par la fenêtre de la tâche rouverte, qui les enregistre de nouveau
            global::Programme.ExecutionTache.EnregistrerParametres(Tache.Titre, saisis.ToXml());
            string parametres;
            // The window reads the saved parameters and Enregistrer returns them as XML; the task
            // then runs with this output instead of with saisis, so a field the control loses
            // fails the test.
            using (global::Programme.FenetreTache fenetre = new global::Programme.FenetreTache(Tache))
                parametres = fenetre.Enregistrer();
            Assert.IsNotNull(parametres);

            ProgressTraitment t = new ProgressTraitment();
            CronTache.CronTacheRunOutArgs r = global::Programme.ExecutionTache.Executer(Tache, parametres, t);
            string journal = string.Join("\n", t.Logs.Lignes);
            Assert.IsFalse(r.IsError, journal);
            // count(*) gives a PostgreSQL bigint, read back as a long, so the expected value is
            // written 2L; an int 2 would not be equal as an object.
            Assert.AreEqual(2L, Lire("select count(*) from critcode cc join critmod c using(no_critmod) join modele m using(no_modele) where m.code_modele = 'T17-GILET'"), journal);
            // The stored size code joins the grid and the size code ("T17-XL") and keeps the label
            // from the CSV.
            Assert.AreEqual("Très grand", Lire("select libtaille from ref_taille where code_taille = 'T17-XL' and no_param_referencier = " + _Referencier));
            // AreEquivalent ignores order, and both files must be in the archive folder.
            CollectionAssert.AreEquivalent(new[] { "modeles-t17.csv", "tailles-t17.csv" }, Directory.GetFiles(archive).Select(Path.GetFileName).ToList());
            // DeleteServeur leaves the server folder empty after the import.
            Assert.AreEqual(0, serveur.GetFileList(new ProgressTraitment(), "*").Length);

            // les mêmes fichiers redéposés : déjà importés, ni retéléchargés ni supprimés
            Deposer(serveur, "modeles-t17.csv", modeles);
            Deposer(serveur, "tailles-t17.csv", tailles);
            t = new ProgressTraitment();
            r = global::Programme.ExecutionTache.Executer(Tache, parametres, t);
            journal = string.Join("\n", t.Logs.Lignes);
            Assert.IsFalse(r.IsError, journal);
            // One log line per file is expected: the two files are recognised as already imported.
            Assert.AreEqual(2, t.Logs.Lignes.Count(l => l.Contains("a déjà été importé, il n'est pas retéléchargé")), journal);
            // Skipped files are neither downloaded nor deleted, so both stay on the server.
            Assert.AreEqual(2, serveur.GetFileList(new ProgressTraitment(), "*").Length);
            // Still two size rows for this parameter set: the second run added no duplicates.
            Assert.AreEqual(2L, Lire("select count(*) from ref_taille where no_param_referencier = " + _Referencier));
            serveur.Close();
        }
    }
}
