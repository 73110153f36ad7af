/*
 * Collects distinct tag values from import lines and then applies an action to the order records
 * that carry them. Init sets up a one-step progress display and reads the supplier number for the
 * referencier parameter. Import receives one raw line at a time, turns its EnteteCde field into a
 * tag and stores it in _HTag. Fin decides whether Enregistrement runs, and Enregistrement passes
 * every collected tag to ActionCde in one call, sets its action, saves and replicates. _HTag is
 * the only state carried from the reading phase to the writing phase.
 */
using System;
using System.Collections.Generic;
using TemplateObjet;
using LoadResources;
using RepGestionSQL;
using ralrifen_GestionStock.Metier.Mouvement;
using RepGestionBase;
using RepGestionBase.Replication;
using mellaNia.Common;
using mellaNia.Utilitaire;
using ralrifen_GestionStock.Metier;

namespace mellaNia.Importateur
{
    /// <summary>
    /// Permet d'importer des acquittement de commande
    /// </summary>
    public class IAcquittementCde : global::mellaNia.Utilitaire.Extracteur
    {
        /// <summary>
        /// Filled by Init from param_referencier; stays empty until Init has run.
        /// </summary>
        protected string _No_Fournisseur = "";

        /// <summary>
        /// Per-line holder; only its Tag is kept, by copying it into _HTag.
        /// </summary>
        protected class _AcquittementCde
        {
            public string Tag = "";
        }

        /// <summary>
        /// Tags gathered across all lines; because it is a set, a tag repeated in the file is kept
        /// once, so Enregistrement sees each tag a single time.
        /// </summary>
        System.Collections.Generic.HashSet<string> _HTag = new System.Collections.Generic.HashSet<string>();

        public IAcquittementCde(global::mellaNia.Utilitaire.IExtracteur IExtracteur, global::TemplateObjet.ParamsControl.IParamsValues UserParams, global::mellaNia.Common.OptionImp OptionImp, string No_Param_Referencier)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, "", false, "")
        {
        }

        public string TitreTraitement
        {
            get
            {
                return global::LoadResources.LoadPack.Translate("Importation des codes Acquittement de commande");
            }
        }

        public string ActionTraitement
        {
            get
            {
                return global::LoadResources.LoadPack.Translate("Traitement des codes Acquittement de commande");
            }
        }

        /// <summary>
        /// Initialisation de l'importation
        /// </summary>
        /// <param name="Source"></param>
        protected override void Init(ProgressTraitment Source)
        {
            // Resets progress to a single file-processing step and announces the treatment, then
            // reads no_fournisseur for _No_Param_Referencier into _No_Fournisseur.
            Source.Stats.ClearSteps();
            Source.Stats.AddStep(new ProgressStep(this.TitreTraitement, global::LoadResources.LoadPack.Translate("Traitement du fichier"), false));
            Source.Stats.Invalidate();
            this.IExtracteur.Message(this.ActionTraitement);

            //RetourNo_Fournisseur
            this._No_Fournisseur = this.IExtracteur.DonneeMoiLeNoDe(Source, string.Format("SELECT no_fournisseur " +
                "FROM param_referencier WHERE no_param_referencier = '{0}'", this._No_Param_Referencier));
        }

        protected override void Import(global::TemplateObjet.ProgressTraitment Source, int Cpt, string Ligne)
        {
            _AcquittementCde Changement = new _AcquittementCde();

            InfoTable EnteteCdeTable = this._IExtracteur.InfoTables.ReturnObject("entcde");
            // Column description of entcde.tag, used only to cut the tag to that column's size.
            global::RepCommon.DescriptionChamp ChampModele = EnteteCdeTable.Champs.ReturnObject("tag");

            //Código de Acquitte de commande
            InfoChamp Code_Ack = this._InfoImportation[ChampDImportation.EnteteCde];
            // With the EnteteCde field inactive the line has no effect: nothing is added and no
            // error is raised.
            if (Code_Ack.Actif == true)
            {                
                // Lowercased before being cut, so tags that differ only by case become one entry
                // in the set.
                Changement.Tag = this.ALaBonneTaille(Code_Ack.Champ.ToLower(), ChampModele);
                // With the TagCle option the cut value is replaced by the Ean13.CalculEan result,
                // and that result is what gets stored and later matched.
                if (this._InfoImportation[OptionImportion.TagCle].TBool == TBool.True)
                {
                    Changement.Tag = TemplateObjet.API.Ean13.CalculEan(Changement.Tag);
                }

                if (!this._HTag.Contains(Changement.Tag))
                {
                    this._HTag.Add(Changement.Tag);
                }
            }
        }

        public override void Enregistrement(global::TemplateObjet.ProgressTraitment Source)
        {
            // A single step with a total of one, so the whole write counts as one unit of
            // progress.
            Source.Stats.ClearSteps();
            Source.Stats.AddStep(new ProgressStep(this.TitreTraitement, global::LoadResources.LoadPack.Translate("Ecriture dans la base"), true));
            Source.Stats.ChangeToStep(0, 1);
            Source.Stats.Invalidate();

            List<string> lstTag = new List<string>();
            lstTag.AddRange(this._HTag);

            // With no tag collected, nothing is loaded, saved, replicated or logged.
            if (lstTag.Count > 0)
            {
                Source.Stats.CurrentNbMade++;
                ActionCde mtAction = new ActionCde();
                // All tags go to ActionCde in one LoadTag call, so one Sauvegarde covers every
                // matching order.
                mtAction.LoadTag(this.IExtracteur.CreateContexteMetier(Source), lstTag);
                mtAction.SetAction(true);
                mtAction.Sauvegarde(this.IExtracteur.CreateContexteMetier(Source), false);
                // The control file is sent to replication only after the save.
                this._IExtracteur.SendToReplicateur(Source, AddControlFile());
                foreach(string tag in lstTag)
                    IExtracteur.Message(string.Format("Acquittement de la commande : {0} ", tag));
            }
        }

        public override global::mellaNia.Common.TImp TypeImport
        {
            get { return global::mellaNia.Common.TImp.AcquittementCde; }
        }

        protected override void Fin(global::TemplateObjet.ProgressTraitment Source)
        {
            // Any error counted while reading clears _ToBeContinue and skips the write entirely.
            if (this.CptError != 0)
            {
                this._ToBeContinue = false;
                return;
            }

            // In graphical mode the write starts right here; otherwise Fin writes nothing.
            if (this._IExtracteur.Graphique)
            {
                this.Enregistrement(Source);
            }
        }
    }
}
