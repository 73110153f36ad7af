/*
 * Groups imported lines into supplier receipts, one per store and received order, and saves them
 * at the end with the order delivery updates. Import resolves the store and asks Commande for the
 * order the line receives (null here, a loaded order in IRecCde), then the item and the quantity.
 * It reuses the receipt for that key or creates one with the constructor's date, coefficient, fees
 * and currency. Each line adds a receipt line and, when there is an order, a delivery on that
 * order whose instructions go into _Livraisons. Enregistrement writes every receipt plus those
 * instructions.
 */
using System;
using System.Collections.Generic;
using LoadResources;
using mellaNia.Common;
using mellaNia.Utilitaire;
using ralrifen_GestionStock.Metier.Mouvement;
using RepGestionBase.Replication;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace mellaNia.Importateur
{
    /// <summary>
    /// Importation des réceptions fournisseur (entmvt, ligmvt, detmvt) : une réception par magasin, à la date choisie,
    /// avec ses frais ; prix d'achat × coefficient ; le stock des articles reçus augmente
    /// </summary>
    public class IReception : IMouvement
    {
        protected string _No_Magasin;
        protected DateTime _Date;
        protected decimal _Coef;
        protected decimal _Frais;
        /// <summary>
        /// The key is the store, a bar and the order's No_EntCde: store 3 with order 57 gives
        /// "3|57", and store 3 with no order gives "3|".
        /// </summary>
        protected Dictionary<string, MetierReception> _Receptions = new Dictionary<string, MetierReception>();
        /// <summary>
        /// Filled by AddLivraison across all lines and passed to Enregistrer together with the
        /// receipts.
        /// </summary>
        private readonly Instructions _Livraisons = new Instructions();

        public IReception(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier, string No_Collection, string No_Marque,
            string No_Magasin, DateTime Date, decimal Coef, decimal Frais, bool ForcerMonnaies, string No_Monnaies)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, No_Collection, ForcerMonnaies, No_Monnaies)
        {
            _No_Magasin = No_Magasin;
            _Date = Date;
            _Coef = Coef;
            _Frais = Frais;
        }

        public override TImp TypeImport { get { return TImp.Reception; } }

        public override string TitreTraitement { get { return LoadPack.Translate("Importation des réceptions"); } }

        /// <summary>
        /// Commande reçue par la ligne (aucune ici)
        /// </summary>
        protected virtual MetierCommande Commande(ProgressTraitment Source)
        {
            // Null puts all lines of a store into one receipt that is not linked to any order.
            return null;
        }

        protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
        {
            long magasin = Magasin(Source, ChampDImportation.Magasin, _No_Magasin);
            // Called before Article and Quantite, so in IRecCde an unknown order rejects the line
            // before the item is read.
            MetierCommande cde = Commande(Source);
            long article = Article(magasin);
            int qte = Quantite();
            MetierReception rec;
            string cle = magasin + "|" + (cde == null ? "" : cde.No_EntCde.ToString());
            if (!_Receptions.TryGetValue(cle, out rec))
            {
                rec = new MetierReception(_Contexte)
                {
                    No_EntCde = cde == null ? (long?)null : cde.No_EntCde, No_Magasin = magasin, No_Fournisseur = _No_Fournisseur, Date = _Date, Coef_Pa = _Coef,
                    Frais = _Frais, No_Monnaies = No_Monnaies,
                };
                _Receptions.Add(cle, rec);
            }
            rec.AddLigne(_Stock, article, qte, PrixAchat(_Coef));
            if (cde != null)
                cde.AddLivraison(article, qte, _Livraisons);
        }

        public override void Enregistrement(ProgressTraitment Source)
        {
            Enregistrer(Source, _Receptions.Values, (rec, i) => rec.Instructions(i), rec => LoadPack.StringFormat("Création de la réception {0}", rec.No_EntMvt), _Livraisons);
        }
    }
}
