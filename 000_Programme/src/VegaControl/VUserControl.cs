using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>
    /// Contrôle utilisateur de base du programme
    /// </summary>
    public class VUserControl : UserControl
    {
    }
}
