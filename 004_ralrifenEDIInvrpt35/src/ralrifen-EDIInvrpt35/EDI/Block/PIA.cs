/*
 * Additional item identification segment: a function qualifier and up to three C212 codes, written
 * in order.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Segment PIA : Identification complémentaire de l'article
    /// </summary>
    public class PIA : WriteEDI
    {
        public string QualifiantDeLaFonctionIdentificationDuProduit = "";
        public C212 C212_0 = new C212();
        public C212 C212_1 = new C212();
        public C212 C212_2 = new C212();

        public PIA(UNA UNA) : base(UNA, "PIA") { }

        protected override object[] Elements()
        {
            // Trailing empty C212 fields drop out, so setting only C212_0 writes two elements.
            return new object[] { QualifiantDeLaFonctionIdentificationDuProduit, C212_0, C212_1, C212_2 };
        }
    }
}
