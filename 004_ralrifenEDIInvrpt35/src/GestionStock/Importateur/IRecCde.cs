using System;
using System.Collections.Generic;
using LoadResources;
using logger;
using mellaNia.Common;
using mellaNia.Utilitaire;
using ralrifen_GestionStock.Metier.Mouvement;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace mellaNia.Importateur
{
    /// <summary>
    /// Importation des réceptions sur commandes : chaque ligne désigne sa commande par son numéro (champ EnteteCde, tag
    /// de entcde) ; une réception par magasin et par commande, les quantités livrées de la commande augmentent
    /// </summary>
    public class IRecCde : IReception
    {
        private readonly Dictionary<string, MetierCommande> _Commandes = new Dictionary<string, MetierCommande>();

        public IRecCde(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier, string No_Collection, string No_Marque,
            string No_Magasin, DateTime Date, decimal Coef, decimal Frais, bool ForcerMonnaies, string No_Monnaies)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, No_Collection, No_Marque, No_Magasin, Date, Coef, Frais, ForcerMonnaies, No_Monnaies)
        {
        }

        public override TImp TypeImport { get { return TImp.RecCde; } }

        public override string TitreTraitement { get { return LoadPack.Translate("Importation des réceptions sur commandes"); } }

        /// <summary>
        /// La commande du numéro de la ligne ; numéro absent ou sans commande : exception
        /// </summary>
        protected override MetierCommande Commande(ProgressTraitment Source)
        {
            string tag = Obligatoire(ChampDImportation.EnteteCde, "Commande");
            MetierCommande cde;
            if (!_Commandes.TryGetValue(tag.ToLower(), out cde))
            {
                cde = MetierCommande.LoadTag(_Contexte, tag);
                if (cde == null)
                    throw new UEG_Exception((int)enErrorCode.UEG_Exception, LoadPack.StringFormat("commande \"{0}\" inconnue", tag));
                _Commandes.Add(tag.ToLower(), cde);
            }
            return cde;
        }
    }
}
