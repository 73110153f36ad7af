using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using mellaNia.Common;
using mellaNia.Importateur;
using mellaNia.TacheCron;
using mellaNia.Utilitaire;
using Npgsql;
using RepCommon;
using RepGestionBase;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using InterfaceImportation = global::Referencier.Importateur.InterfaceImportation;
using static Programme.Tests.mellaNia.DonneesEDI;
using static Programme.Tests.mellaNia.TestsImportateurs;
using static Programme.Tests.Mailing.TestsMailing;

namespace Programme.Tests.mellaNia
{
    /// <summary>
    /// Imports des clients (IClient), des soldes (ISolde) et des inventaires par codes barres (IInventaireBarres) d'un
    /// fichier disposé par un profil, construits comme la fenêtre d'importation les construit (interface d'extraction
    /// IEReplicateur) ; l'inventaire commence derrière le contrôle de licence de son constructeur
    /// </summary>
    [TestClass]
    public class TestsImportClientsSoldes
    {
        [ClassInitialize]
        public static void Initialiser(TestContext Contexte)
        {
            Executer("insert into magasin (no_magasin, code_magasin, nom) values (1501, 1501, 'Caen'), (1502, 1502, 'Bayeux');" +
                "insert into typecarte (no_typecarte, libelle) values (1501, 'Fidélité');" +
                "insert into critmod (no_critmod, no_modele) values (1501, 1501);" +
                "insert into code (no_code, code, type) values (1501, '3015010000014', 1);" +
                "insert into critcode values (1501, 1, 1501);" +
                "insert into article (no_article, no_critmod, no_libtaille, no_magasin) values (15011, 1501, 1, 1501), (15012, 1501, 1, 1502);" +
                // numéros des lignes créées au-delà de ceux que d'autres tests donnent eux-mêmes
                "select setval(pg_get_serial_sequence(t, 'no_' || t), 100000) from unnest(array['membre', 'carte', 'familleclient', 'adresses']) as t");
        }

        /// <summary>
        /// Profil neuf du type : ces champs en colonnes 1, 2…, magasins donnés par leur code Polaris
        /// </summary>
        private static OptionImp Profil(TImp Type, out string No, params ChampDImportation[] Colonnes)
        {
            No = Convert.ToString(Lire("insert into param_referencier (libelle) values ('clients et soldes') returning no_param_referencier"));
            OptionImp o = new OptionImp();
            for (int i = 0; i < Colonnes.Length; i++)
                o[Type][Colonnes[i]].Colonne = i + 1;
            o[Type][OptionImportion.MagasinPolaris].Donnee = TBool.True;
            return o;
        }

        [TestMethod]
        public void Clients_NouveauEtExistantAvecCartes_LignesInvalidesAuJournal()
        {
            Executer("insert into familleclient (no_familleclient) values (1501); insert into adresses (no_adresses) values (1501);" +
                "insert into membre (no_membre, no_familleclient, no_adresses, nom, mail, chef) values (1501, 1501, 1501, 'ancien', 'paul@exemple.fr', true);" +
                "insert into carte (no_carte, no_membre, no_typecarte, code, n_point) values (1501, 1501, 1501, 'C1502', 40)");
            string no;
            OptionImp o = Profil(TImp.Client, out no, ChampDImportation.Gencod, ChampDImportation.NomClient, ChampDImportation.PrenomClient,
                ChampDImportation.email, ChampDImportation.Jour1, ChampDImportation.Mois1, ChampDImportation.TypeCarte, ChampDImportation.NPoint);
            Extracteur e;
            List<string> journal = Importer(ie => new IClient(ie, Parametre.CurrentUser.Params, o, no, "1501"), Fichier(
                "C1501;Durand;Claire;claire@exemple.fr;12;5;fidélité;10\n" +
                "C1502;Martin;Paul;paul@exemple.fr;3;4;Fidélité;75\n" +
                "C1503;Petit;Luc;luc@exemple;1;1;Fidélité;0\n" +
                "C1504;Roux;Léa;lea@exemple.fr;31;2;Fidélité;0\n"), out e);
            Assert.AreEqual(0, e.CptError, string.Join("\n", journal));

            Assert.AreEqual("claire", Lire("select m.prenom from membre m join carte c using(no_membre) where c.code = 'C1501' and c.no_typecarte = 1501 and c.n_point = 10 and m.jj1 = 12 and m.mm1 = 5"));
            Assert.AreEqual(1501L, Lire("select f.no_magasin from membre m join familleclient f using(no_familleclient) where m.mail = 'claire@exemple.fr' and m.chef"));
            Assert.AreEqual("martin", Lire("select nom from membre where no_membre = 1501"));
            Assert.AreEqual(75, Lire("select n_point from carte where code = 'C1502'"));
            Assert.AreEqual(1L, Lire("select count(*) from membre where mail = 'paul@exemple.fr'"));
            Assert.AreEqual(0L, Lire("select count(*) from membre where mail in ('luc@exemple', 'lea@exemple.fr')"));
            Assert.IsTrue(journal.Any(l => l.Contains("Le courriel (luc@exemple) n'est pas valide")), string.Join("\n", journal));
            Assert.IsTrue(journal.Any(l => l.Contains("date du client") && l.Contains("n'existe pas")), string.Join("\n", journal));
        }

        [TestMethod]
        public void Clients_TypeDeCarteInconnuOuAbsent_TypeParDefautDuFichierDeParametres()
        {
            // ParamsCarteDefaut = 2101 dans le fichier de paramètres des tests
            Executer("insert into typecarte (no_typecarte, libelle) values (2101, 'Découverte') on conflict do nothing");
            string no;
            OptionImp o = Profil(TImp.Client, out no, ChampDImportation.Gencod, ChampDImportation.NomClient, ChampDImportation.email, ChampDImportation.TypeCarte);
            Extracteur e;
            List<string> journal = Importer(ie => new IClient(ie, Parametre.CurrentUser.Params, o, no, "1501"),
                Fichier("C2101;Vidal;vidal@exemple.fr;Platine\nC2102;Morel;morel@exemple.fr;\n"), out e);
            Assert.AreEqual(2L, Lire("select count(*) from carte where code in ('C2101', 'C2102') and no_typecarte = 2101"), string.Join("\n", journal));
        }

        [TestMethod]
        public void Tache_LicenceRefuseLesClients_RienNEstImporte()
        {
            string no;
            OptionImp o = Profil(TImp.Client, out no, ChampDImportation.NomClient, ChampDImportation.email, ChampDImportation.TypeCarte);
            Executer(string.Format("update param_referencier set donneexml = '{0}' where no_param_referencier = {1}", o.ToXml().Replace("'", "''"), no));
            string f = Fichier("Blanc;blanc@exemple.fr;Fidélité\n");
            CronArgsImportation c = new CronArgsImportation { URL = new NetworkLayer.Utilitaires.VNWURL { Protocol = "file", Path = Path.GetDirectoryName(f) }, No_Param_Referencier = no, TypeImportations = TImp.Client };
            c.TypeFileImport.Add(new CronArgsImportation.ImportFile { TImp = TImp.Client, TypeFile = Path.GetFileName(f) });
            ProgressTraitment t = new ProgressTraitment();
            Assert.IsTrue(global::Programme.ExecutionTache.Executer(global::Programme.ExecutionTache.Trouver("Importation automatique"), c.ToXml(), t).IsError);
            StringAssert.Contains(string.Join("\n", t.Logs.Lignes), "Aucun importateur pour le type Client (ou option de la licence absente)");
            Assert.AreEqual(0L, Lire("select count(*) from membre where mail = 'blanc@exemple.fr'"));
        }

        [TestMethod]
        public void Soldes_DeuxMagasins_PourcentagePuisPrixFixe()
        {
            string no;
            OptionImp o = Profil(TImp.Solde, out no, ChampDImportation.Gencod, ChampDImportation.P);
            Func<IExtracteur, Extracteur> solde = ie => new ISolde(ie, Parametre.CurrentUser.Params, o, no, "16384", new List<string> { "1501", "1502" },
                new DateTime(2027, 1, 6), new DateTime(2027, 2, 2), false, "", false, true, false, "HIVER");
            Extracteur e;
            List<string> journal = Importer(solde, Fichier("3015010000014;30\n"), out e);
            Assert.AreEqual(0, e.CptError, string.Join("\n", journal));
            string entete = "(select no_soldeentete from soldeentete where code = 'HIVER' and datedebut = '2027-01-06' and magasin and not promotion)";
            Assert.AreEqual(2L, Lire("select count(*) from soldemagasin where actif and no_magasin in (1501, 1502) and no_soldeentete = " + entete));
            Assert.AreEqual(0.3m, Lire("select p from soldeligne where no_article = 15012 and no_soldeentete = " + entete));

            o[TImp.Solde][ChampDImportation.P].Colonne = 0;
            o[TImp.Solde][ChampDImportation.PVS].Colonne = 2;
            journal = Importer(solde, Fichier("3015010000014;19,90\n"), out e);
            Assert.AreEqual(0, e.CptError, string.Join("\n", journal));
            Assert.AreEqual(1L, Lire("select count(*) from soldeentete where code = 'HIVER'"));
            Assert.AreEqual(19.90m, Lire("select pvs from soldeligne where p is null and no_article = 15011 and no_soldeentete = " + entete));
            Assert.AreEqual(2L, Lire("select count(*) from soldeligne where no_soldeentete = " + entete));
        }

        [TestMethod]
        public void Soldes_RechercheParModele_ChaqueCouleurGardeSaDeclinaison()
        {
            Executer("insert into modele (no_modele, code_modele, no_marque) values (1511, 'SOLDE-M', 16384);" +
                "insert into critmod (no_critmod, no_modele) values (1511, 1511), (1512, 1511);" +
                "insert into article (no_article, no_critmod, no_libtaille, no_magasin) values (15111, 1511, 1, 1501), (15121, 1512, 1, 1501)");
            string no;
            OptionImp o = Profil(TImp.Solde, out no, ChampDImportation.Code_modele, ChampDImportation.P);
            o[TImp.Solde][OptionImportion.RechercheModele].Donnee = TBool.True;
            Extracteur e;
            List<string> journal = Importer(ie => new ISolde(ie, Parametre.CurrentUser.Params, o, no, "16384", new List<string> { "1501" },
                new DateTime(2027, 6, 23), new DateTime(2027, 7, 20), false, "", false, true, false, "ETE"), Fichier("SOLDE-M;40\n"), out e);
            Assert.AreEqual(0, e.CptError, string.Join("\n", journal));
            Assert.AreEqual("15111-1511,15121-1512", Lire("select string_agg(no_article || '-' || no_critmod, ',' order by no_article) from soldeligne where no_article in (15111, 15121)"));
        }

        [TestMethod]
        public void Inventaire_LicenceRefusee_PuisCodesBarresDerriereLeControle()
        {
            string no;
            OptionImp o = Profil(TImp.Inventaire, out no, ChampDImportation.Ean, ChampDImportation.Qte, ChampDImportation.Magasin);
            InvalidOperationException refus = Assert.ThrowsException<InvalidOperationException>(() => new IInventaireBarres(null, Parametre.CurrentUser.Params, o, no));
            StringAssert.Contains(refus.Message, "disponible sur option");

            string f = Fichier("3000000000011;2;1501\n3000000000028;1;1501\n3000000000011;3;1501\n");
            Extracteur e;
            List<string> journal = Importer(ie => DerriereLaLicence(ie, o, no), f, out e);
            Assert.AreEqual(0, e.CptError, string.Join("\n", journal));
            string entete = string.Format("(select no_entinvbar from entinvbar where no_magasin = 1501 and libelle = '{0}')", Path.GetFileName(f));
            Assert.AreEqual(5, Lire("select qte from invcode where code = '3000000000011' and no_entinvbar = " + entete));
            Assert.AreEqual(2L, Lire("select count(*) from invcode where no_entinvbar = " + entete));
        }

        [TestMethod]
        public void Fenetre_LicenceRefuseLesClientsEtLesInventaires_ChacunSonMessage()
        {
            using (InterfaceImportation f = new InterfaceImportation())
            {
                string clients = Boite(() => Appeler(f, "vImpClient_Click", null, EventArgs.Empty));
                StringAssert.StartsWith(clients, "Votre licence ne vous permet pas d'importer les clients.");
                RadioButton inventaire = Champ<RadioButton>(f, "vRadioInventaire");
                StringAssert.StartsWith(Boite(() => inventaire.Checked = true), "L'import d'inventaires est disponible sur option");
                Assert.IsFalse(inventaire.Checked);
            }
        }

        /// <summary>
        /// IInventaireBarres construit sans son contrôle de licence : le constructeur de l'Extracteur puis les valeurs
        /// initiales de ses champs
        /// </summary>
        private static IInventaireBarres DerriereLaLicence(IExtracteur IExtracteur, OptionImp OptionImp, string No)
        {
            Type t = typeof(IInventaireBarres);
            IInventaireBarres i = (IInventaireBarres)FormatterServices.GetUninitializedObject(t);
            typeof(Extracteur).GetConstructor(new[] { typeof(IExtracteur), typeof(IParamsValues), typeof(OptionImp), typeof(string) })
                .Invoke(i, new object[] { IExtracteur, Parametre.CurrentUser.Params, OptionImp, No });
            BindingFlags f = BindingFlags.NonPublic | BindingFlags.Instance;
            t.GetField("_DicBase", f).SetValue(i, Activator.CreateInstance(t.GetField("_DicBase", f).FieldType));
            t.GetField("_Libelle", f).SetValue(i, "");
            t.GetField("_Date", f).SetValue(i, DateTime.Now);
            t.GetField("_No_Magasin", f).SetValue(i, "%nil%");
            return i;
        }
    }
}
