namespace RepCommon
{
    /// <summary>
    /// Type d'un code article (table code, colonne type)
    /// </summary>
    public enum TTypeDeCode
    {
        /// <summary>EAN du fournisseur (clé de contrôle vérifiée)</summary>
        Feed = 1,
        /// <summary>code interne</summary>
        Polaris = 2,
        /// <summary>EAN ou DUN hors norme (clé non vérifiée)</summary>
        WeirdEanOrDun = 3,
        /// <summary>EAN pouvant désigner plusieurs articles</summary>
        DoublonsAutorises = 4,
    }
}
