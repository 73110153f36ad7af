/*
 * Turns each imported line into an insert or an update of a gift cheque row, and sends the whole
 * batch at the end. Import runs once per line: it reads the number and the amount, builds the
 * amount, validity date and store fields, then looks the number up in chequecadeau. An unknown
 * number queues an insert of the number plus those fields; a known one queues an update of those
 * fields on the row found. Enregistrement reports the count and sends the queued instructions in
 * one write step.
 */
using System;
using System.Linq;
using LoadResources;
using mellaNia.Common;
using mellaNia.Utilitaire;
using RepCommon;
using RepGestionBase.Replication;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace mellaNia.Importateur
{
    /// <summary>
    /// Importation des chèques cadeaux (chequecadeau) : numéro (Ident), montant (MontantCadeaux), date de validité
    /// (DateValidite_Carte) et magasin (Magasin) ; un numéro déjà connu est mis à jour
    /// </summary>
    public class IChequeCad : IMouvement
    {
        /// <summary>
        /// Filled by Import across all lines and written only in Enregistrement.
        /// </summary>
        private readonly Instructions _Cheques = new Instructions();

        public IChequeCad(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, "", false, "")
        {
        }

        public override TImp TypeImport { get { return TImp.Cadeaux; } }

        public override string TitreTraitement { get { return LoadPack.Translate("Importation des chèques cadeaux"); } }

        protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
        {
            string numero = Obligatoire(ChampDImportation.Ident, "Numéro");
            // Return value unused; the amount is read by Numerique below, with 0 passed as its
            // fallback.
            Obligatoire(ChampDImportation.MontantCadeaux, "Montant");
            Field[] champs =
            {
                new Field("montant", Numerique(ChampDImportation.MontantCadeaux, 0)),
                new Field("date_validite", DateChamp(ChampDImportation.DateValidite_Carte, null)),
                new Field("no_magasin", _InfoImportation[ChampDImportation.Magasin].Actif ? Magasin(Source, ChampDImportation.Magasin, "") : (long?)null),
            };
            // The number goes into the query text through StringSQL.Litteral.
            string no = _IExtracteur.DonneeMoiLeNoDe(Source, "SELECT no_chequecadeau FROM chequecadeau WHERE numero = " + StringSQL.Litteral(numero));
            // An empty result means no cheque has this number yet.
            if (no == "")
                _Cheques.Add(new InsInsertMagic("chequecadeau", new[] { new Field("numero", numero) }.Concat(champs).ToArray()));
            else
                _Cheques.Add(new InstructionUpdate("chequecadeau", champs, no));
        }

        public override void Enregistrement(ProgressTraitment Source)
        {
            EtapeEcriture(Source, 1);
            IExtracteur.Message(LoadPack.StringFormat("{0} chèques cadeaux", _Cheques.Count));
            Envoyer(Source, _Cheques);
        }
    }
}
