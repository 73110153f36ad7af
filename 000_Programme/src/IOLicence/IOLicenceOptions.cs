namespace IOLicence
{
    /// <summary>
    /// Options de la licence
    /// </summary>
    public enum IOLicenceOptions
    {
        Inventaire,
        InventaireDotation,
    }
}
