/*
 * Imports size codes in two phases. Import runs once per input line: it reads the supplier code,
 * the optional grid code and the internal code into an _ImportBaseTaille and keeps only the first
 * row seen for each supplier key. Enregistrement then walks the kept rows. For each one it looks
 * up the ref_taille row by code and referencer number and sends an insert or an update to the
 * replicator. It finishes by sending the control file. Both phases share _DicBase and _DicBase2,
 * so Import must have run for every line before Enregistrement is called.
 */
using logger;
using LoadResources;
using mellaNia.Common;
using mellaNia.Utilitaire;
using RepCommon;
using RepGestionBase.Replication;
using RepGestionSQL;
using Replicateur;
using TemplateObjet;
using TemplateObjet.ParamsControl;


namespace mellaNia.Importateur
{
    public class ITaille : IBaseGeneral
    {
        public ITaille(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier) : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier)
        {
        }
        /// <summary>
        /// Extends the base import record with the grid code; it defaults to "", so a row imported
        /// without a grid writes an empty code_grille.
        /// </summary>
        protected class _ImportBaseTaille : IBaseGeneral._ImportBase
        {
            public string Code_Grille = "";
        }

        #region propriétés
        public override TImp TypeImport
        {
            get { return TImp.Taille; }
        }

        public override string TitreTraitement
        {
            get
            {
                return LoadPack.Translate("Importation des codes taille");
            }
        }

        public override string ActionTraitement
        {
            get
            {
                return LoadPack.Translate("Traitement des codes tailles");
            }
        }

        public override string Table
        {
            get { return "taille"; }
        }

        public override string Nom
        {
            get { return "libtaille"; }
        }

        public override string Code
        {
            get { return "code_taille"; }
        }
        #endregion
        #region Traitements
        protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
        {
            ITaille._ImportBaseTaille oInfo = new ITaille._ImportBaseTaille();
            // A missing supplier code stops the line with a ChampObligatoire error; a missing grid
            // code does not.
            InfoChamp Recup = _InfoImportation[ChampDImportation.Code_Fournisseur];
            if (Recup.Actif == true)
            {
                InfoChamp Grille = _InfoImportation[ChampDImportation.Code_Grille];
                if (Grille.Actif == true)
                {
                    // When a grid is present, the grid is folded into the key. For example, grid
                    // "G1" and supplier "38" give "G1-38", so equal supplier codes from different
                    // grids stay distinct.
                    oInfo.Code_Fournisseur = Grille.Champ + "-" + Recup.Champ;
                    oInfo.Code_Grille = Grille.Champ;
                }
                else
                {
                    oInfo.Code_Fournisseur = Recup.Champ;
                }

            }
            else
            {
                throw new UEG_Exception(Erreur.ChampObligatoire, LoadPack.Translate("Code Fournisseur"));
            }
            Recup = _InfoImportation[ChampDImportation.Code_Polaris];
            if (Recup.Actif == true)
            {
                // An empty code or "." is replaced by "tu". For example, grid "G1", supplier "38"
                // and code "" give "G1-38" with code "tu", and the key "G1-38-tu".
                oInfo.Code_Polaris = Recup.Champ;
                // vérifier si le code existe 
                if (oInfo.Code_Polaris == "" || oInfo.Code_Polaris == ".")
                {
                   oInfo.Code_Polaris = "tu";
                }

            }
            else
            {
                throw new UEG_Exception(Erreur.ChampObligatoire, LoadPack.Translate("Code Polaris"));
            }
            string cleFournisseurPolaris = string.Format("{0}-{1}", oInfo.Code_Fournisseur, oInfo.Code_Polaris);
            // _DicBase2 is keyed by supplier code alone, so only the first line for a given
            // supplier key is kept. Later lines with the same key are dropped without error, even
            // when their internal code differs, and ImportSuite is not called for them.
            if (_DicBase.ContainsKey(cleFournisseurPolaris) == false && _DicBase2.ContainsKey(oInfo.Code_Fournisseur) == false)
            {
                {
                    _DicBase2.Add(oInfo.Code_Fournisseur, true);
                    _DicBase.Add(cleFournisseurPolaris, oInfo);
                    // ImportSuite runs after both dictionary entries are added, so it only ever
                    // sees lines that were kept.
                    oInfo.DonneeSup = this.ImportSuite(Source, Cpt, Ligne);
                }
            }



        }

        public override void Enregistrement(ProgressTraitment Source)
        {

            // Replaces any earlier steps with a single write step, sized to the number of distinct
            // rows kept by Import.
            Source.Stats.ClearSteps();
            Source.Stats.AddStep(new ProgressStep(TitreTraitement, LoadPack.Translate("Ecriture dans la base"), true));

            Source.Stats.ChangeToStep(0, _DicBase.Count);
            Source.Stats.Invalidate();

            // Only the ref_ table description is fetched; its column descriptions for the name and
            // code columns are used to fit both values.
            InfoTable itable = _IExtracteur.InfoTables.ReturnObject("ref_" + this.Table);

            

            DescriptionChamp champ = itable.Champs.ReturnObject(this.Nom);
            DescriptionChamp champCode = itable.Champs.ReturnObject(this.Code);


            // Both codes go through ALaBonneTaille with their own column description before the
            // lookup. The SELECT and the written row therefore use the fitted value, not the raw
            // imported one.
            foreach (ITaille._ImportBaseTaille InfoBase in _DicBase.Values)
            {

                // Regarder s'il n'y a pas de fin de taille
                InfoBase.Code_Fournisseur = ALaBonneTaille(InfoBase.Code_Fournisseur,champCode);
               
                InfoBase.Code_Polaris = ALaBonneTaille(InfoBase.Code_Polaris, champ);

                #region Verification si existence
                // Reads the row id and the current name for this code within the current
                // referencer; single quotes in the code are doubled before being embedded in the
                // SQL text.
                string SqlLocal = string.Format("SELECT no_{0}, {3}  FROM {0} WHERE {1} = '{2}' AND no_param_referencier = {4}",
                                                "ref_" + Table, Code, InfoBase.Code_Fournisseur.Replace("'", "''"), Nom, _No_Param_Referencier);
                SQLDirectReader Sql = new SQLDirectReader(_IExtracteur.SqlConnection, SqlLocal);
                string no_ref_table = "";
                string no_table_De_Ref = "";
                // If several rows match, the loop keeps the last one read; if none match,
                // no_ref_table stays "", which selects the insert branch below.
                Sql.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                {
                    while (SqlDataResult.DataReader.Read())
                    {
                        no_ref_table = SqlDataResult.DataReader.GetString(0);
                        no_table_De_Ref = SqlDataResult.DataReader.GetString(1);

                    }
                };

                Sql.Execute(Source);
                #endregion
                #region Création du SQL

                RepGestionBase.Replication.Fields Elements = new Fields();
                // GenerationField fills the common fields first; in the update branch a non-empty
                // list forces an update even when the name is unchanged.
                this.GenerationField(InfoBase, Elements);
                if (no_ref_table == "")
                {
                    // Insert fields are added before the code, referencer, name and grid so the
                    // new row carries all of them.
                    this.GenerationFieldInsert(InfoBase, Elements);

                    Elements.Add(new Field(Code, InfoBase.Code_Fournisseur));
                    Elements.Add(new Field("no_param_referencier", _No_Param_Referencier));
                    Elements.Add(new Field(Nom, InfoBase.Code_Polaris));
                    Elements.Add(new Field("code_grille", InfoBase.Code_Grille));

                    Instruction newInstruction = new InstructionInsert("ref_" + this.Table, Elements);
                    AddInsert(InfoBase, newInstruction);
                    IExtracteur.Message(LoadPack.StringFormat("Création de : {0}", InfoBase.Code_Polaris));
                    // The insert goes to the replicator right away, and the internal number it
                    // returns is read back for this table.
                    NoReturns newNo = _IExtracteur.SendToReplicateur(Source, newInstruction);
                    no_ref_table = newNo.ReturnNo_Interne(this.Table);
                }
                else
                {
                    // An existing row is rewritten only if common fields were generated or its
                    // stored name differs from the fitted code; otherwise nothing is sent for it.
                    if (Elements.Count > 0 || no_table_De_Ref != InfoBase.Code_Polaris)
                    {
                        
                        
                            Elements.Add(new Field(this.Nom, InfoBase.Code_Polaris));
                        
                        // The grid code is written on every update, so an existing grid value is
                        // overwritten with "" when this import had none.
                        Elements.Add(new Field("code_grille", InfoBase.Code_Grille));
                        Instruction newInstruction = new InstructionUpdate("ref_" + this.Table, Elements, no_ref_table);

                        _IExtracteur.SendToReplicateur(Source, newInstruction);
                    }
                }

                #endregion
                // Counts every row, whether it was inserted, updated or left unchanged.
                Source.Stats.CurrentNbMade++;
            }
            // The control file is sent once, after every row has been processed.
            _IExtracteur.SendToReplicateur(Source, AddControlFile());
        }
        #endregion
    }
}
