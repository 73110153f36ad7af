using System.Drawing;
using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>
    /// Liste déroulante du programme ; dessinée par elle-même (DrawMode), ses lignes paires et impaires prennent
    /// les couleurs _ligne1 et _ligne2
    /// </summary>
    public class VComboBox : ComboBox
    {
        public Color BackColor_ligne1 { get; set; } = SystemColors.Window;
        public Color BackColor_ligne2 { get; set; } = SystemColors.Window;
        public Color ForeColor_ligne1 { get; set; } = SystemColors.WindowText;
        public Color ForeColor_ligne2 { get; set; } = SystemColors.WindowText;

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            if (e.Index < 0)
                return;
            bool choisie = (e.State & DrawItemState.Selected) != 0;
            bool paire = e.Index % 2 == 0;
            using (Brush fond = new SolidBrush(choisie ? SystemColors.Highlight : paire ? BackColor_ligne1 : BackColor_ligne2))
                e.Graphics.FillRectangle(fond, e.Bounds);
            TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font ?? Font, e.Bounds,
                choisie ? SystemColors.HighlightText : paire ? ForeColor_ligne1 : ForeColor_ligne2, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            e.DrawFocusRectangle();
        }
    }
}
