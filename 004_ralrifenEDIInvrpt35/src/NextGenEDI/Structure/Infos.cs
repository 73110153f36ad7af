namespace mellaNia.NextGenEDI.Structure
{
    /// <summary>
    /// Code d'un élément et sa valeur (qualifiant ou donnée d'une colonne)
    /// </summary>
    public class Infos
    {
        public string Code = "";
        public string Valeur = "";

        public Infos() { }
        public Infos(string Code, string Valeur)
        {
            this.Code = Code;
            this.Valeur = Valeur;
        }
    }
}
