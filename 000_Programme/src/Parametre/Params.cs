using System.ComponentModel;

namespace Parametre
{
    /// <summary>
    /// Paramètres généraux du programme
    /// </summary>
    public static class Params
    {
        /// <summary>
        /// Vrai dans le concepteur de fenêtres (aucun accès à la base ni aux serveurs)
        /// </summary>
        public static bool DesignMode
        {
            get { return LicenseManager.UsageMode == LicenseUsageMode.Designtime; }
        }
    }
}
