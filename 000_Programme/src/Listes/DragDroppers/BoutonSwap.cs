/*
 * Two stacked buttons move the selected row of the attached list up or down by one place. A click
 * turns into a target rank, the current selection plus or minus one. Nothing happens when Liste is
 * unset, the selection is not valid, or the target falls outside the rows. Otherwise EvAvantSwap
 * is raised with the row and its target rank, and then Liste.Deplacer moves the row.
 */
using System;
using System.Windows.Forms;

namespace Listes.DragDroppers
{
    /// <summary>
    /// Boutons monter / descendre la ligne choisie d'une liste ; EvAvantSwap est levé avant le déplacement
    /// </summary>
    public class BoutonSwap : UserControl
    {
        private readonly Button _Monter = new Button { Text = "▲", Dock = DockStyle.Top, Height = 24 };
        private readonly Button _Descendre = new Button { Text = "▼", Dock = DockStyle.Top, Height = 24 };

        public event EventHandler<SwapEventArgs> EvAvantSwap;

        public BListView Liste { get; set; }

        public BoutonSwap()
        {
            // Down is added before up because docking starts from the last control added, so ▲
            // ends up above ▼.
            Controls.AddRange(new Control[] { _Descendre, _Monter });
            _Monter.Click += (s, e) => Deplacer(-1);
            _Descendre.Click += (s, e) => Deplacer(1);
        }

        private void Deplacer(int Sens)
        {
            if (Liste == null || !Liste.SelectValide())
                return;
            // For example, with row 0 selected, ▲ gives rank -1 and the click is ignored.
            int rang = Liste.Selected + Sens;
            if (rang < 0 || rang >= Liste.Items.Count)
                return;
            BListViewItem item = Liste.Items[Liste.Selected];
            // The event comes before the move, so handlers still see the row at its old place.
            EvAvantSwap?.Invoke(this, new SwapEventArgs { Item = item, Index = rang });
            Liste.Deplacer(item, rang);
        }
    }
}
