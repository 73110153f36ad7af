namespace Listes
{
    /// <summary>
    /// Colonne d'une liste : son titre, sa largeur et si elle se saisit
    /// </summary>
    public class BColumnHeader
    {
        public string Text = "";
        public int Width = 120;
        public bool Editable;

        /// <summary>
        /// Rang de la colonne dans la liste
        /// </summary>
        public int Index { get; internal set; }
    }
}
