/*
 * Message identifier composite for UNH; ExportateurEDI.NouveauUNH fills all five, giving
 * type:D:edition:UN:EAN004 with the default separators.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Composite S009 : Identifiant du message
    /// </summary>
    public class S009 : Composite
    {
        public string IdentificationTypeDeMessage = "";
        public string NumeroDeLaVersionDuMessage = "";
        public string NumeroDEdition = "";
        public string AgenceDeControle = "";
        public string CodeAttribueParLAssociation = "";

        internal override string[] Composants()
        {
            // The order must follow the standard, since UNA.Segment writes positions, not names.
            return new string[] { IdentificationTypeDeMessage, NumeroDeLaVersionDuMessage, NumeroDEdition, AgenceDeControle, CodeAttribueParLAssociation };
        }
    }
}
