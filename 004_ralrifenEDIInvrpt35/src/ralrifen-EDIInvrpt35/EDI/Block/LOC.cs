/*
 * Location segment: a place qualifier followed by C517, with trailing empty parts removed by
 * UNA.Segment when written.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Segment LOC : Lieu ou emplacement
    /// </summary>
    public class LOC : WriteEDI
    {
        public string QualifiantDuLieuOuEmplacement = "";
        public C517 C517 = new C517();

        public LOC(UNA UNA) : base(UNA, "LOC") { }

        protected override object[] Elements()
        {
            return new object[] { QualifiantDuLieuOuEmplacement, C517 };
        }
    }
}
