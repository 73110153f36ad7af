/*
 * Runs the photos-by-folder task, with parameters passed through its control, on three 8×8 PNG
 * files in a temporary folder. The test creates two colours and a model with one variant per
 * colour. Two image names match model and colour, one of them in lower case and one with a suffix,
 * and the third names a colour the model has no variant for. The run is expected to end in error
 * because of a warning alone, to link exactly one photo to each matched variant, and to leave only
 * the unmatched file in the folder.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using mellaNia.TacheCron;
using NetworkLayer.Utilitaires;
using ralrifen_Systeme.Utilitaire;
using Referencier.Utilitaires;
using TemplateObjet;
using static Programme.Tests.mellaNia.DonneesEDI;

namespace Programme.Tests.mellaNia
{
    /// <summary>
    /// La tâche « Photos par dossier » exécutée comme le programme l'exécute, avec les paramètres enregistrés par son
    /// contrôle (ArgsPhotoParDossier), sur trois images d'un dossier nommées selon la forme &lt;Modele&gt;-&lt;Niveau1&gt;*.png
    /// </summary>
    [TestClass]
    public class TestsTachePhotoParDossier
    {
        /// <summary>
        /// Writes a solid-colour 8×8 PNG; the Graphics object is disposed before Save so the
        /// drawing is done.
        /// </summary>
        private static void Image(string Dossier, string Nom, Color Couleur)
        {
            using (Bitmap b = new Bitmap(8, 8))
            {
                using (Graphics g = Graphics.FromImage(b))
                    g.Clear(Couleur);
                b.Save(Path.Combine(Dossier, Nom), ImageFormat.Png);
            }
        }

        [TestMethod]
        public void TroisPhotos_DeuxDeclinaisonsTrouvees_UneSansDeclinaisonAuJournal()
        {
            string ocre = Convert.ToString(Lire("insert into niveau1 (libelle) values ('Ocre') returning no_niveau1"));
            string indigo = Convert.ToString(Lire("insert into niveau1 (libelle) values ('Indigo') returning no_niveau1"));
            string modele = Convert.ToString(Lire("insert into modele (code_modele, libelle) values ('ECH17', 'Écharpe') returning no_modele"));
            string c1 = Convert.ToString(Lire(string.Format("insert into critmod (no_modele, no_niveau1) values ({0}, {1}) returning no_critmod", modele, ocre)));
            string c2 = Convert.ToString(Lire(string.Format("insert into critmod (no_modele, no_niveau1) values ({0}, {1}) returning no_critmod", modele, indigo)));
            // CreateDirectory returns the directory info, and FullName gives the absolute path
            // used in the file URL.
            string dossier = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "photos-" + Guid.NewGuid().ToString("N"))).FullName;
            Image(dossier, "ECH17-Ocre-face.png", Color.Orange);
            // The lower-case name must still match the variant c2, so the model and colour
            // comparison ignores case.
            Image(dossier, "ech17-indigo.png", Color.Indigo);
            // The model has no variant in this colour, so this file stays unmatched.
            Image(dossier, "ECH17-Vert.png", Color.Green);

            // LoadFromString fills the control and SaveToString writes what the task will receive;
            // an empty string would mean the control rejected the parameters.
            ArgsPhotoParDossier controle = new ArgsPhotoParDossier();
            controle.LoadFromString(new CronArgsPhotoParDossier
            {
                NameFiles = "*.png", URL = new VNWURL { Protocol = "file", Path = dossier }, FormeNom = "<Modele>-<Niveau1>*.png", DeleteServeur = true
            }.ToXml());
            string parametres = controle.SaveToString();
            Assert.AreNotEqual("", parametres);

            ProgressTraitment t = new ProgressTraitment();
            CronTache.CronTacheRunOutArgs r = global::Programme.ExecutionTache.Executer(global::Programme.ExecutionTache.Trouver("Photos par dossier"), parametres, t);
            string journal = string.Join("\n", t.Logs.Lignes);
            // The run is reported as an error even though only a warning line and no ERREUR line
            // are logged.
            Assert.IsTrue(r.IsError, journal);
            Assert.IsTrue(t.Logs.Lignes.Any(l => l.Contains("ATTENTION Aucune déclinaison ne correspond à la photo \"ECH17-Vert.png\"")), journal);
            Assert.IsFalse(t.Logs.Lignes.Any(l => l.Contains("ERREUR")), journal);
            foreach (string c in new[] { c1, c2 })
                Assert.AreEqual(1L, Lire("select count(*) from critmod c join listesequencephoto l using(no_sequencephoto) join photo p using(no_photo) where p.typemedia = 0 and c.no_critmod = " + c), journal);
            // DeleteServeur removes the matched files, so only the unmatched image is left.
            CollectionAssert.AreEqual(new[] { "ECH17-Vert.png" }, Directory.GetFiles(dossier).Select(Path.GetFileName).ToList());
        }
    }
}
