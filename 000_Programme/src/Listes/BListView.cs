using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using RepCommon;

namespace Listes
{
    /// <summary>
    /// Liste à colonnes : case à cocher sur les colonnes qui en demandent une, saisie dans les colonnes éditables par
    /// le contrôle de saisie de la colonne (ControlSaisies[TypeSaisie], posé sur la cellule), lignes en arbre
    /// </summary>
    public class BListView : UserControl, IDonneeTransform
    {
        public delegate void PEdit(object sender, EventArgsEdit e);

        public delegate void PSelectedIndexChanged(object sender, EventArgs e);

        public readonly List<BColumnHeader> Columns = new List<BColumnHeader>();
        private BListViewItemCollection _Items = new BListViewItemCollection();

        /// <summary>
        /// Lignes de la liste ; en donner de nouvelles les affiche
        /// </summary>
        public BListViewItemCollection Items
        {
            get { return _Items; }
            set
            {
                _Items = value ?? new BListViewItemCollection();
                Afficher();
            }
        }

        /// <summary>
        /// Contrôles de saisie des cellules : 0 est la zone de texte, les listes ajoutent les leurs
        /// </summary>
        public readonly List<ControlSaisie> ControlSaisies = new List<ControlSaisie> { new EditBoxSaisie() };

        /// <summary>
        /// Styles de cellules proposés par la liste (BListViewData.Apparence)
        /// </summary>
        public readonly BStyles StyleCase = new BStyles();

        #region Événements

        /// <summary>
        /// Une cellule a été saisie (avant ValideChampSaisie, la valeur est dans le contrôle de saisie)
        /// </summary>
        public event PEdit ValideEdit;

        /// <summary>
        /// Une cellule a été saisie : e.ControlSaisie porte la valeur, écrite ensuite dans la cellule
        /// </summary>
        public event PEdit ValideChampSaisie;

        /// <summary>
        /// Une saisie va commencer sur la ligne (la colonne peut y changer de TypeSaisie)
        /// </summary>
        public event PEdit CanEditLine;

        /// <summary>
        /// Une saisie va commencer : e.Valide = false la refuse
        /// </summary>
        public event PEdit EvColonneEdit;

        /// <summary>
        /// Des cases ont été cochées ou décochées
        /// </summary>
        public event EventHandler<EventArgsCheckBox> EvCheckBoxChange;

        public event PSelectedIndexChanged SelectedIndexChanged;

        /// <summary>
        /// Les lignes viennent d'être affichées
        /// </summary>
        public event EventBrowse ApresConstructionListe;

        public event EventData EventCreation;
        public event EventData EventModification;
        public event EventData EventSuppression;

        #endregion

        #region Apparence (réglée par les concepteurs)

        public Color BackColor_ligne1 { get; set; } = SystemColors.Window;
        public Color BackColor_ligne2 { get; set; } = SystemColors.Window;
        public Color ForeColor_ligne1 { get; set; } = SystemColors.WindowText;
        public Color ForeColor_ligne2 { get; set; } = SystemColors.WindowText;
        public Color ColorDisable { get; set; }
        public Color ColorFondTotal { get; set; }
        public Color ColorGrille { get; set; }
        public Color ColorPreSelectFond { get; set; }
        public Color ColorSelectContour { get; set; }
        public Color ColorSelectFond { get; set; }
        public Color ColorTotal { get; set; }
        public int TailleHeader { get; set; }
        public int Tailleligne { get; set; }
        public int TailleSupHeader { get; set; }
        public bool HeaderCliquable { get; set; } = true;
        public bool ColumnMove { get; set; }
        public bool Metro { get; set; }
        public bool SaisieBox { get; set; }
        public bool ActiveLecture { get; set; }
        public bool MonoLecture { get; set; }
        public bool FenetrePop { get; set; }
        public bool Quarantaine { get; set; }
        public int SelectNiveauTree { get; set; }
        public ImageList SmallImageList { get; set; }
        public readonly List<BColumnHeader> ColonnesRecherche = new List<BColumnHeader>();

        /// <summary>
        /// Colonne qui porte l'arbre (ses lignes filles y sont décalées)
        /// </summary>
        public BColumnHeader TreeColumn { get; set; }

        #endregion

        internal readonly DataGridView Grille = new DataGridView
        {
            Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, AllowUserToResizeRows = false, MultiSelect = true
        };

        /// <summary>
        /// Colonne de la liste de chaque colonne de la grille (et si c'est sa case à cocher)
        /// </summary>
        private readonly List<KeyValuePair<BColumnHeader, bool>> _ColonnesGrille = new List<KeyValuePair<BColumnHeader, bool>>();


        public BListView()
        {
            Controls.Add(Grille);
            Grille.CellValueChanged += Grille_CellValueChanged;
            Grille.CurrentCellDirtyStateChanged += (s, e) => { if (Grille.CurrentCell is DataGridViewCheckBoxCell) Grille.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            Grille.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0 && e.ColumnIndex >= 0) Saisir(e.RowIndex, e.ColumnIndex); };
            Grille.CellClick += Grille_CellClick;
            // un clic dans la grille est un clic sur la liste
            Grille.CellClick += (s, e) => { if (e.RowIndex >= 0) OnClick(EventArgs.Empty); };
            Grille.CellMouseEnter += (s, e) => { PreSelect = LigneDe(e.RowIndex); PreColSelect = e.ColumnIndex < 0 ? -1 : _ColonnesGrille[e.ColumnIndex].Key.Index; };
            Grille.SelectionChanged += (s, e) => SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            // sous Mono, un clic ne donne pas le clavier à la grille (flèches, F2)
            Grille.MouseDown += (s, e) => Grille.Focus();
            // F2 : saisie de la cellule choisie, sinon de la première cellule de sa ligne qui s'ouvre à la saisie
            Grille.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.F2 && Grille.CurrentCell != null && !Saisir(Grille.CurrentCell.RowIndex, Grille.CurrentCell.ColumnIndex))
                    Enumerable.Range(0, Grille.ColumnCount).Any(c => Saisir(Grille.CurrentCell.RowIndex, c));
            };
            foreach (ControlSaisie c in ControlSaisies)
                Brancher(c);
        }

        /// <summary>
        /// Partie de la liste où s'affichent les lignes
        /// </summary>
        public Control PanelPrincipal { get { return Grille; } }

        /// <summary>
        /// Ligne sous la souris (-1 : aucune)
        /// </summary>
        public int PreSelect { get; private set; } = -1;

        /// <summary>
        /// Colonne sous la souris (-1 : aucune)
        /// </summary>
        public int PreColSelect { get; private set; } = -1;

        /// <summary>
        /// Colonne en saisie (-1 : aucune)
        /// </summary>
        public int ColSelect { get; set; } = -1;

        /// <summary>
        /// Rang dans Items de la ligne sélectionnée (-1 : aucune)
        /// </summary>
        private int SelectionCourante
        {
            get { return Grille.CurrentRow == null ? -1 : LigneDe(Grille.CurrentRow.Index); }
        }

        /// <summary>
        /// Vrai si une ligne est sélectionnée
        /// </summary>
        public bool SelectValide()
        {
            return Selected >= 0;
        }

        /// <summary>
        /// Lignes sélectionnées
        /// </summary>
        public List<BListViewItem> GetMultiSelect()
        {
            return Grille.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index).Select(r => (BListViewItem)r.Tag).ToList();
        }

        /// <summary>
        /// Choisit la ligne de ce rang dans Items
        /// </summary>
        public int Selected
        {
            get { return SelectionCourante; }
            set
            {
                DataGridViewRow r = value < 0 || value >= Items.Count ? null : Grille.Rows.Cast<DataGridViewRow>().FirstOrDefault(l => l.Tag == Items[value]);
                DataGridViewColumn col = Grille.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Visible);
                if (r != null && col != null)
                    Grille.CurrentCell = r.Cells[col.Index];
            }
        }

        public bool MultiSelect { get { return Grille.MultiSelect; } set { Grille.MultiSelect = value; } }

        /// <summary>
        /// Suspend l'affichage pendant la mise à jour des lignes
        /// </summary>
        public void BeginUpdate()
        {
            Grille.SuspendLayout();
        }

        /// <summary>
        /// Réaffiche les lignes mises à jour
        /// </summary>
        public void EndUpdate()
        {
            Grille.ResumeLayout();
            Afficher();
        }

        /// <summary>
        /// Réaffiche les lignes
        /// </summary>
        public void ControlMono()
        {
            Afficher();
        }

        /// <summary>
        /// Déplace la ligne au rang donné (si elle est encore dans la liste) et la choisit
        /// </summary>
        public void Deplacer(BListViewItem Item, int Rang)
        {
            if (!Items.Remove(Item))
                return;
            Items.Insert(Math.Min(Rang, Items.Count), Item);
            Afficher();
            Selected = Items.IndexOf(Item);
        }

        /// <summary>
        /// Ligne de la liste affichée à ce rang de la grille
        /// </summary>
        private BListViewItem Ligne(int RangGrille)
        {
            return (BListViewItem)Grille.Rows[RangGrille].Tag;
        }

        private int LigneDe(int RangGrille)
        {
            return RangGrille < 0 || RangGrille >= Grille.Rows.Count ? -1 : Items.IndexOf(Ligne(RangGrille));
        }

        #region Affichage

        /// <summary>
        /// Affiche les lignes : une colonne de grille par BColumnHeader, précédée d'une case si la colonne en a une
        /// (la première colonne de la liste en a toujours une)
        /// </summary>
        protected internal void Afficher()
        {
            AnnuleSaisie();
            // la ligne choisie et le défilement sont gardés d'un affichage à l'autre
            BListViewItem choisie = Grille.CurrentRow?.Tag as BListViewItem;
            int haut = Grille.FirstDisplayedScrollingRowIndex;
            Grille.CellValueChanged -= Grille_CellValueChanged;
            Grille.Rows.Clear();
            Grille.Columns.Clear();
            _ColonnesGrille.Clear();
            for (int i = 0; i < Columns.Count; i++)
            {
                BColumnHeader c = Columns[i];
                c.Index = c.PosIndex = i;
                c.ListView = this;
                if (c.CheckBox)
                {
                    Grille.Columns.Add(new DataGridViewCheckBoxColumn { Width = 24, Visible = !c.Cachee });
                    _ColonnesGrille.Add(new KeyValuePair<BColumnHeader, bool>(c, true));
                }
                DataGridViewTextBoxColumn t = new DataGridViewTextBoxColumn { HeaderText = c.Text, Width = c.Width, ReadOnly = true, Visible = !c.Cachee };
                t.SortMode = c.AutoTrie && HeaderCliquable ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
                t.DefaultCellStyle.Alignment = (DataGridViewContentAlignment)(int)c.ColAlign;
                t.ToolTipText = c.InfoToolTip;
                Grille.Columns.Add(t);
                _ColonnesGrille.Add(new KeyValuePair<BColumnHeader, bool>(c, false));
            }
            foreach (BListViewItem item in Items.Where(i => i.Visible))
            {
                int r = Grille.Rows.Add(Valeurs(item));
                Grille.Rows[r].Tag = item;
                AppliquerStyles(Grille.Rows[r], item);
            }
            Grille.CellValueChanged += Grille_CellValueChanged;
            if (choisie != null && Items.Contains(choisie))
                Selected = Items.IndexOf(choisie);
            if (haut >= 0 && haut < Grille.Rows.Count)
                Grille.FirstDisplayedScrollingRowIndex = haut;
            ApresConstructionListe?.Invoke(this, new EventBrowseArgs());
        }

        /// <summary>
        /// Réécrit les cellules sans reconstruire la grille, qui garde sa ligne choisie et son défilement (la
        /// reconstruction ne les rend pas sous Mono) ; des lignes ajoutées, ôtées ou masquées la font réafficher
        /// </summary>
        private void ReecrireCellules()
        {
            if (!Items.Where(i => i.Visible).SequenceEqual(Grille.Rows.Cast<DataGridViewRow>().Select(r => r.Tag as BListViewItem)))
            {
                Afficher();
                return;
            }
            AnnuleSaisie();
            Grille.CellValueChanged -= Grille_CellValueChanged;
            foreach (DataGridViewRow r in Grille.Rows)
            {
                r.SetValues(Valeurs((BListViewItem)r.Tag));
                AppliquerStyles(r, (BListViewItem)r.Tag);
            }
            Grille.CellValueChanged += Grille_CellValueChanged;
        }

        private object[] Valeurs(BListViewItem Item)
        {
            return _ColonnesGrille.Select(k => k.Value ? (object)(Item.data[k.Key.Index].Check == CheckState.Checked) : Texte(Item, k.Key)).ToArray();
        }

        /// <summary>
        /// Une liste affichée pour la première fois montre ses colonnes et ses lignes telles qu'elles sont alors (les
        /// cases cochées après leur construction comprises)
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Afficher();
        }

                /// <summary>
        /// Texte d'une cellule : par procStyle s'il y en a un, les valeurs d'un tableau séparées d'espaces, mis en forme
        /// </summary>
        private string Texte(BListViewItem Item, BColumnHeader Colonne)
        {
            object d = Item.data[Colonne.Index].donnee;
            string s;
            if (Colonne.procStyle != null)
                s = d == null ? "" : Colonne.procStyle(null, this, d as object[] ?? new[] { d });
            else if (d is object[])
                s = string.Join(" ", ((object[])d).Select(o => Convert.ToString(o)));
            else
                s = Convert.ToString(d);
            s = MiseEnForme(s ?? "", Colonne.FormatChamp);
            if (Colonne == TreeColumn)
                s = new string(' ', 4 * Item.Niveau) + (Items.Any(i => i.Node == Item) ? (Item.Ferme ? "+ " : "- ") : "") + s;
            return s;
        }

        private static string MiseEnForme(string s, ColumnCasing Format)
        {
            switch (Format)
            {
                case ColumnCasing.maj:
                case ColumnCasing.Majuscule:
                    return s.ToUpper();
                case ColumnCasing.NoneAccentUpp:
                    return new string(s.Normalize(NormalizationForm.FormD).Where(ch => CharUnicodeInfo.GetUnicodeCategory(ch) != UnicodeCategory.NonSpacingMark).ToArray()).ToUpper();
                case ColumnCasing.Monetaire:
                    decimal m;
                    return decimal.TryParse(s, out m) ? m.ToString("n2") : s;
            }
            return s;
        }

        private void AppliquerStyles(DataGridViewRow Ligne, BListViewItem Item)
        {
            bool paire = Ligne.Index % 2 == 0;
            Ligne.DefaultCellStyle.BackColor = paire ? BackColor_ligne1 : BackColor_ligne2;
            Ligne.DefaultCellStyle.ForeColor = paire ? ForeColor_ligne1 : ForeColor_ligne2;
            for (int g = 0; g < _ColonnesGrille.Count; g++)
            {
                int a = Item.data[_ColonnesGrille[g].Key.Index].Apparence;
                BStyle st = a >= 0 && a < StyleCase.Count ? StyleCase[a] : null;
                if (st == null || st.EcritureStyleDefaut)
                    continue;
                DataGridViewCellStyle cs = Ligne.Cells[g].Style;
                cs.BackColor = st.BackColor;
                cs.ForeColor = st.ForeColor;
                if (st.Font != null)
                    cs.Font = st.Font;
            }
        }

        /// <summary>
        /// Un clic sur la cellule de l'arbre d'une ligne qui a des filles les replie ou les déplie
        /// </summary>
        private void Grille_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || TreeColumn == null || _ColonnesGrille[e.ColumnIndex].Key != TreeColumn)
                return;
            BListViewItem item = Ligne(e.RowIndex);
            if (!Items.Any(i => i.Node == item))
                return;
            item.Ferme = !item.Ferme;
            Afficher();
        }

        #endregion

        #region Saisie

        private ControlSaisie _Saisie;
        private EventArgsEdit _SaisieEnCours;

        private void Brancher(ControlSaisie c)
        {
            c.FinSaisie += (s, valide) => { if (valide) ValiderSaisie(); else AnnuleSaisie(); };
        }

        /// <summary>
        /// Commence la saisie d'une cellule : le contrôle de saisie de la colonne est posé sur elle (faux : la cellule ne
        /// s'ouvre pas à la saisie)
        /// </summary>
        private bool Saisir(int RangGrille, int ColonneGrille)
        {
            BColumnHeader col = _ColonnesGrille[ColonneGrille].Key;
            if (!col.ColonneEdit || _ColonnesGrille[ColonneGrille].Value)
                return false;
            AnnuleSaisie();
            BListViewItem item = Ligne(RangGrille);
            EventArgsEdit e = new EventArgsEdit { Ligne = Items.IndexOf(item), Colonne = col.Index, Column = col, Valide = true };
            CanEditLine?.Invoke(this, e);
            EvColonneEdit?.Invoke(this, e);
            if (!e.Valide)
                return false;
            ControlSaisie c = ControlSaisies[col.TypeSaisie];
            if (!c.EstBranche)
            {
                Brancher(c);
                c.EstBranche = true;
            }
            c.Donnee = item.data[col.Index].donnee;
            e.ControlSaisie = c;
            _Saisie = c;
            _SaisieEnCours = e;
            ColSelect = col.Index;
            Rectangle r = Grille.GetCellDisplayRectangle(ColonneGrille, RangGrille, false);
            c.Bounds = c.DefBounds(new Rectangle(r.X, r.Y, Math.Max(r.Width, c.TailleMin), Math.Max(r.Height, c.MinimumSize.Height)));
            Grille.Controls.Add(c);
            c.Visible = true;
            c.BringToFront();
            c.SelectEdit(col, e.Ligne);
            return true;
        }

        /// <summary>
        /// Valide la saisie en cours : ValideEdit, ValideChampSaisie, puis la valeur est écrite dans la cellule
        /// </summary>
        private void ValiderSaisie()
        {
            ControlSaisie c = _Saisie;
            EventArgsEdit e = _SaisieEnCours;
            if (c == null || !c.OnValidating())
                return;
            _Saisie = null;
            ValideEdit?.Invoke(this, e);
            ValideChampSaisie?.Invoke(this, e);
            Items[e.Ligne].data[e.Colonne].donnee = c.Donnee;
            Retirer(c);
            ReecrireCellules();
        }

        /// <summary>
        /// Abandonne la saisie en cours
        /// </summary>
        public void AnnuleSaisie()
        {
            ControlSaisie c = _Saisie;
            _Saisie = null;
            if (c != null)
                Retirer(c);
            ColSelect = -1;
        }

        private void Retirer(ControlSaisie c)
        {
            c.Visible = false;
            Grille.Controls.Remove(c);
            Grille.Focus();
        }

        #endregion

        #region Boutons et fenêtre de saisie

        /// <summary>
        /// Fenêtre de saisie ou de suppression des lignes ("Espace.Type, Assembly")
        /// </summary>
        public string TypeFormSaisie { get; set; } = "";

        private Button _BCreer, _BModifier, _BSupprimer, _BSelect, _BClone;

        public Button BCreer { get { return _BCreer; } set { _BCreer = Relier(_BCreer, value, Creer); } }
        public Button BModifier { get { return _BModifier; } set { _BModifier = Relier(_BModifier, value, Modifier); } }
        public Button BSupprimer { get { return _BSupprimer; } set { _BSupprimer = Relier(_BSupprimer, value, Supprimer); } }
        public Button BSelect { get { return _BSelect; } set { _BSelect = value; } }
        public Button BClone { get { return _BClone; } set { _BClone = value; } }

        private Button Relier(Button Ancien, Button Nouveau, EventHandler Action)
        {
            if (Ancien != null)
                Ancien.Click -= Action;
            if (Nouveau != null)
                Nouveau.Click += Action;
            return Nouveau;
        }

        /// <summary>
        /// Donnée de la ligne (cellule cachée après les colonnes)
        /// </summary>
        protected object Reference(BListViewItem Ligne)
        {
            return Ligne.data[Columns.Count].donnee;
        }

        protected void Creer(object sender, EventArgs e)
        {
            BrowseEventDataArgs a = new BrowseEventDataArgs();
            EventCreation?.Invoke(this, a);
            OuvrirSaisie(null, a.BrowseContext);
        }

        protected void Modifier(object sender, EventArgs e)
        {
            if (!SelectValide())
                return;
            BrowseEventDataArgs a = new BrowseEventDataArgs();
            EventModification?.Invoke(this, a);
            OuvrirSaisie(Reference(Items[Selected]), a.BrowseContext);
        }

        /// <summary>
        /// Supprime les lignes sélectionnées par la fenêtre de suppression (BrowseDeleteFormTemplate) de TypeFormSaisie
        /// </summary>
        protected virtual void Supprimer(object sender, EventArgs e)
        {
            List<BListViewItem> lignes = GetMultiSelect();
            if (lignes.Count == 0)
                return;
            BrowseEventDataArgs a = new BrowseEventDataArgs();
            EventSuppression?.Invoke(this, a);
            BrowseDeleteFormTemplate f = FormeSaisie() as BrowseDeleteFormTemplate;
            if (f == null)
                return;
            f.SetBrowseContext(a.BrowseContext);
            f.DeleteRecord(lignes.Select(Reference).ToArray(), null, (s, x) => Rafraichir());
        }

        /// <summary>
        /// Ouvre la fenêtre de saisie d'une ligne (Reference null : création)
        /// </summary>
        protected virtual void OuvrirSaisie(object Reference, object BrowseContext)
        {
            TemplateRecord.BrowseForm f = FormeSaisie() as TemplateRecord.BrowseForm;
            if (f == null)
                return;
            f.LoadData(Reference);
            f.ApresParentReactive += (s, e) => Rafraichir();
            f.ShowOwned(FindForm());
        }

        /// <summary>
        /// Instance de la fenêtre nommée par TypeFormSaisie
        /// </summary>
        protected object FormeSaisie()
        {
            Type t = TypeFormSaisie == "" ? null : global::Programme.Programme.TrouverType(TypeFormSaisie);
            return t == null ? null : Activator.CreateInstance(t);
        }

        /// <summary>
        /// Relit et réaffiche les lignes
        /// </summary>
        public virtual void Rafraichir()
        {
            Afficher();
        }

        #endregion

        private void Grille_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || !_ColonnesGrille[e.ColumnIndex].Value)
                return;
            BListViewItem item = Ligne(e.RowIndex);
            BColumnHeader col = _ColonnesGrille[e.ColumnIndex].Key;
            item.data[col.Index].Check = true.Equals(Grille.Rows[e.RowIndex].Cells[e.ColumnIndex].Value) ? CheckState.Checked : CheckState.Unchecked;
            EvCheckBoxChange?.Invoke(this, new EventArgsCheckBox { Items = { item } });
        }
    }
}
