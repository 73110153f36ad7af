using System;
using System.IO;
using NetworkLayer.Utilitaires;

namespace NetworkLayer.Comm
{
    /// <summary>
    /// Démon qui exécute les tâches : sa configuration (dossier temporaire, proxy) et sa licence
    /// </summary>
    public class VNWDaemon
    {
        /// <summary>
        /// Configuration du démon
        /// </summary>
        public class VNWConfig
        {
            /// <summary>
            /// Dossier temporaire, terminé par le séparateur
            /// </summary>
            public string TmpExePath = "";

            /// <summary>
            /// Proxy web (sans hôte : aucun)
            /// </summary>
            public VNWURL Proxy = new VNWURL();
        }

        public readonly VNWConfig Config = new VNWConfig();

        public readonly VNWLicence Licence = new VNWLicence();

        public VNWDaemon(string TmpExePath, string NomLicence)
        {
            Config.TmpExePath = TmpExePath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            Licence.Name = NomLicence;
        }

        /// <summary>
        /// Nom d'un nouveau fichier du dossier temporaire
        /// </summary>
        public string GetNewTmpFilename()
        {
            return Config.TmpExePath + Guid.NewGuid().ToString("N") + ".tmp";
        }
    }
}
