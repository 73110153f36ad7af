/*
 * Gives the four category-level imports on top of IBaseGeneral. Each class only sets its import
 * type, its progress and message texts, and its ref_ table and columns; reading and writing are
 * inherited unchanged. All four write the Polaris code into libelle and match on their own code
 * column.
 */
using LoadResources;
using mellaNia.Common;
using mellaNia.Utilitaire;
using TemplateObjet.ParamsControl;

namespace mellaNia.Importateur
{
    /// <summary>
    /// Fills ref_categorie1: a file line with supplier code X updates or creates the row whose
    /// code_categorie1 is X for the current referencier, and sets its libelle to the Polaris code.
    /// </summary>
    public class ICategorie1 : IBaseGeneral
    {
        public ICategorie1(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier) : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier)
        {
        }
        public override TImp TypeImport { get { return TImp.Categorie1; } }
        public override string TitreTraitement { get { return LoadPack.Translate("Importation des catégories 1"); } }
        public override string ActionTraitement { get { return LoadPack.Translate("Traitement des catégories 1"); } }
        /// <summary>
        /// The prefix ref_ is added in the base class, so this names ref_categorie1.
        /// </summary>
        public override string Table { get { return "categorie1"; } }
        public override string Nom { get { return "libelle"; } }
        public override string Code { get { return "code_categorie1"; } }
    }

    /// <summary>
    /// Same as level 1 on ref_categorie2, matched on code_categorie2.
    /// </summary>
    public class ICategorie2 : IBaseGeneral
    {
        public ICategorie2(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier) : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier)
        {
        }
        public override TImp TypeImport { get { return TImp.Categorie2; } }
        public override string TitreTraitement { get { return LoadPack.Translate("Importation des catégories 2"); } }
        public override string ActionTraitement { get { return LoadPack.Translate("Traitement des catégories 2"); } }
        /// <summary>
        /// Resolves to ref_categorie2 once prefixed.
        /// </summary>
        public override string Table { get { return "categorie2"; } }
        public override string Nom { get { return "libelle"; } }
        public override string Code { get { return "code_categorie2"; } }
    }

    /// <summary>
    /// Same as level 1 on ref_categorie3, matched on code_categorie3.
    /// </summary>
    public class ICategorie3 : IBaseGeneral
    {
        public ICategorie3(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier) : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier)
        {
        }
        public override TImp TypeImport { get { return TImp.Categorie3; } }
        public override string TitreTraitement { get { return LoadPack.Translate("Importation des catégories 3"); } }
        public override string ActionTraitement { get { return LoadPack.Translate("Traitement des catégories 3"); } }
        /// <summary>
        /// Resolves to ref_categorie3 once prefixed.
        /// </summary>
        public override string Table { get { return "categorie3"; } }
        public override string Nom { get { return "libelle"; } }
        public override string Code { get { return "code_categorie3"; } }
    }

    /// <summary>
    /// Same as level 1 on ref_categorie4, matched on code_categorie4.
    /// </summary>
    public class ICategorie4 : IBaseGeneral
    {
        public ICategorie4(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier) : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier)
        {
        }
        public override TImp TypeImport { get { return TImp.Categorie4; } }
        public override string TitreTraitement { get { return LoadPack.Translate("Importation des catégories 4"); } }
        public override string ActionTraitement { get { return LoadPack.Translate("Traitement des catégories 4"); } }
        /// <summary>
        /// Resolves to ref_categorie4 once prefixed.
        /// </summary>
        public override string Table { get { return "categorie4"; } }
        public override string Nom { get { return "libelle"; } }
        public override string Code { get { return "code_categorie4"; } }
    }
}
