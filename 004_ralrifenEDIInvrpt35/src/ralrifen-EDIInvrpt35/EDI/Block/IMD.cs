/*
 * Item description segment: two codes, then C273, whose text sits fourth after three blank
 * components.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Segment IMD : Description de l'article
    /// </summary>
    public class IMD : WriteEDI
    {
        public string ItemDescritionCode = "";
        public string ItemChatacteristicCode = "";
        public C273 C273 = new C273();

        public IMD(UNA UNA) : base(UNA, "IMD") { }

        protected override object[] Elements()
        {
            // Empty codes still leave their separators before a non-empty C273, for example
            // IMD+++:::text'.
            return new object[] { ItemDescritionCode, ItemChatacteristicCode, C273 };
        }
    }
}
