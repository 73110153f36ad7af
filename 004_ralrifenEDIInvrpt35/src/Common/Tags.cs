using System;
using RepCommon;

namespace mellaNia.Common
{
    /// <summary>
    /// Type de saisie de chaque option et sa valeur par défaut
    /// </summary>
    public static class TagTParam
    {
        public static TypeParam Return(OptionImportion Option)
        {
            if (TagBouton.Return(Option) != TBouton.Aucun)
                return TypeParam.Bouton;
            string Nom = Option.ToString();
            if (Nom.StartsWith("Construction") || Nom.StartsWith("Chaine"))
                return TypeParam.Texte;
            switch (Option)
            {
                case OptionImportion.CheminPhotos:
                case OptionImportion.DebutGencod:
                case OptionImportion.GroupPays:
                case OptionImportion.GroupeTaille:
                case OptionImportion.ID_Client:
                case OptionImportion.ID_Fourniseur:
                case OptionImportion.TagEnteteInv:
                case OptionImportion.TagLibelleInv:
                    return TypeParam.Texte;
                case OptionImportion.P100Pa:
                    return TypeParam.Entier;
                case OptionImportion.TypeDate:
                    return TypeParam.Date;
                case OptionImportion.SeparateurPhoto:
                    return TypeParam.Separateur;
                case OptionImportion.TypeMedia:
                    return TypeParam.TypeMedia;
            }
            return TypeParam.Booleen;
        }

        /// <summary>Valeur d'une option neuve</summary>
        public static object Defaut(OptionImportion Option)
        {
            switch (Return(Option))
            {
                case TypeParam.Texte: return "";
                case TypeParam.Entier: return 0;
                case TypeParam.Montant: return 0m;
                case TypeParam.Date: return TDate.JJMMAAAA;
                case TypeParam.Separateur:
                case TypeParam.SeparateurDec: return TSeparateur.PointVirgule;
                case TypeParam.TypeMedia: return default(TypeMedia);
                case TypeParam.Bouton:
                    return TagBouton.Return(Option) == TBouton.Arrondi ? (object)OptionImp.DefDefautArrondi()
                        : TagBouton.Return(Option) == TBouton.EDI ? "" : null;
            }
            return TBool.False;
        }
    }

    /// <summary>
    /// Bouton de chaque option : arrondi, écran de mappage, paramétrage EDI
    /// </summary>
    public static class TagBouton
    {
        public static TBouton Return(OptionImportion Option)
        {
            switch (Option)
            {
                case OptionImportion.PrixHT_PrixVTTC: return TBouton.Arrondi;
                case OptionImportion.MappageCategorie1: return TBouton.Cat1;
                case OptionImportion.MappageCategorie2: return TBouton.Cat2;
                case OptionImportion.MappageCategorie3: return TBouton.Cat3;
                case OptionImportion.MappageCategorie4: return TBouton.Cat4;
                case OptionImportion.MappageCollection: return TBouton.Collect;
                case OptionImportion.MappageMagasin: return TBouton.Magasin;
                case OptionImportion.MappageMarque: return TBouton.Marque;
                case OptionImportion.MappageSaison: return TBouton.Saison;
                case OptionImportion.MappageRFS: return TBouton.RFS;
                case OptionImportion.ParamEDI: return TBouton.EDI;
            }
            return TBouton.Aucun;
        }
    }

    /// <summary>
    /// Message EDIFACT d'un type d'importation ("" : pas d'EDI pour ce type)
    /// </summary>
    public static class TagEdi
    {
        public static string Return(TImp Imp)
        {
            switch (Imp)
            {
                case TImp.Modele: return TypeEDIImport.PRICAT.ToString();
                case TImp.Commande: return TypeEDIImport.ORDERS.ToString();
                case TImp.RecCde: return TypeEDIImport.ORDRSP.ToString();
                case TImp.Reception:
                case TImp.CommandeTwo: return TypeEDIImport.DESADV.ToString();
            }
            return "";
        }
    }
}
