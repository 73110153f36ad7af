/*
 * Item identification composite used by LIN and PIA; trailing empty components are dropped when it
 * is written.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Composite C212 : Identification de l'article
    /// </summary>
    public class C212 : Composite
    {
        public string CodeDeLObjet = "";
        public string TypeDeCodeDeLObjet = "";
        public string OrganismeResponsableDeLaListeDeCodes = "";

        internal override string[] Composants()
        {
            // The blank third slot keeps the agency in fourth position.
            return new string[] { CodeDeLObjet, TypeDeCodeDeLObjet, "", OrganismeResponsableDeLaListeDeCodes };
        }
    }
}
