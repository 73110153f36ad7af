/*
 * Loads a supplier-code to Polaris-code mapping into a ref_ table, once per distinct supplier
 * code. Import reads the two codes of each line into _DicBase. Enregistrement then looks each code
 * up in ref_<Table> for the current referencier, inserts or updates the row, and finally sends the
 * control file. Subclasses choose the table and columns, and can add data and columns through the
 * virtual hooks.
 */
using System.Collections.Generic;
using LoadResources;
using logger;
using mellaNia.Common;
using mellaNia.Utilitaire;
using RepCommon;
using RepGestionBase.Replication;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace mellaNia.Importateur
{
    /// <summary>
    /// Importation d'une table de correspondance ref_&lt;Table&gt; : code fournisseur (Code) → code Polaris (Nom),
    /// pour le référencier
    /// </summary>
    public abstract class IBaseGeneral : Extracteur
    {
        /// <summary>
        /// One mapping read from the file. DonneeSup holds whatever ImportSuite returned for that
        /// line.
        /// </summary>
        protected class _ImportBase
        {
            public string Code_Fournisseur = "";
            public string Code_Polaris = "";
            public object DonneeSup;
        }

        /// <summary>
        /// Keyed by supplier code, so the first line of a code wins and later duplicates are
        /// dropped.
        /// </summary>
        protected Dictionary<string, _ImportBase> _DicBase = new Dictionary<string, _ImportBase>();
        protected Dictionary<string, bool> _DicBase2 = new Dictionary<string, bool>();

        public IBaseGeneral(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier)
        {
        }

        #region propriétés
        public abstract string TitreTraitement { get; }
        public abstract string ActionTraitement { get; }
        /// <summary>Table Polaris (la correspondance est dans ref_&lt;Table&gt;)</summary>
        public abstract string Table { get; }
        /// <summary>Colonne du code Polaris dans ref_&lt;Table&gt;</summary>
        public abstract string Nom { get; }
        /// <summary>Colonne du code fournisseur dans ref_&lt;Table&gt;</summary>
        public abstract string Code { get; }
        #endregion

        #region Points d'extension
        /// <summary>Données de la ligne propres à une importation</summary>
        protected virtual object ImportSuite(ProgressTraitment Source, int Cpt, string Ligne) { return null; }
        /// <summary>Colonnes écrites en création et en modification</summary>
        protected virtual void GenerationField(_ImportBase InfoBase, Fields Elements) { }
        /// <summary>Colonnes écrites en création seulement</summary>
        protected virtual void GenerationFieldInsert(_ImportBase InfoBase, Fields Elements) { }
        /// <summary>Instruction de création envoyée</summary>
        protected virtual void AddInsert(_ImportBase InfoBase, Instruction Instruction) { }
        #endregion

        #region Traitements
        /// <summary>
        /// Resets the progress display to a single step for reading the file and posts the action
        /// text as a message.
        /// </summary>
        protected override void Init(ProgressTraitment Source)
        {
            Source.Stats.ClearSteps();
            Source.Stats.AddStep(new ProgressStep(TitreTraitement, LoadPack.Translate("Traitement du fichier"), false));
            Source.Stats.Invalidate();
            IExtracteur.Message(ActionTraitement);
        }

        /// <summary>
        /// Code fournisseur et code Polaris, obligatoires ; un code fournisseur vu deux fois garde sa première ligne
        /// </summary>
        protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
        {
            InfoChamp fournisseur = _InfoImportation[ChampDImportation.Code_Fournisseur];
            // The field must be both active and non-empty; otherwise the line fails with a
            // mandatory-field error.
            if (!fournisseur.Actif || fournisseur.Champ == "")
                throw new UEG_Exception(Erreur.ChampObligatoire, LoadPack.Translate("Code Fournisseur"));
            InfoChamp polaris = _InfoImportation[ChampDImportation.Code_Polaris];
            if (!polaris.Actif || polaris.Champ == "")
                throw new UEG_Exception(Erreur.ChampObligatoire, LoadPack.Translate("Code Polaris"));
            // The duplicate check comes before ImportSuite, so the hook is never called for a
            // repeated supplier code.
            if (_DicBase.ContainsKey(fournisseur.Champ))
                return;
            _ImportBase info = new _ImportBase { Code_Fournisseur = fournisseur.Champ, Code_Polaris = polaris.Champ };
            _DicBase.Add(info.Code_Fournisseur, info);
            // The entry is already in the dictionary when the hook runs, so an exception thrown by
            // ImportSuite still leaves the mapping in _DicBase without its extra data.
            info.DonneeSup = ImportSuite(Source, Cpt, Ligne);
        }

        /// <summary>
        /// Crée ou met à jour la correspondance de chaque code fournisseur du fichier, puis marque le fichier comme importé
        /// </summary>
        public override void Enregistrement(ProgressTraitment Source)
        {
            Source.Stats.ClearSteps();
            Source.Stats.AddStep(new ProgressStep(TitreTraitement, LoadPack.Translate("Ecriture dans la base"), true));
            // The progress step is sized to the number of distinct supplier codes and is advanced
            // once per entry below.
            Source.Stats.ChangeToStep(0, _DicBase.Count);
            Source.Stats.Invalidate();

            string table = "ref_" + Table;
            // The table description is fetched once and used to fit both codes to their columns.
            InfoTable itable = _IExtracteur.InfoTables.ReturnObject(table);
            foreach (_ImportBase info in _DicBase.Values)
            {
                // The codes are passed through ALaBonneTaille before the lookup. The search
                // therefore uses the same code value that an insert stores, and the entry keeps
                // the new values.
                info.Code_Fournisseur = ALaBonneTaille(info.Code_Fournisseur, itable.Champs.ReturnObject(Code));
                info.Code_Polaris = ALaBonneTaille(info.Code_Polaris, itable.Champs.ReturnObject(Nom));
                // Quotes are doubled, so O'NEIL is searched as 'O''NEIL'. The search is limited to
                // the current referencier, and an empty result means there is no row yet.
                string no = _IExtracteur.DonneeMoiLeNoDe(Source, string.Format("SELECT no_{0} FROM {0} WHERE {1} = '{2}' AND no_param_referencier = '{3}'",
                    table, Code, info.Code_Fournisseur.Replace("'", "''"), _No_Param_Referencier));
                Fields elements = new Fields();
                // Subclass columns go first and the Polaris code follows. An update sends exactly
                // these columns.
                GenerationField(info, elements);
                elements.Add(new Field(Nom, info.Code_Polaris));
                if (no == "")
                {
                    // Only a creation adds the insert-only columns, the supplier code and the
                    // referencier. An update leaves these keys as they are on the existing row.
                    GenerationFieldInsert(info, elements);
                    elements.Add(new Field(Code, info.Code_Fournisseur));
                    elements.Add(new Field("no_param_referencier", _No_Param_Referencier));
                    Instruction insert = new InstructionInsert(table, elements);
                    // The hook gets the built insert before it is sent, so it can still change it.
                    AddInsert(info, insert);
                    IExtracteur.Message(LoadPack.StringFormat("Création de : {0} => {1}", info.Code_Fournisseur, info.Code_Polaris));
                    _IExtracteur.SendToReplicateur(Source, insert);
                }
                else
                {
                    IExtracteur.Message(LoadPack.StringFormat("Mise à jour de : {0} => {1}", info.Code_Fournisseur, info.Code_Polaris));
                    // The row number found by the lookup identifies the row to update.
                    _IExtracteur.SendToReplicateur(Source, new InstructionUpdate(table, elements, no));
                }
                Source.Stats.CurrentNbMade++;
            }
            // The control file is sent once, after every mapping, even when the file held no
            // codes.
            _IExtracteur.SendToReplicateur(Source, AddControlFile());
        }
        #endregion
    }
}
