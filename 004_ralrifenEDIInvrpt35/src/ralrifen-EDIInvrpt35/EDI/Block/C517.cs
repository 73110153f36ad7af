/*
 * Place composite for LOC; the blank middle slot keeps the agency third, and an empty agency drops
 * both itself and the blank.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Composite C517 : Lieu ou emplacement
    /// </summary>
    public class C517 : Composite
    {
        public string IdentificationDuLieuOuEmplacement = "";
        public string OrganismeResponsableDeLaListeDeCodes = "";

        internal override string[] Composants()
        {
            return new string[] { IdentificationDuLieuOuEmplacement, "", OrganismeResponsableDeLaListeDeCodes };
        }
    }
}
