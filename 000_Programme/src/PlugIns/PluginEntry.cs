using System.Windows.Forms;
using IOLicence;

namespace PlugIns
{
    /// <summary>
    /// Entrée de menu d'un module ; Path sépare les niveaux de menu par |
    /// </summary>
    public abstract class PluginEntry
    {
        public string Path;
        public CSTRights[] Rights;

        public delegate void ReloadTitleHandler(PluginEntry Source, out string Title);

        /// <summary>Donne le titre de l'entrée au moment de construire le menu (à la place du dernier niveau de Path)</summary>
        public ReloadTitleHandler ReloadTitle;

        protected PluginEntry(string Path, CSTRights[] Rights)
        {
            this.Path = Path;
            this.Rights = Rights ?? new CSTRights[0];
        }

        /// <summary>
        /// Ouvre ce que l'entrée désigne
        /// </summary>
        internal abstract void Ouvrir(Form Proprietaire);
    }
}
