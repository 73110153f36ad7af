namespace ralrifen_Clients
{
    /// <summary>
    /// Ce que devient la carte de fidélité quand le client prend son avantage
    /// </summary>
    public enum TypeCarte
    {
        /// <summary>La même carte continue, ses points sont décomptés</summary>
        Conserver = 0,
        /// <summary>Une nouvelle carte remplace l'ancienne</summary>
        Nouvelle = 1
    }
}
