/*
 * Lists the saved mailings in a details view and opens an editing form for each one. Charger reads
 * every mailing through MetierFiltreMailing.Liste inside SGBDM.Action and refills the list,
 * tagging each item with its MetierMailing. A double-click or Modifier opens the selected mailing,
 * and Créer opens a new unsaved one. Ouvrir builds a non-modal form whose SMS tab and voucher tab
 * share a single MetierFiltreMailing; saving from it reloads this list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using LienSGBDM;
using LoadResources;
using piu_GestionStock.Metier.Client;

namespace Mailing
{
    /// <summary>
    /// Liste des mailings (table mailing) : en créer, en modifier. La fiche d'un mailing réunit le texte de ses SMS
    /// (SaisieSMS) et ses bons de remise (GenerationBon), liés à son IMetierFiltreMailing
    /// </summary>
    public class ListePublipostage : VForm
    {
        /// <summary>
        /// MultiSelect is off, so Modifier sees at most one selected item; HideSelection is off, so
        /// the selection stays visible while a button has focus.
        /// </summary>
        private readonly ListView _Liste = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
        /// <summary>
        /// Replaced as a whole on each Charger.
        /// </summary>
        private List<MetierMailing> _Mailings = new List<MetierMailing>();

        public ListePublipostage()
        {
            Text = LoadPack.Translate("Publipostage / Mailing");
            ClientSize = new Size(640, 400);
            _Liste.Columns.Add(LoadPack.Translate("N°"), 60);
            _Liste.Columns.Add(LoadPack.Translate("Libellé"), 220);
            _Liste.Columns.Add(LoadPack.Translate("Texte du SMS"), 340);
            _Liste.DoubleClick += (s, e) => Modifier();
            FlowLayoutPanel boutons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
            Button creer = new Button { Text = LoadPack.Translate("Créer"), Width = 100 };
            // The new mailing keeps NoMailing at 0, so its first save inserts a row.
            creer.Click += (s, e) => Ouvrir(new MetierMailing { Libelle = LoadPack.Translate("Nouveau mailing") });
            Button modifier = new Button { Text = LoadPack.Translate("Modifier"), Width = 100 };
            modifier.Click += (s, e) => Modifier();
            boutons.Controls.AddRange(new Control[] { creer, modifier });
            // The fill list is added before the bottom panel, so the panel takes its strip first
            // and the list fills the rest.
            Controls.Add(_Liste);
            Controls.Add(boutons);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Charger();
        }

        /// <summary>
        /// Relit les mailings enregistrés
        /// </summary>
        internal void Charger()
        {
            // The first delegate reads the rows through the context; the second updates the list,
            // which is cleared only at that point.
            SGBDM.Action(this, c => _Mailings = MetierFiltreMailing.Liste(c), c =>
            {
                _Liste.Items.Clear();
                foreach (MetierMailing m in _Mailings)
                    _Liste.Items.Add(new ListViewItem(new[] { m.NoMailing.ToString(), m.Libelle, m.SmsMessage }) { Tag = m });
            });
        }

        private void Modifier()
        {
            // Does nothing when no row is selected.
            if (_Liste.SelectedItems.Count == 1)
                Ouvrir((MetierMailing)_Liste.SelectedItems[0].Tag);
        }

        /// <summary>
        /// Ouvre la fiche d'un mailing : libellé, texte des SMS et envoi, bons de remise ; Enregistrer contrôle les bons
        /// puis sauvegarde
        /// </summary>
        internal Form Ouvrir(MetierMailing Mailing)
        {
            // This single object is handed to both tabs, so the SMS text and the voucher settings
            // act on the same MetierMailing.
            MetierFiltreMailing metier = new MetierFiltreMailing(Mailing);
            VForm fiche = new VForm { Text = LoadPack.StringFormat("Mailing : {0}", Mailing.Libelle), ClientSize = new Size(880, 680) };
            TextBox libelle = new TextBox { Text = Mailing.Libelle, Location = new Point(80, 8), Width = 400 };
            Button enregistrer = new Button { Text = LoadPack.Translate("Enregistrer"), Location = new Point(500, 6), Width = 120 };
            Panel haut = new Panel { Dock = DockStyle.Top, Height = 36 };
            haut.Controls.AddRange(new Control[] { new Label { Text = LoadPack.Translate("Libellé"), Location = new Point(8, 11), Width = 70 }, libelle, enregistrer });
            SaisieSMS saisie = new SaisieSMS { Dock = DockStyle.Fill };
            GenerationBon bons = new GenerationBon { Dock = DockStyle.Fill };
            TabControl onglets = new TabControl { Dock = DockStyle.Fill };
            onglets.TabPages.Add(new TabPage(LoadPack.Translate("SMS")));
            onglets.TabPages.Add(new TabPage(LoadPack.Translate("Bons de remise")));
            onglets.TabPages[0].Controls.Add(saisie);
            onglets.TabPages[1].Controls.Add(bons);
            fiche.Controls.Add(onglets);
            fiche.Controls.Add(haut);
            // Edits write straight into the MetierMailing shown in the list, so the object changes
            // before Enregistrer is clicked.
            libelle.TextChanged += (s, e) => Mailing.Libelle = libelle.Text;
            saisie.MetierFiltreMailing = metier;
            bons.SetMailingParams(metier);
            bons.RefreshBonUi();
            enregistrer.Click += (s, e) =>
            {
                // If the voucher check fails, nothing is saved. After a save, Charger refreshes
                // the list, so a new mailing appears with its number.
                if (bons.CheckData())
                    SGBDM.Action(fiche, c => metier.Sauvegarde(c), c => Charger());
            };
            // The SMS tab loads its data only once the form itself loads.
            fiche.Load += (s, e) => saisie.SaisieSMS_Load();
            // Shown with this form as owner but non-modal, so Ouvrir returns at once.
            fiche.Show(this);
            return fiche;
        }
    }
}
