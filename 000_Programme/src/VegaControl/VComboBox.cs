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

        /// <summary>
        /// Dessin d'une ligne (DrawMode OwnerDrawFixed) : son texte sur les couleurs des lignes paires et impaires
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0)
                return;
            bool choisie = (e.State & DrawItemState.Selected) != 0;
            using (Brush fond = new SolidBrush(choisie ? SystemColors.Highlight : e.Index % 2 == 0 ? BackColor_ligne1 : BackColor_ligne2))
                e.Graphics.FillRectangle(fond, e.Bounds);
            TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, e.Bounds,
                choisie ? SystemColors.HighlightText : e.Index % 2 == 0 ? ForeColor_ligne1 : ForeColor_ligne2, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            base.OnDrawItem(e);
        }
    }
}
