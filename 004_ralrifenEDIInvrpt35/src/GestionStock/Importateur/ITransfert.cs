/*
 * Turns each line of a transfer file into two movement lines, one on the emitting store's article
 * and one on the receiving store's, and groups them into one MetierMvt per ordered pair of stores.
 * Import only fills _Mouvements and writes nothing. Enregistrement then hands the collected
 * movements to Enregistrer, so it must run after every line has gone through Import.
 */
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
    /// Importation des transferts entre deux magasins (mvtmagasin, mvtlig, mvtdet) : le magasin émetteur et le récepteur
    /// sont ceux du fichier (champs DossierEmetteur, DossierRecepteur) ou ceux choisis ; un mouvement par couple de
    /// magasins, du type choisi ; le stock de l'émetteur baisse, celui du récepteur augmente
    /// </summary>
    public class ITransfert : IMouvement
    {
        private readonly string _No_MagasinE;
        private readonly string _No_MagasinR;
        /// <summary>
        /// The date, coefficient and type are copied onto every movement this import creates, so
        /// all of its movements share them.
        /// </summary>
        private readonly DateTime _Date;
        private readonly decimal _Coef;
        private readonly MetierMvt.TypeUniversalMvt _Type;
        /// <summary>
        /// Keyed by "emitter|receiver". It lives for the whole import and is read back only in
        /// Enregistrement.
        /// </summary>
        private readonly Dictionary<string, MetierMvt> _Mouvements = new Dictionary<string, MetierMvt>();

        public ITransfert(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier, string No_Collection, string No_Marque,
            string No_MagasinE, string No_MagasinR, DateTime Date, decimal Coef, MetierMvt.TypeUniversalMvt Type)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, No_Collection, false, "")
        {
            _No_MagasinE = No_MagasinE;
            _No_MagasinR = No_MagasinR;
            _Date = Date;
            _Coef = Coef;
            _Type = Type;
        }

        public override TImp TypeImport { get { return TImp.Transfert; } }

        public override string TitreTraitement { get { return LoadPack.Translate("Importation des transferts"); } }

        protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
        {
            long emetteur = Magasin(Source, ChampDImportation.DossierEmetteur, _No_MagasinE);
            long recepteur = Magasin(Source, ChampDImportation.DossierRecepteur, _No_MagasinR);
            // The check runs before any article lookup, so a line with the same store on both
            // sides is rejected whole and adds nothing to any movement.
            if (emetteur == recepteur)
                throw new UEG_Exception((int)enErrorCode.UEG_Exception, LoadPack.Translate("magasin émetteur et récepteur identiques"));
            long articleE = Article(emetteur);
            long articleR = Article(recepteur);
            int qte = Quantite();
            decimal pa = PrixAchat(_Coef);
            MetierMvt mvt;
            // Direction matters: emitter 12 and receiver 34 give "12|34", while the reverse
            // transfer gives "34|12" and a separate movement. The separator keeps stores 1 and 23
            // from colliding with 12 and 3.
            string cle = emetteur + "|" + recepteur;
            if (!_Mouvements.TryGetValue(cle, out mvt))
            {
                // The first line of a pair creates the movement; later lines of the same pair only
                // add lines to it.
                mvt = new MetierMvt(_Contexte) { No_MagasinE = emetteur, No_MagasinR = recepteur, DateValeur = _Date, Type = _Type, Coef_Pa = _Coef };
                _Mouvements.Add(cle, mvt);
            }
            // Both lines carry the same quantity and purchase price. Only the article and the
            // fourth argument differ: 1 for the emitter's article and -1 for the receiver's.
            mvt.AddLigne(_Stock, articleE, qte, 1, pa);
            mvt.AddLigne(_Stock, articleR, qte, -1, pa);
        }

        public override void Enregistrement(ProgressTraitment Source)
        {
            // Each movement is turned into instructions with its index i and is labelled with its
            // number and both stores for the messages. The last argument is null.
            Enregistrer(Source, _Mouvements.Values, (mvt, i) => mvt.Instructions(i),
                mvt => LoadPack.StringFormat("Transfert {0} du magasin {1} au magasin {2}", mvt.No_MvtMagasin, mvt.No_MagasinE, mvt.No_MagasinR), null);
        }
    }
}
