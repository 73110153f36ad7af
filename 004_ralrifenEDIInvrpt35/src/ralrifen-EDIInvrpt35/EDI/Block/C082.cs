/*
 * Party identification whose components UNA.Segment escapes and joins with the component
 * separator.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Composite C082 : Identification de l'intervenant
    /// </summary>
    public class C082 : Composite
    {
        public string IdentificationDeLintervenant = "";
        public string OrganismeResponsableDeLaListeDeCodes = "";

        internal override string[] Composants()
        {
            // The blank second slot keeps the agency third, so the composite is written as
            // ID::agency.
            return new string[] { IdentificationDeLintervenant, "", OrganismeResponsableDeLaListeDeCodes };
        }
    }
}
