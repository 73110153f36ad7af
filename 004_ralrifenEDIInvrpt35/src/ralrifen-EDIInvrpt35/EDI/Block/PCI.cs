/*
 * Package identification segment with only the marking instruction; when that is empty, only the
 * tag and terminator are written.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Segment PCI : Identification des colis
    /// </summary>
    public class PCI : WriteEDI
    {
        public string InstructionDeMarquage = "";

        public PCI(UNA UNA) : base(UNA, "PCI") { }

        protected override object[] Elements()
        {
            return new object[] { InstructionDeMarquage };
        }
    }
}
