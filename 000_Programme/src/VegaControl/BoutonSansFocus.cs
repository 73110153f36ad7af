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
            // police et fond à lui : le contrôle qui le porte peut donner les siens comme ceux du bouton
            Font = System.Drawing.SystemFonts.DefaultFont;
            BackColor = System.Drawing.SystemColors.Control;
        }
    }
}
