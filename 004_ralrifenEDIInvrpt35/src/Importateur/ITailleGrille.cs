/*
 * Maps supplier size-grid codes to Polaris codes through the inherited IBaseGeneral import. Rows
 * of ref_grille_taille are matched on code_grille_taille and get the Polaris code in libelle.
 */
using LoadResources;
using mellaNia.Common;
using mellaNia.Utilitaire;
using TemplateObjet.ParamsControl;

namespace mellaNia.Importateur
{
    public class ITailleGrille : IBaseGeneral
    {
        public ITailleGrille(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier) : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier)
        {
        }
        public override TImp TypeImport { get { return TImp.TailleGrille; } }
        public override string TitreTraitement { get { return LoadPack.Translate("Importation des grilles de tailles"); } }
        public override string ActionTraitement { get { return LoadPack.Translate("Traitement des grilles de tailles"); } }
        /// <summary>
        /// The base class adds the ref_ prefix, giving ref_grille_taille.
        /// </summary>
        public override string Table { get { return "grille_taille"; } }
        public override string Nom { get { return "libelle"; } }
        public override string Code { get { return "code_grille_taille"; } }
    }
}
