/*
 * Draws a two-pixel horizontal line across the control, blending from ColorStart on the left to
 * ColorEnd on the right.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>
    /// Trait de séparation du programme, en dégradé de ColorStart à ColorEnd
    /// </summary>
    public class VSeparator : Control
    {
        public Color ColorStart { get; set; } = SystemColors.ControlDark;
        public Color ColorEnd { get; set; } = SystemColors.Control;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // LinearGradientBrush refuses a zero-width rectangle.
            if (Width <= 0)
                return;
            // The line sits at half the height: Height 10 draws rows 5 and 6.
            using (LinearGradientBrush b = new LinearGradientBrush(new Rectangle(0, 0, Width, 2), ColorStart, ColorEnd, LinearGradientMode.Horizontal))
                e.Graphics.FillRectangle(b, 0, Height / 2, Width, 2);
        }
    }
}
