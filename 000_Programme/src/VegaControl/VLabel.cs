using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>
    /// Étiquette du programme (ColorFix : ses couleurs ne suivent pas le thème)
    /// </summary>
    public class VLabel : Label
    {
        public bool ColorFix { get; set; }
    }
}
