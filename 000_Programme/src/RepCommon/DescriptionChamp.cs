namespace RepCommon
{
    /// <summary>
    /// Colonne d'une table de la base : son nom, sa taille maximale (0 : sans limite) et, pour un nombre, ses chiffres
    /// et ses décimales (0 : sans limite)
    /// </summary>
    public class DescriptionChamp
    {
        public readonly string Nom;
        public readonly int Taille;
        public readonly int Precision;
        public readonly int Decimales;

        public DescriptionChamp(string Nom, int Taille, int Precision = 0, int Decimales = 0)
        {
            this.Nom = Nom;
            this.Taille = Taille;
            this.Precision = Precision;
            this.Decimales = Decimales;
        }
    }
}
