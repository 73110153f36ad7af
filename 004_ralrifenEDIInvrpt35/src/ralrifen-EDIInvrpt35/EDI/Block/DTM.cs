namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Segment DTM : Date, heure ou période
    /// </summary>
    public class DTM : WriteEDI
    {
        public C507 C507 = new C507();

        public DTM(UNA UNA) : base(UNA, "DTM") { }

        protected override object[] Elements()
        {
            return new object[] { C507 };
        }
    }
}
