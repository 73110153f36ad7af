/*
 * Monetary amount segment whose single element is the C516 pair of qualifier and amount.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Segment MOA : Montant monétaire
    /// </summary>
    public class MOA : WriteEDI
    {
        public C516 C516 = new C516();

        public MOA(UNA UNA) : base(UNA, "MOA") { }

        protected override object[] Elements()
        {
            return new object[] { C516 };
        }
    }
}
