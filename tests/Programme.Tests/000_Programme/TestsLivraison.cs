using System;
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using NetworkLayer.Utilitaires;
using RepGestionBase;
using TemplateObjet;
using ralrifen_Systeme.Utilitaire;

namespace Programme.Tests.Livraison
{
    /// <summary>
    /// Paramètres de la tâche d'essai : où livrer
    /// </summary>
    public class ArgsLivraison : SerializableXml<ArgsLivraison>
    {
        public VNWURL URL = new VNWURL();
        public string EmailAddress = "";
    }

    /// <summary>
    /// Tâche qui livre ses fichiers résultats comme les tâches d'exportation
    /// </summary>
    public class TacheLivraison : CronTacheWithArgs<ArgsLivraison>
    {
        public string[] Chemins = new string[0];
        public string[] Noms = new string[0];

        public TacheLivraison(ArgsLivraison Args) { _Configuration = Args; }

        protected override void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
        {
            SendFiles(ctx, _Configuration.URL, _Configuration.EmailAddress, NoProfil, "", "Exportation", "<p>Bonjour</p>", Chemins, Noms, true, false);
        }
    }

    [TestClass]
    public class TestsLivraison
    {
        internal static CronTache.CronTacheRunOutArgs Livrer(ArgsLivraison Args, string Contenu, string Nom, ProgressTraitment pt = null)
        {
            string f = Path.GetTempFileName();
            File.WriteAllText(f, Contenu);
            TacheLivraison t = new TacheLivraison(Args) { Chemins = new[] { f }, Noms = new[] { Nom } };
            CronTache.CronTacheRunOutArgs r = t.Executer(new ContexteReplicateur(null, pt ?? new ProgressTraitment(), Path.GetTempPath()));
            Assert.IsFalse(r.IsError, r.Message);
            return r;
        }

        [TestMethod]
        public void SendFiles_DansUnDossier()
        {
            string dossier = Path.Combine(Path.GetTempPath(), "livraison-" + Guid.NewGuid().ToString("N"));
            Livrer(new ArgsLivraison { URL = new VNWURL { Protocol = "file", Path = dossier } }, "ligne;1", "export.csv");
            Assert.AreEqual("ligne;1", File.ReadAllText(Path.Combine(dossier, "export.csv")));
        }
    }
}
