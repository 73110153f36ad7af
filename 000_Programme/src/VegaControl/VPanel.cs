using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>
    /// Panneau du programme
    /// </summary>
    public class VPanel : Panel
    {
    }
}
