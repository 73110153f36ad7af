namespace IOLicence
{
    /// <summary>
    /// Options de la licence
    /// </summary>
    public enum IOLicenceOptions
    {
        /// <summary>Import des inventaires depuis la fenêtre d'importation</summary>
        Inventaire,
        /// <summary>Import des inventaires par codes barres sur le poste du référencier</summary>
        Poste_Referencier_Inventaire,
        /// <summary>Import des inventaires de dotation (fenêtre d'importation)</summary>
        InventaireDotation,
        /// <summary>Import des plans de promotion (tâche d'importation automatique)</summary>
        Promo,
        /// <summary>Observatoire des prix (codes GMAP adaptés)</summary>
        OBSERVATOIRE,
    }
}
