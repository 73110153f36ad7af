/*
 * Builds a BGM segment from the UNA separators; Elements returns the C002 composite, the document
 * number and the message function, in segment order.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Segment BGM : Début du message
    /// </summary>
    public class BGM : WriteEDI
    {
        public C002 C002 = new C002();
        public string NumeroDuDocumentOuMessage = "";
        public string FonctionDuMessage = "";

        public BGM(UNA UNA) : base(UNA, "BGM") { }

        protected override object[] Elements()
        {
            return new object[] { C002, NumeroDuDocumentOuMessage, FonctionDuMessage };
        }
    }
}
