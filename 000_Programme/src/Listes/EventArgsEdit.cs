using System;

namespace Listes
{
    /// <summary>
    /// Saisie d'une cellule : sa ligne, sa colonne et le contrôle qui porte la valeur saisie
    /// </summary>
    public class EventArgsEdit : EventArgs
    {
        public int Ligne;
        public int Colonne;
        public BColumnHeader Column;
        public ControlSaisie ControlSaisie;

        /// <summary>
        /// Faux : la saisie de la cellule est refusée
        /// </summary>
        public bool Valide = true;
    }
}
