using System.Windows.Forms;

namespace Listes
{
    /// <summary>
    /// Cellule d'une ligne de liste : sa donnée et, pour la première colonne, sa case à cocher
    /// </summary>
    public class BListViewData
    {
        public object donnee;
        public CheckState Check = CheckState.Unchecked;
    }
}
