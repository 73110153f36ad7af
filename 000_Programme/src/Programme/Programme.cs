using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IOLicence;
using LienSGBDM;
using Npgsql;
using PlugIns;
using TemplateObjet.ParamsControl;

namespace Programme
{
    /// <summary>
    /// Démarrage du programme : lit Programme.exe.config, ouvre la base, charge les modules,
    /// puis ouvre la fenêtre principale ou exécute une tâche automatisée (--cron "titre" parametres.xml)
    /// </summary>
    public static class Programme
    {
        internal const string MenuTaches = "&Tâches automatisées";

        internal static string ChaineConnexion;
        internal static string Utilisateur;
        internal static string NoProfil;
        internal static string DossierTemp;
        internal static bool TLR;
        internal static List<Plugin> Plugins = new List<Plugin>();

        [STAThread]
        public static int Main(string[] args)
        {
            try
            {
                Initialiser(ConfigurationManager.AppSettings);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Démarrage impossible : " + e.Message);
                return 3;
            }
            if (args.Length > 0 && args[0] == "--cron")
                return ExecutionTache.Cron(args.Skip(1).ToArray());
            PreparerEcrans();
            Application.Run(new FenetrePrincipale());
            return 0;
        }

        /// <summary>
        /// Prépare les écrans : styles, et une erreur levée par un écran (bouton, liste…) affichée sans arrêter le programme
        /// </summary>
        internal static void PreparerEcrans()
        {
            Application.EnableVisualStyles();
            Application.ThreadException += ErreurEcran;
        }

        internal static void ErreurEcran(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            MessageBox.Show(e.Exception.Message, "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Lit les paramètres, vérifie la base et charge les modules que la licence permet
        /// </summary>
        internal static void Initialiser(NameValueCollection Parametres)
        {
            ChaineConnexion = Parametres["ConnexionSQL"];
            // POLARIS_BASE : une autre base que celle des paramètres (./start.sh la crée)
            string b = Environment.GetEnvironmentVariable("POLARIS_BASE");
            if (!string.IsNullOrEmpty(b))
                ChaineConnexion = new NpgsqlConnectionStringBuilder(ChaineConnexion) { Database = b }.ConnectionString;
            Utilisateur = Parametres["Utilisateur"] ?? "";
            NoProfil = Parametres["NoProfil"] ?? "";
            DossierTemp = Parametres["DossierTemp"] ?? Path.GetTempPath();
            Directory.CreateDirectory(DossierTemp);
            // encodeur HTML/URL donné d'avance : sous Mono, le chercher dans la configuration web remplace celle du programme
            System.Web.Util.HttpEncoder.Current = new System.Web.Util.HttpEncoder();
            TLR = Parametres["TLR"] == "true";
            SGBDM.Replicateur.CurrentRights = CSTRights.Parse(Parametres["Droits"]);
            using (NouvelleConnexion()) { }

            Plugins = typeof(Programme).Assembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(Plugin)) && !t.IsAbstract)
                .Select(t => (Plugin)Activator.CreateInstance(t))
                .Where(p => SGBDM.Replicateur.CurrentLicence.ContainsAllSpecifics(
                    p.Specifiques.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)))
                .OrderBy(p => p.Priorite).ToList();
            foreach (Plugin p in Plugins)
                p.SetParamsList(new ParamsSet());
        }

        /// <summary>
        /// Nouvelle connexion ouverte sur la base du programme
        /// </summary>
        internal static NpgsqlConnection NouvelleConnexion()
        {
            NpgsqlConnection c = new NpgsqlConnection(ChaineConnexion);
            c.Open();
            return c;
        }

        /// <summary>
        /// Entrées de menu des modules chargés
        /// </summary>
        internal static IEnumerable<PluginEntry> Entrees
        {
            get { return Plugins.SelectMany(p => p.Entrees); }
        }

        /// <summary>
        /// Retrouve un type nommé "Espace.Type, Assembly" : dans son assembly s'il existe, sinon dans le programme
        /// </summary>
        internal static Type TrouverType(string Nom)
        {
            Type t = null;
            try { t = Type.GetType(Nom); } catch (IOException) { }
            return t ?? typeof(Programme).Assembly.GetType(Nom.Split(',')[0].Trim());
        }
    }
}
