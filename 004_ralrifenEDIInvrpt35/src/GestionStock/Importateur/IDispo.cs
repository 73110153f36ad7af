/*
 * Loads supplier availability for each imported item and saves it per item at the end. Import
 * resolves the code. When a brand is chosen, it rejects a code whose model belongs to another
 * brand. It then parses the availability type and adds the entry to a MetierDisponibilite, which
 * is loaded once for each code[0] and kept in _Dispos. Enregistrement saves each cached object
 * itself, counts one progress step per object, then sends an empty instruction batch.
 */
using System;
using System.Collections.Generic;
using LoadResources;
using logger;
using mellaNia.Common;
using mellaNia.Utilitaire;
using ralrifen_GestionStock.Metier;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace mellaNia.Importateur
{
    /// <summary>
    /// Importation des disponibilités chez le fournisseur (MetierDisponibilite) des articles d'une marque : gencod (Ean),
    /// type (TypeDispo : nom ou numéro), date (DateDispo) et stock du fournisseur (StockFounisseur)
    /// </summary>
    public class IDispo : IMouvement
    {
        private readonly string _No_Marque;
        /// <summary>
        /// One object per code[0], so the lines for the same item add up in one object before it is
        /// saved.
        /// </summary>
        private readonly Dictionary<long, MetierDisponibilite> _Dispos = new Dictionary<long, MetierDisponibilite>();

        public IDispo(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier, string No_Marque)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, "", false, "")
        {
            _No_Marque = No_Marque;
        }

        public override TImp TypeImport { get { return TImp.Disponibilite; } }

        public override string TitreTraitement { get { return LoadPack.Translate("Importation des disponibilités"); } }

        protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
        {
            long[] code = Code();
            // The check runs only when _No_Marque parses as a number; the brand found is compared
            // with it as text.
            if (Numero(_No_Marque).HasValue && _IExtracteur.DonneeMoiLeNoDe(Source, string.Format("SELECT m.no_marque FROM critmod AS c JOIN modele AS m USING(no_modele) WHERE c.no_critmod = {0}", code[0])) != _No_Marque)
                throw new UEG_Exception((int)enErrorCode.UEG_Exception, LoadPack.StringFormat("gencod \"{0}\" d'une autre marque", _InfoImportation[ChampDImportation.Ean].Champ));
            MetierDisponibilite.TypeDispo type;
            // With ignoreCase, Enum.TryParse accepts a type name in any case or a numeric value.
            if (!Enum.TryParse(Obligatoire(ChampDImportation.TypeDispo, "Type de disponibilité"), true, out type))
                throw new UEG_Exception((int)enErrorCode.UEG_Exception, LoadPack.StringFormat("type de disponibilité \"{0}\" inconnu", _InfoImportation[ChampDImportation.TypeDispo].Champ));
            MetierDisponibilite dispo;
            if (!_Dispos.TryGetValue(code[0], out dispo))
                _Dispos.Add(code[0], dispo = MetierDisponibilite.LoadFromCritmod(_Contexte, code[0], true));
            // The stock is read with 0 as its fallback, and the int cast truncates it: 12.7
            // becomes 12.
            dispo.AddDispo(code[1], type, DateChamp(ChampDImportation.DateDispo, null), (int)Numerique(ChampDImportation.StockFounisseur, 0), (MetierDisponibilite.TypeDispo)(-1), null, null, true, "");
        }

        public override void Enregistrement(ProgressTraitment Source)
        {
            EtapeEcriture(Source, _Dispos.Count);
            foreach (MetierDisponibilite dispo in _Dispos.Values)
            {
                // Each object writes itself here, which is why Envoyer below gets an empty batch.
                dispo.Sauvegarde(_Contexte, false);
                Source.Stats.CurrentNbMade++;
            }
            IExtracteur.Message(LoadPack.StringFormat("Disponibilités de {0} déclinaisons", _Dispos.Count));
            Envoyer(Source, new RepGestionBase.Replication.Instructions());
        }
    }
}
