using System;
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

        /// <summary>
        /// Erreur trouvée par le contrôle des données d'un objet métier ; ForceValidation passe outre
        /// </summary>
        public class CheckDataEventArgs : EventArgs
        {
            public int Erreur;
            public bool ForceValidation;

            public CheckDataEventArgs(int Erreur)
            {
                this.Erreur = Erreur;
            }
        }
    }
}
