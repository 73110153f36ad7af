using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using mellaNia.Common;
using mellaNia.EDI;
using mellaNia.Importateur;
using mellaNia.Utilitaire;
using RepGestionBase;
using TemplateObjet;

namespace Programme.Tests.mellaNia
{
    /// <summary>
    /// Lecture d'un fichier EANCOM D96A en lignes d'importation
    /// </summary>
    [TestClass]
    public class TestsEanComD96A
    {
        private const string Commande = "UNA:+.? '\nUNB+UNOC:3+FOURN1:14+CLIENT1:14+261201:1200+REF1'\nUNH+1+ORDERS:D:96A:UN:EAN008'\n" +
            "BGM+220+CDE001+9'\nDTM+137:20261201:102'\nDTM+2:20261215:102'\nNAD+DP+MAG1::9'\nRFF+ON:CDE?'001'\n" +
            "LIN+1++3000000000011:EN'\nQTY+21:5'\nPRI+AAA:12.50::NTP'\nLIN+2++3000000000028:EN'\nQTY+21:3'\nPRI+AAA:8::NTP'\n" +
            "UNS+S'\nUNT+{0}+1'\nUNZ+1+REF1'\n";

        private const string Catalogue = "UNB+UNOC:3+FOURN1:14+CLIENT1:14+261201:1200+REF2'\nUNH+1+PRICAT:D:96A:UN:EAN008'\nBGM+9+CAT001+9'\n" +
            "LIN+1++3000000000011:EN'\nPIA+1+MOD1:SA'\nPIA+1+38:SZ'\nFTX+PRD++DIV+RAYON1'\nPRI+AAA:20::NTP'\nPRI+AAE:49.90::SRP'\n" +
            "UNT+9+1'\nUNZ+1+REF2'\n";

        /// <summary>
        /// Lit le fichier comme l'importation de type Type ; rend les lignes produites
        /// </summary>
        private static List<string> Lire(string Contenu, TImp Type, out Extracteur Extracteur)
        {
            string f = Path.Combine(Path.GetTempPath(), "edi-" + Guid.NewGuid().ToString("N") + ".edi");
            File.WriteAllText(f, Contenu);
            List<string> lignes = new List<string>();
            ProgressTraitment t = new ProgressTraitment();
            IEReplicateur ie = new IEReplicateur(t, null, new RepEnvironment(), "");
            Extracteur = new INiveau1(ie, null, new OptionImp(), "");
            OptionImp o = new OptionImp();
            new EanComD96A(f, o[Type], (s, l) => lignes.Add(l), ie, Type) { Separateur = TSeparateur.PointVirgule }.Lecture(t, Extracteur);
            return lignes;
        }

        [TestMethod]
        public void Commande_UneLigneParLIN_AvecLeCaractereDeLiberation()
        {
            Extracteur e;
            List<string> lignes = Lire(string.Format(Commande, 14), TImp.Commande, out e);
            Assert.AreEqual(0, e.CptError);
            CollectionAssert.AreEqual(new[] {
                "\"20261201\";\"MAG1\";\"3000000000011\";\"5\";\"12.50\";\"\";\"20261215\";\"CDE'001\"",
                "\"20261201\";\"MAG1\";\"3000000000028\";\"3\";\"8\";\"\";\"20261215\";\"CDE'001\"" }, lignes);
        }

        [TestMethod]
        public void Commande_DateCourte_GardeeTelleQuelle()
        {
            Extracteur e;
            List<string> lignes = Lire(string.Format(Commande, 14).Replace("DTM+2:20261215:102", "DTM+2:261215:101"), TImp.Commande, out e);
            Assert.AreEqual(0, e.CptError);
            StringAssert.Contains(lignes[0], "\"261215\"");
        }

        [TestMethod]
        public void Commande_CompteUNTFaux_Refuse()
        {
            Extracteur e;
            Lire(string.Format(Commande, 13), TImp.Commande, out e);
            Assert.AreEqual(1, e.CptError);
        }

        [TestMethod]
        public void Catalogue_ImporteParLExtracteur_ModeleEtRayon()
        {
            string no = Convert.ToString(DonneesEDI.Lire("insert into param_referencier (libelle) values ('edi') returning no_param_referencier"));
            OptionImp o = new OptionImp();
            o[TImp.Niveau1][ChampDImportation.Code_Fournisseur].Colonne = 1;
            o[TImp.Niveau1][ChampDImportation.Code_Polaris].Colonne = 7;
            string f = Path.Combine(Path.GetTempPath(), "edi-" + Guid.NewGuid().ToString("N") + ".edi");
            File.WriteAllText(f, Catalogue);
            ProgressTraitment t = new ProgressTraitment();
            Extracteur e;
            using (Npgsql.NpgsqlConnection c = global::Programme.Programme.NouvelleConnexion())
            {
                e = new INiveau1(new IEReplicateur(t, c, new RepEnvironment(), ""), null, o, no);
                e.Importer(f, t);
            }
            Assert.AreEqual(0, e.CptError, string.Join("\n", t.Logs.Lignes));
            Assert.AreEqual("RAYON1", DonneesEDI.Lire("select libelle from ref_niveau1 where code_niveau1 = 'MOD1' and no_param_referencier = " + no));
        }
    }
}
