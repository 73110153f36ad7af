using System;
using LoadResources;
using mellaNia.Common;
using mellaNia.Utilitaire;
using RepCommon;
using TemplateObjet.ParamsControl;

namespace mellaNia.Importateur
{
    /// <summary>
    /// Importation des commandes 2 (avis d'expédition, desadv) : comme les commandes, mais la commande déjà enregistrée
    /// sous le numéro du fichier est complétée
    /// </summary>
    public class ICommandeTwo : ICommande
    {
        public ICommandeTwo(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier, string No_Collection, string No_Marque,
            string No_Magasin, DateTime DateCde, decimal Coef, DateTime DateLiv, TypeCde TypeCde, bool ForcerMonnaies, string No_Monnaies)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, No_Collection, No_Marque, No_Magasin, DateCde, Coef, DateLiv, TypeCde, ForcerMonnaies, No_Monnaies)
        {
        }

        public override TImp TypeImport { get { return TImp.CommandeTwo; } }

        public override string TitreTraitement { get { return LoadPack.Translate("Importation des commandes 2 (desadv)"); } }

        protected override bool Completer { get { return true; } }
    }
}
