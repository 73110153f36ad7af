/*
 * Single-component identification number; UNA.Segment escapes it, and an empty value leaves the
 * element empty.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Composite C208 : Numéro d'identification
    /// </summary>
    public class C208 : Composite
    {
        public string NumeroDIdentification = "";

        internal override string[] Composants()
        {
            return new string[] { NumeroDIdentification };
        }
    }
}
