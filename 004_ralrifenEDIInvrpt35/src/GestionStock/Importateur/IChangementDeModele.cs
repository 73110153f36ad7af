/*
 * Reads lines that rename a model code from an old value to a new one, optionally from a given
 * date, and applies the renames whose date has come. Import parses each raw line into a
 * _ChangementDeModele and queues it in _Liste only when both codes are present and the date, if
 * given, parses. Fin runs Enregistrement when no error was counted and the extractor is graphical.
 * Enregistrement applies due changes through MetierModele in one shared business context, reports
 * future-dated ones, and replicates only when none was left pending.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TemplateObjet;
using LoadResources;
using RepGestionSQL;
using ralrifen_GestionStock.Metier.Mouvement;
using ralrifen_GestionStock.Metier;
using RepGestionBase;
using RepGestionBase.Replication;
using System.Data;
using RepCommon;
using mellaNia.Common;
using mellaNia.Utilitaire;

namespace mellaNia.Importateur
{
    /// <summary>
    /// Permet d'importer des changements de modeles
    /// </summary>
    public class IChangementDeModele : global::mellaNia.Utilitaire.Extracteur
    {
        /// <summary>
        /// Filled by Init from param_referencier; empty until Init has run.
        /// </summary>
        protected string _No_Fournisseur = "";

        /// <summary>
        /// One requested rename; DateActif defaults to the moment the object is built.
        /// </summary>
        protected class _ChangementDeModele
        {
            public System.DateTime DateActif = System.DateTime.Now;
            public string OldCodeModele = "";
            public string NewCodeModele = "";
        }

        /// <summary>
        /// Changes accepted by Import, kept in file order and applied by Enregistrement in that
        /// same order.
        /// </summary>
        private List<_ChangementDeModele> _Liste = new List<_ChangementDeModele>();

        public IChangementDeModele(global::mellaNia.Utilitaire.IExtracteur IExtracteur, global::TemplateObjet.ParamsControl.IParamsValues UserParams, global::mellaNia.Common.OptionImp OptionImp,
            string No_Param_Referencier)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, "", false, "")
        {
        }

        public string TitreTraitement
        {
            get
            {
                return global::LoadResources.LoadPack.Translate("Importation des changements de modèles");
            }
        }

        public string ActionTraitement
        {
            get
            {
                return global::LoadResources.LoadPack.Translate("Traitement des changements de modèles");
            }
        }

        /// <summary>
        /// Initialisation de l'importation
        /// </summary>
        /// <param name="Source"></param>
        protected override void Init(ProgressTraitment Source)
        {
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
            // Stays true only if both codes are present and the date, when given, parses; a false
            // value rejects the whole line.
            bool VerifChampsRec = true;
            _ChangementDeModele Changement = new _ChangementDeModele();

            InfoTable ModeleTable = this._IExtracteur.InfoTables.ReturnObject("modele");
            // Both the old and the new code are cut to the size of modele.code_modele.
            global::RepCommon.DescriptionChamp ChampModele = ModeleTable.Champs.ReturnObject("code_modele");

            //Nouveau code modele
            InfoChamp Code_modele = this._InfoImportation[ChampDImportation.Code_modele];
            if (Code_modele.Actif == true)
            {
                // Lowercased, so both the stored new code and the old code searched for are
                // lowercase.
                Changement.NewCodeModele = this.ALaBonneTaille(Code_modele.Champ.ToLower(), ChampModele);
            }
            else
            {
                VerifChampsRec = false;
            }

            //Code modele initial
            InfoChamp OldCode_modele = this._InfoImportation[ChampDImportation.OldCode_modele];
            if (OldCode_modele.Actif == true)
            {
                Changement.OldCodeModele = this.ALaBonneTaille(OldCode_modele.Champ.ToLower(), ChampModele);
            }
            else
            {
                VerifChampsRec = false;
            }

            //Date d'activation du changement de modèle
            InfoChamp DateActive = this._InfoImportation[ChampDImportation.DateActive];
            // The date is optional: without the field the change counts as due now. A malformed
            // date rejects the line, giving both the date message and the line-level message
            // below.
            if (DateActive.Actif == true)
            {
                try
                {
                    Changement.DateActif = this.DeFormatDate(DateActive.Champ, OptionImportion.TypeDate);
                }
                catch
                {
                    VerifChampsRec = false;
                    this.MessageErr(global::LoadResources.LoadPack.StringFormat("Erreur de format de date ({0})", DateActive.Champ));
                }
            }
            else
            {
                Changement.DateActif = DateTime.Now;
            }

            // Accepted lines return here; rejected ones fall through to a message that quotes the
            // raw line.
            if (VerifChampsRec)
            {
                _Liste.Add(Changement);
                return;
            }
            this.MessageErr(global::LoadResources.LoadPack.StringFormat("Impossible d'importer la ligne : {0}", Ligne));
        }

        public override void Enregistrement(global::TemplateObjet.ProgressTraitment Source)
        {
            Source.Stats.ClearSteps();
            Source.Stats.AddStep(new ProgressStep(this.TitreTraitement, global::LoadResources.LoadPack.Translate("Ecriture dans la base"), true));
            Source.Stats.ChangeToStep(0, 1);
            Source.Stats.Invalidate();

            // nb counts every queued change and nbto those whose date has come; the pair decides
            // replication at the end.
            int nb = 0;
            int nbto = 0;

            // Progress advances once for the whole batch, not once per change.
            Source.Stats.CurrentNbMade++;

            // One context serves every read and save of the batch.
            ContexteMetier tmpContext = this._IExtracteur.CreateContexteMetier(Source);

            foreach (_ChangementDeModele Changement in _Liste)
            {
                nb++;
                // Example: in a run at noon, a change dated this morning is applied, while one
                // dated tomorrow is only reported.
                if (Changement.DateActif <= DateTime.Now) //renvoi true si la date passée en parametres par rapport à la date du jour est anterieure ou égale
                {
                    nbto++;  //incrementation du nombre de changement de modeles effectué

                    List<string> nomodeles = new List<string>();
                    // Every model whose code equals the old code is collected first, with quotes
                    // doubled for the SQL literal; several model numbers can share one code, and
                    // each of them is renamed.
                    tmpContext.SQLReader(String.Format("SELECT no_modele FROM modele WHERE code_modele = '{0}'", Changement.OldCodeModele.Replace("'", "''")),
                        new System.Action<global::RepGestionSQL.SQLReaderResult>(delegate(global::RepGestionSQL.SQLReaderResult data)
                        {
                            nomodeles.Add(data.DataReader.GetString(0));
                        }));

                    foreach (string no_modele in nomodeles)
                    {
                        MetierModele tmpModele = global::ralrifen_GestionStock.Metier.MetierModele.LoadFromModele(tmpContext, no_modele, false, null);
                        // Only a model that already exists is renamed; a model number that loads
                        // as a new record is skipped.
                        if (!tmpModele.IsCreation())
                        {
                            IExtracteur.Message(LoadPack.StringFormat("Changement modele {0} => {1} ", Changement.OldCodeModele, Changement.NewCodeModele));
                            tmpModele.SetModeleCode_Modele(Changement.NewCodeModele);
                            tmpModele.Sauvegarde(tmpContext, false);
                        }
                    }
                }
                else
                {
                    // A future-dated change is reported with its date and left undone.
                    IExtracteur.Message(LoadPack.StringFormat("Changement modele {0} => {1} prévu pour le {2:} ", Changement.OldCodeModele, Changement.NewCodeModele, Changement.DateActif));
                }
            }

            // Replicates only when every queued change was due. With 3 changes of which 1 is
            // future, nb is 3 and nbto is 2, so nothing is sent. An empty list gives 0 <= 0 and
            // still sends.
            if (nb <= nbto)
            {
                _IExtracteur.SendToReplicateur(Source, AddControlFile());
            }            
        }

        public override global::mellaNia.Common.TImp TypeImport
        {
            get { return global::mellaNia.Common.TImp.ChangementDeModele; }
        }

        protected override void Fin(global::TemplateObjet.ProgressTraitment Source)
        {
            // A single error from Import blocks the whole batch, so none of the valid lines is
            // written either.
            if (this.CptError != 0)
            {
                this._ToBeContinue = false;
                return;
            }

            if (this._IExtracteur.Graphique)
            {
                this.Enregistrement(Source);
            }
        }
    }
}
