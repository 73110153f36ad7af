using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Windows.Forms;
using AvForm;

namespace AvControl
{
    /// <summary>
    /// Choix de plusieurs magasins (table magasin) par des cases à cocher
    /// </summary>
    public class AvMultiMag : UserControl
    {
        private readonly CheckedListBox _Magasins = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private VCtrlHotSpot _Erreur;
        private bool _Lu;

        public AvMultiMag()
        {
            Controls.Add(_Magasins);
            _Magasins.ItemCheck += (s, e) => { _Erreur?.Close(); _Erreur = null; };
        }

        /// <summary>
        /// Contrôle lié dont le choix restreint les magasins (non employé : null)
        /// </summary>
        public object LiaisonFiltre { get; set; }

        /// <summary>
        /// Un magasin : sa clé et son nom
        /// </summary>
        private class Magasin
        {
            public string No;
            public string Nom;
            public override string ToString() { return Nom; }
        }

        /// <summary>
        /// Lit les magasins dans la base (une fois)
        /// </summary>
        private void Lire()
        {
            if (_Lu)
                return;
            _Lu = true;
            try
            {
                LireMagasins();
            }
            finally
            {
                BrowseGenerated?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// La liste des magasins vient d'être lue
        /// </summary>
        public event EventHandler BrowseGenerated;

        private void LireMagasins()
        {
            using (DbConnection c = global::Programme.Programme.NouvelleConnexion())
            using (DbCommand cmd = c.CreateCommand())
            {
                cmd.CommandText = "SELECT CAST(no_magasin AS text), CAST(code_magasin AS text) || ' ' || coalesce(nom, '') FROM magasin ORDER BY code_magasin, nom";
                using (DbDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                        _Magasins.Items.Add(new Magasin { No = r.GetString(0), Nom = r.GetString(1) });
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignMode)
                Lire();
        }

        /// <summary>
        /// Coche ces magasins (clés)
        /// </summary>
        public void IncludeListMags(List<string> Magasins)
        {
            Lire();
            for (int i = 0; i < _Magasins.Items.Count; i++)
                _Magasins.SetItemChecked(i, Magasins.Contains(((Magasin)_Magasins.Items[i]).No));
        }

        /// <summary>
        /// Clés des magasins cochés
        /// </summary>
        public List<string> GetListMags()
        {
            return _Magasins.CheckedItems.Cast<Magasin>().Select(m => m.No).ToList();
        }

        /// <summary>
        /// Vrai si la saisie est en erreur (aucun magasin coché) ; Afficher : une bulle le signale
        /// </summary>
        public bool ControlSaisie(bool Afficher)
        {
            _Erreur?.Close();
            _Erreur = null;
            bool erreur = _Magasins.CheckedItems.Count == 0;
            if (erreur && Afficher)
                _Erreur = new VCtrlHotSpot(this, 150994945);
            return erreur;
        }
    }
}
