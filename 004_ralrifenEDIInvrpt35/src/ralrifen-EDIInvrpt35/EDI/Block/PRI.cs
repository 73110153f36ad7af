/*
 * Price segment whose only element is the C509 composite, written through the shared UNA.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Segment PRI : Prix
    /// </summary>
    public class PRI : WriteEDI
    {
        public C509 C509 = new C509();

        public PRI(UNA UNA) : base(UNA, "PRI") { }

        protected override object[] Elements()
        {
            return new object[] { C509 };
        }
    }
}
