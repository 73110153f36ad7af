using System.Windows.Forms;

namespace Listes
{
    /// <summary>
    /// Cellule d'une ligne de liste : sa donnée, son apparence et, pour la première colonne, sa case à cocher
    /// </summary>
    public class BListViewData
    {
        public object donnee;
        public CheckState Check = CheckState.Unchecked;

        /// <summary>
        /// Style de la cellule : son rang dans BListView.StyleCase
        /// </summary>
        public int Apparence;

        public object Donnee { get { return donnee; } set { donnee = value; } }

        public object Donnees { get { return donnee; } set { donnee = value; } }
    }
}
