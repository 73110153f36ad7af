/*
 * Reference composite for RFF; its four components are written in order, and trailing empty ones,
 * such as an unset line number and version, are dropped.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Composite C506 : Référence
    /// </summary>
    public class C506 : Composite
    {
        public string QualifiantDeLaReference = "";
        public string NumeroDeLaReference = "";
        public string NumeroDeLaLigne = "";
        public string NumeroDeVersionDeLaReference = "";

        internal override string[] Composants()
        {
            return new string[] { QualifiantDeLaReference, NumeroDeLaReference, NumeroDeLaLigne, NumeroDeVersionDeLaReference };
        }
    }
}
