/*
 * Price composite for PRI; the blank third slot keeps the type qualifier fourth, and the blank is
 * dropped along with the qualifier when that is empty.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Composite C509 : Prix
    /// </summary>
    public class C509 : Composite
    {
        public string QualifiantDuPrix = "";
        public string Prix = "";
        public string QualifiantDuTypeDePrix = "";

        internal override string[] Composants()
        {
            return new string[] { QualifiantDuPrix, Prix, "", QualifiantDuTypeDePrix };
        }
    }
}
