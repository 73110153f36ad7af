/*
 * Interchange recipient composite for UNB; ExportateurEDI.InitEDI sets the identification and
 * leaves the default qualifier.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Composite S003 : Destinataire de l'interchange
    /// </summary>
    public class S003 : Composite
    {
        public string IdentificationDuDestinataire = "";
        /// <summary>
        /// This non-empty default keeps the component written after the identification.
        /// </summary>
        public string QualifiantDuCodeDIdentificationDestinataire = "14";

        internal override string[] Composants()
        {
            return new string[] { IdentificationDuDestinataire, QualifiantDuCodeDIdentificationDestinataire };
        }
    }
}
