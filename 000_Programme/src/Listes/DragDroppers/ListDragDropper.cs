/*
 * Lets the rows of a BListView be reordered by dragging them inside its DataGridView. Assigning
 * ParentListView hooks four grid handlers that share the local rectangle depart. A left press on a
 * row records a small zone around the pointer. Moving outside that zone while the button is held
 * starts a Move drag that carries the selected item. DragOver accepts only BListViewItem data. On
 * drop, the row under the pointer becomes the target: EvAvantSwap is raised, then
 * BListView.Deplacer moves the item there.
 */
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
                // le glisser commence quand la souris s'éloigne, bouton appuyé, de la ligne où elle l'a été
                System.Drawing.Rectangle depart = System.Drawing.Rectangle.Empty;
                g.MouseDown += (s, e) =>
                {
                    // The zone is centred on the press and has the system drag size. For example,
                    // a 4×4 size pressed at (100,50) gives a rectangle at (98,48). A press off the
                    // rows, such as on a header where RowIndex is -1, or a press with another
                    // button clears the zone.
                    depart = e.Button == MouseButtons.Left && g.HitTest(e.X, e.Y).RowIndex >= 0
                        ? new System.Drawing.Rectangle(new System.Drawing.Point(e.X - SystemInformation.DragSize.Width / 2, e.Y - SystemInformation.DragSize.Height / 2), SystemInformation.DragSize)
                        : System.Drawing.Rectangle.Empty;
                };
                g.MouseMove += (s, e) =>
                {
                    // No drag starts until the pointer leaves the zone with the left button held
                    // and a valid selection.
                    if (e.Button != MouseButtons.Left || depart.IsEmpty || depart.Contains(e.X, e.Y) || !value.SelectValide())
                        return;
                    // The zone is cleared first, so one press starts at most one drag.
                    depart = System.Drawing.Rectangle.Empty;
                    g.DoDragDrop(value.Items[value.Selected], DragDropEffects.Move);
                };
                g.DragOver += (s, e) => e.Effect = e.Data.GetDataPresent(typeof(BListViewItem)) ? DragDropEffects.Move : DragDropEffects.None;
                g.DragDrop += (s, e) =>
                {
                    BListViewItem item = (BListViewItem)e.Data.GetData(typeof(BListViewItem));
                    // Drag events give screen coordinates, and HitTest needs client coordinates.
                    System.Drawing.Point p = g.PointToClient(new System.Drawing.Point(e.X, e.Y));
                    int rang = g.HitTest(p.X, p.Y).RowIndex;
                    // A drop is ignored if the item is missing, belongs to another list, lands off
                    // the rows, or lands on its own row.
                    if (item == null || !value.Items.Contains(item) || rang < 0 || rang == value.Items.IndexOf(item))
                        return;
                    EvAvantSwap?.Invoke(this, new SwapEventArgs { Item = item, Index = rang });
                    value.Deplacer(item, rang);
                };
            }
        }
    }
}
