namespace TemplateObjet.API
{
    /// <summary>
    /// Mises en forme de textes saisis
    /// </summary>
    public static class FormatString
    {
        /// <summary>
        /// Lignes d'un texte (fins de ligne \r\n, \n ou \r)
        /// </summary>
        public static string[] TransformIntoLines(string Texte)
        {
            return (Texte ?? "").Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
        }
    }
}
