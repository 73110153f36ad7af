using System;
using System.ComponentModel;

namespace RepGestionBase.Utilitaire.TacheCron
{
    /// <summary>
    /// Méthodes possibles pour l'envoi/transfert du résultat d'une tâche
    /// </summary>
    [Flags]
    public enum SendWorkMethods
    {
        /// <summary>
        /// Dossier sur le serveur
        /// </summary>
        [Description("Chemin sur le serveur")]
        File = 1,

        /// <summary>
        /// FTP
        /// </summary>
        [Description("Sur un serveur externe via FTP/SFTP/IMAP")]
        FTP = 2,

        /// <summary>
        /// courrier électronique
        /// </summary>
        [Description("Envoi par courrier électronique")]
        Email = 4,

        /// <summary>
        /// Message interne
        /// </summary>
        [Description("Envoi par messagerie interne")]
        IMsg = 8
    }
}
