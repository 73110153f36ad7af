using System.Drawing;

namespace Parametre
{
    /// <summary>
    /// Thème de l'utilisateur : police des lignes des listes
    /// </summary>
    public class ThemeUtilisateur
    {
        public Font ParamsFontLigne = SystemFonts.DefaultFont;
    }
}
