namespace RepCommon
{
    /// <summary>
    /// Conditions SQL sur les codes (table code)
    /// </summary>
    public static class ConditionCode
    {
        /// <summary>
        /// Les codes des articles (types de TTypeDeCode) de la table code d'alias Alias
        /// </summary>
        public static string RetourWhereArticle(string Alias)
        {
            return string.Format("{0}.type IN ({1}, {2}, {3}, {4})", Alias, (int)TTypeDeCode.Feed, (int)TTypeDeCode.Polaris,
                (int)TTypeDeCode.WeirdEanOrDun, (int)TTypeDeCode.DoublonsAutorises);
        }
    }
}
