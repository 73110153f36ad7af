/*
 * Lists in-memory InfoFiltre entries as browse rows, each row showing the raw field and the
 * filtered field and carrying the entry itself. A deletion request names SuppBFiltres by type
 * string and hands over this browse. SuppBFiltres then removes the chosen entries from that
 * browse's Liste.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Listes;

namespace Referencier.Objects
{
    using Common = mellaNia.Common;

    public class BFiltres : BrowseMem<Common.InfoFiltre>
    {
        private IContainer components = null;

        public BFiltres()
        {
            InitializeComponent();
            this.AppelLigneParLigne += new TAppelLigneParLigne(_AppelLigneParLigne);
            this.EventSuppression += new EventData(BFiltres_EventSuppression);
        }

        /// <summary>
        /// Runs when a deletion is requested. The type string must stay the assembly-qualified name
        /// of SuppBFiltres, and passing this browse as context is what gives DeleteRecord a list to
        /// edit.
        /// </summary>
        void BFiltres_EventSuppression(object sender, BrowseEventDataArgs e)
        {
            this.TypeFormSaisie= "Referencier.Objects.SuppBFiltres, Referencier";
            e.BrowseContext = this;
        }
        void _AppelLigneParLigne(List<Common.InfoFiltre> Liste, Common.InfoFiltre DonneeDansListe, BListViewItem Ligne)
        {
            Ligne.data[0].Donnee = DonneeDansListe.ChampBrut;
            Ligne.data[1].Donnee = DonneeDansListe.ChampFiltrer;
            // The third cell holds the InfoFiltre object itself rather than display text, which
            // keeps the entry reachable from its row.
            Ligne.data[2].Donnee = DonneeDansListe;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }

    public class SuppBFiltres:BrowseDeleteFormTemplate
    {
        private BFiltres _BrowseContext;
        public override void SetBrowseContext(object Data)
        {
            _BrowseContext = (BFiltres)Data;
        }
        /// <summary>
        /// Entries not found in Liste are skipped. If nothing is left, one blank InfoFiltre is
        /// added so the list never ends empty, and only then is WhenFinishCall invoked with the
        /// browse as sender.
        /// </summary>
        public override void DeleteRecord(object[] reference, object[] Quarantaine, EventHandler WhenFinishCall)
        {
            foreach (Common.InfoFiltre d in reference)
            {
                if (_BrowseContext.Liste.IndexOf(d) >= 0)
                {
                    _BrowseContext.Liste.Remove(d);
                }
            }
            if (_BrowseContext.Liste.Count == 0)
            {
                _BrowseContext.Liste.Add(new Common.InfoFiltre());
            }
            if (WhenFinishCall != null) { WhenFinishCall(_BrowseContext, EventArgs.Empty); }
        }
    }
}
