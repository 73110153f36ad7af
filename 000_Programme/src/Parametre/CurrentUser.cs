namespace Parametre
{
    /// <summary>
    /// Utilisateur connecté : ses paramètres
    /// </summary>
    public static class CurrentUser
    {
        public static readonly ParamsUtilisateur Params = new ParamsUtilisateur();

        /// <summary>
        /// Réglages de confort gardés par les fenêtres pour la session
        /// </summary>
        public static readonly ConfortParams ConfortParams = new ConfortParams();
    }
}
