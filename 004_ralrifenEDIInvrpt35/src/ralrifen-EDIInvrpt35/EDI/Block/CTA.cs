/*
 * Contact segment: a function code and the C056 composite, written with the shared UNA's
 * separators through WriteEDI.Segment.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Segment CTA : Correspondant
    /// </summary>
    public class CTA : WriteEDI
    {
        public string FonctionDuCorrespondant = "";
        public C056 C056 = new C056();

        public CTA(UNA UNA) : base(UNA, "CTA") { }

        protected override object[] Elements()
        {
            return new object[] { FonctionDuCorrespondant, C056 };
        }
    }
}
