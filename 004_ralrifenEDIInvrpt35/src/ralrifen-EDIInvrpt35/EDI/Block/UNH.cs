using System.Collections.Generic;

namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Message : UNH, ses segments, UNT avec le nombre de segments (UNH et UNT compris)
    /// </summary>
    public class UNH : WriteEDI
    {
        public string NumeroDeReferenceDuMessage = "";
        public S009 S009 = new S009();

        /// <summary>
        /// Segments du message
        /// </summary>
        public List<WriteEDI> WriteEDIs = new List<WriteEDI>();

        public UNH(UNA UNA) : base(UNA, "UNH") { }

        protected override object[] Elements()
        {
            return new object[] { NumeroDeReferenceDuMessage, S009 };
        }

        internal IEnumerable<string> Segments()
        {
            yield return Segment();
            foreach (WriteEDI w in WriteEDIs)
                yield return w.Segment();
            yield return _UNA.Segment("UNT", new object[] { (WriteEDIs.Count + 2).ToString(), NumeroDeReferenceDuMessage });
        }
    }
}
