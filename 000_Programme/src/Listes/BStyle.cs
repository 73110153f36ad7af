using System.ComponentModel;
using System.Drawing;

namespace Listes
{
    /// <summary>
    /// Apparence d'une cellule de liste (BListViewData.Apparence) : couleurs, police et image
    /// </summary>
    public class BStyle : Component
    {
        public Color BackColor { get; set; } = Color.White;
        public Color ForeColor { get; set; } = SystemColors.ControlText;
        public Color CadreColor { get; set; } = Color.Black;
        public Font Font { get; set; }
        public Color SelectBackColor { get; set; } = SystemColors.Highlight;
        public Color SelectForeColor { get; set; } = SystemColors.ControlText;
        public Font SelectFont { get; set; }
        public Image IconPackImg { get; set; }
        public int IconSize { get; set; } = 32;
        public int ImageIndex { get; set; } = -1;

        /// <summary>
        /// Faux : la cellule s'écrit avec les couleurs et la police du style plutôt que celles de la liste
        /// </summary>
        public bool EcritureStyleDefaut { get; set; } = true;
    }
}
