using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AvForm;

namespace AvTextBox
{
    /// <summary>
    /// Recherche d'une ligne d'une table de la base : on tape son code ou on la choisit dans la liste des lignes
    /// (bouton « ... » ou F4) ; Choix rend sa clé, le libellé de la ligne s'affiche à côté. Requête : clé RefInterne,
    /// code et libellé Table.Champ, FROM Table SQLAddJointure, WHERE SQLAddCondition
    /// </summary>
    public class AvRecherche : UserControl
    {
        private readonly TextBox _Code = new TextBox { Dock = DockStyle.Left, Width = 90 };
        private readonly Button _Liste = new Button { Text = "...", Dock = DockStyle.Left, Width = 24 };
        private readonly Label _Libelle = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true };
        private string _Choix = "";
        private VCtrlHotSpot _Erreur;

        /// <summary>
        /// Une ligne a été trouvée ou choisie
        /// </summary>
        public event EventHandler DataValidated;

        /// <summary>
        /// Le choix a changé
        /// </summary>
        public event EventHandler DataChanged;

        public AvRecherche()
        {
            Controls.AddRange(new Control[] { _Libelle, _Liste, _Code });
            Height = _Code.PreferredHeight;
            _Code.Validated += (s, e) => Valider(_Code.Text);
            _Code.KeyDown += (s, e) => { if (e.KeyCode == Keys.F4) Choisir(); };
            _Liste.Click += (s, e) => Choisir();
        }

        #region Réglages

        public string Table { get; set; } = "";
        public string Champ { get; set; } = "";
        public string RefInterne { get; set; } = "";
        public string SQLAddJointure { get; set; } = "";

        /// <summary>
        /// Condition ajoutée au WHERE (commençant par AND ou non)
        /// </summary>
        public string SQLAddCondition { get; set; } = "";

        public bool Distinct { get; set; }
        public string Titre { get; set; } = "";
        public string Filtre { get; set; } = "";
        public string SqlAddTable { get; set; } = "";
        public string SqlAddWhere { get; set; } = "";
        public string SqlChampDeReference { get; set; } = "";
        public string BaseModifier { get; set; } = "";
        public string GuidBrowse { get; set; } = "";
        public bool PreActiveRechereche { get; set; }
        public string IgnoreRef { get; set; } = "";

        /// <summary>
        /// Taille de la fenêtre de choix (vide : taille ordinaire)
        /// </summary>
        public Size FormSize { get; set; }

        public int MaxLength { get { return _Code.MaxLength; } set { _Code.MaxLength = value; } }

        #endregion

        /// <summary>
        /// Code tapé
        /// </summary>
        public override string Text { get { return _Code.Text; } set { _Code.Text = value; } }

        /// <summary>
        /// Clé de la ligne choisie ("" : aucune) ; la donner affiche son code et son libellé et, si c'est une ligne de
        /// la table, la valide (DataValidated) comme un code tapé
        /// </summary>
        public string Choix
        {
            get { return _Choix; }
            set
            {
                string[] ligne = string.IsNullOrEmpty(value) ? null : Resoudre(value, true);
                Afficher(ligne, value ?? "");
                if (ligne != null)
                    DataValidated?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Vide le choix
        /// </summary>
        public void ResetObject()
        {
            Afficher(null, "");
        }

        /// <summary>
        /// Vrai si le choix est une ligne de la table ; sinon, si Afficher, une bulle d'erreur le signale
        /// </summary>
        public bool CheckMustExist(bool Afficher)
        {
            _Erreur?.Close();
            _Erreur = null;
            bool existe = _Choix != "" && Resoudre(_Choix) != null;
            if (!existe && Afficher)
                _Erreur = new VCtrlHotSpot(_Code, 150994945);
            return existe;
        }

        #region Base

        /// <summary>
        /// Clé, code et libellé lus, et la requête sans sa sélection : "FROM … WHERE …"
        /// </summary>
        protected virtual string[] Requete()
        {
            string condition = (SQLAddCondition ?? "").Trim();
            if (condition != "" && !condition.StartsWith("AND ", StringComparison.OrdinalIgnoreCase))
                condition = "AND " + condition;
            string champ = Table + "." + Champ;
            return new[] { RefInterne, champ, champ, string.Format("FROM {0} {1} WHERE TRUE {2}", Table, SQLAddJointure, condition) };
        }

        /// <summary>
        /// Ligne dont le code (sans tenir compte de la casse) ou la clé est Texte : {clé, code, libellé}, null si aucune ;
        /// le code tapé l'emporte sur une clé égale, sauf si ParCle (une clé donnée par le programme)
        /// </summary>
        public string[] Resoudre(string Texte, bool ParCle = false)
        {
            string[] r = Requete();
            if (r == null || string.IsNullOrWhiteSpace(Texte))
                return null;
            string t = Texte.Trim();
            List<string[]> lignes = Lire(string.Format("AND (lower(CAST({0} AS text)) = lower(@t) OR CAST({1} AS text) = @t)", r[1], r[0]), t);
            return lignes.FirstOrDefault(l => ParCle ? l[0] == t : string.Equals(l[1], t, StringComparison.OrdinalIgnoreCase)) ?? lignes.FirstOrDefault();
        }

        /// <summary>
        /// Lignes proposées : {clé, code, libellé}, par libellé
        /// </summary>
        public List<string[]> Lignes()
        {
            return Requete() == null ? new List<string[]>() : Lire("ORDER BY 3", null);
        }

        private List<string[]> Lire(string Suite, string Texte)
        {
            string[] r = Requete();
            List<string[]> lignes = new List<string[]>();
            using (DbConnection c = global::Programme.Programme.NouvelleConnexion())
            using (DbCommand cmd = c.CreateCommand())
            {
                cmd.CommandText = string.Format("SELECT {0} CAST({1} AS text), CAST({2} AS text), CAST({3} AS text) {4} {5}", Distinct ? "DISTINCT" : "", r[0], r[1], r[2], r[3], Suite);
                if (Texte != null)
                {
                    DbParameter p = cmd.CreateParameter();
                    p.ParameterName = "t";
                    p.Value = Texte;
                    cmd.Parameters.Add(p);
                }
                using (DbDataReader l = cmd.ExecuteReader())
                    while (l.Read())
                        lignes.Add(new[] { l.IsDBNull(0) ? "" : l.GetString(0), l.IsDBNull(1) ? "" : l.GetString(1), l.IsDBNull(2) ? "" : l.GetString(2) });
            }
            return lignes;
        }

        #endregion

        /// <summary>
        /// Cherche la ligne du code tapé (ou prend Ligne, choisie dans la liste) : trouvée, elle devient le choix
        /// (DataValidated) ; sinon le choix est vidé
        /// </summary>
        internal void Valider(string Texte, string[] Ligne = null)
        {
            string ancien = _Choix;
            string[] ligne = Ligne ?? Resoudre(Texte);
            Afficher(ligne, "");
            if (ligne == null)
                _Code.Text = Texte;
            if (ligne != null)
                DataValidated?.Invoke(this, EventArgs.Empty);
            if (ancien != _Choix)
                DataChanged?.Invoke(this, EventArgs.Empty);
        }

        private void Afficher(string[] Ligne, string ChoixSansLigne)
        {
            _Erreur?.Close();
            _Erreur = null;
            _Choix = Ligne == null ? ChoixSansLigne : Ligne[0];
            _Code.Text = Ligne == null ? ChoixSansLigne : Ligne[1];
            _Libelle.Text = Ligne == null ? "" : Ligne[2];
        }

        /// <summary>
        /// Fenêtre de choix parmi les lignes de la table, filtrées par le texte tapé
        /// </summary>
        private void Choisir()
        {
            using (Form f = new Form { Text = Titre == "" ? "Recherche" : Titre, Size = FormSize.IsEmpty ? new Size(420, 360) : FormSize, StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false })
            {
                ListView l = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };
                l.Columns.Add("Code", 100);
                l.Columns.Add("Libellé", 260);
                TextBox filtre = new TextBox { Dock = DockStyle.Top, Text = _Code.Text };
                List<string[]> lignes = Lignes();
                Action remplir = () =>
                {
                    l.Items.Clear();
                    foreach (string[] ligne in lignes)
                        if (filtre.Text == "" || (ligne[1] + " " + ligne[2]).IndexOf(filtre.Text, StringComparison.OrdinalIgnoreCase) >= 0)
                            l.Items.Add(new ListViewItem(new[] { ligne[1], ligne[2] }) { Tag = ligne });
                };
                filtre.TextChanged += (s, e) => remplir();
                l.ItemActivate += (s, e) => f.DialogResult = DialogResult.OK;
                Button ok = new Button { Text = "Ok", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                f.Controls.AddRange(new Control[] { l, filtre, ok });
                f.AcceptButton = ok;
                remplir();
                if (f.ShowDialog(FindForm()) != DialogResult.OK || l.SelectedItems.Count == 0)
                    return;
                Valider("", (string[])l.SelectedItems[0].Tag);
            }
        }
    }
}
