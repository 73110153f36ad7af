/*
 * Maps supplier collection codes to Polaris codes through the inherited IBaseGeneral import. Rows
 * of ref_collection are matched on code_collection and get the Polaris code in libelle.
 */
using LoadResources;
using mellaNia.Common;
using mellaNia.Utilitaire;
using TemplateObjet.ParamsControl;

namespace mellaNia.Importateur
{
    public class ICollection : IBaseGeneral
    {
        public ICollection(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier) : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier)
        {
        }
        public override TImp TypeImport { get { return TImp.Collection; } }
        public override string TitreTraitement { get { return LoadPack.Translate("Importation des collections"); } }
        public override string ActionTraitement { get { return LoadPack.Translate("Traitement des collections"); } }
        /// <summary>
        /// The base class adds the ref_ prefix, giving ref_collection.
        /// </summary>
        public override string Table { get { return "collection"; } }
        public override string Nom { get { return "libelle"; } }
        public override string Code { get { return "code_collection"; } }
    }
}
