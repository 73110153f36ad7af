namespace Parametre
{
    /// <summary>
    /// Utilisateur connecté : ses paramètres
    /// </summary>
    public static class CurrentUser
    {
        public static readonly ParamsUtilisateur Params = new ParamsUtilisateur();
    }
}
