/*
 * Tests the loyalty alerts shown at the till. Each test empties the sales and loyalty tables and
 * inserts a base set: store 1, card type 1, member 1, card 1, today's sale 1, and one in-progress
 * line for card 1. The test's own SQL is then applied, and the member and card sequences are
 * reset. The HTML from HTMLAlerte.Generation for sale 1 is joined into a string, and each test
 * looks for text fragments in it.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Npgsql;
using piu_Ventes;
using Ventes.HtmlFormat;

namespace Programme.Tests.Alimentation
{
    /// <summary>
    /// Alertes de la caisse (HTMLAlerte.Generation) sur la vente 1 du magasin 1, en cours, du membre 1 (carte 1, type 1)
    /// </summary>
    [TestClass]
    public class TestsAlerte
    {
        /// <summary>
        /// Exécute Sql après le jeu de base, charge la vente 1 et rend le HTML des alertes en une chaîne
        /// </summary>
        private static string Alertes(string Sql)
        {
            using (NpgsqlConnection c = global::Programme.Programme.NouvelleConnexion())
            {
                // The truncate runs first on every call, so each test starts from the same base
                // set. The base rows are inserted with explicit keys, so setval moves the member
                // and card sequences past the highest key.
                using (NpgsqlCommand cmd = new NpgsqlCommand(@"
truncate magasin, entvte, ligvte, modreg, membre, typecarte, carte, typecartemagasin, cadeautypecarte, compteclient;
insert into magasin(no_magasin, code_magasin, nom) values (1, 1, 'Paris');
insert into typecarte(no_typecarte, libelle) values (1, 'Fidélité');
insert into membre(no_membre, mail) values (1, 'client@exemple.fr');
insert into carte(no_carte, no_membre, no_typecarte) values (1, 1, 1);
insert into entvte(no_entvte, no_magasin, date_vte) values (1, 1, current_date);
insert into ligvte(no_ligvte, no_entvte, no_carte, encours) values (1, 1, 1, true);" + Sql + @";
select setval(pg_get_serial_sequence('membre', 'no_membre'), (select max(no_membre) from membre));
select setval(pg_get_serial_sequence('carte', 'no_carte'), (select max(no_carte) from carte));", c))
                    cmd.ExecuteNonQuery();
                // The alert parts are joined with newlines, so a sale with no alert gives an empty
                // string.
                return string.Join("\n", new HTMLAlerte().Generation(new MetierDebit(c, 1)));
            }
        }

        [DataTestMethod]
        [DataRow("current_date", "current_date", @"<a href=""#date0"" id=""dateeventjour"">")]
        [DataRow("current_date", "current_date + 5", "Anniversaire dans 5 jour(s)")]
        [DataRow("'2026-12-30'", "'2027-01-02'", "Anniversaire dans 3 jour(s)")]
        public void Anniversaire(string DateVente, string DateAnniversaire, string Attendu)
        {
            // Sets the sale date and copies the day and month of the birthday expression into the
            // member's jj1 and mm1. The rows cover a birthday on the sale day, one five days
            // later, and one three days later across the end of a year.
            string html = Alertes(string.Format(@"update entvte set date_vte = {0};
update membre set jj1 = extract(day from ({1})::date), mm1 = extract(month from ({1})::date);", DateVente, DateAnniversaire));
            StringAssert.Contains(html, Attendu);
            StringAssert.Contains(html, "Anniversaire");
        }

        [TestMethod]
        public void CartePerimeeEtAutreCarteActive()
        {
            // Card 1 expired yesterday, and a second card of type 2 is valid for another 100 days,
            // which triggers both messages.
            string html = Alertes(@"update carte set date_validite = current_date - 1;
insert into typecarte(no_typecarte, libelle) values (2, 'Premium');
insert into carte(no_carte, no_membre, no_typecarte, date_validite) values (2, 1, 2, current_date + 100);");
            StringAssert.Contains(html, "La carte fidélisation est périmée");
            StringAssert.Contains(html, "<td id=\"perimea\">\n<blink>Attention : le client a toujours une carte active d'un type différent.");
        }

        [TestMethod]
        public void PointsEtCadeaux()
        {
            // Points are enabled with a minimum of 100, and the card holds 150. The gifts need
            // 100, 150 and 200 points, so "Sac" at 200 must not appear. The 100-point gift gives a
            // 10 amount, and the 150-point gift gives a 0.2 rate with the cheque flag set.
            string html = Alertes(@"update typecarte set point = true, minpoint = 100;
update carte set n_point = 150;
insert into cadeautypecarte(no_typecarte, libelle, point, montant, pourcentage, cheque) values
    (1, '', 100, 10, null, false), (1, '', 150, null, 0.2, true), (1, 'Sac', 200, null, null, false);");
            StringAssert.Contains(html, "Le client peut disposer d'avantages");
            StringAssert.Contains(html, "10,00 € de remise immédiate");
            StringAssert.Contains(html, "Créer un bon de remise de 20");
            // Checks the start of the encoded codecadeaux link for the first gift.
            StringAssert.Contains(html, "codecadeaux:%7b%22Libelle%22%3a%22%22%2c%22Point%22%3a100%2c%22Montant%22%3a10");
            Assert.IsFalse(html.Contains("Sac"), html);
        }

        [TestMethod]
        public void CreditEtChequesDifferes()
        {
            // Type 0 has 25 and 0 remaining, so the credit is 25. Type 1 has 60 and 40 remaining,
            // so the deferred cheques total 100.
            string html = Alertes(@"insert into compteclient(no_membre, type, montant, restant) values (1, 0, 40, 25), (1, 1, 100, 60), (1, 1, 100, 40), (1, 0, 10, 0);");
            StringAssert.Contains(html, "Le client a un crédit de 25,00 €");
            StringAssert.Contains(html, "Des chèques différés sont en cours pour un montant de 100,00 €");
        }

        [TestMethod]
        public void SansMembreOuHorsSaisie()
        {
            // With no card on the sale line, no alert is produced.
            Assert.AreEqual("", Alertes("update ligvte set no_carte = null;"));
            // With the line no longer in progress, even an expired card produces no alert.
            Assert.AreEqual("", Alertes("update ligvte set encours = false; update carte set date_validite = current_date - 1;"));
        }
    }
}
