/*
 * Currency segment with one C504 element; an all-empty C504 yields just the tag and the
 * terminator, as in CUX'.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Segment CUX : Monnaies
    /// </summary>
    public class CUX : WriteEDI
    {
        public C504 C504_0 = new C504();

        public CUX(UNA UNA) : base(UNA, "CUX") { }

        protected override object[] Elements()
        {
            return new object[] { C504_0 };
        }
    }
}
