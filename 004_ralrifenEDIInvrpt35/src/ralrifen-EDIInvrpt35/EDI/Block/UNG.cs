using System.Collections.Generic;

namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Groupe fonctionnel : UNG, ses messages, UNE. Un groupe sans identification n'écrit ni UNG ni UNE :
    /// il ne sert qu'à contenir les messages.
    /// </summary>
    public class UNG : WriteEDI
    {
        public string IdentificationDeGroupeFonctionnel = "";
        public S006 S006 = new S006();
        public S007 S007 = new S007();
        public S004 S004 = new S004();
        public string NumDeReferenceDuGroupeFonctionnel = "";
        public string AgenceDeControle = "";
        public S008 S008 = new S008();

        public List<UNH> UNHs = new List<UNH>();

        public UNG(UNA UNA) : base(UNA, "UNG") { }

        /// <summary>
        /// Le groupe écrit ses segments UNG/UNE
        /// </summary>
        public bool Ecrit
        {
            get { return IdentificationDeGroupeFonctionnel != ""; }
        }

        protected override object[] Elements()
        {
            return new object[] { IdentificationDeGroupeFonctionnel, S006, S007, S004, NumDeReferenceDuGroupeFonctionnel, AgenceDeControle, S008 };
        }

        internal IEnumerable<string> Segments()
        {
            if (Ecrit)
                yield return Segment();
            foreach (UNH h in UNHs)
                foreach (string s in h.Segments())
                    yield return s;
            if (Ecrit)
                yield return _UNA.Segment("UNE", new object[] { UNHs.Count.ToString(), NumDeReferenceDuGroupeFonctionnel });
        }
    }
}
