using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>
    /// Minuterie du programme
    /// </summary>
    public class VTimer : Timer
    {
    }
}
