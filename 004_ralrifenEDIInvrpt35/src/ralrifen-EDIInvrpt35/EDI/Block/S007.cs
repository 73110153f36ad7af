/*
 * Application recipient composite for UNG; both components default to empty, and an empty
 * qualifier is dropped while the identification stays.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Composite S007 : Destinataire de l'application
    /// </summary>
    public class S007 : Composite
    {
        public string IdentificationDuDestinataireDeLApplication = "";
        public string QualifiantDuCodeDIdentificationApplication = "";

        internal override string[] Composants()
        {
            return new string[] { IdentificationDuDestinataireDeLApplication, QualifiantDuCodeDIdentificationApplication };
        }
    }
}
