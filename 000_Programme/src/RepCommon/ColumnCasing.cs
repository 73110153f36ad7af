namespace RepCommon
{
    /// <summary>
    /// Mise en forme du texte d'une colonne de liste
    /// </summary>
    public enum ColumnCasing
    {
        /// <summary>tel quel</summary>
        Normal,
        /// <summary>en majuscules</summary>
        maj,
        /// <summary>en majuscules</summary>
        Majuscule,
        /// <summary>montant à deux décimales</summary>
        Monetaire,
        /// <summary>tel quel (majuscules et minuscules)</summary>
        UpperLower,
        /// <summary>en majuscules sans accents</summary>
        NoneAccentUpp
    }
}
