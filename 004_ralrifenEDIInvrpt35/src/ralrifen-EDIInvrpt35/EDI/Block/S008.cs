/*
 * Message version composite closing the UNG segment; its three components are joined in order,
 * with trailing empty ones dropped.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Composite S008 : Version du message
    /// </summary>
    public class S008 : Composite
    {
        public string NumeroDeLaVersionDuMessage = "";
        public string NumeroDEdition = "";
        public string CodeAttribueParLAssociation = "";

        internal override string[] Composants()
        {
            return new string[] { NumeroDeLaVersionDuMessage, NumeroDEdition, CodeAttribueParLAssociation };
        }
    }
}
