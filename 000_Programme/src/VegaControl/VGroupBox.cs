using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>
    /// Cadre de regroupement du programme
    /// </summary>
    public class VGroupBox : GroupBox
    {
    }
}
