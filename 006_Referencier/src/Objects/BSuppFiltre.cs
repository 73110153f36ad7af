/*
 * Lists InfoFiltreSupp entries, one filter per row, with the entry itself in the second cell. A
 * deletion request names SuppFiltre by type string and passes this browse. SuppFiltre then removes
 * the chosen entries from that browse's Liste.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Listes;

namespace Referencier.Objects
{
    using Common = mellaNia.Common;

    public class BSuppFiltre : BrowseMem<Common.InfoFiltreSupp>
    {
        private IContainer components = null;

        public BSuppFiltre()
        {
            InitializeComponent();
            this.AppelLigneParLigne += new TAppelLigneParLigne(_AppelLigneParLigne);
            this.EventSuppression += new EventData(BSuppFiltre_EventSuppression);
        }

        /// <summary>
        /// The type string must stay the assembly-qualified name of SuppFiltre. This browse is
        /// passed as context so the delete form has a list to change.
        /// </summary>
        void BSuppFiltre_EventSuppression(object sender, BrowseEventDataArgs e)
        {
            this.TypeFormSaisie = "Referencier.Objects.SuppFiltre, Referencier";
            e.BrowseContext = this;
        }
        void _AppelLigneParLigne(List<Common.InfoFiltreSupp> Liste, Common.InfoFiltreSupp DonneeDansListe, BListViewItem Ligne)
        {
            Ligne.data[0].Donnee = DonneeDansListe.Filtre;
            Ligne.data[1].Donnee = DonneeDansListe;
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

    public class SuppFiltre : BrowseDeleteFormTemplate
    {
        private BSuppFiltre _BrowseContext;
        public override void SetBrowseContext(object Data)
        {
            _BrowseContext = (BSuppFiltre)Data;
        }
        /// <summary>
        /// Each selected entry is removed only if it is found in Liste. An emptied list gets one
        /// new blank InfoFiltreSupp, and then WhenFinishCall runs with the browse as sender.
        /// </summary>
        public override void DeleteRecord(object[] reference, object[] Quarantaine, EventHandler WhenFinishCall)
        {
            foreach (Common.InfoFiltreSupp d in reference)
            {
                if (_BrowseContext.Liste.IndexOf(d) >= 0)
                {
                    _BrowseContext.Liste.Remove(d);
                }
            }
            if (_BrowseContext.Liste.Count == 0)
            {
                _BrowseContext.Liste.Add(new Common.InfoFiltreSupp());
            }
            if (WhenFinishCall != null) { WhenFinishCall(_BrowseContext, EventArgs.Empty); }
        }
    }
}
