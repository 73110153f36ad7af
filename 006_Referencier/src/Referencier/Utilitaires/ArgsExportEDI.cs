/*
 * Settings control for the EDI export task. LoadFromString reads the XML into _Options, fills the
 * inputs, and lists every brand and store from the database, each paired with its saved settings
 * or an empty entry. SaveToString first validates format, supplier number, brands and stores; if
 * anything fails it returns an empty string and leaves _Options unchanged. Otherwise it copies the
 * inputs back and keeps only the active brands and stores before serializing. SaveToString writes
 * into _Options, so LoadFromString must run first.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AvControl;
using AvForm;
using LoadResources;
using Listes;
using mellaNia.ExportationEDI;
using mellaNia.TacheCron;
using Npgsql;
using RepGestionBase.Utilitaire.TacheCron;
using TemplateObjet;
using VegaControl;

namespace Referencier.Utilitaires
{
    /// <summary>
    /// Paramétrage de la tâche « Exportation EDI » : format, destination, identifiants, marques et magasins exportés
    /// </summary>
    public class ArgsExportEDI : VUserControl, ICronConfControl
    {
        /// <summary>
        /// Null until LoadFromString runs; SaveToString writes into it.
        /// </summary>
        private CronArgsExportEDI _Options;
        /// <summary>
        /// Error marker currently shown. It is closed and cleared at the start of every save.
        /// </summary>
        private VCtrlHotSpot _VCtrlHotSpot1;

        private readonly ComboBox avTypeExport = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 260, FormattingEnabled = true };
        private readonly FTPConfigurator ftpConfigurator1 = new FTPConfigurator { Width = 840 };
        private readonly TextBox vEmailAddress = new TextBox { Width = 300 };
        private readonly TextBox vEmailSubject = new TextBox { Width = 300 };
        private readonly TextBox vEmetteur = new TextBox { Width = 150 };
        private readonly TextBox vDestinataire = new TextBox { Width = 150 };
        private readonly TextBox vNo_Fournisseur = new TextBox { Width = 100 };
        /// <summary>
        /// Number of days exported, from 0 to 3650; a stored XJouDebut outside that range makes the
        /// Value setter throw on load.
        /// </summary>
        private readonly NumericUpDown vXJouDebut = new NumericUpDown { Maximum = 3650, Width = 70 };
        private readonly CheckBox vMessageEdi = new CheckBox { Text = "Fichier dans le corps du courriel".Translate(), AutoSize = true };
        private readonly CheckBox vRetourAlaLigne = new CheckBox { Text = "Un segment par ligne".Translate(), AutoSize = true };
        private readonly CheckBox vSansBuffer = new CheckBox { Text = "Sans fichier tampon".Translate(), AutoSize = true };
        private readonly CheckBox vOneInsert = new CheckBox { Text = "Ventes insérées depuis la dernière exécution".Translate(), AutoSize = true };
        private readonly BMarque bMarque = new BMarque { Height = 150, Dock = DockStyle.Fill };
        private readonly BMagasin bMagasin = new BMagasin { Height = 150, Dock = DockStyle.Fill };

        public ArgsExportEDI()
        {
            // API et FG désignent des familles de codes magasin, pas des formats exportables
            avTypeExport.Items.AddRange(Enum.GetValues(typeof(TypeExportEdit)).Cast<object>()
                .Where(t => (TypeExportEdit)t != TypeExportEdit.API && (TypeExportEdit)t != TypeExportEdit.FG).ToArray());
            // Only the displayed text changes: items and SelectedItem stay TypeExportEdit values,
            // which lets LoadFromString select by value and SaveToString cast back.
            avTypeExport.Format += (s, e) => e.Value = ((TypeExportEdit)e.ListItem).ReturnDescription();
            // Per brand: a checkbox column and an editable supplier identification.
            bMarque.Columns.Add(new BColumnHeader { Text = "Marque".Translate(), Width = 200, CheckBox = true });
            bMarque.Columns.Add(new BColumnHeader { Text = "Identification du fournisseur".Translate(), Width = 200, ColonneEdit = true });
            // Per store: a checkbox column followed by five editable code columns.
            bMagasin.Columns.Add(new BColumnHeader { Text = "Magasin".Translate(), Width = 250, CheckBox = true });
            foreach (string c in new[] { "Identification du magasin", "Code interne API", "Code article ZZZ", "Code vente FG", "Code X47" })
                bMagasin.Columns.Add(new BColumnHeader { Text = c.Translate(), Width = 120, ColonneEdit = true });

            // The top panel has a fixed height of 190; the lists fill the rest.
            FlowLayoutPanel haut = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 190 };
            haut.Controls.AddRange(new Control[] {
                new Label { Text = "Format".Translate(), AutoSize = true }, avTypeExport, ftpConfigurator1,
                new Label { Text = "Courriels (;)".Translate(), AutoSize = true }, vEmailAddress,
                new Label { Text = "Sujet".Translate(), AutoSize = true }, vEmailSubject,
                new Label { Text = "Émetteur".Translate(), AutoSize = true }, vEmetteur,
                new Label { Text = "Destinataire".Translate(), AutoSize = true }, vDestinataire,
                new Label { Text = "N° fournisseur".Translate(), AutoSize = true }, vNo_Fournisseur,
                new Label { Text = "Jours exportés".Translate(), AutoSize = true }, vXJouDebut,
                vMessageEdi, vRetourAlaLigne, vSansBuffer, vOneInsert });
            // Two columns side by side, split 40 / 60 between brands and stores.
            TableLayoutPanel listes = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 1 };
            listes.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40));
            listes.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60));
            listes.Controls.Add(bMarque, 0, 0);
            listes.Controls.Add(bMagasin, 1, 0);
            // haut is added after listes, so it is docked first and takes the top strip, and
            // listes fills what remains. Swapping the two Adds would place the filled list under
            // the top panel.
            Controls.Add(listes);
            Controls.Add(haut);
        }

        #region ICronConfControl Membres

        public void LoadFromString(string XML)
        {
            // Both an empty string and a null load result fall back to default options.
            _Options = XML != "" ? SerializableXml<CronArgsExportEDI>.LoadFromXML(XML) : null;
            if (_Options == null)
            {
                _Options = new CronArgsExportEDI();
            }
            avTypeExport.SelectedItem = _Options.TypeExportEdit;
            ftpConfigurator1.URL = _Options.URL;
            vEmailAddress.Text = _Options.EmailAddress;
            vEmailSubject.Text = _Options.EmailSubject;
            vEmetteur.Text = _Options.IdentificationDeLEmetteur;
            vDestinataire.Text = _Options.IdentificationDuDestinataire;
            vNo_Fournisseur.Text = _Options.No_Fournisseur;
            vXJouDebut.Value = _Options.XJouDebut;
            vMessageEdi.Checked = _Options.MessageEdi;
            vRetourAlaLigne.Checked = _Options.RetourAlaLigne;
            vSansBuffer.Checked = _Options.SansBuffer;
            vOneInsert.Checked = _Options.OneInsert;

            // Marques et magasins de la base, avec leurs données déjà paramétrées
            bMarque.Liste.Clear();
            bMagasin.Liste.Clear();
            using (NpgsqlConnection c = Programme.Programme.NouvelleConnexion())
            {
                // no_marque is cast to text to match the string No_Marque, and the coalesce means
                // GetString never meets a null name.
                using (NpgsqlDataReader r = new NpgsqlCommand("select no_marque::text, coalesce(nom, '') from marque order by nom", c).ExecuteReader())
                {
                    while (r.Read())
                    {
                        RefMarques m = new RefMarques { No_Marque = r.GetString(0), Nom = r.GetString(1) };
                        // Each brand is paired with its saved settings by number, or gets a new
                        // empty entry. Saved brands that no longer exist in the database are not
                        // listed, and so they are dropped at the next save.
                        m.Marque = _Options.Marques.FirstOrDefault(d => d.No_Marque == m.No_Marque) ?? new CronArgsExportEDI.DonneParMarque { No_Marque = m.No_Marque };
                        bMarque.Liste.Add(m);
                    }
                }
                using (NpgsqlDataReader r = new NpgsqlCommand("select m.no_magasin, coalesce(m.nom, ''), coalesce(m.ville, ''), coalesce(s.nom, '') " +
                    "from magasin as m left join societe as s using(no_societe) order by m.no_magasin", c).ExecuteReader())
                {
                    while (r.Read())
                    {
                        // The store number is read as a 64-bit value. Its text form is the key
                        // matched against the saved DonneParMagasin entries.
                        RefMagasins m = new RefMagasins { Code_Magasin = (int)r.GetInt64(0), No_Magasin = r.GetInt64(0).ToString(), Nom = r.GetString(1), Ville = r.GetString(2), Societe = r.GetString(3) };
                        m.Magasin = _Options.Magasins.FirstOrDefault(d => d.No_Magasin == m.No_Magasin) ?? new CronArgsExportEDI.DonneParMagasin { No_Magasin = m.No_Magasin };
                        bMagasin.Liste.Add(m);
                    }
                }
            }
            // Both lists are generated only after their Liste collections have been filled.
            bMarque.GeneListeNonThread();
            bMagasin.GeneListeNonThread();
        }

        public void PostData(string NoProfil)
        {
        }

        public string SaveToString()
        {
            if (_VCtrlHotSpot1 != null)
            {
                _VCtrlHotSpot1.Close();
            }
            _VCtrlHotSpot1 = null;
            // Each check sets Erreur instead of returning, so all the checks run in a single pass.
            bool Erreur = false;
            if (avTypeExport.SelectedItem == null)
            {
                _VCtrlHotSpot1 = new VCtrlHotSpot(avTypeExport, 150994945);
                Erreur = true;
            }
            if (vNo_Fournisseur.Text.Trim() == "")
            {
                _VCtrlHotSpot1 = new VCtrlHotSpot(vNo_Fournisseur, 150994945);
                Erreur = true;
            }
            if (!bMarque.Check())
            {
                Erreur = true;
            }
            // The store check depends on the chosen format, so it is skipped when no format is
            // selected; the first check has already flagged that case.
            if (avTypeExport.SelectedItem != null && !bMagasin.Check((TypeExportEdit)avTypeExport.SelectedItem))
            {
                Erreur = true;
            }
            // On any error, nothing is copied into _Options and an empty string is returned.
            if (Erreur) { return ""; }

            _Options.TypeExportEdit = (TypeExportEdit)avTypeExport.SelectedItem;
            _Options.URL = ftpConfigurator1.URL;
            _Options.EmailAddress = vEmailAddress.Text;
            _Options.EmailSubject = vEmailSubject.Text;
            _Options.IdentificationDeLEmetteur = vEmetteur.Text;
            _Options.IdentificationDuDestinataire = vDestinataire.Text;
            _Options.No_Fournisseur = vNo_Fournisseur.Text;
            _Options.XJouDebut = (int)vXJouDebut.Value;
            _Options.MessageEdi = vMessageEdi.Checked;
            _Options.RetourAlaLigne = vRetourAlaLigne.Checked;
            _Options.SansBuffer = vSansBuffer.Checked;
            _Options.OneInsert = vOneInsert.Checked;
            // Only active entries are saved. Settings typed for an inactive brand or store are
            // discarded.
            _Options.Marques = bMarque.Liste.Select(m => m.Marque).Where(m => m.Actif).ToList();
            _Options.Magasins = bMagasin.Liste.Select(m => m.Magasin).Where(m => m.Actif).ToList();
            return _Options.ToXml();
        }

        #endregion
    }
}
