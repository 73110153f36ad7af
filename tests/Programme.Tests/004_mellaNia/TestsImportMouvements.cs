/*
 * Tests the movement importers (orders, delivery notices, receptions, transfers, sales, prices,
 * descriptions, gift cheques, reservations, availability, packing) against the database. Before
 * each test, Donnees resynchronises the serial sequences and creates two stores and one article
 * with a known gencod and stock 5 in M1 only. Each test builds a column profile with Profil and
 * writes the CSV content to a temporary file. Importer runs the extractor chosen by the caller's
 * lambda over that file. The test then checks the error count, the journal and the resulting rows
 * through SQL. Stock reads the article stock of the gencod in a given store.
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
using ralrifen_GestionStock.Metier.Mouvement;
using RepCommon;
using RepGestionBase;
using TemplateObjet;
using static Programme.Tests.mellaNia.DonneesEDI;

namespace Programme.Tests.mellaNia
{
    /// <summary>
    /// Importations des mouvements (commandes, réceptions, transferts…) sur un fichier disposé par un profil : magasins
    /// M1 et M2, un article de gencod Ean en stock 5 dans M1, sans article dans M2
    /// </summary>
    [TestClass]
    public class TestsImportMouvements
    {
        /// <summary>
        /// Fixed import date; tests expect dates derived from it, such as 2026-11-20 itself or
        /// 2026-11-30 when ten days are added.
        /// </summary>
        private static readonly DateTime J = new DateTime(2026, 11, 20);
        /// <summary>
        /// Keys of the rows created by Donnees, kept as strings so they can be spliced into SQL;
        /// reset before every test.
        /// </summary>
        private string M1, M2, Ean, No, A1;

        [TestInitialize]
        public void Donnees()
        {
            // Moves each listed table's sequence to at least its current maximum key, so the
            // inserts below cannot reuse a key already present. nextval also advances the
            // sequence, so a sequence already ahead is never moved back.
            foreach (string t in new[] { "magasin", "modele", "critmod", "libtaille", "code", "article", "entcde", "entmvt", "ligmvt", "mvtmagasin", "mvtlig", "entvte", "ligvte", "detvte" })
                Lire(string.Format("select setval(pg_get_serial_sequence('{0}', 'no_{0}'), greatest((select max(no_{0}) from {0}), nextval(pg_get_serial_sequence('{0}', 'no_{0}'))))", t));
            M1 = Convert.ToString(Lire("insert into magasin (code_magasin, nom) values (0, 'M1') returning no_magasin"));
            M2 = Convert.ToString(Lire("insert into magasin (code_magasin, nom) values (0, 'M2') returning no_magasin"));
            // Store codes become key + 7000, so tests address a store by code in a file by
            // computing M1 + 7000, for example key 12 gives code 7012.
            Executer("update magasin set code_magasin = no_magasin + 7000 where no_magasin in (" + M1 + "," + M2 + ")");
            string critmod = Convert.ToString(Lire("insert into critmod (no_modele) values ((select max(no_modele) from modele)) returning no_critmod"));
            string taille = Convert.ToString(Lire("insert into libtaille (libelle) values ('T') returning no_libtaille"));
            // Builds a 13-character gencod unique to this run from the critmod key, for example
            // critmod 42 gives "9900000000042". The Disponibilites test reverses this to recover
            // the key.
            Ean = "99" + critmod.PadLeft(11, '0');
            string code = Convert.ToString(Lire("insert into code (code, type) values ('" + Ean + "', 1) returning no_code"));
            Executer(string.Format("insert into critcode values ({0}, {1}, {2})", critmod, taille, code));
            // Only M1 gets an article, with stock 5; M2 has none, so imports into M2 must create
            // it.
            A1 = Convert.ToString(Lire(string.Format("insert into article (no_critmod, no_libtaille, no_magasin, stock) values ({0}, {1}, {2}, 5) returning no_article", critmod, taille, M1)));
            // Each test gets a fresh profile number, also used as a unique suffix for tags and
            // codes, with supplier 7 that the order test expects back.
            No = Convert.ToString(Lire("insert into param_referencier (libelle, no_fournisseur) values ('mouvements', 7) returning no_param_referencier"));
        }

        /// <summary>
        /// Profil : pour le type, champs en colonnes 1, 2, 3… dans l'ordre donné
        /// </summary>
        private static OptionImp Profil(TImp Type, params ChampDImportation[] Champs)
        {
            // Columns are 1-based in argument order; for example Profil(Commande, EnteteCde, Ean,
            // Qte, PA) puts PA in column 4, matching "tag;ean;3;10,5".
            OptionImp o = new OptionImp();
            for (int i = 0; i < Champs.Length; i++)
                o[Type][Champs[i]].Colonne = i + 1;
            return o;
        }

        /// <summary>
        /// Importe le contenu avec l'extracteur construit sur l'interface de la tâche ; rend le journal
        /// </summary>
        private static List<string> Importer(Func<IExtracteur, Extracteur> Creer, string Contenu, out Extracteur Extracteur)
        {
            // A new file name per call, so tests never read each other's files.
            string f = Path.Combine(Path.GetTempPath(), "mvt-" + Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllText(f, Contenu);
            ProgressTraitment t = new ProgressTraitment();
            using (NpgsqlConnection c = global::Programme.Programme.NouvelleConnexion())
            {
                // The lambda receives the task-side interface and chooses the extractor and its
                // constructor arguments; the connection is disposed once Importer returns.
                Extracteur = Creer(new IEReplicateur(t, c, new RepEnvironment(), ""));
                Extracteur.Importer(f, t);
            }
            // The journal comes from the same progress object passed to the interface and to
            // Importer.
            return t.Logs.Lignes;
        }

        private string Stock(string Magasin)
        {
            // Aggregates the stock of every article with this gencod in the store, so an exact
            // match such as "3" also shows that only one article exists there.
            return Convert.ToString(Lire(string.Format("select string_agg(a.stock::text, ',') from article a join critcode cc using (no_critmod, no_libtaille) join code c using (no_code) where c.code = '{0}' and a.no_magasin = {1}", Ean, Magasin)));
        }

        [TestMethod]
        public void Commandes_UneCommandeParNumero_PrixAchatAuCoefficient_StockInchange()
        {
            OptionImp o = Profil(TImp.Commande, ChampDImportation.EnteteCde, ChampDImportation.Ean, ChampDImportation.Qte, ChampDImportation.PA);
            string tag = "CDE" + No;
            Extracteur e;
            // Two lines with the same order number must produce a single order header.
            Importer(ie => new ICommande(ie, null, o, No, "", "", M1, J, 2m, J.AddDays(10), TypeCde.Achat, false, ""), tag + ";" + Ean + ";3;10,5\n" + tag + ";" + Ean + ";1;4\n", out e);
            Assert.AreEqual(0, e.CptError);
            // count(*) over () puts the header count in front, so "1|…" proves one order. The
            // delivery date is J plus 10 days, and the coefficient is 2.
            Assert.AreEqual("1|" + M1 + "|7|2026-11-30|2", Lire(string.Format("select count(*) over () || '|' || no_magasin || '|' || no_fournisseur || '|' || date_liv || '|' || coef_pa::int from entcde where tag = '{0}'", tag)));
            // The purchase prices are the file prices times coefficient 2: 10,5 gives 21.0 and 4
            // gives 8.
            Assert.AreEqual("3:21.0,1:8", Lire(string.Format("select string_agg(d.qt_cde || ':' || d.pa, ',' order by d.no_detcde) from detcde d join entcde c using (no_entcde) where c.tag = '{0}'", tag)));
            // Orders leave stock untouched.
            Assert.AreEqual("5", Stock(M1));
        }

        [TestMethod]
        public void CommandesDesadv_CompletentLaCommandeDuNumero()
        {
            string tag = "DESADV" + No;
            // The order header exists before the import, so the test can check that the file lines
            // are attached to it.
            string cde = Convert.ToString(Lire("insert into entcde (tag) values ('" + tag + "') returning no_entcde"));
            OptionImp o = Profil(TImp.CommandeTwo, ChampDImportation.EnteteCde, ChampDImportation.Ean, ChampDImportation.Qte);
            Extracteur e;
            Importer(ie => new ICommandeTwo(ie, null, o, No, "", "", M2, J, 1m, J, TypeCde.Achat, false, ""), tag + ";" + Ean + ";4\n", out e);
            Assert.AreEqual(0, e.CptError);
            // One header for the tag means no second order was created.
            Assert.AreEqual(1L, Lire("select count(*) from entcde where tag = '" + tag + "'"));
            Assert.AreEqual(4, Lire("select qt_cde from detcde where no_entcde = " + cde));
        }

        [TestMethod]
        public void Receptions_EntMvtValidee_StockAugmente_ArticleCreeDansLeMagasin()
        {
            OptionImp o = Profil(TImp.Reception, ChampDImportation.Magasin, ChampDImportation.Ean, ChampDImportation.Qte, ChampDImportation.PA);
            Extracteur e;
            Importer(ie => new IReception(ie, null, o, No, "", "", "", J, 1m, 12m, false, ""),
                string.Format("{0};{1};2;10\n{2};{1};3;10\n", Convert.ToInt64(M1) + 7000, Ean, Convert.ToInt64(M2) + 7000), out e);
            Assert.AreEqual(0, e.CptError);
            // The M1 stock goes from 5 to 5 + 2 = 7; in M2 a new article receives the stock of 3.
            Assert.AreEqual("7", Stock(M1));
            Assert.AreEqual("3", Stock(M2));
            // Expects one validated movement per store, with freight costs 12, the import date and
            // no linked order.
            Assert.AreEqual(2L, Lire(string.Format("select count(*) from entmvt e join ligmvt l using (no_entmvt) join detmvt d using (no_ligmvt) where e.no_magasin in ({0}, {1}) and e.maj = 2 and e.frais = 12 and e.date_ent = '2026-11-20' and e.no_entcde is null", M1, M2)));
        }

        [TestMethod]
        public void ReceptionsSurCommandes_RattacheesALaCommande_QuantiteLivree_CommandeInconnueEnErreur()
        {
            string tag = "RC" + No;
            string cde = Convert.ToString(Lire("insert into entcde (tag) values ('" + tag + "') returning no_entcde"));
            // The order holds 5 units of article A1, so a reception of 2 is partial.
            Executer(string.Format("insert into detcde (no_entcde, no_article, qt_cde) values ({0}, {1}, 5)", cde, A1));
            OptionImp o = Profil(TImp.RecCde, ChampDImportation.EnteteCde, ChampDImportation.Ean, ChampDImportation.Qte);
            Extracteur e;
            // The first file names an unknown order and must give one error with this message.
            List<string> journal = Importer(ie => new IRecCde(ie, null, o, No, "", "", M1, J, 1m, 0m, false, ""), "INCONNUE;" + Ean + ";1\n", out e);
            Assert.AreEqual(1, e.CptError);
            Assert.IsTrue(journal.Any(l => l.Contains("ERREUR") && l.Contains("commande \"INCONNUE\" inconnue")), string.Join("\n", journal));

            Importer(ie => new IRecCde(ie, null, o, No, "", "", M1, J, 1m, 0m, false, ""), tag + ";" + Ean + ";2\n", out e);
            Assert.AreEqual(0, e.CptError);
            // The second reception is linked to the order and delivers 2. The order line records
            // 2, and the M1 stock rises from 5 to 7.
            Assert.AreEqual(2L, Lire("select sum(d.qt_liv) from entmvt e join ligmvt l using (no_entmvt) join detmvt d using (no_ligmvt) where e.no_entcde = " + cde));
            Assert.AreEqual(2, Lire("select qt_liv from detcde where no_entcde = " + cde));
            Assert.AreEqual("7", Stock(M1));
        }

        [TestMethod]
        public void Transferts_SortieDeLEmetteur_EntreeAuRecepteur()
        {
            OptionImp o = Profil(TImp.Transfert, ChampDImportation.Ean, ChampDImportation.Qte);
            Extracteur e;
            // No store column: the sending store is M1 and the receiving store is M2, both given
            // to the constructor.
            Importer(ie => new ITransfert(ie, null, o, No, "", "", M1, M2, J, 1m, MetierMvt.TypeUniversalMvt.MutationPlus), Ean + ";2\n", out e);
            Assert.AreEqual(0, e.CptError);
            // 5 − 2 = 3 remain in M1, and M2 receives 2 on a new article.
            Assert.AreEqual("3", Stock(M1));
            Assert.AreEqual("2", Stock(M2));
            // The expected string is ordered by t_sens descending, so the +1 detail comes first.
            Assert.AreEqual("1:" + M1 + ",-1:" + M2, Lire(string.Format("select string_agg(d.t_sens || ':' || a.no_magasin, ',' order by d.t_sens desc) from mvtmagasin m join mvtlig l using (no_mvtmagasin) " +
                "join mvtdet d using (no_mvtlig) join article a using (no_article) where m.no_magasin_e = {0} and m.datevaleur = '2026-11-20' and m.typemvt = {1}", M1, (int)MetierMvt.TypeUniversalMvt.MutationPlus)));
        }

        [TestMethod]
        public void GencodInconnuOuSansMagasin_ErreursAuJournal_RienNEstEcrit()
        {
            OptionImp o = Profil(TImp.Reception, ChampDImportation.Ean, ChampDImportation.Qte);
            Extracteur e;
            List<string> journal = Importer(ie => new IReception(ie, null, o, No, "", "", M1, J, 1m, 0m, false, ""), Ean + ";1\n0000000000000;1\n", out e);
            Assert.AreEqual(1, e.CptError);
            Assert.IsTrue(journal.Any(l => l.Contains("ERREUR") && l.Contains("Ligne 2") && l.Contains("gencod \"0000000000000\" inconnu")), string.Join("\n", journal));
            // The profile has no store column and the constructor gets no store, so the store is
            // reported as missing.
            journal = Importer(ie => new IReception(ie, null, o, No, "", "", "", J, 1m, 0m, false, ""), Ean + ";1\n", out e);
            Assert.IsTrue(journal.Any(l => l.Contains("ERREUR") && l.Contains("Le champ Magasin est obligatoire")), string.Join("\n", journal));
            Assert.AreEqual("5", Stock(M1));
            Assert.AreEqual(0L, Lire("select count(*) from entmvt where no_magasin = " + M1));
        }
    
        [TestMethod]
        public void Ventes_UneVenteParMagasinEtDate_StockBaisse_DateManquanteEnErreur()
        {
            OptionImp o = Profil(TImp.Vente, ChampDImportation.Magasin, ChampDImportation.DateActive, ChampDImportation.Ean, ChampDImportation.Qte, ChampDImportation.PV, ChampDImportation.PRem);
            string code = (Convert.ToInt64(M1) + 7000).ToString();
            Extracteur e;
            // The date column is empty, which must be reported as an error.
            List<string> journal = Importer(ie => new IVente(ie, null, o, No, "", "", false, "", false), code + ";;" + Ean + ";1;10;0\n", out e);
            Assert.IsTrue(journal.Any(l => l.Contains("ERREUR") && l.Contains("Le champ Date est obligatoire")), string.Join("\n", journal));
            // Two lines for the same store and date are expected to form one sale.
            journal = Importer(ie => new IVente(ie, null, o, No, "", "", false, "", false), code + ";20/11/2026;" + Ean + ";2;10;1\n" + code + ";20/11/2026;" + Ean + ";1;10;0\n", out e);
            Assert.AreEqual(0, e.CptError, string.Join("\n", journal));
            // 5 − 2 − 1 = 2.
            Assert.AreEqual("2", Stock(M1));
            // One sale, quantity 3 and total 29, which fits 2 × 10 less a discount of 1, plus 1 ×
            // 10.
            Assert.AreEqual("1|3|29", Lire(string.Format("select count(distinct e.no_entvte) || '|' || sum(d.qt_vte) || '|' || sum(d.pvt)::int from entvte e join ligvte l using (no_entvte) join detvte d using (no_ligvte) where e.no_magasin = {0} and e.date_vte = '2026-11-20'", M1)));
        }

        [TestMethod]
        public void Prix_ParMagasinChoisi_PrixDeLArticleChangeADateEchue()
        {
            OptionImp o = Profil(TImp.Prix, ChampDImportation.Ean, ChampDImportation.PV);
            Extracteur e;
            // The price uses a decimal comma and is applied to both chosen stores.
            Importer(ie => new IPrix(ie, null, o, No, "", "", new List<string> { M1, M2 }, J, false, ""), Ean + ";19,90\n", out e);
            Assert.AreEqual(0, e.CptError);
            // Each store has one article, so 2 rows show a price change and an updated article
            // price in both.
            Assert.AreEqual(2L, Lire(string.Format("select count(*) from changementprix c join article a using (no_article) where a.no_magasin in ({0}, {1}) and c.pv = 19.90 and a.pva = 19.90", M1, M2)));
        }

        [TestMethod]
        public void DescriptionsChequesReservations_EcriventLeursLignes()
        {
            // The file's model code must match this existing model for the description to be
            // attached.
            string modele = Convert.ToString(Lire("insert into modele (code_modele) values ('WEB" + No + "') returning no_modele"));
            string site = Convert.ToString(Lire("insert into site_internet (nom) values ('boutique') returning no_site_internet"));
            Extracteur e;
            Importer(ie => new IDescription(ie, null, Profil(TImp.Description, ChampDImportation.Code_modele, ChampDImportation.LibModele, ChampDImportation.Memo), No, "", site),
                "WEB" + No + ";Pull;Pull en laine\n", out e);
            Assert.AreEqual(0, e.CptError);
            Assert.AreEqual("Pull en laine", Lire(string.Format("select description from descriptionweb where no_modele = {0} and no_site_internet = {1}", modele, site)));

            Importer(ie => new IChequeCad(ie, null, Profil(TImp.Cadeaux, ChampDImportation.Ident, ChampDImportation.MontantCadeaux, ChampDImportation.DateValidite_Carte), No),
                "CC" + No + ";50;31/12/2027\n", out e);
            Assert.AreEqual(0, e.CptError);
            // The value date is read from the file in day/month/year form.
            Assert.AreEqual("50|2027-12-31", Lire("select montant::int || '|' || date_validite from chequecadeau where numero = 'CC" + No + "'"));

            Importer(ie => new IReservation(ie, null, Profil(TImp.Reservation, ChampDImportation.Magasin, ChampDImportation.Ean, ChampDImportation.Qte, ChampDImportation.NomClient), No),
                (Convert.ToInt64(M1) + 7000) + ";" + Ean + ";1;Durand\n", out e);
            Assert.AreEqual(0, e.CptError);
            Assert.AreEqual("Durand", Lire("select nomclient from reservation where no_article = " + A1));
        }

        [TestMethod]
        public void DisponibilitesEtColisage_ParLImportateurDeLaFenetre_TypeInconnuEnErreur()
        {
            // Recovers the critmod key from the gencod built in Donnees by dropping the "99"
            // prefix and the zero padding.
            string critmod = Ean.Substring(2).TrimStart('0');
            string grille = Convert.ToString(Lire("insert into colisgrille (libelle) values ('Colis " + No + "') returning no_colisgrille"));
            ParamsExtracteur p = new ParamsExtracteur { No_Param_Referencier = No };
            OptionImp dispo = Profil(TImp.Disponibilite, ChampDImportation.Ean, ChampDImportation.TypeDispo, ChampDImportation.DateDispo, ChampDImportation.StockFounisseur);
            Extracteur e;
            // ParamsExtracteur.Creer picks the extractor from the import type, as the import
            // window does.
            Importer(ie => p.Creer(TImp.Disponibilite, ie, Parametre.CurrentUser.Params, dispo), Ean + ";Rupture;15/01/2027;12\n", out e);
            Assert.AreEqual(0, e.CptError);
            // "Rupture" is stored as type 2, together with the date and the supplier stock.
            Assert.AreEqual("2|2027-01-15|12", Lire("select typedispo || '|' || datedispo || '|' || stockfourn from disponibilite where no_critmod = " + critmod));
            Importer(ie => p.Creer(TImp.Colis, ie, Parametre.CurrentUser.Params, Profil(TImp.Colis, ChampDImportation.Ean, ChampDImportation.NomGrille)), Ean + ";Colis " + No + "\n", out e);
            Assert.AreEqual(0, e.CptError);
            // The packing grid is matched by its label in the file, and the critmod is linked to
            // it.
            Assert.AreEqual(grille, Convert.ToString(Lire("select no_colisgrille from critmod where no_critmod = " + critmod)));

            List<string> journal = Importer(ie => p.Creer(TImp.Disponibilite, ie, Parametre.CurrentUser.Params, dispo), Ean + ";Perdu;15/01/2027;3\n", out e);
            Assert.IsTrue(journal.Any(l => l.Contains("ERREUR") && l.Contains("type de disponibilité \"Perdu\" inconnu")), string.Join("\n", journal));
            // The rejected "Perdu" line leaves the previous supplier stock of 12 in place.
            Assert.AreEqual(12, Lire("select stockfourn from disponibilite where no_critmod = " + critmod));
        }

        [TestMethod]
        public void CalculDuCoefficient_ValeursReprises()
        {
            // The calculator is disposed after use, so it is built in a using block.
            using (global::Mouvements.Utilitaires.CalCulCoef f = new global::Mouvements.Utilitaires.CalCulCoef())
            {
                f.SetValues(new[] { 1.1m, 10m, 0m, 0m, 5m });
                // The coefficient derived from these five values must match exactly.
                Assert.AreEqual(1.1495m, f.Coef);
                int tag;
                CollectionAssert.AreEqual(new[] { 1.1m, 10m, 0m, 0m, 5m }, f.GetValues(out tag));
                // The tag 1 | 2 | 16 = 19 fits one bit per non-zero value at positions 0, 1 and 4.
                Assert.AreEqual(1 | 2 | 16, tag);
            }
        }
}
}
