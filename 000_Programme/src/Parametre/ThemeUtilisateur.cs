using System.Drawing;

namespace Parametre
{
    /// <summary>
    /// Thème de l'utilisateur : couleurs des alertes des pages HTML (1 : urgente, 2 : proche, 3 : information), police des lignes des listes
    /// </summary>
    public class ThemeUtilisateur
    {
        public Color ParamsCouleurAlert1Html = Color.Red;
        public Color ParamsCouleurAlert2Html = Color.DarkOrange;
        public Color ParamsCouleurAlert3Html = Color.RoyalBlue;
        public Font ParamsFontLigne = SystemFonts.DefaultFont;
    }
}
