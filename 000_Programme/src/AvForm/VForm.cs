using System.Windows.Forms;

namespace AvForm
{
    /// <summary>
    /// Fenêtre de base du programme
    /// </summary>
    public class VForm : Form
    {
    }
}
