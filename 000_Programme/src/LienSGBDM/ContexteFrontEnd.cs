using TemplateObjet;

namespace LienSGBDM
{
    /// <summary>
    /// Contexte d'un traitement lancé depuis une fenêtre du programme
    /// </summary>
    public class ContexteFrontEnd
    {
        public readonly ProgressTraitment Source;

        public ContexteFrontEnd(ProgressTraitment Source)
        {
            this.Source = Source;
        }

        /// <summary>
        /// Option de licence : ticket de caisse envoyé par courriel
        /// </summary>
        public bool OptionsTicketMail { get { return SGBDM.Replicateur.CurrentLicence.ContainsOption("TicketMail"); } }
    }
}
