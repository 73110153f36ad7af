/*
 * Checks that the settings window of the "Exportation EDI" task reloads the CronArgsExportEDI
 * parameters, saves them back as XML, and refuses incomplete input. Parametres builds settings
 * with one brand and one store. EnregistrerDepuisLaFenetre stores those settings under the task
 * title, opens FenetreTache on the entry and returns what Enregistrer gives. The test parses that
 * XML back, or expects null when the input is incomplete.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using mellaNia.ExportationEDI;
using mellaNia.TacheCron;
using PlugIns;
using TemplateObjet;

namespace Programme.Tests.Referencier
{
    /// <summary>
    /// La tâche « Exportation EDI » du module Referencier : sa fenêtre, son paramétrage ArgsExportEDI (BMarque, BMagasin)
    /// </summary>
    [TestClass]
    public class TestsArgsExportEDI
    {
        /// <summary>
        /// Builds Slsrpt settings with one active brand "10" carrying the supplier identification
        /// and one active store "1" identified "MAG1"; an empty string in either argument gives an
        /// incomplete entry.
        /// </summary>
        private static CronArgsExportEDI Parametres(string No_Fournisseur, string IdentificationDuFournisseur)
        {
            CronArgsExportEDI p = new CronArgsExportEDI { TypeExportEdit = TypeExportEdit.Slsrpt, No_Fournisseur = No_Fournisseur };
            p.Marques.Add(new CronArgsExportEDI.DonneParMarque { No_Marque = "10", Actif = true, IdentificationDuFournisseur = IdentificationDuFournisseur });
            p.Magasins.Add(new CronArgsExportEDI.DonneParMagasin { No_Magasin = "1", Actif = true, IdentificationDuMagasin = "MAG1" });
            return p;
        }

        private static string EnregistrerDepuisLaFenetre(PluginCronTache Entree, CronArgsExportEDI Parametres)
        {
            // The settings are stored before the window is built, so the window has them to load
            // when it opens; the round trip asserted in the test depends on this order.
            ExecutionTache.EnregistrerParametres(Entree.Titre, Parametres.ToXml());
            // pas de contexte WinForms laissé au fil des tests suivants (leurs await s'y bloqueraient sans boucle de messages)
            System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;
            // Enregistrer returns the saved XML, or null when the window refuses the input.
            using (FenetreTache f = new FenetreTache(Entree))
                return f.Enregistrer();
        }

        [TestMethod]
        public void Parametrage_RelitEtEnregistre_EtRefuseUneSaisieIncomplete()
        {
            // The EDI reference data is inserted first; the task entry is looked up only after
            // that.
            mellaNia.DonneesEDI.Inserer();
            PluginCronTache entree = ExecutionTache.Trouver("Exportation EDI");
            Assert.IsNotNull(entree, "la tâche n'est pas dans les entrées du module Referencier");

            CronArgsExportEDI relu = SerializableXml<CronArgsExportEDI>.LoadFromXML(EnregistrerDepuisLaFenetre(entree, Parametres("7", "F7")));
            Assert.AreEqual(TypeExportEdit.Slsrpt, relu.TypeExportEdit);
            Assert.AreEqual("7", relu.No_Fournisseur);
            Assert.AreEqual(1, relu.Marques.Count);
            Assert.AreEqual("F7", relu.Marques[0].IdentificationDuFournisseur);
            // The store is found by its number rather than by position, because the saved list
            // also holds another store.
            Assert.AreEqual("MAG1", relu.Magasins.Find(m => m.No_Magasin == "1").IdentificationDuMagasin);
            // la licence ne compte aucun magasin : tous sont exportés
            Assert.AreEqual(2, relu.Magasins.Count);

            // An empty supplier number alone is enough for the window to refuse to save.
            Assert.IsNull(EnregistrerDepuisLaFenetre(entree, Parametres("", "F7")), "fournisseur absent");
            // Here the only brand has an empty supplier identification, so no brand is identified
            // and nothing is saved.
            Assert.IsNull(EnregistrerDepuisLaFenetre(entree, Parametres("7", "")), "aucune marque identifiée");
        }
    }
}
