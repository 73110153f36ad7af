/*
 * Owner-draws a tooltip whose lines may start with a marker that picks their colour or style.
 * Popup measures the title and text to size the bubble, Draw writes them line by line, and both
 * strip the markers with Sans. Show records its text in _Montre so that Popup can size text held
 * by no control.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>
    /// Bulle d'aide du programme. Une ligne du texte qui commence par CoulorRed, CoulorBlue, Italique ou Gras
    /// s'écrit en rouge, en bleu, en italique ou en gras
    /// </summary>
    public class VTooltip : ToolTip
    {
        public const string CoulorRed = "\u0001R";
        public const string CoulorBlue = "\u0001B";
        public const string Italique = "\u0001I";
        public const string Gras = "\u0001G";

        public VTooltip()
        {
            OwnerDraw = true;
            Popup += (s, e) =>
            {
                string texte = GetToolTip(e.AssociatedControl);
                // Text passed to Show isn't set through SetToolTip, so GetToolTip returns "" and
                // the size comes from _Montre.
                if (texte == "")
                    texte = _Montre ?? "";
                using (Font f = new Font(SystemFonts.StatusFont, FontStyle.Bold))
                {
                    Size[] tailles = (ToolTipTitle == "" ? texte : ToolTipTitle + "\n" + texte).Split('\n').Select(l => TextRenderer.MeasureText(Sans(l) == "" ? " " : Sans(l), f)).ToArray();
                    // The widest line plus 8 and the summed heights plus 6 leave room for the
                    // offsets of 4 and 3 used in Draw; empty lines are measured as a space so they
                    // keep their height.
                    e.ToolTipSize = new Size(tailles.Max(t => t.Width) + 8, tailles.Sum(t => t.Height) + 6);
                }
            };
            Draw += (s, e) =>
            {
                e.DrawBackground();
                e.DrawBorder();
                int y = e.Bounds.Top + 3;
                if (ToolTipTitle != "")
                    y = Ecrire(e.Graphics, ToolTipTitle, new Font(e.Font, FontStyle.Bold), SystemColors.InfoText, e.Bounds.Left + 4, y);
                foreach (string ligne in e.ToolTipText.Split('\n'))
                {
                    // Only a marker at the very start counts, so a line gets one colour or one
                    // style, not both: a line starting with CoulorRed then Gras is red but
                    // regular.
                    Color c = ligne.StartsWith(CoulorRed) ? Color.Red : ligne.StartsWith(CoulorBlue) ? Color.Blue : SystemColors.InfoText;
                    FontStyle st = ligne.StartsWith(Italique) ? FontStyle.Italic : ligne.StartsWith(Gras) ? FontStyle.Bold : FontStyle.Regular;
                    using (Font f = new Font(e.Font, st))
                        y = Ecrire(e.Graphics, Sans(ligne), f, c, e.Bounds.Left + 4, y);
                }
            };
        }

        /// <summary>
        /// Texte montré par Show (pour la taille de la bulle)
        /// </summary>
        private string _Montre;

        public new void Show(string Texte, IWin32Window Fenetre, Point Position, int Duree)
        {
            _Montre = Texte;
            base.Show(Texte, Fenetre, Position, Duree);
        }

                private static string Sans(string Ligne)
        {
            foreach (string m in new[] { CoulorRed, CoulorBlue, Italique, Gras })
                Ligne = Ligne.Replace(m, "");
            return Ligne;
        }

        private static int Ecrire(Graphics g, string Texte, Font f, Color c, int x, int y)
        {
            TextRenderer.DrawText(g, Texte, f, new Point(x, y), c);
            // Returns the y of the next line; an empty line still advances by the height of a
            // space.
            return y + TextRenderer.MeasureText(Texte == "" ? " " : Texte, f).Height;
        }
    }
}
