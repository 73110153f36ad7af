using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Listes
{
    /// <summary>
    /// Liste à colonnes : case à cocher sur la première colonne, saisie dans les colonnes éditables
    /// </summary>
    public class BListView : UserControl
    {
        public delegate void PEdit(object sender, EventArgsEdit e);

        public readonly List<BColumnHeader> Columns = new List<BColumnHeader>();
        public List<BListViewItem> Items = new List<BListViewItem>();

        /// <summary>
        /// Une cellule a été saisie
        /// </summary>
        public event PEdit ValideChampSaisie;

        /// <summary>
        /// Des cases ont été cochées ou décochées
        /// </summary>
        public event EventHandler<EventArgsCheckBox> EvCheckBoxChange;

        internal readonly DataGridView Grille = new DataGridView
        {
            Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.CellSelect
        };

        public BListView()
        {
            Controls.Add(Grille);
            Grille.CellValueChanged += Grille_CellValueChanged;
            Grille.CurrentCellDirtyStateChanged += (s, e) => { if (Grille.CurrentCell is DataGridViewCheckBoxCell) Grille.CommitEdit(DataGridViewDataErrorContexts.Commit); };
        }

        /// <summary>
        /// Affiche les lignes : la grille a une colonne de cases puis une colonne par BColumnHeader
        /// </summary>
        protected void Afficher()
        {
            Grille.CellValueChanged -= Grille_CellValueChanged;
            Grille.Columns.Clear();
            Grille.Columns.Add(new DataGridViewCheckBoxColumn { Width = 24 });
            for (int i = 0; i < Columns.Count; i++)
            {
                Columns[i].Index = i;
                Grille.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = Columns[i].Text, Width = Columns[i].Width, ReadOnly = !Columns[i].Editable });
            }
            foreach (BListViewItem item in Items)
            {
                object[] valeurs = new object[Columns.Count + 1];
                valeurs[0] = item.data[0].Check == CheckState.Checked;
                for (int i = 0; i < Columns.Count; i++)
                {
                    object d = item.data[i].donnee;
                    valeurs[i + 1] = d is object[] ? string.Join(" ", ((object[])d).Select(o => Convert.ToString(o))) : Convert.ToString(d);
                }
                Grille.Rows.Add(valeurs);
            }
            Grille.CellValueChanged += Grille_CellValueChanged;
        }

        private void Grille_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            BListViewItem item = Items[e.RowIndex];
            object valeur = Grille.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            if (e.ColumnIndex == 0)
            {
                item.data[0].Check = true.Equals(valeur) ? CheckState.Checked : CheckState.Unchecked;
                EvCheckBoxChange?.Invoke(this, new EventArgsCheckBox { Items = { item } });
                return;
            }
            item.data[e.ColumnIndex - 1].donnee = Convert.ToString(valeur);
            ValideChampSaisie?.Invoke(this, new EventArgsEdit { Ligne = e.RowIndex, Colonne = e.ColumnIndex - 1, ControlSaisie = new ControlSaisie { Donnee = Convert.ToString(valeur) } });
        }
    }
}
