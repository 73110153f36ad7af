/*
 * Tests the reference importers, which write supplier-code-to-internal-code mapping tables from
 * CSV files, as the import task runs them. Profil creates a new profile row for each test and maps
 * three columns, so rows written by one test are isolated under its profile number. Fichier writes
 * the content to a temporary file, and Importer runs the chosen extractor on it through the
 * task-side interface and returns the journal. One test instead runs an importer through the
 * window-side interface and a pooled connection. Others cover refused duplicate files, missing
 * mandatory fields, order acknowledgements and importing a profile from XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using mellaNia.Common;
using mellaNia.Importateur;
using mellaNia.Utilitaire;
using Npgsql;
using RepGestionBase;
using Referencier.Utilitaires;
using TemplateObjet;
using static Programme.Tests.mellaNia.DonneesEDI;

namespace Programme.Tests.mellaNia
{
    /// <summary>
    /// Importations des références sur un fichier disposé par un profil, comme la tâche d'importation les exécute
    /// (interface d'extraction IEReplicateur)
    /// </summary>
    [TestClass]
    public class TestsImportateurs
    {
        /// <summary>
        /// Profil neuf : pour le type, code fournisseur en colonne 1, code Polaris en colonne 2, grille en colonne 3
        /// </summary>
        private static OptionImp Profil(TImp Type, out string No)
        {
            // A new profile for each call, so the counts below only see this test's rows.
            No = Convert.ToString(Lire("insert into param_referencier (libelle) values ('essai') returning no_param_referencier"));
            OptionImp o = new OptionImp();
            o[Type][ChampDImportation.Code_Fournisseur].Colonne = 1;
            o[Type][ChampDImportation.Code_Polaris].Colonne = 2;
            o[Type][ChampDImportation.Code_Grille].Colonne = 3;
            return o;
        }

        internal static string Fichier(string Contenu)
        {
            string f = Path.Combine(Path.GetTempPath(), "import-" + Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllText(f, Contenu);
            return f;
        }

        /// <summary>
        /// Importe le fichier avec l'extracteur construit sur l'interface de la tâche ; rend le journal
        /// </summary>
        internal static List<string> Importer(Func<IExtracteur, Extracteur> Creer, string Fichier, out Extracteur Extracteur)
        {
            // Unlike the movement tests, this takes a path, so a test can import the same file
            // twice.
            ProgressTraitment t = new ProgressTraitment();
            using (NpgsqlConnection c = global::Programme.Programme.NouvelleConnexion())
            {
                Extracteur = Creer(new IEReplicateur(t, c, new RepEnvironment(), ""));
                Extracteur.Importer(Fichier, t);
            }
            return t.Logs.Lignes;
        }

        [TestMethod]
        public void Tailles_EcritLesCorrespondances_PuisRefuseLeMemeFichier()
        {
            string no;
            OptionImp o = Profil(TImp.Taille, out no);
            // The third column is the grid; the stored size code becomes grid-code, for example
            // G1-S.
            string f = Fichier("S;Small;G1\nM;Medium;G1\n");
            Extracteur e;
            Importer(ie => new ITaille(ie, null, o, no), f, out e);
            Assert.AreEqual(0, e.CptError);
            Assert.AreEqual("Small", Lire("select libtaille from ref_taille where code_taille = 'G1-S' and code_grille = 'G1' and no_param_referencier = " + no));
            Assert.AreEqual(2L, Lire("select count(*) from ref_taille where no_param_referencier = " + no));

            // Re-importing the identical file must be refused as already processed and must add no
            // rows.
            List<string> journal = Importer(ie => new ITaille(ie, null, o, no), f, out e);
            Assert.AreEqual(1, e.CptError);
            Assert.IsTrue(journal.Any(l => l.Contains("ERREUR") && l.Contains("a déjà été traité")), string.Join("\n", journal));
            Assert.AreEqual(2L, Lire("select count(*) from ref_taille where no_param_referencier = " + no));
        }

        [TestMethod]
        public void References_ChaqueImportateur_EcritSaTableDeCorrespondance()
        {
            Dictionary<string, Func<IExtracteur, OptionImp, string, Extracteur>> importateurs = new Dictionary<string, Func<IExtracteur, OptionImp, string, Extracteur>>
            {
                { "niveau1", (ie, o, n) => new INiveau1(ie, null, o, n) }, { "niveau2", (ie, o, n) => new INiveau2(ie, null, o, n) },
                { "niveau3", (ie, o, n) => new INiveau3(ie, null, o, n) }, { "niveau4", (ie, o, n) => new INiveau4(ie, null, o, n) },
                { "categorie1", (ie, o, n) => new ICategorie1(ie, null, o, n) }, { "categorie2", (ie, o, n) => new ICategorie2(ie, null, o, n) },
                { "categorie3", (ie, o, n) => new ICategorie3(ie, null, o, n) }, { "categorie4", (ie, o, n) => new ICategorie4(ie, null, o, n) },
                { "saison", (ie, o, n) => new ISaison(ie, null, o, n) }, { "collection", (ie, o, n) => new ICollection(ie, null, o, n) },
                { "magasin", (ie, o, n) => new IMagasin(ie, null, o, n) }, { "marque", (ie, o, n) => new IMarque(ie, null, o, n) },
                { "sous_famille", (ie, o, n) => new ISous_Famille(ie, null, o, n) }, { "grille_taille", (ie, o, n) => new ITailleGrille(ie, null, o, n) },
            };
            foreach (var i in importateurs)
            {
                string no;
                // Built with a null interface only to read TypeImport for the profile.
                Extracteur e = i.Value(null, new OptionImp(), "");
                OptionImp o = Profil(e.TypeImport, out no);
                // The quoted field keeps its ';', so the code is "A;1". No third column is given.
                Importer(ie => i.Value(ie, o, no), Fichier("\"A;1\";Rouge\nB2;Bleu\n"), out e);
                Assert.AreEqual(0, e.CptError, i.Key);
                // The table and column names follow the dictionary key, for example ref_saison and
                // code_saison.
                Assert.AreEqual("Rouge", Lire(string.Format("select libelle from ref_{0} where code_{0} = 'A;1' and no_param_referencier = {1}", i.Key, no)), i.Key);
                Assert.AreEqual(2L, Lire(string.Format("select count(*) from ref_{0} where no_param_referencier = {1}", i.Key, no)), i.Key);
            }
        }

        [TestMethod]
        public void FenetreInterface_EnregistreEtJournal_PuisLeFichierEstConnu()
        {
            string no;
            OptionImp o = Profil(TImp.Niveau3, out no);
            string f = Fichier("L;Lin\n");
            DesignProgress.Traitment t = new DesignProgress.Traitment();
            IEClient ie = new IEClient(t, null, "essai");
            Extracteur e = new INiveau3(ie, null, o, no);
            // The connection is taken from the shared pool and must be released in finally, even
            // if an assertion fails.
            ie.SqlConnection = LienSGBDM.SGBDM.ListeConnexions.GetConnection(t);
            try
            {
                // ControleDuFichier is false before the import and true after it, so importing
                // records the file as known.
                Assert.IsFalse(e.ControleDuFichier(t, f));
                e.Importer(f, t);
                Assert.IsTrue(e.ControleDuFichier(t, f));
            }
            finally
            {
                LienSGBDM.SGBDM.ListeConnexions.Delock(ie.SqlConnection);
            }
            Assert.AreEqual("Lin", Lire("select libelle from ref_niveau3 where code_niveau3 = 'L' and no_param_referencier = " + no));
            // The window-side interface keeps its own log, which must contain the creation line.
            Assert.IsTrue(ie.GetULogInfo().Lignes.Any(l => l.Contains("Création de : L => Lin")));
        }

        [TestMethod]
        public void LigneSansChampObligatoire_ErreurAuJournal_RienNEstEcrit()
        {
            string no;
            OptionImp o = Profil(TImp.Niveau2, out no);
            Extracteur e;
            List<string> journal = Importer(ie => new INiveau2(ie, null, o, no), Fichier("V;Vert\n;Rouge\n"), out e);
            Assert.AreEqual(1, e.CptError);
            Assert.IsTrue(journal.Any(l => l.Contains("ERREUR") && l.Contains("Ligne 2") && l.Contains("Code Fournisseur")), string.Join("\n", journal));
            Assert.AreEqual(0L, Lire("select count(*) from ref_niveau2 where no_param_referencier = " + no));
        }

        [TestMethod]
        public void Acquittements_MarquentLesCommandesDuTag()
        {
            string no;
            OptionImp o = Profil(TImp.AcquittementCde, out no);
            // The order reference shares column 1 with the supplier code.
            o[TImp.AcquittementCde][ChampDImportation.EnteteCde].Colonne = 1;
            // Sets the key explicitly to max + 1. The tag is lower case while the file uses
            // "ACQ-", so the expected match ignores case.
            string cde = Convert.ToString(Lire("insert into entcde (no_entcde, tag) select coalesce(max(no_entcde), 0) + 1, 'acq-" + no + "' from entcde returning no_entcde"));
            Extracteur e;
            Importer(ie => new IAcquittementCde(ie, null, o, no), Fichier("ACQ-" + no + "\nINCONNU\n"), out e);
            // The unknown tag "INCONNU" is expected to cause no error.
            Assert.AreEqual(0, e.CptError);
            Assert.AreEqual(true, Lire("select acquittement from entcde where no_entcde = " + cde));
        }

        [TestMethod]
        public void Referencier_ImporteLeProfilXml()
        {
            string no;
            OptionImp o = Profil(TImp.Taille, out no);
            string f = Path.Combine(Path.GetTempPath(), "profil-" + Guid.NewGuid().ToString("N") + ".xml");
            // The profile's XML, with Code_Grille in column 3, is the file to import.
            File.WriteAllText(f, o.ToXml());
            Extracteur e;
            Importer(ie => new IReferencier(ie, null, new OptionImp(), no), f, out e);
            Assert.AreEqual(0, e.CptError);
            // Reads back the XML stored on the profile row and checks the column mapping survived
            // the round trip.
            OptionImp lu = SerializableXml<OptionImp>.LoadFromXML((string)Lire("select donneexml from param_referencier where no_param_referencier = " + no));
            Assert.AreEqual(3, lu[TImp.Taille][ChampDImportation.Code_Grille].Colonne);
        }
    }
}
