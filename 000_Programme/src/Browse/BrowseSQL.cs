using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Windows.Forms;
using IOLicence;
using Listes;
using TemplateRecord;

namespace Browse
{
    /// <summary>
    /// Liste des lignes d'une requête : SELECT les ChampSQL des colonnes et SqlChampDeReference FROM SqlAddTable
    /// WHERE SqlAddWhere. Créer et modifier ouvrent la fiche nommée par TypeFormSaisie (RecordMetier) ; supprimer
    /// efface les lignes choisies de la première table de SqlAddTable après confirmation
    /// </summary>
    public class BrowseSQL : BListView
    {
        public string SqlAddTable { get; set; } = "";
        public string SqlAddWhere { get; set; } = "";
        public string SqlChampDeReference { get; set; } = "";
        public string GuidBrowse { get; set; } = "";
        public CSTRights Rights { get; set; }

        public BrowseSQL()
        {
            Grille.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Modifier(s, e); };
        }

        /// <summary>
        /// Clé de la ligne sélectionnée (null : aucune)
        /// </summary>
        public object ChampDeReference
        {
            get { return SelectValide() ? Reference(Items[Selected]) : null; }
        }

        /// <summary>
        /// Relit les lignes dans la base et les affiche
        /// </summary>
        public override void Rafraichir()
        {
            if (SqlAddTable == "")
                return;
            string champs = string.Join(", ", Columns.Select(c => c is BrowseColumnHeader && ((BrowseColumnHeader)c).ChampSQL != "" ? ((BrowseColumnHeader)c).ChampSQL : "NULL"));
            string sql = string.Format("SELECT {0}{1}{2} FROM {3}{4}", champs, champs == "" ? "" : ", ", SqlChampDeReference, SqlAddTable, SqlAddWhere == "" ? "" : " WHERE " + SqlAddWhere);
            BListViewItemCollection lignes = new BListViewItemCollection();
            using (DbConnection c = global::Programme.Programme.NouvelleConnexion())
            using (DbCommand cmd = c.CreateCommand())
            {
                cmd.CommandText = sql;
                using (DbDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                    {
                        BListViewItem ligne = new BListViewItem(Columns.Count + 1);
                        for (int i = 0; i <= Columns.Count; i++)
                            ligne.data[i].donnee = r.IsDBNull(i) ? null : r.GetValue(i);
                        lignes.Add(ligne);
                    }
            }
            Items = lignes;
        }

        /// <summary>
        /// Ouvre la fiche de la ligne (Reference null : création) dans sa fenêtre, puis relit la liste
        /// </summary>
        protected override void OuvrirSaisie(object Reference, object BrowseContext)
        {
            RecordMetier fiche = FormeSaisie() as RecordMetier;
            if (fiche == null)
            {
                base.OuvrirSaisie(Reference, BrowseContext);
                return;
            }
            FenetreRecord f = new FenetreRecord(fiche);
            fiche.Ouvrir(Reference == null ? null : Convert.ToString(Reference), BrowseContext);
            f.ApresParentReactive += (s, e) => { if (f.DialogResult == DialogResult.OK) Rafraichir(); };
            f.ShowOwned(FindForm());
        }

        /// <summary>
        /// Efface les lignes choisies de la première table de SqlAddTable, après confirmation
        /// </summary>
        protected override void Supprimer(object sender, EventArgs e)
        {
            if (FormeSaisie() is BrowseDeleteFormTemplate)
            {
                base.Supprimer(sender, e);
                return;
            }
            List<object> cles = GetMultiSelect().Select(Reference).ToList();
            if (cles.Count == 0 || MessageBox.Show(FindForm(), string.Format("Supprimer {0} ligne(s) ?", cles.Count), "Suppression", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            Effacer(cles);
            Rafraichir();
        }

        /// <summary>
        /// Efface les lignes de ces clés de la première table de SqlAddTable
        /// </summary>
        internal void Effacer(IEnumerable<object> Cles)
        {
            string table = SqlAddTable.Trim().Split(' ')[0];
            string cle = SqlChampDeReference.Substring(SqlChampDeReference.IndexOf('.') + 1);
            using (DbConnection c = global::Programme.Programme.NouvelleConnexion())
                foreach (object k in Cles)
                    using (DbCommand cmd = c.CreateCommand())
                    {
                        cmd.CommandText = string.Format("DELETE FROM {0} WHERE CAST({1} AS text) = @cle", table, cle);
                        DbParameter p = cmd.CreateParameter();
                        p.ParameterName = "cle";
                        p.Value = Convert.ToString(k);
                        cmd.Parameters.Add(p);
                        cmd.ExecuteNonQuery();
                    }
        }
    }
}
