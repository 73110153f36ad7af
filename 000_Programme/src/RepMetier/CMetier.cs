using TemplateObjet;

namespace RepMetier
{
    /// <summary>
    /// Objet métier : une ligne (ou un ensemble de lignes) de la base, chargée, vérifiée et sauvegardée
    /// </summary>
    public abstract class CMetier
    {
        /// <summary>
        /// Écrit l'objet dans la base
        /// </summary>
        public abstract void Sauvegarde(ProgressTraitment Traitement);
    }
}
