using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Parametre;

namespace TemplateObjet.API
{
    /// <summary>
    /// Contrôles et mises en forme de textes saisis : courriels, téléphones, prénoms
    /// </summary>
    public static class FormatString
    {
        private static readonly Regex _Mail = new Regex(@"^[^@\s;,]+@[^@\s;,]+\.[a-zA-Z]{2,}$");

        /// <summary>
        /// Vrai si Mail est une adresse de courriel
        /// </summary>
        public static bool IsMail(string Mail)
        {
            return Mail != null && _Mail.IsMatch(Mail);
        }

        /// <summary>
        /// Vrai si Mail, sans ses espaces autour, est une adresse de courriel
        /// </summary>
        public static bool IsMailForce(this string Mail)
        {
            return IsMail(Mail?.Trim());
        }

        /// <summary>
        /// Vrai si Tel est un numéro de téléphone : 9 à 15 chiffres une fois ôtés espaces, points, tirets et
        /// parenthèses, précédés de + pour un numéro international si International
        /// </summary>
        public static bool IsPhone(this string Tel, ParamsUtilisateur Params, long No_Pays, bool International)
        {
            if (Tel == null)
                return false;
            string t = Regex.Replace(Tel, @"[\s.\-()]", "");
            if (International && t.StartsWith("+"))
                t = t.Substring(1);
            return t.Length >= 9 && t.Length <= 15 && t.All(char.IsDigit);
        }

        /// <summary>
        /// Première des chaînes qui n'est ni null ni vide ("" si aucune)
        /// </summary>
        public static string PremiereChaineNonVide(params string[] Chaines)
        {
            return Chaines.FirstOrDefault(c => !string.IsNullOrWhiteSpace(c)) ?? "";
        }

        /// <summary>
        /// Chaînes non vides jointes par un espace
        /// </summary>
        public static string SansChaineVide(params string[] Chaines)
        {
            return string.Join(" ", Chaines.Where(c => !string.IsNullOrWhiteSpace(c)).Select(c => c.Trim()));
        }

        /// <summary>
        /// Mise en forme d'un prénom : majuscule au début de chaque mot, le reste en minuscules
        /// </summary>
        public static string StylePrenom(string Texte)
        {
            return Texte == null ? null : CultureInfo.GetCultureInfo("fr-FR").TextInfo.ToTitleCase(Texte.ToLower());
        }

        /// <summary>
        /// Texte affiché : première lettre en majuscule, la suite en minuscules
        /// </summary>
        public static string Style(string Texte)
        {
            return string.IsNullOrEmpty(Texte) ? "" : Texte.Substring(0, 1).ToUpper() + Texte.Substring(1).ToLower();
        }

        /// <summary>
        /// Lignes d'un texte (fins de ligne \r\n, \n ou \r)
        /// </summary>
        public static string[] TransformIntoLines(string Texte)
        {
            return (Texte ?? "").Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
        }

        /// <summary>
        /// Vrai si le texte est un nombre entier
        /// </summary>
        public static bool IsEntier(string Texte)
        {
            int n;
            return int.TryParse((Texte ?? "").Trim(), out n);
        }
    }
}
