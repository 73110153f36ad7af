using RepGestionBase.Utilitaire.IMessage;

namespace RepGestionBase.Utilitaire.TacheCron
{
    /// <summary>
    /// Attributs dans l'objet de résultat d'une tâche cron pour la gestion de l'envoi des résultats
    /// </summary>
    public interface ISendResultCronTask
    {
        #region propriétés

        #region message de sortie

        /// <summary>
        /// Message de sortie
        /// </summary>
        UMessageModele MsgOut { get; set; }

        /// <summary>
        /// Générateur du message de sortie
        /// </summary>
        UMessageSanitizer MsgSanitizer { get; }

        #endregion

        #endregion
    }
}
