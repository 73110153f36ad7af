namespace Listes
{
    /// <summary>
    /// Ligne d'une liste : une cellule par colonne, plus une cellule cachée pour la donnée de la ligne
    /// </summary>
    public class BListViewItem
    {
        public readonly BListViewData[] data;

        public BListViewItem(int NbCellules)
        {
            data = new BListViewData[NbCellules];
            for (int i = 0; i < NbCellules; i++)
                data[i] = new BListViewData();
        }
    }
}
