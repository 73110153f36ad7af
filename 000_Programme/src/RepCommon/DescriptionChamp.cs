namespace RepCommon
{
    /// <summary>
    /// Colonne d'une table de la base : son nom et sa taille maximale (0 : sans limite)
    /// </summary>
    public class DescriptionChamp
    {
        public readonly string Nom;
        public readonly int Taille;

        public DescriptionChamp(string Nom, int Taille)
        {
            this.Nom = Nom;
            this.Taille = Taille;
        }
    }
}
