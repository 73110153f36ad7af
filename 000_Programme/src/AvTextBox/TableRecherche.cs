using System;

namespace AvTextBox
{
    /// <summary>
    /// Table lue par une recherche AvRechFile : sa clé, sa colonne de libellé et sa colonne de code (la clé si absente)
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TableRecherche : Attribute
    {
        public readonly string Table;
        public readonly string Cle;
        public readonly string Libelle;
        public readonly string Code;

        public TableRecherche(string Table, string Cle, string Libelle, string Code = null)
        {
            this.Table = Table;
            this.Cle = Cle;
            this.Libelle = Libelle;
            this.Code = Code ?? Cle;
        }
    }
}
