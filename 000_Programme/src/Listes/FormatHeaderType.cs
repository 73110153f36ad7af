namespace Listes
{
    /// <summary>
    /// Colonnes de liste dont le titre et la valeur viennent d'une table de la nomenclature (AutoFormat.ForceFormat)
    /// </summary>
    public enum FormatHeaderType
    {
        Cat1, Cat2, Cat3, Cat4, Niv1, Niv2, Niv3, Niv4, Collection, Magasin, Marque, Saison, RFS
    }
}
