/*
 * Reference segment with one C506 element; unset trailing components of the reference are omitted.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Segment RFF : Référence
    /// </summary>
    public class RFF : WriteEDI
    {
        public C506 C506 = new C506();

        public RFF(UNA UNA) : base(UNA, "RFF") { }

        protected override object[] Elements()
        {
            return new object[] { C506 };
        }
    }
}
