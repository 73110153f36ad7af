/*
 * Monetary amount composite for MOA: qualifier then amount, both escaped and joined with the
 * component separator by UNA.Segment.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Composite C516 : Montant monétaire
    /// </summary>
    public class C516 : Composite
    {
        public string QualifiantDuTypeDeMontantMonetaire = "";
        public string MontantMonetaire = "";

        internal override string[] Composants()
        {
            return new string[] { QualifiantDuTypeDeMontantMonetaire, MontantMonetaire };
        }
    }
}
