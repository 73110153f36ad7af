using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>
    /// Page d'onglet du programme
    /// </summary>
    public class VTabPage : TabPage
    {
    }
}
