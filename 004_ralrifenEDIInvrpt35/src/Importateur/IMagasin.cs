/*
 * Maps supplier store codes to Polaris codes through the inherited IBaseGeneral import. Rows of
 * ref_magasin are matched on code_magasin and get the Polaris code in libelle.
 */
using LoadResources;
using mellaNia.Common;
using mellaNia.Utilitaire;
using TemplateObjet.ParamsControl;

namespace mellaNia.Importateur
{
    public class IMagasin : IBaseGeneral
    {
        public IMagasin(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier) : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier)
        {
        }
        public override TImp TypeImport { get { return TImp.Magasin; } }
        public override string TitreTraitement { get { return LoadPack.Translate("Importation des magasins"); } }
        public override string ActionTraitement { get { return LoadPack.Translate("Traitement des magasins"); } }
        /// <summary>
        /// The base class adds the ref_ prefix, giving ref_magasin.
        /// </summary>
        public override string Table { get { return "magasin"; } }
        public override string Nom { get { return "libelle"; } }
        public override string Code { get { return "code_magasin"; } }
    }
}
