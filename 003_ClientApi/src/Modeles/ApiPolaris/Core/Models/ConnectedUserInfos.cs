using System;

namespace ApiPolaris.Core.Models
{
    /// <summary>
    /// Utilisateur connecté : son nom, sa session et son heure de connexion
    /// </summary>
    public class ConnectedUserInfos
    {
        public string Login { get; set; }

        public string Session { get; set; }

        public DateTime Since { get; set; }
    }
}
