/*
 * Assigns a packaging grid to the item of each imported line and writes all assignments at the
 * end. Import resolves the line's code, then the grid from its label. An unknown label throws;
 * otherwise an update setting no_colisgrille on the critmod row keyed by code[0] is queued.
 * Enregistrement reports the count and sends the batch in one write step.
 */
using System.Collections.Generic;
using LoadResources;
using logger;
using mellaNia.Common;
using mellaNia.Utilitaire;
using ralrifen_GestionStock.Metier;
using RepGestionBase.Replication;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace mellaNia.Importateur
{
    /// <summary>
    /// Importation du colisage : la déclinaison du gencod (Ean) reçoit la grille de colisage du libellé (NomGrille)
    /// </summary>
    public class IColis : IMouvement
    {
        /// <summary>
        /// Updates queued by Import, one per accepted line.
        /// </summary>
        private readonly Instructions _Colis = new Instructions();

        public IColis(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, "", false, "")
        {
        }

        public override TImp TypeImport { get { return TImp.Colis; } }

        public override string TitreTraitement { get { return LoadPack.Translate("Importation du colisage"); } }

        protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
        {
            long[] code = Code();
            string grille = Obligatoire(ChampDImportation.NomGrille, "Grille de colisage");
            long? no = MetierColis.LoadFromColisGrilleLibelle(_Contexte, grille).GetColisGrilleNoColisGrille();
            // A label with no grid number is reported as an unknown grid, and nothing is queued
            // for the line.
            if (!no.HasValue)
                throw new UEG_Exception((int)enErrorCode.UEG_Exception, LoadPack.StringFormat("grille de colisage \"{0}\" inconnue", grille));
            _Colis.Add(new InstructionUpdate("critmod", new[] { new Field("no_colisgrille", no) }, code[0].ToString()));
        }

        public override void Enregistrement(ProgressTraitment Source)
        {
            EtapeEcriture(Source, 1);
            IExtracteur.Message(LoadPack.StringFormat("Colisage de {0} lignes", _Colis.Count));
            Envoyer(Source, _Colis);
        }
    }
}
