using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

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

        /// <summary>
        /// Langue des textes
        /// </summary>
        public static System.Globalization.CultureInfo CurrentCulture
        {
            get { return System.Globalization.CultureInfo.GetCultureInfo("fr-FR"); }
        }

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
    
        /// <summary>
        /// L'image réduite pour que son plus grand côté ne dépasse pas TailleMax pixels (0 ou plus petite : elle-même)
        /// </summary>
        public static Image RetailImg(Image Image, int TailleMax)
        {
            int cote = Math.Max(Image.Width, Image.Height);
            if (TailleMax <= 0 || cote <= TailleMax)
                return Image;
            return new Bitmap(Image, Math.Max(1, Image.Width * TailleMax / cote), Math.Max(1, Image.Height * TailleMax / cote));
        }

        /// <summary>
        /// L'image enregistrée dans le format donné (Jpeg par défaut), en octets
        /// </summary>
        public static byte[] HiResSaveImg(Image Image, ImageFormat Format, EncoderParameters Parametres)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Image.Save(ms, Format ?? ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }
    }
}
