using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>
    /// Onglets du programme
    /// </summary>
    public class VTabControl : TabControl
    {
    }
}
