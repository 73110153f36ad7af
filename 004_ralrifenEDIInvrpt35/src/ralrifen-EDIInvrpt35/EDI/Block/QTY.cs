/*
 * Quantity segment with a single C186 element, written via WriteEDI.Segment and UNA.Segment.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Segment QTY : Quantité
    /// </summary>
    public class QTY : WriteEDI
    {
        public C186 C186 = new C186();

        public QTY(UNA UNA) : base(UNA, "QTY") { }

        protected override object[] Elements()
        {
            return new object[] { C186 };
        }
    }
}
