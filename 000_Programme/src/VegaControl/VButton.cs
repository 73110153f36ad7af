using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>
    /// Bouton du programme (son icône est nommée dans le jeu d'icônes du programme)
    /// </summary>
    public class VButton : Button
    {
        public int IconSize { get; set; }
        public string ImageFromIconPack { get; set; } = "";
        public bool MultiLineLabel { get; set; }
    }
}
