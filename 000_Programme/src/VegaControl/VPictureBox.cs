using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>
    /// Image du programme
    /// </summary>
    public class VPictureBox : PictureBox
    {
        /// <summary>
        /// Nom de l'icône du jeu d'icônes du programme
        /// </summary>
        public string ImageFromIconPack { get; set; } = "";
    }
}
