using System;

namespace RepGestionBase.Utilitaire.TacheCron
{
    /// <summary>
    /// Contrôle du paramétrage spécifique d'une tâche cron plus ergonomique
    /// Hérite d'un contrôle de paramétrage simple d'une tâche cron
    /// </summary>
    public interface ICronConfControlPlus : ICronConfControl
    {
        #region méthodes

        /// <summary>
        /// Définit la date/heure de dernière exécution d'une tâche
        /// sans exécution (utile notamment pour la tâche
        /// dédiée à l'envoi d'un état périodique) 
        /// </summary>
        /// <param name="LastExecution">date/heure de l'exécution de la tâche</param>
        void SetLastExecution(DateTime LastExecution);

        #endregion
    }
}
