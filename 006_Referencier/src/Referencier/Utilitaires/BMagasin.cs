/*
 * Shows stores in an in-memory list for EDI export. Each row has an active checkbox over the code,
 * name, city and company, plus five editable code columns. Row filling, checkbox changes and cell
 * edits write straight back to the RefMagasins object kept in the hidden cell at index
 * Columns.Count, so the list is the editing surface for those objects. Check validates the list
 * before an export and opens a hot-spot control when nothing usable is set. Every handler closes
 * any open hot spot first, so at most one is shown and it goes away as soon as the user edits.
 */
using AvForm;
using AvForm.VirtualForms;
using LienSGBDM;
using Listes;
using PlugIns;
using System;
using System.Windows.Forms;
using TemplateObjet.FormObjets;
using LoadResources;
using IOLicence.LicenceSGBD.RepNavi;
using Parametre;
using mellaNia;
using ExportationEDI = mellaNia.ExportationEDI;

namespace Referencier.Utilitaires
{
    /// <summary>
    /// Browse d'affichage des magasins
    /// </summary>
    class BMagasin : BrowseMem<RefMagasins>
    {
        /// <summary>
        /// Hot spot opened by Check when validation fails; null when none is shown.
        /// </summary>
        private VCtrlHotSpot _VCtrlHotSpot1;

        public BMagasin()
        {
            AppelLigneParLigne += new TAppelLigneParLigne(BMagasin_AppelLigneParLigne);
            EvCheckBoxChange += new EventHandler<EventArgsCheckBox>(BMagasin_EvCheckBoxChange);
            ValideChampSaisie += new PEdit(BMagasin_ValideChampSaisie);
        }

        void BMagasin_ValideChampSaisie(object sender, EventArgsEdit e)
        {
            // The RefMagasins object sits in the cell just past the last visible column, where
            // BMagasin_AppelLigneParLigne stores it.
            RefMagasins Referent = ((RefMagasins)Items[e.Ligne].data[Columns.Count].donnee);
            BColumnHeader Col = Columns[e.Colonne];
            // Columns 1 to 5 map to the five code fields in the same order
            // BMagasin_AppelLigneParLigne fills them. Column 0 is the checkbox, handled by
            // BMagasin_EvCheckBoxChange, and any other index changes nothing.
            switch (Col.Index)
            {
                case 1: Referent.Magasin.IdentificationDuMagasin = (string)e.ControlSaisie.Donnee; break;
                case 2: Referent.Magasin.CodeInterne_API = (string)e.ControlSaisie.Donnee; break;
                case 3: Referent.Magasin.CodeArticle_ZZZ = (string)e.ControlSaisie.Donnee; break;
                case 4: Referent.Magasin.CodeVte_FG = (string)e.ControlSaisie.Donnee; break;
                case 5: Referent.Magasin.Code_X47 = (string)e.ControlSaisie.Donnee; break;
            }
            if (_VCtrlHotSpot1 != null)
                _VCtrlHotSpot1.Close();
            _VCtrlHotSpot1 = null;
        }

        void BMagasin_EvCheckBoxChange(object sender, EventArgsCheckBox e)
        {
            // Re-reads every row's checkbox rather than only the changed one, so the Actif flag of
            // every listed store matches the list after any change.
            foreach (BListViewItem item in Items)
            {
                RefMagasins Referent = ((RefMagasins)item.data[Columns.Count].donnee);
                Referent.Magasin.Actif = (item.data[0].Check == CheckState.Checked);
            }
            if (_VCtrlHotSpot1 != null)
                _VCtrlHotSpot1.Close();
            _VCtrlHotSpot1 = null;
        }

        void BMagasin_AppelLigneParLigne(System.Collections.Generic.List<RefMagasins> Liste, RefMagasins DonneeDansListe, BListViewItem Ligne)
        {
            Ligne.data[0].donnee = new object[]{ DonneeDansListe.Code_Magasin, DonneeDansListe.Nom, DonneeDansListe.Ville, DonneeDansListe.Societe };
            // When the licence allows one store or fewer, the store is forced active and checked
            // whatever its saved flag says, and Actif = true is written back into the object.
            if (SGBDM.Replicateur.CurrentLicence.Magasins <= 1)
            {
                DonneeDansListe.Magasin.Actif = true;
                Ligne.data[0].Check = CheckState.Checked;
            }
            else
            {
                if (DonneeDansListe.Magasin.Actif)
                    Ligne.data[0].Check = CheckState.Checked;
                else
                    Ligne.data[0].Check = CheckState.Unchecked;
            }
            Ligne.data[1].donnee = DonneeDansListe.Magasin.IdentificationDuMagasin;
            Ligne.data[2].donnee = DonneeDansListe.Magasin.CodeInterne_API;
            Ligne.data[3].donnee = DonneeDansListe.Magasin.CodeArticle_ZZZ;
            Ligne.data[4].donnee = DonneeDansListe.Magasin.CodeVte_FG;
            Ligne.data[5].donnee = DonneeDansListe.Magasin.Code_X47;
            // Links the row to its object so the edit, checkbox and Check handlers can reach it.
            Ligne.data[Columns.Count].donnee = DonneeDansListe;

            if (_VCtrlHotSpot1 != null)
                _VCtrlHotSpot1.Close();
            _VCtrlHotSpot1 = null;
        }


        /// <summary>
        /// Test is never reset, so the result is true if any row qualifies. A row qualifies if it
        /// is active with a non-empty identification. For API it also qualifies if its API or ZZZ
        /// code is set, and for FG if its FG or X47 code is set, even when the store is inactive.
        /// Other export types use only the first test. Example: one inactive store with CodeVte_FG
        /// "12" checked for FG returns true.
        /// </summary>
        public bool Check(ExportationEDI.TypeExportEdit TypeExportEdit)
        {
            if (_VCtrlHotSpot1 != null)
                _VCtrlHotSpot1.Close();
            _VCtrlHotSpot1 = null;

            bool Test = false;

            foreach (BListViewItem item in Items)
            {
                RefMagasins Referent = ((RefMagasins)item.data[Columns.Count].donnee);
                if (Referent.Magasin.Actif && Referent.Magasin.IdentificationDuMagasin != "")
                    Test = true;
                switch (TypeExportEdit)
                {
                    case ExportationEDI.TypeExportEdit.API:
                        if ((Referent.Magasin.CodeInterne_API != ""
                        || Referent.Magasin.CodeArticle_ZZZ != ""))
                        {
                            Test = true;
                        }
                        break;
                    case ExportationEDI.TypeExportEdit.FG:
                        if ((Referent.Magasin.CodeVte_FG != ""
                            || Referent.Magasin.Code_X47 != ""))
                        {
                            Test = true;
                        }
                        break;
                }
            }
            if (!Test)
            {
                // Opens the hot spot over the list with a fixed numeric identifier; it stays until
                // the next handler or Check call closes it.
                _VCtrlHotSpot1 = new VCtrlHotSpot(this, 150994945);
            }
            return Test;
        }
    }
}
