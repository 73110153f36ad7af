using System;
using System.Drawing;
using System.Windows.Forms;

namespace Listes
{
    /// <summary>
    /// Contrôle de saisie d'une cellule de liste : Entrée valide la saisie, Échap l'abandonne
    /// </summary>
    public class ControlSaisie : UserControl
    {
        public virtual object Donnee { get; set; }

        /// <summary>
        /// Largeur minimale du contrôle posé sur la cellule
        /// </summary>
        public int TailleMin { get; set; }

        public virtual int SelectionStart { get; set; }
        public virtual int SelectionLength { get; set; }
        public virtual int TextLength { get { return 0; } }

        /// <summary>
        /// Fin de la saisie : vrai si elle est validée
        /// </summary>
        internal event Action<ControlSaisie, bool> FinSaisie;

        internal bool EstBranche;

        /// <summary>
        /// Rectangle du contrôle posé sur la cellule
        /// </summary>
        public virtual Rectangle DefBounds(Rectangle Cellule)
        {
            return Cellule;
        }

        /// <summary>
        /// Donne le focus au contrôle au début de la saisie de la cellule
        /// </summary>
        public virtual void SelectEdit(BColumnHeader Column, int Ligne)
        {
            Select();
            SelectAll();
        }

        /// <summary>
        /// Sélectionne la valeur
        /// </summary>
        public virtual void SelectAll()
        {
        }

        /// <summary>
        /// La valeur saisie est-elle acceptable
        /// </summary>
        public virtual bool OnValidating()
        {
            return true;
        }

        protected void Terminer(bool Valide)
        {
            FinSaisie?.Invoke(this, Valide);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Enter || keyData == Keys.Escape)
            {
                Terminer(keyData == Keys.Enter);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (Visible)
                Terminer(true);
        }
    }
}
