/*
 * Each test writes its own rows with Executer, drives a control through its public methods, then
 * checks Choix, Text, Items or the events it raised. Rows are deleted before they are inserted, so
 * a rerun starts from the same data. The last test also pumps Windows Forms messages itself,
 * because it closes a shown window while background work is still running.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AvTextBox;
using Browse;
using DesignProgress;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Npgsql;

namespace Programme.Tests.Controles
{
    /// <summary>
    /// Contrôles du cadre sur lesquels reposent les écrans : recherche d'un code dans une table, liste d'une table
    /// </summary>
    [TestClass]
    public class TestsControles
    {
        /// <summary>
        /// Runs one SQL string, which may hold several statements separated by semicolons, on a
        /// fresh connection that is disposed with its command afterwards. The ExecuteScalar result
        /// is returned, but no test uses it.
        /// </summary>
        private static object Executer(string Sql)
        {
            using (NpgsqlConnection c = global::Programme.Programme.NouvelleConnexion())
            using (NpgsqlCommand cmd = new NpgsqlCommand(Sql, c))
                return cmd.ExecuteScalar();
        }

        [TestMethod]
        public void AvRechFile_UnCodeTapeDonneLaCleDeSaLigne_UnCodeInconnuNeDonneRien()
        {
            // The code 97531 differs from the key 975, so the asserts below show which of the two
            // Choix holds.
            Executer("delete from magasin where no_magasin = 975; insert into magasin(no_magasin, code_magasin, nom) values (975, 97531, 'Annecy')");
            AvRechFile rech = new AvRechFile { TableToUse = AvRechFile.table.magasin };
            int valides = 0;
            rech.DataValidated += (s, e) => valides++;

            rech.Valider("97531");
            Assert.AreEqual("975", rech.Choix);
            Assert.AreEqual(1, valides);
            Assert.IsTrue(rech.CheckMustExist(false));

            // Code 97532 has no row. Choix empties, the typed text stays, and DataValidated is not
            // raised again, so the count stays at 1.
            rech.Valider("97532");
            Assert.AreEqual("", rech.Choix);
            Assert.AreEqual("97532", rech.Text, "le code tapé reste affiché");
            Assert.AreEqual(1, valides);
            Assert.IsFalse(rech.CheckMustExist(false));
        }

        [TestMethod]
        public void AvRecherche_LaMarqueTapeeNEstTrouveeQueParmiCellesDuFournisseur()
        {
            // Alpha (977) is linked to suppliers 9 and 8, and Beta (978) only to 8. Marque 979 is
            // named '977', the same as Alpha's key.
            Executer("delete from lienfourmarque where no_marque in (977, 978, 979); delete from marque where no_marque in (977, 978, 979);"
                + "insert into marque(no_marque, nom) values (977, 'Alpha'), (978, 'Beta'), (979, '977'); insert into lienfourmarque values (977, 9), (977, 8), (978, 8), (979, 9)");
            // réglages de la marque de la fenêtre d'importation, restreinte au fournisseur du référencier
            AvRecherche rech = new AvRecherche
            {
                Table = "marque", Champ = "nom", RefInterne = "marque.no_marque", Distinct = true,
                SQLAddJointure = "LEFT JOIN lienfourmarque AS lfm ON(marque.no_marque = lfm.no_marque)",
                SQLAddCondition = "AND lfm.no_fournisseur = '9'"
            };

            // Lower-case 'alpha' still finds Alpha, so the match ignores case. Beta is then
            // rejected because its only link is to supplier 8, which SQLAddCondition excludes.
            rech.Valider("alpha");
            Assert.AreEqual("977", rech.Choix);
            rech.Valider("Beta");
            Assert.AreEqual("", rech.Choix);
            // la clé donnée par le programme l'emporte sur le code égal d'une autre marque
            rech.Choix = "977";
            Assert.AreEqual("Alpha", rech.Text);
        }

        [TestMethod]
        public void BrowseSQL_ListeLesLignesDeLaRequete_EtEffaceCellesChoisies()
        {
            Executer("delete from marque where nom LIKE 'Liste%'; insert into marque(no_marque, nom) values (975, 'ListeA'), (976, 'ListeB')");
            BrowseSQL browse = new BrowseSQL { SqlAddTable = "marque AS m", SqlAddWhere = "m.nom LIKE 'Liste%'", SqlChampDeReference = "m.no_marque" };
            browse.Columns.Add(new BrowseColumnHeader { ChampSQL = "m.nom" });
            browse.Rafraichir();
            // data[0] holds the m.nom column added above. AreEquivalent ignores row order.
            CollectionAssert.AreEquivalent(new[] { "ListeA", "ListeB" }, browse.Items.Select(i => (string)i.data[0].donnee).ToArray());

            // data[1] of the ListeA row is passed to Effacer as that row's key, and the list is
            // read again before the check.
            browse.Effacer(new[] { browse.Items.First(i => (string)i.data[0].donnee == "ListeA").data[1].donnee });
            browse.Rafraichir();
            CollectionAssert.AreEqual(new[] { "ListeB" }, browse.Items.Select(i => (string)i.data[0].donnee).ToArray());
        }

        [TestMethod]
        public void Traitment_FenetreFermeePendantLeTravail_FinSansErreurNiFenetreDeProgression()
        {
            Exception erreur = null;
            // Exceptions thrown on another thread would not reach this method, so they are caught
            // through UnhandledException and asserted after the finally.
            UnhandledExceptionEventHandler h = (s, e) => erreur = (Exception)e.ExceptionObject;
            AppDomain.CurrentDomain.UnhandledException += h;
            try
            {
                ManualResetEventSlim fermee = new ManualResetEventSlim(), fini = new ManualResetEventSlim();
                bool complete = false;
                Form fenetre = new Form();
                fenetre.Show();
                Traitment t = new Traitment();
                // The work blocks until the window is closed, for at most 5000 ms, so the close
                // below happens while it is still running.
                t.TraitmentProc += (s, st) => fermee.Wait(5000);
                t.TraitmentComplete += (Traitment s, Exception e, ref bool traitee) => complete = true;
                t.BeginExecute(fenetre);
                // la fermeture valide un champ qui a lancé le traitement : la fenêtre part pendant le travail
                fenetre.Close();
                fenetre.Dispose();
                fermee.Set();
                // Pumps messages for up to 50 rounds of 50 ms, about 2.5 s, while the progress
                // window, found by its title, is still open.
                for (int i = 0; i < 50 && Application.OpenForms.Cast<Form>().Any(f => f.Text == "Traitement en cours"); i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                Assert.IsFalse(Application.OpenForms.Cast<Form>().Any(f => f.Text == "Traitement en cours"), "la fenêtre de progression reste ouverte");
                Assert.IsFalse(complete, "rien n'est rendu à une fenêtre fermée");
            }
            finally
            {
                // Unsubscribing here keeps the handler from outliving this test.
                AppDomain.CurrentDomain.UnhandledException -= h;
            }
            Assert.IsNull(erreur);
        }
    }
}
