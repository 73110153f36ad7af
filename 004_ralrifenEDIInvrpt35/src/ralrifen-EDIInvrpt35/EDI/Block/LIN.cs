/*
 * Builds the LIN item-line segment from a line number and the C212 composite.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Segment LIN : Ligne d'article
    /// </summary>
    public class LIN : WriteEDI
    {
        public string NumeroDeLigne = "";
        public C212 C212 = new C212();

        public LIN(UNA UNA) : base(UNA, "LIN") { }

        protected override object[] Elements()
        {
            // The empty string keeps C212 in the third element, e.g. LIN+1++ followed by its
            // components.
            return new object[] { NumeroDeLigne, "", C212 };
        }
    }
}
