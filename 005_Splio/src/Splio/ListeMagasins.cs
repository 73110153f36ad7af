using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Npgsql;

namespace Splio
{
    /// <summary>
    /// Magasins de la base à cocher : les numéros (no_magasin) des magasins traités par une tâche Splio
    /// </summary>
    public class ListeMagasins : CheckedListBox
    {
        private class Magasin
        {
            public string No_Magasin;
            public string Libelle;
            public override string ToString() { return Libelle; }
        }

        public ListeMagasins()
        {
            CheckOnClick = true;
            Width = 300;
            Height = 150;
        }

        /// <summary>
        /// Remplit la liste avec les magasins de la base, cochés s'ils sont dans Choisis
        /// </summary>
        public void Charger(List<string> Choisis)
        {
            Items.Clear();
            using (NpgsqlConnection c = Programme.Programme.NouvelleConnexion())
            using (NpgsqlDataReader r = new NpgsqlCommand("select no_magasin::text, code_magasin || ' ' || coalesce(nom, '') from magasin order by code_magasin", c).ExecuteReader())
                while (r.Read())
                    Items.Add(new Magasin { No_Magasin = r.GetString(0), Libelle = r.GetString(1) }, Choisis.Contains(r.GetString(0)));
        }

        /// <summary>
        /// Numéros des magasins cochés
        /// </summary>
        public List<string> Choisis
        {
            get { return CheckedItems.Cast<Magasin>().Select(m => m.No_Magasin).ToList(); }
        }
    }
}
