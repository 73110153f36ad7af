/*
 * These tests import models from semicolon-separated files through IModeleNew over an
 * IEReplicateur, as the import task does, then check the resulting rows. ClassInitialize creates
 * the brand, two stores, a tax group and a subfamily once per class. Each test gets a fresh
 * referencier from Profil, with column mappings and the PULL and LDN correspondences, writes a
 * temporary file with Fichier and runs Importer. Importer's connection is disposed when it
 * returns, so tests that go on with the same import (Enregistrement, or the ImportManuel form)
 * first give IExtracteur a new connection. Modele and Lire read the results back by model code.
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
using TemplateObjet;
using static Programme.Tests.mellaNia.DonneesEDI;

namespace Programme.Tests.mellaNia
{
    /// <summary>
    /// Import des modèles (IModeleNew) d'un fichier disposé par un profil : modèles, déclinaisons, tailles, codes et
    /// articles de deux magasins, comme la tâche d'importation l'exécute (interface d'extraction IEReplicateur)
    /// </summary>
    [TestClass]
    public class TestsImportModeles
    {
        /// <summary>
        /// Database keys kept as strings because they are concatenated into SQL text and into the
        /// store list.
        /// </summary>
        private static string _Marque, _Mag1, _Mag2, _SousFamille;

        [ClassInitialize]
        public static void Initialiser(TestContext Contexte)
        {
            _Marque = Convert.ToString(Lire("insert into marque (no_marque, nom) values (9001, 'Laines du Nord') returning no_marque"));
            _Mag1 = Convert.ToString(Lire("insert into magasin (no_magasin, code_magasin, nom) values (901, 901, 'Lille') returning no_magasin"));
            _Mag2 = Convert.ToString(Lire("insert into magasin (no_magasin, code_magasin, nom) values (902, 902, 'Lens') returning no_magasin"));
            string taxe = Convert.ToString(Lire("insert into groupe_taxe (libelle) values ('TVA 20') returning no_groupe_taxe"));
            _SousFamille = Convert.ToString(Lire("insert into sous_famille (libelle, no_groupe_taxe, no_etiquette) values ('Pulls', " + taxe + ", 1) returning no_sous_famille"));
        }

        /// <summary>
        /// Profil neuf : modèle, libellé, sous-famille (critère 1), marque, couleur (niveau 1), taille, gencod, achat, vente
        /// en colonnes 1 à 9 ; la sous-famille PULL et la marque LDN du fournisseur ont leur correspondance
        /// </summary>
        private static OptionImp Profil(out string No)
        {
            // A new param_referencier for every test keeps its correspondences and saved profile
            // apart from other tests.
            No = Convert.ToString(Lire("insert into param_referencier (libelle) values ('modèles') returning no_param_referencier"));
            Executer(string.Format("insert into ref_sous_famille (no_param_referencier, code_sous_famille, no_sous_famille) values ({0}, 'PULL', {1});" +
                "insert into ref_marque (no_param_referencier, code_marque, no_marque) values ({0}, 'LDN', {2})", No, _SousFamille, _Marque));
            OptionImp o = new OptionImp();
            // The array order is the file's column order: code, label, subfamily, brand, colour,
            // size, gencod, buy price, sell price. Colonne is 1-based, hence i + 1.
            ChampDImportation[] colonnes = { ChampDImportation.Code_modele, ChampDImportation.LibModele, ChampDImportation.Critere1, ChampDImportation.Marque,
                ChampDImportation.Niveau1, ChampDImportation.Taille, ChampDImportation.Gencod, ChampDImportation.PA, ChampDImportation.PV };
            for (int i = 0; i < colonnes.Length; i++)
                o[TImp.Modele][colonnes[i]].Colonne = i + 1;
            return o;
        }

        private static string Fichier(string Contenu)
        {
            // A GUID name gives each import its own temporary file.
            string f = Path.Combine(Path.GetTempPath(), "modeles-" + Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllText(f, Contenu);
            return f;
        }

        /// <summary>
        /// Importe le fichier dans les deux magasins (sans marque par défaut : le profil lit la marque, la fenêtre n'en
        /// propose pas) ; rend le journal
        /// </summary>
        private static List<string> Importer(OptionImp Profil, string No, string Fichier, out IModeleNew Import, bool ListeTemporaire = false)
        {
            // ProgressTraitment gathers the log; its lines are returned and used as assertion
            // messages.
            ProgressTraitment t = new ProgressTraitment();
            using (NpgsqlConnection c = global::Programme.Programme.NouvelleConnexion())
            {
                // The import covers the two stores created at class start. ListeTemporaire is
                // passed straight through, and the connection closes when the using block ends.
                Import = IModeleNew.CreateIModele(new IEReplicateur(t, c, new RepEnvironment(), ""), Parametre.CurrentUser.Params, Profil, No, "16384", "", "16384",
                    new List<string> { _Mag1, _Mag2 }, false, "", ListeTemporaire);
                Import.Importer(Fichier, t);
            }
            return t.Logs.Lignes;
        }

        private static object Modele(string Code, string Colonne)
        {
            // Returns null when no model has that code, which the tests use to check that a model
            // was not created.
            return Lire(string.Format("select {1} from modele where code_modele = '{0}'", Code, Colonne));
        }

        [TestMethod]
        public void Modeles_DeuxModelesTaillesCodesEtArticles_PuisMiseAJour()
        {
            string no;
            OptionImp o = Profil(out no);
            IModeleNew im;
            // Two models with two sizes each give 4 size codes; with both stores that makes 8
            // articles. Prices are written with a decimal comma, so 10,50 becomes 10.5.
            List<string> journal = Importer(o, no, Fichier(
                "TM-PULL;Pull col roulé;PULL;LDN;Rouge;S;3760001000016;10,50;29,90\n" +
                "TM-PULL;Pull col roulé;PULL;LDN;Rouge;M;3760001000023;10,50;29,90\n" +
                "TM-CHEM;Chemise lin;PULL;LDN;Bleu;38;3760001000030;12;35\n" +
                "TM-CHEM;Chemise lin;PULL;LDN;Bleu;40;3760001000047;12;39\n"), out im);
            Assert.AreEqual(0, im.CptError, string.Join("\n", journal));
            string m1 = Convert.ToString(Modele("TM-PULL", "no_modele"));
            Assert.AreEqual(_Marque, Convert.ToString(Modele("TM-PULL", "no_marque")));
            Assert.AreEqual(_SousFamille, Convert.ToString(Modele("TM-CHEM", "no_sous_famille")));
            Assert.AreEqual("rouge", Lire("select lower(n.libelle) from critmod c join niveau1 n using(no_niveau1) where c.no_modele = " + m1));
            Assert.AreEqual("s,m", Lire("select string_agg(lt.libelle, ',' order by lt.ordre) from modele m join libtaille lt using(no_grille_taille) where m.no_modele = " + m1));
            Assert.AreEqual(4L, Lire("select count(*) from critcode cc join critmod c using(no_critmod) join modele m using(no_modele) where m.code_modele like 'TM-%'"));
            Assert.AreEqual(8L, Lire("select count(*) from article a join critmod c using(no_critmod) join modele m using(no_modele) where m.code_modele like 'TM-%' and a.no_magasin in (" + _Mag1 + "," + _Mag2 + ")"));
            // Each size keeps its own sell price: size 40 of TM-CHEM is 39 while size 38 is 35.
            Assert.AreEqual(39m, Lire("select a.pva from article a join critcode cc on(cc.no_critmod = a.no_critmod and cc.no_libtaille = a.no_libtaille) join code using(no_code) where code = '3760001000047' and a.no_magasin = " + _Mag2));
            Assert.AreEqual(10.5m, Lire("select a.pa_hc from article a join critcode cc on(cc.no_critmod = a.no_critmod and cc.no_libtaille = a.no_libtaille) join code using(no_code) where code = '3760001000016' and a.no_magasin = " + _Mag1));

            // le même modèle réimporté avec un autre libellé, une taille de plus et d'autres prix (le profil force la
            // modification) : libellé changé, grille complétée, prix des articles existants gardés pour la nouvelle taille
            o[TImp.Modele][OptionImportion.ForceModele].Donnee = TBool.True;
            // Now with three sizes across two stores, TM-PULL has 6 articles. The highest sell
            // price stays 29.90 rather than 32.
            journal = Importer(o, no, Fichier("TM-PULL;Pull col roulé laine;PULL;LDN;Rouge;S;3760001000016;11;32\n" +
                "TM-PULL;Pull col roulé laine;PULL;LDN;Rouge;M;3760001000023;11;32\nTM-PULL;Pull col roulé laine;PULL;LDN;Rouge;L;3760001000054;11;32\n"), out im);
            Assert.AreEqual(0, im.CptError, string.Join("\n", journal));
            Assert.AreEqual(m1, Convert.ToString(Modele("TM-PULL", "no_modele")));
            Assert.AreEqual("Pull col roulé laine", Modele("TM-PULL", "libelle"));
            Assert.AreEqual("s,m,l", Lire("select string_agg(lt.libelle, ',' order by lt.ordre) from modele m join libtaille lt using(no_grille_taille) where m.no_modele = " + m1));
            Assert.AreEqual(6L, Lire("select count(*) from article a join critmod c using(no_critmod) where c.no_modele = " + m1));
            Assert.AreEqual(29.90m, Lire("select max(a.pva) from article a join critmod c using(no_critmod) where c.no_modele = " + m1));
        }

        [TestMethod]
        public void ModeleAuxDeuxDeclinaisonsSemblables_Signale_LesAutresModelesImportes()
        {
            string no;
            OptionImp o = Profil(out no);
            IModeleNew im;
            // The first import creates TM-JUPE with one colour line, which the insert then
            // duplicates, leaving two identical declinations.
            Importer(o, no, Fichier("TM-JUPE;Jupe;PULL;LDN;Prune;S;3760001000160;15;39\n"), out im);
            // la déclinaison en double : mêmes niveaux (le niveau 2 vide est celui de la base neuve, que d'autres tests vident)
            Executer("insert into niveau2 (no_niveau2, libelle) values (16384, '') on conflict do nothing;" +
                "insert into critmod (no_modele, no_niveau1, no_niveau2, no_niveau3, no_niveau4) select no_modele, no_niveau1, no_niveau2, no_niveau3, no_niveau4 " +
                "from critmod join modele using(no_modele) where code_modele = 'TM-JUPE'");
            // The reimport must report the ambiguity for TM-JUPE yet still import TM-ROBE from the
            // same file.
            List<string> journal = Importer(o, no, Fichier("TM-JUPE;Jupe;PULL;LDN;Prune;M;3760001000177;15;39\nTM-JUPE;Jupe;PULL;LDN;Prune;L;3760001000191;15;39\n" +
                "TM-ROBE;Robe;PULL;LDN;Prune;U;3760001000184;25;69\n"), out im);
            Assert.IsTrue(journal.Any(l => l.Contains("Des modèles de type") && l.Contains("impossible de déterminer le bon")), string.Join("\n", journal));
            Assert.IsNotNull(Modele("TM-ROBE", "no_modele"), string.Join("\n", journal));
        }

        [TestMethod]
        public void MarqueSansCorrespondance_MappageDemande_PuisModeleImporte()
        {
            string no;
            OptionImp o = Profil(out no);
            IModeleNew im;
            // NORDIK has no correspondence. The import stops with OpenMarque set, creates no model
            // and leaves a ref_marque row with a null brand to be mapped.
            string f = Fichier("TM-VESTE;Veste;PULL;NORDIK;Vert;U;3760001000061;40;99\n");
            List<string> journal = Importer(o, no, f, out im);
            Assert.IsTrue(im.OpenMarque);
            Assert.IsTrue(journal.Any(l => l.Contains("Le code marque (NORDIK) n'est pas défini")), string.Join("\n", journal));
            Assert.IsNull(Modele("TM-VESTE", "no_modele"));
            Assert.AreEqual(1L, Lire("select count(*) from ref_marque where code_marque = 'NORDIK' and no_marque is null and no_param_referencier = " + no));

            // le code est mis en correspondance (écran des marques), puis l'enregistrement reprend comme après les écrans
            Executer("update ref_marque set no_marque = " + _Marque + " where code_marque = 'NORDIK' and no_param_referencier = " + no);
            ProgressTraitment t = new ProgressTraitment();
            using (NpgsqlConnection c = global::Programme.Programme.NouvelleConnexion())
            {
                im.IExtracteur.SqlConnection = c;
                im.Enregistrement(t);
            }
            Assert.AreEqual(_Marque, Convert.ToString(Modele("TM-VESTE", "no_marque")), string.Join("\n", t.Logs.Lignes));
        }

        [TestMethod]
        public void SousFamilleManquante_ParSonTexte_ReferencierSansMarque_OptionsChargees()
        {
            string no;
            OptionImp o = Profil(out no);
            IModeleNew im;
            List<string> journal = Importer(o, no, Fichier("TM-SSF;Sans sous-famille;;LDN;Rouge;S;3760001000061;10;20\n"), out im);
            Assert.IsTrue(journal.Any(l => l.Contains("Ligne 1 : Le champ Sous-Famille est obligatoire")), string.Join("\n", journal));
            // la fenêtre d'importation, au choix d'un référencier dont le fournisseur n'a aucune marque : son profil se charge
            Executer(string.Format("update param_referencier set donneexml = '{0}' where no_param_referencier = {1}", o.ToXml().Replace("'", "''"), no));
            using (global::Referencier.Importateur.InterfaceImportation f = new global::Referencier.Importateur.InterfaceImportation())
            {
                AvTextBox.AvRecherche referencier = Mailing.TestsMailing.Champ<AvTextBox.AvRecherche>(f, "avReferencier");
                // Choosing this referencier must load its profile into _OptionImp and find no
                // brand for its supplier.
                Assert.IsNull(Mailing.TestsMailing.Boite(() => referencier.Valider(no)));
                Assert.IsNotNull(Mailing.TestsMailing.Champ<OptionImp>(f, "_OptionImp"));
                Assert.AreEqual(0, Mailing.TestsMailing.Champ<int>(f, "_NombreMarque"));
            }
        }

        [TestMethod]
        public void GencodAvecMauvaiseCle_ModeleRefuse()
        {
            string no;
            OptionImp o = Profil(out no);
            IModeleNew im;
            // The gencod fails the EAN check, so neither the model nor the code row is written.
            List<string> journal = Importer(o, no, Fichier("TM-GILET;Gilet;PULL;LDN;Gris;U;3760001000062;20;49\n"), out im);
            Assert.IsTrue(journal.Any(l => l.Contains("ERREUR") && l.Contains("3760001000062 n'est pas un EAN valide")), string.Join("\n", journal));
            Assert.IsNull(Modele("TM-GILET", "no_modele"));
            Assert.AreEqual(0L, Lire("select count(*) from code where code = '3760001000062'"));
        }

        [TestMethod]
        public void SaisieManuelle_ModeleEnAttente_CompleteDansImportManuel()
        {
            string no;
            OptionImp o = Profil(out no);
            // With SaisieManuel the model is held in DicListeModele instead of being written, and
            // waits for the ImportManuel form.
            o[TImp.Modele][OptionImportion.SaisieManuel].Donnee = TBool.True;
            IModeleNew im;
            List<string> journal = Importer(o, no, Fichier("TM-ECHARPE;Echarpe;PULL;LDN;Noir;U;3760001000078;8;19\n"), out im);
            Assert.IsNull(Modele("TM-ECHARPE", "no_modele"), string.Join("\n", journal));
            Assert.AreEqual(1, im.DicListeModele.Count);
            string sf = Convert.ToString(Lire("insert into sous_famille (libelle, no_groupe_taxe, no_etiquette) values ('Accessoires', 1, 1) returning no_sous_famille"));

            // l'utilisateur choisit la sous-famille, corrige le libellé et la couleur, puis importe
            using (NpgsqlConnection c = global::Programme.Programme.NouvelleConnexion())
            using (global::Referencier.Importateur.ImportManuel f = new global::Referencier.Importateur.ImportManuel(im, o))
            {
                im.IExtracteur.SqlConnection = c;
                f.Show();
                System.Windows.Forms.Application.DoEvents();
                Controle<AvTextBox.AvRechFile>(f, "avSousFamille").Choix = sf;
                Controle<System.Windows.Forms.Control>(f, "vLibelleModele").Text = "Echarpe laine";
                Controle<System.Windows.Forms.Control>(f, "avNiveau1").Text = "Anthracite";
                // The click starts the save. The loop pumps window messages every 50 ms, up to 200
                // times (about 10 s), until DicListeModele is empty.
                Controle<System.Windows.Forms.Button>(f, "vImportation").PerformClick();
                for (int n = 0; n < 200 && im.DicListeModele.Count > 0; n++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
            }
            Assert.AreEqual(sf, Convert.ToString(Modele("TM-ECHARPE", "no_sous_famille")));
            Assert.AreEqual("Echarpe laine", Modele("TM-ECHARPE", "libelle"));
            Assert.AreEqual("anthracite", Lire("select n.libelle from modele m join critmod c using(no_modele) join niveau1 n using(no_niveau1) where m.code_modele = 'TM-ECHARPE'"));
            // One size in two stores gives 2 articles.
            Assert.AreEqual(2L, Lire("select count(*) from article a join critmod c using(no_critmod) join modele m using(no_modele) where m.code_modele = 'TM-ECHARPE'"));
            Assert.AreEqual(0, im.DicListeModele.Count);
        }

        [TestMethod]
        public void SaisieManuelle_DeuxCouleursMontreesEnsemble_GardentLeursPrix()
        {
            string no;
            OptionImp o = Profil(out no);
            o[TImp.Modele][OptionImportion.SaisieManuel].Donnee = TBool.True;
            IModeleNew im;
            // Two colours of one model, with buy prices 8 and 9, are shown together and must keep
            // their own prices.
            Importer(o, no, Fichier("TM-GANT;Gant;PULL;LDN;Noir;U;3760001000092;8;19\nTM-GANT;Gant;PULL;LDN;Gris;U;3760001000115;9;21\n"), out im);
            ImporterDansImportManuel(im, o);
            Assert.AreEqual("8,9", Lire("select string_agg(distinct a.pa_hc::text, ',') from article a join critmod c using(no_critmod) join modele m using(no_modele) where m.code_modele = 'TM-GANT'"));

            // une taille sans prix, la dernière : le modèle à prix unique garde le prix des autres tailles
            Importer(o, no, Fichier("TM-BAS;Bas;PULL;LDN;Noir;S;3760001000139;4;9\nTM-BAS;Bas;PULL;LDN;Noir;M;3760001000146;0;0\n"), out im);
            ImporterDansImportManuel(im, o);
            Assert.AreEqual("4", Lire("select string_agg(distinct a.pa_hc::text, ',') from article a join critmod c using(no_critmod) join modele m using(no_modele) where m.code_modele = 'TM-BAS'"));
        }

        /// <summary>
        /// Ouvre les modèles en suspens dans ImportManuel, clique « Importation » et attend leur enregistrement
        /// </summary>
        private static void ImporterDansImportManuel(IModeleNew Import, OptionImp Profil)
        {
            // Same steps as in SaisieManuelle_ModeleEnAttente_CompleteDansImportManuel, without
            // editing any field: new connection, show the form, click, then poll up to about 10 s.
            using (NpgsqlConnection c = global::Programme.Programme.NouvelleConnexion())
            using (global::Referencier.Importateur.ImportManuel f = new global::Referencier.Importateur.ImportManuel(Import, Profil))
            {
                Import.IExtracteur.SqlConnection = c;
                f.Show();
                System.Windows.Forms.Application.DoEvents();
                Controle<System.Windows.Forms.Button>(f, "vImportation").PerformClick();
                for (int n = 0; n < 200 && Import.DicListeModele.Count > 0; n++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
            }
        }

        [TestMethod]
        public void ListeTemporaire_ModeleMisEnAttenteDansTmpmodele()
        {
            string no;
            OptionImp o = Profil(out no);
            IModeleNew im;
            // With ListeTemporaire the model goes to tmpmodele as JSON text carrying its subfamily
            // as no_classification, and modele stays without it.
            List<string> journal = Importer(o, no, Fichier("TM-CAPE;Cape;PULL;LDN;Bleu;U;3760001000122;30;79\n"), out im, true);
            Assert.AreEqual(0, im.CptError, string.Join("\n", journal));
            Assert.IsNull(Modele("TM-CAPE", "no_modele"));
            Assert.AreEqual(_SousFamille, Convert.ToString(Lire("select no_classification from tmpmodele where modele like '%\"Code_Modele\":\"TM-CAPE\"%'")));
        }

        [TestMethod]
        public void Photos_DuServeurEtDuDossier_EnSequence()
        {
            string no;
            OptionImp o = Profil(out no);
            // Column 10 holds the photos, separated by commas: one URL on the local server and one
            // file path.
            o[TImp.Modele][ChampDImportation.Photo].Colonne = 10;
            o[TImp.Modele][OptionImportion.SeparateurPhoto].Donnee = TSeparateur.Virgule;
            string dossier = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "photos-" + Guid.NewGuid().ToString("N"))).FullName;
            Photo(System.Drawing.Color.Red).Save(Path.Combine(dossier, "face.png"), System.Drawing.Imaging.ImageFormat.Png);
            string local = Path.Combine(dossier, "dos.png");
            Photo(System.Drawing.Color.Blue).Save(local, System.Drawing.Imaging.ImageFormat.Png);

            // le serveur des photos sert les fichiers du dossier
            string serveur = System.Configuration.ConfigurationManager.AppSettings["ServeurPhotos"];
            // The listener thread serves files from the temporary folder by file name, with 404
            // when absent. Stop makes GetContext throw, which the two catches absorb to end the
            // thread. IsBackground keeps it from holding the process open.
            using (System.Net.HttpListener http = new System.Net.HttpListener())
            {
                http.Prefixes.Add("http://" + serveur + "/");
                http.Start();
                System.Threading.Thread t = new System.Threading.Thread(() =>
                {
                    try
                    {
                        while (http.IsListening)
                        {
                            System.Net.HttpListenerContext r = http.GetContext();
                            string f = Path.Combine(dossier, Path.GetFileName(r.Request.Url.LocalPath));
                            r.Response.StatusCode = File.Exists(f) ? 200 : 404;
                            if (File.Exists(f))
                                r.Response.OutputStream.Write(File.ReadAllBytes(f), 0, (int)new FileInfo(f).Length);
                            r.Response.Close();
                        }
                    }
                    catch (System.Net.HttpListenerException) { }
                    catch (ObjectDisposedException) { }
                }) { IsBackground = true };
                t.Start();
                IModeleNew im;
                List<string> journal = Importer(o, no, Fichier("TM-BONNET;Bonnet;PULL;LDN;Rouge;U;3760001000085;5;15;http://" + serveur + "/face.png," + local + "\n"), out im);
                // Stopped once the import has fetched its photos, so the thread ends before the
                // assertions.
                http.Stop();
                Assert.AreEqual(0, im.CptError, string.Join("\n", journal));
            }
            // Both photos must be stored with content and linked in the model's sequence. The
            // latest photo, the local file listed second, must sit at index 1 with an md5 matching
            // its data.
            Assert.AreEqual(2L, Lire("select count(*) from critmod c join modele m using(no_modele) join listesequencephoto l using(no_sequencephoto) join photo p using(no_photo) where m.code_modele = 'TM-BONNET' and p.size > 0"));
            Assert.AreEqual(1, Lire("select l.index from critmod c join modele m using(no_modele) join listesequencephoto l using(no_sequencephoto) join photo p using(no_photo) " +
                "where m.code_modele = 'TM-BONNET' and p.md5 = md5(p.donnees) and l.no_photo = (select max(no_photo) from photo)"));
        }

        private static System.Drawing.Bitmap Photo(System.Drawing.Color Couleur)
        {
            // Each colour fills the whole 40×30 image, so the two files differ.
            System.Drawing.Bitmap b = new System.Drawing.Bitmap(40, 30);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b))
                g.Clear(Couleur);
            return b;
        }

        private static T Controle<T>(System.Windows.Forms.Form Fenetre, string Nom) where T : System.Windows.Forms.Control
        {
            // Searches nested controls; Single throws if the name is missing or used more than
            // once.
            return (T)Fenetre.Controls.Find(Nom, true).Single();
        }
    }
}
