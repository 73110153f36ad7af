using System;
using System.Windows.Forms;
using IOLicence;

namespace PlugIns
{
    /// <summary>
    /// Entrée d'une tâche automatisée : son titre, la classe de la tâche, le contrôle de ses paramètres
    /// ("Espace.Type, Assembly") et son chemin dans le menu des tâches (niveaux séparés par /)
    /// </summary>
    public class PluginCronTache : PluginEntry
    {
        public readonly string Titre;
        public readonly Type TypeTache;
        public readonly string TypeControle;

        public PluginCronTache(string Titre, Type TypeTache, string TypeControle, string Menu, CSTRights[] Rights)
            : base(Programme.Programme.MenuTaches + "|" + Menu.Replace("/", "|") + "|" + Titre, Rights)
        {
            this.Titre = Titre;
            this.TypeTache = TypeTache;
            this.TypeControle = TypeControle;
        }

        internal override void Ouvrir(Form Proprietaire)
        {
            new Programme.FenetreTache(this).Show(Proprietaire);
        }
    }
}
