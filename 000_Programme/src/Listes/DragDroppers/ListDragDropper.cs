using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Listes.DragDroppers
{
    /// <summary>
    /// Glisser-déposer des lignes d'une liste pour les réordonner ; EvAvantSwap est levé avant le déplacement
    /// </summary>
    public class ListDragDropper : Component
    {
        /// <summary>
        /// Où une ligne peut être déposée
        /// </summary>
        public enum RestrictMode { SameList }

        public event EventHandler<SwapEventArgs> EvAvantSwap;

        public RestrictMode Restriction { get; set; }

        private BListView _ParentListView;

        public BListView ParentListView
        {
            get { return _ParentListView; }
            set
            {
                _ParentListView = value;
                if (value == null)
                    return;
                DataGridView g = value.Grille;
                g.AllowDrop = true;
                g.MouseDown += (s, e) =>
                {
                    DataGridView.HitTestInfo h = g.HitTest(e.X, e.Y);
                    if (e.Button == MouseButtons.Left && h.RowIndex >= 0 && e.Clicks == 1)
                        g.DoDragDrop(value.Items[value.Selected < 0 ? 0 : value.Selected], DragDropEffects.Move);
                };
                g.DragOver += (s, e) => e.Effect = e.Data.GetDataPresent(typeof(BListViewItem)) ? DragDropEffects.Move : DragDropEffects.None;
                g.DragDrop += (s, e) =>
                {
                    BListViewItem item = (BListViewItem)e.Data.GetData(typeof(BListViewItem));
                    System.Drawing.Point p = g.PointToClient(new System.Drawing.Point(e.X, e.Y));
                    int rang = g.HitTest(p.X, p.Y).RowIndex;
                    if (item == null || !value.Items.Contains(item) || rang < 0 || rang == value.Items.IndexOf(item))
                        return;
                    EvAvantSwap?.Invoke(this, new SwapEventArgs { Item = item, Index = rang });
                    value.Deplacer(item, rang);
                };
            }
        }
    }
}
