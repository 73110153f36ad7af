namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Segment CPS : Niveau hiérarchique de l'expédition
    /// </summary>
    public class CPS : WriteEDI
    {
        public string NumeroDeNiveauHierarchique = "";

        public CPS(UNA UNA) : base(UNA, "CPS") { }

        protected override object[] Elements()
        {
            return new object[] { NumeroDeNiveauHierarchique };
        }
    }
}
