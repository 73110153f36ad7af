/*
 * Shared fixture for the EDI export tests. It puts the tables the export reads into a known state
 * and checks the files the export writes. Inserer empties the tables and inserts a small data set.
 * Parametres builds export arguments that point at the same supplier, brands and stores. Segments
 * and Nombre read a written file back as segments, and Segments also asserts the EDIFACT trailer
 * counts. Executer and Lire open a new connection for each statement and are also used by other
 * test classes through a static using.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using mellaNia.TacheCron;
using Npgsql;

namespace Programme.Tests.mellaNia
{
    /// <summary>
    /// Jeu de données des exportations EDI (fournisseur 7, magasins 1 et 2, marques 10 et 11) et lecture des fichiers écrits
    /// </summary>
    internal static class DonneesEDI
    {
        /// <summary>Jour des ventes et de la réception</summary>
        public static readonly DateTime J = new DateTime(2026, 12, 1);

        /// <summary>
        /// TRUNCATE empties every listed table first, so each call starts from exactly these rows.
        /// The supplier 7, brands 10 and 11, and stores 1 and 2 match Parametres.
        /// </summary>
        public static void Inserer()
        {
            Executer(@"
truncate magasin, marque, lienfourmarque, niveau2, modele, critmod, libtaille, code, critcode, article, entvte, ligvte, detvte,
    compterpassage, mvtmagasin, mvtlig, mvtdet, entcde, entmvt, ligmvt, detmvt;
insert into magasin(no_magasin, code_magasin, nom, ville) values (1, 1, 'Paris', 'Paris'), (2, 2, 'Lyon', 'Lyon');
insert into marque(no_marque, nom) values (10, 'Alpha'), (11, 'Beta');
insert into lienfourmarque values (10, 7), (11, 7);
insert into niveau2 values (30, 'Rouge');
insert into modele(no_modele, code_modele, no_marque) values (100, 'MOD+A', 10), (101, 'MODB', 11);
insert into critmod(no_critmod, no_modele, no_niveau2) values (200, 100, 30), (201, 101, 30);
insert into libtaille values (40, 'M'), (41, 'L');
insert into code values (500, '3000000000011', 1), (501, '3000000000028', 1), (502, '3000000000035', 1);
insert into critcode values (200, 40, 500), (200, 41, 501), (201, 40, 502);
insert into article values (1000, 200, 40, 1, 5, 29.9), (1001, 200, 41, 1, 0, 29.9), (1002, 201, 40, 1, 3, 20), (1003, 200, 40, 2, 2, 29.9);
-- jour J clôturé au magasin 1 : une vente de 2 avec remise, un retour ; J+1 non clôturé
insert into entvte values (1, 1, '2026-12-01', 1, true, 0), (2, 1, '2026-12-02', 1, false, 0);
insert into ligvte values (1, 1, '2026-12-01 10:00'), (2, 2, '2026-12-02 10:00');
insert into detvte values (1, 1, 1000, 200, '2026-12-01', 2, 59.8, 1.2, 4.8, 29.9, 10, 1),
    (2, 1, 1002, 201, '2026-12-01', -1, -20, 1.2, 0, 20, 8, 1),
    (3, 2, 1000, 200, '2026-12-02', 1, 29.9, 1.2, 0, 29.9, 10, 1);
insert into compterpassage values (1, '2026-12-01', 1, 50), (1, '2026-12-01', 2, 45);
-- mouvement au magasin 2 à J
insert into mvtmagasin values (1, '2026-12-01');
insert into mvtlig values (1, 1);
insert into mvtdet values (1, 1003, 1, -1);
-- réception à J de la commande étiquetée, réception ancienne hors fenêtre
insert into entcde values (1, 'TAG123456789XYZ', false, 0), (2, 'ANCIENNE', false, 0);
insert into entmvt values (1, 1, 1, 7, '2026-12-01', false, 2), (2, 2, 1, 7, '2026-10-01', false, 2);
insert into ligmvt values (1, 1, 1), (2, 2, 1);
insert into detmvt values (1, 1000, 4, 0), (2, 1002, 6, 0);");
        }

        public static void Executer(string Sql)
        {
            using (NpgsqlConnection c = global::Programme.Programme.NouvelleConnexion())
            using (NpgsqlCommand cmd = new NpgsqlCommand(Sql, c))
                cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// ExecuteScalar returns the first column of the first row; callers pair it with RETURNING
        /// to get generated keys.
        /// </summary>
        public static object Lire(string Sql)
        {
            using (NpgsqlConnection c = global::Programme.Programme.NouvelleConnexion())
            using (NpgsqlCommand cmd = new NpgsqlCommand(Sql, c))
                return cmd.ExecuteScalar();
        }

        /// <summary>
        /// Paramètres : émetteur EMET, destinataire DEST, fournisseur 7, magasins 1 et 2, marques 10 et 11
        /// </summary>
        public static CronArgsExportEDI Parametres()
        {
            // Both brands are linked to supplier 7 in lienfourmarque. Store 2 has no CodeVte_FG or
            // Code_X47, so output for store 2 lacks those codes.
            CronArgsExportEDI p = new CronArgsExportEDI();
            p.IdentificationDeLEmetteur = "EMET";
            p.IdentificationDuDestinataire = "DEST";
            p.No_Fournisseur = "7";
            p.XJouDebut = 1;
            p.RetourAlaLigne = true;
            p.Marques.Add(new CronArgsExportEDI.DonneParMarque { No_Marque = "10", Actif = true, IdentificationDuFournisseur = "FOURNA" });
            p.Marques.Add(new CronArgsExportEDI.DonneParMarque { No_Marque = "11", Actif = true, IdentificationDuFournisseur = "FOURNB" });
            p.Magasins.Add(new CronArgsExportEDI.DonneParMagasin { No_Magasin = "1", Actif = true, IdentificationDuMagasin = "MAG1", CodeInterne_API = "API1", CodeArticle_ZZZ = "ZZZ1", CodeVte_FG = "FG1", Code_X47 = "X47A" });
            p.Magasins.Add(new CronArgsExportEDI.DonneParMagasin { No_Magasin = "2", Actif = true, IdentificationDuMagasin = "MAG2", CodeInterne_API = "API2", CodeArticle_ZZZ = "ZZZ2" });
            return p;
        }

        /// <summary>
        /// Segments d'un fichier écrit un segment par ligne, après contrôle des comptes UNT (segments du message)
        /// et UNZ (groupes écrits, sinon messages)
        /// </summary>
        public static List<string> Segments(string Fichier)
        {
            // Empty lines are dropped; the file must hold one segment per line, which
            // RetourAlaLigne = true asks for.
            List<string> segments = File.ReadAllLines(Fichier).Where(l => l != "").ToList();
            int debut = -1, groupes = 0, messages = 0;
            for (int i = 0; i < segments.Count; i++)
            {
                // debut keeps the index of the latest UNH. The UNT count runs from UNH to UNT
                // inclusive: UNH at index 3 and UNT at index 10 give 8. The UNT reference must
                // equal the second field of that UNH.
                if (segments[i].StartsWith("UNH+")) { debut = i; messages++; }
                if (segments[i].StartsWith("UNG+")) groupes++;
                if (segments[i].StartsWith("UNT+"))
                {
                    // The segment terminator apostrophe is removed before splitting on '+', so
                    // unt[2] holds no trailing quote.
                    string[] unt = segments[i].TrimEnd('\'').Split('+');
                    Assert.AreEqual((i - debut + 1).ToString(), unt[1], "UNT : nombre de segments");
                    Assert.AreEqual(segments[debut].Split('+')[1], unt[2], "UNT : référence du message");
                }
            }
            string unz = segments.Last();
            // The UNZ count is the number of UNG groups when any exist, else the number of
            // messages.
            StringAssert.StartsWith(unz, "UNZ+" + (groupes > 0 ? groupes : messages) + "+");
            return segments;
        }

        public static int Nombre(List<string> Segments, string Debut)
        {
            return Segments.Count(s => s.StartsWith(Debut));
        }

        public static void NomConforme(string Nom, string Motif)
        {
            // The pattern is anchored, so it must match the whole name; Motif is a regular
            // expression, not a literal.
            Assert.IsTrue(Regex.IsMatch(Nom, "^" + Motif + "$"), Nom);
        }
    }
}
