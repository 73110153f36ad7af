/*
 * Groups imported lines into orders, one per store and file order number, and saves them at the
 * end. For each line, Import resolves the store, the order tag, the item and the quantity, then
 * reuses the order already built for the store and tag. Otherwise, when Completer is true and a
 * tag exists, it loads the stored order with that tag; if none is found, it creates an order with
 * the dates, coefficient, type and currency given to the constructor. Each line adds one order
 * line. Enregistrement writes every order with a created or completed message.
 */
using System;
using System.Collections.Generic;
using LoadResources;
using mellaNia.Common;
using mellaNia.Utilitaire;
using ralrifen_GestionStock.Metier.Mouvement;
using RepCommon;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace mellaNia.Importateur
{
    /// <summary>
    /// Importation des commandes fournisseur ou client (entcde, detcde) : une commande par magasin et par numéro de
    /// commande du fichier (champ EnteteCde), datée et à livrer aux dates choisies ; prix d'achat × coefficient
    /// </summary>
    public class ICommande : IMouvement
    {
        protected string _No_Magasin;
        protected DateTime _DateCde;
        protected decimal _Coef;
        protected DateTime _DateLiv;
        protected TypeCde _TypeCde;
        /// <summary>
        /// Keyed by store, a bar and the lower-cased tag: store 3 with tag "CDE12" gives "3|cde12",
        /// so tags differing only in case share one order.
        /// </summary>
        protected Dictionary<string, MetierCommande> _Commandes = new Dictionary<string, MetierCommande>();

        public ICommande(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier, string No_Collection, string No_Marque,
            string No_Magasin, DateTime DateCde, decimal Coef, DateTime DateLiv, TypeCde TypeCde, bool ForcerMonnaies, string No_Monnaies)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, No_Collection, ForcerMonnaies, No_Monnaies)
        {
            _No_Magasin = No_Magasin;
            _DateCde = DateCde;
            _Coef = Coef;
            _DateLiv = DateLiv;
            _TypeCde = TypeCde;
        }

        public override TImp TypeImport { get { return TImp.Commande; } }

        public override string TitreTraitement { get { return LoadPack.Translate("Importation des commandes"); } }

        /// <summary>
        /// Vrai : la commande déjà enregistrée sous le numéro du fichier reçoit les lignes au lieu d'une commande nouvelle
        /// </summary>
        protected virtual bool Completer { get { return false; } }

        protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
        {
            long magasin = Magasin(Source, ChampDImportation.Magasin, _No_Magasin);
            // An inactive EnteteCde gives an empty tag, so all lines of a store go into one order.
            string tag = _InfoImportation[ChampDImportation.EnteteCde].Actif ? _InfoImportation[ChampDImportation.EnteteCde].Champ : "";
            long article = Article(magasin);
            int qte = Quantite();
            MetierCommande cde;
            string cle = magasin + "|" + tag.ToLower();
            if (!_Commandes.TryGetValue(cle, out cde))
            {
                // Without a tag nothing is loaded, even when Completer is true.
                cde = Completer && tag != "" ? MetierCommande.LoadTag(_Contexte, tag) : null;
                if (cde == null)
                    cde = new MetierCommande(_Contexte)
                    {
                        Tag = tag, No_Magasin = magasin, No_Fournisseur = _No_Fournisseur, DateCde = _DateCde, DateLiv = _DateLiv, Coef_Pa = _Coef,
                        TypeCde = _TypeCde, No_Monnaies = No_Monnaies,
                    };
                _Commandes.Add(cle, cde);
            }
            // Purchase price comes from PrixAchat with the coefficient; the sale price is read
            // from PV, with 0 passed as its fallback.
            cde.AddLigne(article, qte, PrixAchat(_Coef), Numerique(ChampDImportation.PV, 0));
        }

        public override void Enregistrement(ProgressTraitment Source)
        {
            // Passes null where IReception passes its delivery instructions, so only the orders'
            // own instructions are written.
            Enregistrer(Source, _Commandes.Values, (cde, i) => cde.Instructions(i),
                cde => LoadPack.StringFormat(cde.Nouvelle ? "Création de la commande {0} ({1})" : "Commande {0} ({1}) complétée", cde.No_EntCde, cde.Tag), null);
        }
    }
}
