namespace mellaNia.Common
{
    /// <summary>
    /// Type de saisie d'une option (TagTParam.Return) : choisit l'éditeur de BInfoParam.ReturnSaisisseur et
    /// l'affichage de ParamReferencier._PTransform.
    /// Noms joints (BInfoParam | ParamReferencier) : Texte = Nombre ; Entier = Numerique ; Montant = NomChemin (4 décimales) ;
    ///   Separateur = SeparateurCol ; TypeMedia = Media ; les types à énumération Booleen, Encodage, Date, NormEDI,
    ///   TypeBon, BonMvt = Option, TypeDonnee, Format, Tri, Type, Dedoublonnage (affichés par leur description).
    /// </summary>
    public enum TypeParam
    {
        Texte,
        Entier,
        Montant,
        Booleen,
        Separateur,
        SeparateurDec,
        Encodage,
        Bouton,
        Date,
        NormEDI,
        TypeBon,
        BonMvt,
        TypeMedia,
    }

    /// <summary>
    /// Bouton « ? » d'une option (TagBouton.Return) : règle d'arrondi, écran de mappage d'une table, paramétrage EDI
    /// </summary>
    public enum TBouton
    {
        Aucun,
        Arrondi,
        Cat1,
        Cat2,
        Cat3,
        Cat4,
        Collect,
        Magasin,
        Marque,
        Saison,
        RFS,
        EDI,
    }
}
