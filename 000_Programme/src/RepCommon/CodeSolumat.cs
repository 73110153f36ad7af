namespace RepCommon
{
    /// <summary>
    /// Types de code des articles (table code, colonne type)
    /// </summary>
    public enum CodeSolumat
    {
        Couleur = 1,
    }
}
