using System;

namespace RepMetier
{
    /// <summary>
    /// Base des objets métier : contrôle de leurs données
    /// </summary>
    public class CMetier
    {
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
