/*
 * Groups the lines of a sales file into one MetierVente per store and calendar day. Each line adds
 * one sale line with its quantity, unit price and discount. Import only collects sales in _Ventes,
 * and Enregistrement writes them afterwards through Enregistrer. All the sales of one import get
 * the same seller and the same stock setting.
 */
using System;
using System.Collections.Generic;
using LoadResources;
using mellaNia.Common;
using mellaNia.Utilitaire;
using ralrifen_GestionStock.Metier.Mouvement;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace mellaNia.Importateur
{
    /// <summary>
    /// Importation des ventes : chaque ligne donne son magasin (champ Magasin), sa date (DateActive), l'article, la
    /// quantité, le prix unitaire (PV) et la remise (PRem) ; une vente par magasin et par date, au vendeur choisi ; le stock
    /// baisse sauf « sans modification du stock »
    /// </summary>
    public class IVente : IMouvement
    {
        private readonly string _No_Vendeur;
        private readonly bool _SansModifStock;
        /// <summary>
        /// Keyed by "store|yyyyMMdd". It is filled by Import and read only by Enregistrement.
        /// </summary>
        private readonly Dictionary<string, MetierVente> _Ventes = new Dictionary<string, MetierVente>();

        public IVente(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier, string No_SousFamille, string No_Vendeur,
            bool ForcerMonnaies, string No_Monnaies, bool SansModifStock)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, "", ForcerMonnaies, No_Monnaies)
        {
            _No_Vendeur = No_Vendeur;
            _SansModifStock = SansModifStock;
        }

        public override TImp TypeImport { get { return TImp.Vente; } }

        public override string TitreTraitement { get { return LoadPack.Translate("Importation des ventes"); } }

        protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
        {
            long magasin = Magasin(Source, ChampDImportation.Magasin, "");
            // The mandatory check comes before .Value is read on the nullable date returned by
            // DateChamp.
            Obligatoire(ChampDImportation.DateActive, "Date");
            DateTime date = DateChamp(ChampDImportation.DateActive, null).Value;
            long no_critmod;
            // Besides the article number, the lookup returns no_critmod, which is passed on to the
            // sale line.
            long article = Article(magasin, out no_critmod);
            int qte = Quantite();
            MetierVente vente;
            // Only the day is kept, so two lines of store 5 on the same day at different hours
            // share the key "5|" plus that day's digits and land in one sale.
            string cle = magasin + "|" + date.ToString("yyyyMMdd");
            if (!_Ventes.TryGetValue(cle, out vente))
            {
                // The seller number is converted by Numero when a sale is created, once per store
                // and day.
                vente = new MetierVente(_Contexte) { No_Magasin = magasin, Date = date, No_Vendeur = Numero(_No_Vendeur) };
                _Ventes.Add(cle, vente);
            }
            // The last argument is the negation of SansModifStock, so the option set to true makes
            // every line be added with false.
            vente.AddLigne(_Stock, article, no_critmod, qte, Numerique(ChampDImportation.PV, 0), Numerique(ChampDImportation.PRem, 0), !_SansModifStock);
        }

        public override void Enregistrement(ProgressTraitment Source)
        {
            Enregistrer(Source, _Ventes.Values, (vente, i) => vente.Instructions(i),
                vente => LoadPack.StringFormat("Ventes du {0:d} au magasin {1}", vente.Date, vente.No_Magasin), null);
        }
    }
}
