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
