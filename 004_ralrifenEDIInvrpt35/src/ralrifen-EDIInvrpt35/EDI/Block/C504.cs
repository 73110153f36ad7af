/*
 * Currency composite for CUX; UNA.Segment escapes its three components, joins them in order and
 * drops trailing empty ones.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Composite C504 : Monnaie
    /// </summary>
    public class C504 : Composite
    {
        public string QualifiantDeLUtilisationDeLaMonnaie = "";
        public string Monnaie = "";
        public string QualifiantDeLaMonnaie = "";

        internal override string[] Composants()
        {
            return new string[] { QualifiantDeLUtilisationDeLaMonnaie, Monnaie, QualifiantDeLaMonnaie };
        }
    }
}
