namespace NetworkLayer.Comm
{
    /// <summary>
    /// Code de réponse du réplicateur (NoExecuted : aucune erreur d'exécution)
    /// </summary>
    public enum RepErrors
    {
        NoExecuted,
        ExecutionError,
    }
}
