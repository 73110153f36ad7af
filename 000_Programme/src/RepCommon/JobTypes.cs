namespace RepCommon
{
    /// <summary>
    /// Nature d'un envoi au réplicateur
    /// </summary>
    public enum JobTypes
    {
        ReferenceFormat,
    }
}
