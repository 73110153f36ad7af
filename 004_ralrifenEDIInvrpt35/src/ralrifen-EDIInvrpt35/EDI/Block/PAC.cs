/*
 * Packaging segment holding only the package count, as text that UNA.Segment escapes.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Segment PAC : Colisage
    /// </summary>
    public class PAC : WriteEDI
    {
        public string NombreDeColis = "";

        public PAC(UNA UNA) : base(UNA, "PAC") { }

        protected override object[] Elements()
        {
            return new object[] { NombreDeColis };
        }
    }
}
