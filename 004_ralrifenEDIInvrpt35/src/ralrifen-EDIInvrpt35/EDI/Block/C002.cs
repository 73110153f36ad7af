namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Composite C002 : Nom du document ou du message
    /// </summary>
    public class C002 : Composite
    {
        public string NomDuDocumentOuMessageEnCode = "";
        public string OrganismeResponsableDeLaListeDeCodes = "";

        internal override string[] Composants()
        {
            return new string[] { NomDuDocumentOuMessageEnCode, "", OrganismeResponsableDeLaListeDeCodes };
        }
    }
}
