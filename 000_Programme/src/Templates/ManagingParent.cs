using AvForm;

namespace Templates
{
    /// <summary>
    /// Fenêtre de gestion d'une liste qu'on peut restreindre (Filtre)
    /// </summary>
    public class ManagingParent : VForm
    {
        /// <summary>
        /// Restreint la liste à Filtre
        /// </summary>
        public virtual void Filtre(object Filtre)
        {
        }
    }
}
