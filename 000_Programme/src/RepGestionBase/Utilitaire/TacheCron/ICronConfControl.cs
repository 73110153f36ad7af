namespace RepGestionBase.Utilitaire.TacheCron
{
    /// <summary>
    /// Contrôle du paramétrage spécifique d'une tâche cron
    /// </summary>
    public interface ICronConfControl
    {
        /// <summary>
        /// Charge les paramètres depuis leur XML ("" : paramètres par défaut)
        /// </summary>
        void LoadFromString(string XML);

        /// <summary>
        /// Renvoie les paramètres en XML, "" si la saisie est en erreur
        /// </summary>
        string SaveToString();

        /// <summary>
        /// Appelé après l'enregistrement des paramètres
        /// </summary>
        void PostData(string NoProfil);
    }
}
