namespace RepCommon
{
    /// <summary>
    /// Taille d'une photo d'article (Undefined : toutes les tailles)
    /// </summary>
    public enum PhotoSize
    {
        Undefined,
        Small,
        Medium,
        Large
    }
}
