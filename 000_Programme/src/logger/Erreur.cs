namespace logger
{
    /// <summary>
    /// Codes d'erreur des contrôles de données
    /// </summary>
    public static class Erreur
    {
        public const int ChampObligatoire = 16777319;
    }
}
