using Listes;

namespace Browse
{
    /// <summary>
    /// Colonne d'une liste lue dans la base : ChampSQL est l'expression SQL de sa valeur
    /// </summary>
    public class BrowseColumnHeader : BColumnHeader
    {
        public string ChampSQL { get; set; } = "";

        /// <summary>
        /// Largeur ajustée au contenu
        /// </summary>
        public bool AutoGt { get; set; }
    }
}
