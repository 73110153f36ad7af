namespace ralrifen_Clients
{
    /// <summary>
    /// Sexe d'un membre (membre.sexe)
    /// </summary>
    public enum Sexe
    {
        Inconnue = 0,
        Homme = 1,
        Femme = 2
    }
}
