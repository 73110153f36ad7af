/*
 * Seeds the test database with a fixed set of data and gives the Splio tests two helpers. The data
 * covers a country, a company, stores, families, members, cards, one product and some sales, all
 * numbered in the 9000–9199 ranges. One helper runs a scheduled task by its title the way the
 * program does, and the other reads the JSON state kept by the service reached through DSN.
 * Inserer runs before each test and first deletes every row it is about to insert. It also empties
 * whole tables such as cachemembre, mappage, clidiffusionlien and bon, so no test sees another
 * test's leftovers. VenteDansLaMemeSeconde is meant to run between two executions of a task, and
 * the three settings below are shared by both helpers and every test.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Net;
using lansaVex;
using Newtonsoft.Json.Linq;
using PlugIns;
using ralrifen_Systeme.Utilitaire;
using TemplateObjet;
using Programme.Tests.mellaNia;

namespace Programme.Tests.Splio
{
    /// <summary>
    /// Jeu de données des tâches Splio (magasins 9001 à 9003, clients 9001 à 9003, doublons 9101 à 9104, ventes) et
    /// lecture de ce que le remplaçant de Splio a reçu
    /// </summary>
    internal static class DonneesSplio
    {
        public static readonly string DSN = ConfigurationManager.AppSettings["SplioAPI"];
        public static readonly string Univers = ConfigurationManager.AppSettings["SplioUnivers"];
        /// <summary>
        /// API key handed unchanged to the tasks; the wrong-key test replaces it to provoke a 401.
        /// </summary>
        public static readonly string CleAPI = ConfigurationManager.AppSettings["SplioCle"];

        /// <summary>
        /// Runs the whole reset as one script, so it can run before every test whatever earlier
        /// tests changed. Child rows are deleted before their parents: detvte, then ligvte, then
        /// entvte, and article, then critmod, then modele. Deleting the tachecron row of the API
        /// V1.0 task gives that task no record of a previous run.
        /// </summary>
        public static void Inserer()
        {
            // Key data choices: store 9001 has code 91 and jourouverture 2, store 9002 has code 92
            // and is in quarantine, and store 9003 has code 0. Members 9101 and 9102 share an
            // email and family 9101, and 9102 was modified later; 9103 and 9104 share a phone
            // number. Code 9001 is type 1 and code 9002 is type 14, both on the same critmod and
            // size. Bruno's family belongs to store 9001, but his ten sales are at store 9002.
            DonneesEDI.Executer(@"
delete from internaldatas where data_name like 'splio%';
delete from cachemembre; delete from mappage; delete from clidiffusionlien; delete from bon;
delete from membre where no_membre between 9000 and 9199; delete from carte where no_carte between 9000 and 9199;
delete from familleclient where no_familleclient between 9000 and 9199;
delete from magasin where no_magasin between 9000 and 9099; delete from societe where no_societe = 9001;
delete from pays where no_pays = 9001; delete from adresses where no_adresses = 9001;
delete from detvte where no_detvte between 9000 and 9099; delete from ligvte where no_ligvte between 9000 and 9099;
delete from entvte where no_entvte between 9000 and 9099;
delete from article where no_article = 9001; delete from critmod where no_critmod = 9001; delete from modele where no_modele = 9001;
delete from marque where no_marque = 9001; delete from classification where no_classification in (9001, 9002);
delete from niveau2 where no_niveau2 = 9001; delete from collection where no_collection = 9001; delete from libtaille where no_libtaille = 9001;
delete from critcode where no_critmod = 9001; delete from code where no_code in (9001, 9002);
-- la tâche API n'a jamais tourné
delete from tachecron where titre = 'API Splio Marketing Automation V1.0';
insert into pays(no_pays, pays, codeiso, iso_3166a2) values (9001, 'France', 'FR', 'FR');
insert into societe(no_societe, nom, siret, code_naf) values (9001, 'Société Nord', '12345678900011', '4771Z');
insert into magasin(no_magasin, code_magasin, nom, ville, no_societe, no_pays, jourouverture, lundi_hd, lundi_hf, quarantaine) values
    (9001, 91, 'Nord', 'Lille', 9001, 9001, 2, '09:00', '19:00', 0), (9002, 92, 'Sud', 'Marseille', 9001, 9001, 0, null, null, 1),
    (9003, 0, 'Réserve', 'Lille', 9001, 9001, 0, null, null, 0);
insert into adresses(no_adresses, adresse1, code_postal, ville, no_pays) values (9001, '1 rue des Arts', '59000', 'Lille', 9001);
insert into familleclient(no_familleclient, no_magasin) values (9001, 9001), (9002, 9001), (9003, 9003), (9101, 9001), (9102, 9001);
insert into membre(no_membre, no_familleclient, no_adresses, mail, tel1, nom, prenom, sexe, aa1, mm1, jj1, t_lastmodif) values
    (9001, 9001, 9001, 'alice@exemple.fr', '0612345678', 'MARTIN', 'Alice', 2, 1990, 5, 12, now()),
    (9002, 9002, 9001, 'bruno@exemple.fr', '', 'DURAND', 'Bruno', 1, 0, 0, 0, now()),
    (9003, 9003, 9001, 'chloe@exemple.fr', '', 'PETIT', 'Chloé', 2, 0, 0, 0, now()),
    (9101, 9101, 9001, 'double@exemple.fr', '', 'ROUX', 'Denis', 1, 0, 0, 0, now() - interval '2 days'),
    (9102, 9101, 9001, 'double@exemple.fr', '', 'ROUX', 'Denis', 1, 0, 0, 0, now() - interval '1 day'),
    (9103, 9102, 9001, 'eva@exemple.fr', '0699999999', 'BLANC', 'Eva', 2, 0, 0, 0, now() - interval '2 days'),
    (9104, 9102, 9001, 'hugo@exemple.fr', '0699999999', 'NOIR', 'Hugo', 1, 0, 0, 0, now() - interval '1 day');
insert into carte(no_carte, no_membre) values (9001, 9001), (9002, 9002), (9003, 9003), (9101, 9101), (9102, 9102), (9103, 9103), (9104, 9104);
insert into clidiffusionlien(no_membre, no_clidiffusion) values (9001, 32768), (9001, 49152), (9101, 32768), (9101, 49152), (9102, 32768);
insert into marque(no_marque, nom) values (9001, 'Gamma');
insert into classification(no_classification, no_classificationlien, libelle, t_coderef) values (9001, null, 'Femme', 'FE'), (9002, 9001, 'Robe', 'RO');
insert into niveau2(no_niveau2, libelle) values (9001, 'Rouge');
insert into collection(no_collection, libelle) values (9001, 'Été 2026');
insert into modele(no_modele, code_modele, coderef, libelle, no_marque, no_classification) values (9001, 'M9001', 'R9', 'Robe', 9001, 9002);
insert into critmod(no_critmod, no_modele, coderef, no_niveau2, no_collection) values (9001, 9001, 'C1', 9001, 9001);
insert into libtaille(no_libtaille, libelle) values (9001, 'M');
insert into article(no_article, no_critmod, no_libtaille, no_magasin, pva, pa) values (9001, 9001, 9001, 9001, 50, 20);
insert into code(no_code, code, type) values (9001, '3700000000017', 1), (9002, '123456', 14);
insert into critcode(no_critmod, no_libtaille, no_code) values (9001, 9001, 9001), (9001, 9001, 9002);
-- une vente d'Alice (deux lignes) et une de Chloé (cliente d'un magasin sans code) au magasin Nord
insert into entvte(no_entvte, no_magasin, date_vte) values (9001, 9001, current_date - 2);
insert into ligvte(no_ligvte, no_entvte, no_carte, pvtttc, pvtht, heureutc) values (9001, 9001, 9001, 50, 41.67, now()), (9003, 9001, 9003, 50, 41.67, now());
insert into detvte(no_detvte, no_ligvte, no_article, no_critmod, qt_vte, pv, pvt, pvtttc, tva, heure) values
    (9001, 9001, 9001, 9001, 1, 50, 50, 50, 8.33, now()), (9002, 9001, 9001, 9001, 1, 50, 50, 50, 8.33, now()), (9003, 9003, 9001, 9001, 1, 50, 50, 50, 8.33, now());
-- les dix derniers achats de Bruno au magasin Sud
insert into entvte(no_entvte, no_magasin, date_vte) select 9010 + i, 9002, current_date - i from generate_series(0, 9) as i;
insert into ligvte(no_ligvte, no_entvte, no_carte, pvtttc) select 9010 + i, 9010 + i, 9002, 10 from generate_series(0, 9) as i;");
        }

        /// <summary>
        /// Vente d'Alice enregistrée après une exécution, dans la même seconde que la dernière vente envoyée
        /// </summary>
        public const string VenteDansLaMemeSeconde = @"
insert into ligvte(no_ligvte, no_entvte, no_carte, pvtttc, pvtht, heureutc) values (9002, 9001, 9001, 50, 41.67, now());
insert into detvte(no_detvte, no_ligvte, no_article, no_critmod, qt_vte, pv, pvt, pvtttc, tva, heure, t_lastmodif)
    select 9004, 9002, 9001, 9001, 1, 50, 50, 50, 8.33, now(), max(t_lastmodif) from detvte where no_detvte between 9001 and 9003;";

        /// <summary>
        /// Exécute la tâche Titre comme le programme : celles de lansaVex.PlugInfos (spécifique de licence « Splio »,
        /// module non chargé) depuis les entrées du module, les autres depuis le menu
        /// </summary>
        public static CronTache.CronTacheRunOutArgs ExecuterTache<T>(string Titre, SerializableXml<T> Parametres, ProgressTraitment Traitment)
        {
            // Tasks found by ExecutionTache.Trouver take precedence. Otherwise the title must
            // match exactly one PluginCronTache among the PlugInfos entries, and Single throws
            // when there are none or several.
            PluginCronTache entree = global::Programme.ExecutionTache.Trouver(Titre)
                ?? new PlugInfos().Entrees.OfType<PluginCronTache>().Single(e => e.Titre == Titre);
            // Parameters are serialised to XML before being passed to the program's task runner.
            // The result carries IsError and Message, while the detail lines go to the log of
            // Traitment.
            return global::Programme.ExecutionTache.Executer(entree, Parametres.ToXml(), Traitment);
        }

        /// <summary>
        /// État gardé par le remplaçant de Splio
        /// </summary>
        public static JObject Etat()
        {
            // Downloads /_etat over HTTPS as UTF-8 and parses it as a JSON object. The tests index
            // it first by collection name (contacts18, stores18, orders18, contacts, stores,
            // orders, products), then by a key such as an email, a store code or a sale line
            // number. A network failure or a response that is not a JSON object throws and fails
            // the test.
            using (WebClient w = new WebClient { Encoding = System.Text.Encoding.UTF8 })
                return JObject.Parse(w.DownloadString("https://" + DSN + "/_etat"));
        }
    }
}
