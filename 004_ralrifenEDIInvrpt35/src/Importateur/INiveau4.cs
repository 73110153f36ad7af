/*
 * Four import definitions for levels 1 to 4, each a subclass of IBaseGeneral that only overrides
 * read-only properties. The classes differ only by level number, which selects the TImp value, the
 * translated captions, the table name and the code column. All four name the column "libelle"
 * through Nom. None of them overrides an import method, so each level follows the shared
 * IBaseGeneral processing with its own table and columns.
 */
using mellaNia.Utilitaire;
using RepCommon;
using RepGestionBase.Replication;
using RepGestionSQL;
using Replicateur;
using LoadResources;
using mellaNia.Common;
using logger;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace mellaNia.Importateur
{
    /// <summary>
    /// Level 4 definition; it declares no fields and has no behaviour beyond the property values
    /// below.
    /// </summary>
    public class INiveau4 : IBaseGeneral
    {
        /// <summary>
        /// Passes the extractor, the user parameters, the import options and the referencer number
        /// to the base constructor unchanged; it does nothing else.
        /// </summary>
        public INiveau4(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier) : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier)
        {
        }
        public override TImp TypeImport
        {
            get { return TImp.Niveau4; }
        }

        public override string TitreTraitement
        {
            get
            {
                // The caption is a French source string passed to LoadPack.Translate, so the text
                // shown depends on the loaded language pack; the level number is part of the key.
                return LoadPack.Translate("Importation des niveaux 4");
            }
        }

        public override string ActionTraitement
        {
            get
            {
                return LoadPack.Translate("Traitement des niveaux 4");
            }
        }
        /// <summary>
        /// Bare table name without any prefix; the size importer builds its reference table as
        /// "ref_" + Table, for example "ref_taille".
        /// </summary>
        public override string Table
        {
            get { return "niveau4"; }
        }

        public override string Nom
        {
            // Same name column for every level; only the code column changes from level to level.
            get { return "libelle"; }
        }

        public override string Code
        {
            // Follows the pattern "code_niveau" plus the level number, matching the Table value of
            // the same class.
            get { return "code_niveau4"; }
        }
    }

    /// <summary>
    /// Level 3 definition; identical in structure to level 4 apart from the level number.
    /// </summary>
    public class INiveau3 : IBaseGeneral
    {
        public INiveau3(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier) : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier)
        {
        }
        public override TImp TypeImport
        {
            get { return TImp.Niveau3; }
        }

        public override string TitreTraitement
        {
            get
            {
                return LoadPack.Translate("Importation des niveaux 3");
            }
        }

        public override string ActionTraitement
        {
            get
            {
                return LoadPack.Translate("Traitement des niveaux 3");
            }
        }

        public override string Table
        {
            get { return "niveau3"; }
        }

        public override string Nom
        {
            get { return "libelle"; }
        }

        public override string Code
        {
            get { return "code_niveau3"; }
        }
    }

    /// <summary>
    /// Level 2 definition; same shape, with TImp.Niveau2, table "niveau2" and column
    /// "code_niveau2".
    /// </summary>
    public class INiveau2 : IBaseGeneral
    {
        public INiveau2(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier) : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier)
        {
        }
        public override TImp TypeImport
        {
            get { return TImp.Niveau2; }
        }

        public override string TitreTraitement
        {
            get
            {
                return LoadPack.Translate("Importation des niveaux 2");
            }
        }

        public override string ActionTraitement
        {
            get
            {
                return LoadPack.Translate("Traitement des niveaux 2");
            }
        }

        public override string Table
        {
            get { return "niveau2"; }
        }

        public override string Nom
        {
            get { return "libelle"; }
        }

        public override string Code
        {
            get { return "code_niveau2"; }
        }
    }

    /// <summary>
    /// Level 1 definition; same shape, with TImp.Niveau1, table "niveau1" and column
    /// "code_niveau1".
    /// </summary>
    public class INiveau1 : IBaseGeneral
    {
        public INiveau1(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier) : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier)
        {
        }
        public override TImp TypeImport
        {
            get { return TImp.Niveau1; }
        }

        public override string TitreTraitement
        {
            get
            {
                return LoadPack.Translate("Importation des niveaux 1");
            }
        }

        public override string ActionTraitement
        {
            get
            {
                return LoadPack.Translate("Traitement des niveaux 1");
            }
        }

        public override string Table
        {
            get { return "niveau1"; }
        }

        public override string Nom
        {
            get { return "libelle"; }
        }

        public override string Code
        {
            get { return "code_niveau1"; }
        }
    }
}
