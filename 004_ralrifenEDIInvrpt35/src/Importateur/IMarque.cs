/*
 * Maps supplier brand codes to Polaris codes through the inherited IBaseGeneral import. Rows of
 * ref_marque are matched on code_marque and get the Polaris code in libelle.
 */
using LoadResources;
using mellaNia.Common;
using mellaNia.Utilitaire;
using TemplateObjet.ParamsControl;

namespace mellaNia.Importateur
{
    public class IMarque : IBaseGeneral
    {
        public IMarque(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier) : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier)
        {
        }
        public override TImp TypeImport { get { return TImp.Marque; } }
        public override string TitreTraitement { get { return LoadPack.Translate("Importation des marques"); } }
        public override string ActionTraitement { get { return LoadPack.Translate("Traitement des marques"); } }
        /// <summary>
        /// The base class adds the ref_ prefix, giving ref_marque.
        /// </summary>
        public override string Table { get { return "marque"; } }
        public override string Nom { get { return "libelle"; } }
        public override string Code { get { return "code_marque"; } }
    }
}
