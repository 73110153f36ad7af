using System.Windows.Forms;

namespace Listes
{
    /// <summary>
    /// Contrôle de saisie d'une cellule de liste
    /// </summary>
    public class ControlSaisie : UserControl
    {
        public virtual object Donnee { get; set; }
    }
}
