using Listes;

namespace Referencier.EDI
{
    /// <summary>
    /// Ordre des colonnes exportées du paramétrage EDI : une ligne par colonne (son libellé),
    /// la clé de la colonne dans la cellule cachée de la ligne
    /// </summary>
    public class BrowseOrdre : BrowseMem<string[]>
    {
        public BrowseOrdre()
        {
            Columns.Add(new BColumnHeader { Text = "Colonnes", Width = 320, AutoTrie = false, ListView = this });
            AppelLigneParLigne += (Liste, Colonne, Ligne) =>
            {
                Ligne.data[0].donnee = Colonne[0];
                Ligne.data[Columns.Count].donnee = Colonne[1];
            };
        }
    }
}
