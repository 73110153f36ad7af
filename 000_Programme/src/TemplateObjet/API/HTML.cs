using System.Drawing;

namespace TemplateObjet.API
{
    /// <summary>
    /// Outils HTML
    /// </summary>
    public static class HTML
    {
        /// <summary>
        /// Couleur en notation HTML (#rrggbb)
        /// </summary>
        public static string CouleurToHtml(Color Couleur)
        {
            return string.Format("#{0:x2}{1:x2}{2:x2}", Couleur.R, Couleur.G, Couleur.B);
        }
    }
}
