/*
 * Name and address segment with only the party qualifier and C082; an empty C082 leaves just the
 * qualifier.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Segment NAD : Nom et adresse
    /// </summary>
    public class NAD : WriteEDI
    {
        public string QualifiantDeLIntervenant = "";
        public C082 C082 = new C082();

        public NAD(UNA UNA) : base(UNA, "NAD") { }

        protected override object[] Elements()
        {
            return new object[] { QualifiantDeLIntervenant, C082 };
        }
    }
}
