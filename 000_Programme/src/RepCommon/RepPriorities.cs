namespace RepCommon
{
    /// <summary>
    /// Priorité d'un envoi au réplicateur
    /// </summary>
    public enum RepPriorities
    {
        Systemes,
    }
}
