using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>
    /// Zone de texte du programme (TextInterieur : texte d'aide montré tant qu'elle est vide)
    /// </summary>
    public class VTextBox : TextBox
    {
        public bool ForceColor { get; set; }
        public bool SupportTransparency { get; set; }
        public string TextInterieur { get; set; } = "";
    }
}
