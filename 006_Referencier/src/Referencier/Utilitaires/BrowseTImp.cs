/*
 * Lists import file types in an in-memory list for the automatic import task. Each row has a
 * checkbox column holding the import type's description and an editable file-type column. The
 * constructor builds both columns in code. Outside design mode, when the licence has the
 * OBSERVATOIRE option, it also registers a dark-gray cell style. The control handler hides import
 * types that have no description for the current culture. The row handler writes the description,
 * the file type and the ImportFile itself into the row, the last in a hidden third cell.
 */
using AvControl;
using System.Collections.Generic;
using Parametre;
using LienSGBDM;
using IOLicence;
using IOLicence.LicenceSGBD.RepNavi;
using Listes;
using System.Drawing;
using static mellaNia.TacheCron.CronArgsImportation;
using LoadResources;
using System.Windows.Forms;
using TemplateObjet;
using TemplateObjet.FormObjets;
using RepCommon.Browser.Items;
using mellaNia.Imports;

namespace Referencier.Utilitaires{
	/// <summary>
	/// Browse d'affichage des types d'importation
	/// </summary>
	public class BrowseTImp : BrowseMem<mellaNia.TacheCron.CronArgsImportation.ImportFile>{

        BColumnHeader bColumnHeader1;
        BColumnHeader bColumnHeader2;
        /// <summary>
        /// Index of the gray style in StyleCase; -1 means it was never registered, and the row
        /// handler checks this before applying it.
        /// </summary>
        int _IndexStyleGray = -1;

        public BrowseTImp()
        {
            this.AppelLigneParLigne += new TAppelLigneParLigne(BrowseTImp_AppelLigneParLigne);
            ControleLigneParLigne += new TControleLigneParLigne(BrowseTImp_ControleLigneParLigne);
            // Skipped in design mode, so the designer never queries SGBDM.Replicateur for the
            // licence.
            if (!Parametre.Params.DesignMode
                && SGBDM.Replicateur.CurrentLicence.HaveOption(IOLicenceOptions.OBSERVATOIRE))
            {
                // StyleCase.Add returns the position the new style takes, and rows refer to the
                // style by that index.
                BStyle bsc = new BStyle(this);
                bsc.EcritureStyleDefaut = false;
                bsc.FixFont = false;
                bsc.ForeColor = Color.DarkGray;
                _IndexStyleGray = StyleCase.Add(bsc);
            }

            // Both columns use the same 8.25 pt font. PosIndex 0 and 1 set their order, and only
            // this first column shows a checkbox.
            bColumnHeader1 = new BColumnHeader();
            // bColumnHeader1
            this.bColumnHeader1.CheckBox = true;
            this.bColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader1.IconPackImg = null;
            this.bColumnHeader1.ListView = this;
            this.bColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader1.PosIndex = 0;
            this.bColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.Text = LoadPack.Translate("Types importations");
            this.bColumnHeader1.Width = 100;

            bColumnHeader2 = new BColumnHeader();
            // bColumnHeader2
            this.bColumnHeader2.CheckBox = false;
            this.bColumnHeader2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader2.IconPackImg = null;
            this.bColumnHeader2.ListView = this;
            this.bColumnHeader2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader2.PosIndex = 1;
            this.bColumnHeader2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.Text = LoadPack.Translate("Types de fichier");
            this.bColumnHeader2.Width = 100;
            // Lets the file type be edited in place, unlike the import type column.
            this.bColumnHeader2.ColonneEdit = true;
            // The order here matches data[0] and data[1] in the row handler. With two columns,
            // data[2] is the hidden slot at Columns.Count that holds the ImportFile.
            this.Columns.AddRange(new BColumnHeader[]{ bColumnHeader1, bColumnHeader2 });
		}

        /// <summary>
        /// Row filter: when the culture-specific description lookup yields an empty string, the row
        /// is hidden. Any other result shows it.
        /// </summary>
        private void BrowseTImp_ControleLigneParLigne(List<ImportFile> Liste, ImportFile DonneeDansListe, ref bool AfficherLigne)
        {
            string FormatImport = EnumDescription.ReturnDescriptionIfExists(LoadPack.CurrentCulture, DonneeDansListe.TImp);
            if (FormatImport != "")
                AfficherLigne = true;
            else
                AfficherLigne = false;
        }

        private void BrowseTImp_AppelLigneParLigne(List<ImportFile> Liste, ImportFile DonneeDansListe, BListViewItem Ligne)
        {
            // The displayed label comes from ReturnDescription without a culture argument, a
            // different call from the one the filter uses.
            Ligne.data[0].donnee = EnumDescription.ReturnDescription(DonneeDansListe.TImp);
            Ligne.data[1].donnee = DonneeDansListe.TypeFile;
            Ligne.data[2].donnee = DonneeDansListe;
            if (_IndexStyleGray >= 0
                && (long)mellaNia.Common.TImp.NombreDeCodesGMAPAdaptes == (long)DonneeDansListe.TImp
                && !SGBDM.Replicateur.CurrentLicence.HaveOption(IOLicenceOptions.OBSERVATOIRE))
            {
                Ligne.data[0].Apparence = _IndexStyleGray;
                Ligne.data[1].Apparence = _IndexStyleGray;
                Ligne.data[2].Apparence = _IndexStyleGray;
            }
        }
    }
}
