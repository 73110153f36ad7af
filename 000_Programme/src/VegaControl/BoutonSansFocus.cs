using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>
    /// Bouton qui ne prend pas le focus quand on clique dessus (il le laisse au contrôle en saisie)
    /// </summary>
    public class BoutonSansFocus : Button
    {
        public BoutonSansFocus()
        {
            SetStyle(ControlStyles.Selectable, false);
        }
    }
}
