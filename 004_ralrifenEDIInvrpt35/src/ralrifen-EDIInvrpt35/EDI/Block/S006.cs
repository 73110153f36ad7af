/*
 * Application sender composite for UNG; unlike S002, both components default to empty, so an unset
 * S006 is written as an empty element.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Composite S006 : Émetteur de l'application
    /// </summary>
    public class S006 : Composite
    {
        public string IdentificationDeLEmetteur = "";
        public string QualifiantDuCodeDIdentificationEmetteur = "";

        internal override string[] Composants()
        {
            return new string[] { IdentificationDeLEmetteur, QualifiantDuCodeDIdentificationEmetteur };
        }
    }
}
