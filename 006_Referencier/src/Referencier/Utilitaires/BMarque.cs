/*
 * Shows a list of RefMarques in an editable grid, where each row's check box and second column
 * write straight back into that brand's export record (Marque.Actif and
 * Marque.IdentificationDuFournisseur). The row filler puts the RefMarques object in cell 2, and
 * the edit and check-box handlers cast it back from there, so this cell layout must stay the same
 * in all three methods. One hot-spot marker is kept in _VCtrlHotSpot1: each handler and Check
 * close it first, and Check opens a new one when no row is both active and has a supplier
 * identification. RefMagasins is a similar plain holder for store data.
 */
using System;
using System.Collections.Generic;
using Listes;
using System.Windows.Forms;
using AvForm;
using AvForm.VirtualForms;
using logger;

namespace Referencier.Utilitaires
{
    internal class BMarque : BrowseMem<RefMarques>
    {
        /// <summary>
        /// Holds the hot spot opened by a failed Check, and is null when none is open.
        /// </summary>
        private VCtrlHotSpot _VCtrlHotSpot1 = null;

        public BMarque()
        {
            AppelLigneParLigne += new TAppelLigneParLigne(BMarque_AppelLigneParLigne);
            EvCheckBoxChange += new EventHandler<EventArgsCheckBox>(BMarque_EvCheckBoxChange);
            ValideChampSaisie += new PEdit(BMarque_ValideChampSaisie);
        }

        void BMarque_ValideChampSaisie(object sender, EventArgsEdit e)
        {
            // e.Ligne indexes Items, and cell 2 holds the RefMarques that
            // BMarque_AppelLigneParLigne stored there.
            RefMarques DonneDansListe = (RefMarques)Items[e.Ligne].data[2].donnee;

            // Only the column whose Index is 1 is saved, so edits in other columns leave the
            // record unchanged.
            if (Columns[e.Colonne].Index == 1)
            {
                DonneDansListe.Marque.IdentificationDuFournisseur = (string)e.ControlSaisie.Donnee;
            }
            if (_VCtrlHotSpot1 != null)
            {
                _VCtrlHotSpot1.Close();
            }
            _VCtrlHotSpot1 = null;
        }

        void BMarque_EvCheckBoxChange(object sender, EventArgsCheckBox e)
        {
            if (_VCtrlHotSpot1 != null)
            {
                _VCtrlHotSpot1.Close();
            }
            _VCtrlHotSpot1 = null;
            foreach (BListViewItem Ligne in e.Items)
            {
                RefMarques Donnee = (RefMarques)Ligne.data[2].donnee;
                Donnee.Marque.Actif = Ligne.data[0].Check == CheckState.Checked;
            }
        }

        private void BMarque_AppelLigneParLigne(List<RefMarques> Liste, RefMarques DonneeDansListe, BListViewItem Ligne)
        {
            if (_VCtrlHotSpot1 != null)
            {
                _VCtrlHotSpot1.Close();
            }
            _VCtrlHotSpot1 = null;
            // Cell 0 shows the name and carries the check box that mirrors Marque.Actif, and cell
            // 1 shows the supplier identification.
            Ligne.data[0].donnee = DonneeDansListe.Nom;
            if (DonneeDansListe.Marque.Actif)
            {
                Ligne.data[0].Check = CheckState.Checked;
            }
            else
            {
                Ligne.data[0].Check = CheckState.Unchecked;
            }
            Ligne.data[1].donnee = DonneeDansListe.Marque.IdentificationDuFournisseur;
            Ligne.data[2].donnee = DonneeDansListe;
        }

        public bool Check()
        {
            if (_VCtrlHotSpot1 != null)
            {
                _VCtrlHotSpot1.Close();
            }
            _VCtrlHotSpot1 = null;
            bool Result = false;
            foreach (BListViewItem Ligne in Items)
            {
                RefMarques Donnee = (RefMarques)Ligne.data[2].donnee;
                // Example: rows (Actif true, "") and (Actif false, "X") give false, while one row
                // with Actif true and "X" gives true. An empty Items list also gives false.
                if (Donnee.Marque.Actif && Donnee.Marque.IdentificationDuFournisseur != "") { Result = true; }
            }
            if (!Result)
            { 
                // The marker is kept in the field so that the next handler call or Check closes
                // it.
                _VCtrlHotSpot1 = new VCtrlHotSpot(this, 150994945);
            }
           return Result;
        }
    }
    internal class RefMarques
    {
        public string Nom = "";
        public string No_Marque = "";
        /// <summary>
        /// Each instance starts with its own new record, so Marque is not null unless it is
        /// reassigned.
        /// </summary>
        public mellaNia.TacheCron.CronArgsExportEDI.DonneParMarque Marque = new mellaNia.TacheCron.CronArgsExportEDI.DonneParMarque();
    }
    internal class RefMagasins
    {
        public int Code_Magasin;
        public string Nom = "";
        public string Ville = "";
        public string Societe = "";
        public string No_Magasin = "";
        public mellaNia.TacheCron.CronArgsExportEDI.DonneParMagasin Magasin = new mellaNia.TacheCron.CronArgsExportEDI.DonneParMagasin();
    }
}
