using System;
using System.Drawing;

namespace LoadResources
{
    /// <summary>
    /// Textes de l'interface : le français est la langue des sources, la traduction rend le texte tel quel
    /// </summary>
    public static class LoadPack
    {
        /// <summary>
        /// Nom du produit dans les textes
        /// </summary>
        public static readonly string ProductName = "Polaris";

        public static string Translate(this string Texte)
        {
            return Texte;
        }

        public static string StringFormat(this string Format, params object[] Args)
        {
            return string.Format(Translate(Format), Args);
        }

        public static string StringFormat(IFormatProvider Provider, string Format, params object[] Args)
        {
            return string.Format(Provider, Translate(Format), Args);
        }

        /// <summary>
        /// Image du pack d'icônes du programme ; le pack n'est pas reconstruit : une image transparente
        /// de la taille que le nom indique (suffixe 16 ou 32, 16 sinon)
        /// </summary>
        public static Image GetImage(string Nom)
        {
            int Taille = Nom != null && Nom.EndsWith("32") ? 32 : 16;
            return new Bitmap(Taille, Taille);
        }

        /// <summary>
        /// Version du programme, en texte
        /// </summary>
        public static string ProductVersionToString()
        {
            return typeof(LoadPack).Assembly.GetName().Version.ToString();
        }
    }
}
