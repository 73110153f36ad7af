/*
 * Quantity composite; UNA.Segment writes its three components in this order and drops trailing
 * empty ones.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Composite C186 : Quantité
    /// </summary>
    public class C186 : Composite
    {
        public string QualifiantDeQuantite = "";
        /// <summary>
        /// This is text, so callers format the number themselves, for example with
        /// UNA.StringDecimal.
        /// </summary>
        public string Quantite = "";
        public string QualifiantDeLUniteDeMesure = "";

        internal override string[] Composants()
        {
            return new string[] { QualifiantDeQuantite, Quantite, QualifiantDeLUniteDeMesure };
        }
    }
}
