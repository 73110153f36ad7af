/*
 * Edits one InfoChamp record in a dialog. LoadData fills two editable lists (reference conversions
 * and texts to remove) from the record's lists, each with one blank trailing row for typing new
 * entries, then sets the separator, column, condition and checkbox controls. Editing the last row
 * of either list appends a fresh blank row. vOk_Click validates, flagging errors with hotspot
 * markers, then writes the values back lowercased, keeping only filled-in rows. The Filtres
 * checkbox decides, through _Affihage, whether the removal list and its delete button are usable.
 */
using AvForm;
using mellaNia.Common;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TemplateObjet;
using TemplateRecord;

namespace Referencier.Parametrages
{
    public partial class FiltreChamp : BrowseForm
    {
        #region property		

		/// <summary>
		/// Error markers raised by vOk_Click; they are closed and nulled before each validation and
		/// when the form closes, so old markers never stay on screen.
		/// </summary>
		VCtrlHotSpot _VCtrlHotSpot1 = null;
		VCtrlHotSpot _VCtrlHotSpot2 = null;
		/// <summary>
		/// Record received by LoadData; its fields and lists are overwritten only when vOk_Click
		/// passes validation.
		/// </summary>
		InfoChamp _InfoChamp;
        #endregion
        public FiltreChamp()
        {
            InitializeComponent();
        }

        private void vAnnulation_Click( object sender, EventArgs e )
        {
            Close();
        }

        private void vInterChamp_CheckedChanged( object sender, EventArgs e )
        {
            if ( vInterChamp.Checked )
                vGroupInterChamp.Enabled = true;
            else
                vGroupInterChamp.Enabled = false;
        }

        private void vFiltre_CheckedChanged( object sender, EventArgs e )
        {
            _Affihage();
        }
        /// <summary>
        /// Reference must be an InfoChamp or the cast throws. The blank row added to each list is
        /// the entry row; vOk_Click drops it because its text fields are empty.
        /// </summary>
        public override void LoadData( object Reference, bool Clone=false, string NamePluginsAddons = "" )
        {
            base.LoadData(Reference);
            _InfoChamp = ( InfoChamp )Reference;
            bFilter.Liste= ( List<InfoFiltre> )AutoObject.StaticClone(_InfoChamp.InfoFiltres);
            bFiltreSupp.Liste= ( List<InfoFiltreSupp> )AutoObject.StaticClone(_InfoChamp.Supprimers);
            bFilter.Liste.Add(new InfoFiltre());
            bFiltreSupp.Liste.Add(new InfoFiltreSupp());
            vColonne.ValueInt = _InfoChamp.IChaColonne;
            vSepChar.Text = _InfoChamp.Caracteres;
            vCondition.Text = _InfoChamp.Condition;
            vInterChamp.Checked = _InfoChamp.InterChamps;
            vFiltre.Checked = _InfoChamp.Filtre;
            bFilter.GeneListeNonThread() ;
            bFiltreSupp.GeneListeNonThread();
            // Run after both lists are built so the removal list's enabled state matches vFiltre.
            _Affihage();
        }

        private void vOk_Click( object sender, EventArgs e )
        {
            if ( _VCtrlHotSpot1 != null )
                _VCtrlHotSpot1.Close();
			_VCtrlHotSpot1 = null;
            if ( _VCtrlHotSpot2 != null )
                _VCtrlHotSpot2.Close();
            _VCtrlHotSpot2 = null;
            bool bErreur = false;
            // Both checks run before returning, so both markers can appear together.
            if (vInterChamp.Checked && vSepChar.Text == "")
            {
                _VCtrlHotSpot1 = new VCtrlHotSpot( vSepChar, 150994945 );
                bErreur = true;
            }
                
            // The removal list always holds its blank entry row, so a count of 1 means no removal
            // text was entered, e.g. one blank item gives Count 1 and fails.
            if (vFiltre.Checked && bFiltreSupp.Items.Count <= 1)
            {
                _VCtrlHotSpot2 = new VCtrlHotSpot(bFiltreSupp, 150994945);
                bErreur = true;
            }
            if ( bErreur )
                return;
            _InfoChamp.IChaColonne = vColonne.ValueInt;
            _InfoChamp.Caracteres = vSepChar.Text.ToLower();
            _InfoChamp.InterChamps = vInterChamp.Checked;
            _InfoChamp.Filtre = vFiltre.Checked;
            _InfoChamp.Condition = vCondition.Text.ToLower();
            // Clearing then refilling keeps only rows where both fields are non-empty; the row
            // objects from bFilter.Liste are added after lowercasing.
            _InfoChamp.InfoFiltres.Clear();
            foreach (InfoFiltre filtre in bFilter.Liste)
            {
                if ( filtre.ChampBrut != "" && filtre.ChampFiltrer != "")
                {
                    filtre.ChampBrut = filtre.ChampBrut.ToLower();
                    filtre.ChampFiltrer = filtre.ChampFiltrer.ToLower();
                    _InfoChamp.InfoFiltres.Add( filtre );
                }
            }   
            // Same rule for removal texts: empty Filtre rows, including the entry row, are
            // skipped.
            _InfoChamp.Supprimers.Clear();
            foreach (InfoFiltreSupp supp in bFiltreSupp.Liste)
            {
                if (supp.Filtre != "")
                {
                    supp.Filtre = supp.Filtre.ToLower();
                    _InfoChamp.Supprimers.Add( supp );
                }
            }          
            _EngOk = true;
            Close();
        }

        private void FiltreChamp_FormClosed( object sender, FormClosedEventArgs e )
        {
            if ( _VCtrlHotSpot1 != null )
                _VCtrlHotSpot1.Close();
            _VCtrlHotSpot1 = null;
            if ( _VCtrlHotSpot2 != null )
                _VCtrlHotSpot2.Close();
            _VCtrlHotSpot2 = null;
        }

        /// <summary>
        /// Column 0 sets ChampBrut, column 1 ChampFiltrer; the edited value is read from
        /// ControlSaisies[0]. A non-empty value in column 1 of the last row appends a new blank
        /// record and an item whose two empty cells are followed by that record.
        /// </summary>
        private void bFilter_ValideEdit( object sender, Listes.EventArgsEdit e )
        {
            switch ( e.Colonne )
            {
                case 0:
                    bFilter.Liste[e.Ligne].ChampBrut = (string)bFilter.ControlSaisies[0].Donnee;
                    break;
                case 1:
                    bFilter.Liste[e.Ligne].ChampFiltrer = (string)bFilter.ControlSaisies[0].Donnee;
                    if (e.Ligne == bFilter.Items.Count-1 && bFilter.Liste[e.Ligne].ChampFiltrer != "")
                    {
                        bFilter.Liste.Add(new InfoFiltre());
                        bFilter.Items.Add(new Listes.BListViewItem(new object[] { "", "", bFilter.Liste[bFilter.Liste.Count - 1] }));
                        bFilter.Invalidate();
                    }                        
                    break;
            }
        }

        /// <summary>
        /// Single-column version of bFilter_ValideEdit: a non-empty value on the last row appends a
        /// new blank entry row.
        /// </summary>
        private void bFiltreSupp_ValideEdit( object sender, Listes.EventArgsEdit e )
        {
            bFiltreSupp.Liste[e.Ligne].Filtre = (string)bFiltreSupp.ControlSaisies[0].Donnee;
            if (e.Ligne == bFiltreSupp.Items.Count - 1 && bFiltreSupp.Liste[e.Ligne].Filtre != "")
            {
                bFiltreSupp.Liste.Add(new InfoFiltreSupp());
                bFiltreSupp.Items.Add(new Listes.BListViewItem(new object[] { "", bFiltreSupp.Liste[bFiltreSupp.Liste.Count - 1] }));
                bFiltreSupp.Invalidate();
            }                        
        }

        private void bFiltreSupp_ApresConstructionListe( object sender, Listes.EventBrowseArgs e )
        {
            _Affihage();
        }

        /// <summary>
        /// Shared by the checkbox handler and the list's after-build event, so the list and vSupp1
        /// always follow vFiltre.
        /// </summary>
        void _Affihage()
        {
            if ( vFiltre.Checked )
            {
                bFiltreSupp.Enabled = true;
                vSupp1.Enabled = true;
            }
            else
            {
                bFiltreSupp.Enabled = false;
                vSupp1.Enabled = false;
            }
        }

        /// <summary>
        /// Whenever vSupp1 becomes enabled while vFiltre is unchecked, it is switched back off,
        /// keeping the delete button disabled with filters off.
        /// </summary>
        private void vSupp1_EnabledChanged( object sender, EventArgs e )
        {
            if ( !vFiltre.Checked && vSupp1.Enabled )
            {
                vSupp1.Enabled = false;;
            }
        }
    }
}
