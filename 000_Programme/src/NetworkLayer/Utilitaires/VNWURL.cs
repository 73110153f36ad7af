using System;
using System.Net;

namespace NetworkLayer.Utilitaires
{
    /// <summary>
    /// Adresse d'un serveur distant (FTP, FTPS, SFTP, IMAP, proxy, dossier ou courriel) gardée dans les paramètres
    /// des tâches : protocole, hôte, port, compte et chemin
    /// </summary>
    [Serializable]
    public class VNWURL
    {
        #region Propriétés

        /// <summary>
        /// Protocole : ftp, ftps, pftp, pftps, sftp, imap, imaps, http, file, email…
        /// </summary>
        public string Protocol = "";

        public string Host = "";

        /// <summary>
        /// Port (0 : port par défaut du protocole)
        /// </summary>
        public ushort Port = 0;

        public string User = "";

        public string Password = "";

        /// <summary>
        /// Chemin distant, ou dossier local pour le protocole file
        /// </summary>
        public string Path = "";

        #endregion

        #region Méthodes

        public VNWURL Clone()
        {
            return (VNWURL)MemberwiseClone();
        }

        /// <summary>
        /// Proxy web décrit par cette adresse (null si aucun hôte)
        /// </summary>
        public WebProxy CreateProxyFromURL()
        {
            if (string.IsNullOrEmpty(Host))
                return null;
            WebProxy proxy = new WebProxy(Host, Port == 0 ? 8080 : Port);
            if (!string.IsNullOrEmpty(User))
                proxy.Credentials = new NetworkCredential(User, Password);
            return proxy;
        }

        #endregion
    }
}
