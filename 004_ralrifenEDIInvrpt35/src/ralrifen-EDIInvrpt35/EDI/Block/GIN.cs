/*
 * Identification number segment: qualifier then C208; WriteEDI.Segment hands both to UNA.Segment,
 * which escapes the qualifier and joins the composite.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Segment GIN : Numéros d'identification
    /// </summary>
    public class GIN : WriteEDI
    {
        public string QualifiantDuNumeroDIdentification = "";
        public C208 C208 = new C208();

        public GIN(UNA UNA) : base(UNA, "GIN") { }

        protected override object[] Elements()
        {
            return new object[] { QualifiantDuNumeroDIdentification, C208 };
        }
    }
}
