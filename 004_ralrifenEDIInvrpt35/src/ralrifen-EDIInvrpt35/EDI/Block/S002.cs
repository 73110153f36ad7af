/*
 * Interchange sender composite used by UNB; ExportateurEDI.InitEDI fills the identification.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Composite S002 : Émetteur de l'interchange
    /// </summary>
    public class S002 : Composite
    {
        public string IdentificationDeLEmetteur = "";
        /// <summary>
        /// Defaults to 14, so the qualifier is still written, as :14, when the identification is
        /// left empty.
        /// </summary>
        public string QualifiantDuCodeDIdentificationEmetteur = "14";

        internal override string[] Composants()
        {
            return new string[] { IdentificationDeLEmetteur, QualifiantDuCodeDIdentificationEmetteur };
        }
    }
}
