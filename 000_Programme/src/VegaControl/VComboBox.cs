using System.Drawing;
using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>
    /// Liste déroulante du programme (couleurs des lignes paires et impaires de la liste)
    /// </summary>
    public class VComboBox : ComboBox
    {
        public Color BackColor_ligne1 { get; set; } = SystemColors.Window;
        public Color BackColor_ligne2 { get; set; } = SystemColors.Window;
        public Color ForeColor_ligne1 { get; set; } = SystemColors.WindowText;
        public Color ForeColor_ligne2 { get; set; } = SystemColors.WindowText;
    }
}
