namespace Parametre
{
    /// <summary>
    /// Comportement local de l'utilisateur : noms donnés aux niveaux et aux catégories de la nomenclature
    /// </summary>
    public class ComportementLocal
    {
        public string Niveau1 = "Niveau 1";
        public string Niveau2 = "Niveau 2";
        public string Niveau3 = "Niveau 3";
        public string Niveau4 = "Niveau 4";
        public string Categorie1 = "Catégorie 1";
        public string Categorie2 = "Catégorie 2";
        public string Categorie3 = "Catégorie 3";
        public string Categorie4 = "Catégorie 4";
        public readonly ThemeUtilisateur Theme = new ThemeUtilisateur();
    }
}
