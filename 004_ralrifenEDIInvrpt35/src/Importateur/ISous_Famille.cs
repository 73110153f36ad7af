/*
 * Maps supplier sub-family codes to Polaris codes through the inherited IBaseGeneral import. Rows
 * of ref_sous_famille are matched on code_sous_famille and get the Polaris code in libelle.
 */
using LoadResources;
using mellaNia.Common;
using mellaNia.Utilitaire;
using TemplateObjet.ParamsControl;

namespace mellaNia.Importateur
{
    public class ISous_Famille : IBaseGeneral
    {
        public ISous_Famille(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier) : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier)
        {
        }
        public override TImp TypeImport { get { return TImp.SousFamille; } }
        public override string TitreTraitement { get { return LoadPack.Translate("Importation des sous-familles"); } }
        public override string ActionTraitement { get { return LoadPack.Translate("Traitement des sous-familles"); } }
        /// <summary>
        /// The base class adds the ref_ prefix, giving ref_sous_famille.
        /// </summary>
        public override string Table { get { return "sous_famille"; } }
        public override string Nom { get { return "libelle"; } }
        public override string Code { get { return "code_sous_famille"; } }
    }
}
