namespace TemplateObjet.API
{
    /// <summary>
    /// Mise en forme des textes
    /// </summary>
    public static class FormatString
    {
        /// <summary>
        /// Texte affiché : première lettre en majuscule, la suite en minuscules
        /// </summary>
        public static string Style(string Texte)
        {
            if (string.IsNullOrEmpty(Texte))
                return "";
            return Texte.Substring(0, 1).ToUpper() + Texte.Substring(1).ToLower();
        }
    }
}
