using RepGestionBase;
using TemplateObjet;

namespace LienSGBDM
{
    /// <summary>
    /// Contexte d'un traitement lancé depuis une fenêtre : connexion à la base du programme (ouverte à la première
    /// requête, fermée quand on le libère), traitement et son journal
    /// </summary>
    public class ContexteFrontEnd : ContexteReplicateur
    {
        public ContexteFrontEnd(ProgressTraitment ProgressTraitment)
            : base(global::Programme.Programme.NouvelleConnexion, ProgressTraitment ?? new ProgressTraitment(), global::Programme.Programme.DossierTemp)
        {
        }

        /// <summary>
        /// Option de licence : ticket de caisse envoyé par courriel
        /// </summary>
        public bool OptionsTicketMail { get { return SGBDM.Replicateur.CurrentLicence.ContainsOption("TicketMail"); } }
    }
}
