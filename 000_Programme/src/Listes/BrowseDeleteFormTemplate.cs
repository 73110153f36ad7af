using System;

namespace Listes
{
    /// <summary>
    /// Suppression des lignes d'une liste (nommée par son TypeFormSaisie)
    /// </summary>
    public abstract class BrowseDeleteFormTemplate
    {
        /// <summary>
        /// Contexte donné par l'événement EventSuppression de la liste
        /// </summary>
        public abstract void SetBrowseContext(object Data);

        /// <summary>
        /// Supprime les lignes (reference : leurs données), puis appelle WhenFinishCall
        /// </summary>
        public abstract void DeleteRecord(object[] reference, object[] Quarantaine, EventHandler WhenFinishCall);
    }
}
