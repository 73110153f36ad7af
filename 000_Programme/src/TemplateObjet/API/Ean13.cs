using System.Linq;

namespace TemplateObjet.API
{
    /// <summary>
    /// Codes EAN-13
    /// </summary>
    public static class Ean13
    {
        /// <summary>
        /// Le code en EAN-13 : ses 12 premiers chiffres (complétés de zéros à gauche) et leur clé
        /// </summary>
        public static string CalculEan(string Code)
        {
            string chiffres = new string(Code.Where(char.IsDigit).ToArray());
            chiffres = (chiffres.Length > 12 ? chiffres.Substring(0, 12) : chiffres).PadLeft(12, '0');
            int somme = chiffres.Select((c, i) => (c - '0') * (i % 2 == 0 ? 1 : 3)).Sum();
            return chiffres + ((10 - somme % 10) % 10);
        }
    }
}
