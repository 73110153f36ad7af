/*
 * Event handlers for the import form. Tab changes and the two browse controls refresh the display,
 * and the buttons start an import of a given kind. One button opens a coefficient calculator whose
 * result is read back when it closes. The calculator gets _Values1 back on each opening, so
 * choices accepted earlier carry over. Client import runs only after a licence check.
 */
using System;
using System.Windows.Forms;
using LienSGBDM.Attributs;
using LienSGBDM;
using LienSGBDM.Enumerations;
using AvControl;
using AvForm;
using AvTextBox;
using LoadResources;
using Listes;
using Mouvements.Utilitaires;
using PlugIns;
using mellaNia.Common;

namespace Referencier.Importateur
{
	#region Public Class: InterfaceImportation
	public partial class InterfaceImportation : VForm
	{
		#region Private Void vTabControl1_SelectedIndexChanged(object sender, EventArgs e)

		private void vTabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			this._ControlAffichage();
		}

		#endregion

		#region Private Void avMultiMagPrix_BrowseGenerated(object sender, System.EventArgs e)

		private void avMultiMagPrix_BrowseGenerated(object sender, System.EventArgs e)
		{
			this._ControlAffichage();
		}
		#endregion

		#region Private Void avMultiMagModele_BrowseGenerated(object sender, System.EventArgs e)

		private void avMultiMagModele_BrowseGenerated(object sender, System.EventArgs e)
		{
			this._ControlAffichage();
		}
		#endregion

		#region Private Void vButton3_Click(object sender, System.EventArgs e)

		private void vButton3_Click(object sender, System.EventArgs e)
		{
			CalCulCoef l_Frm = new CalCulCoef();
			// The result is read in CalCulCoef_ApresParentReactive3, not after ShowOwned returns,
			// so the handler must be attached before the form is shown.
			l_Frm.ApresParentReactive += new System.EventHandler(this.CalCulCoef_ApresParentReactive3);
			// Passing the values saved from the last accepted run restores the calculator's
			// previous state.
			l_Frm.SetValues(_Values1);
			l_Frm.ShowOwned(FindForm());

		}
		#endregion

		#region Private Void CalCulCoef_ApresParentReactive3(object sender, System.EventArgs e)

		private void CalCulCoef_ApresParentReactive3(object sender, System.EventArgs e)
		{
			CalCulCoef l_Frm = (CalCulCoef)sender;
			// Only an OK result changes the coefficient and the saved values; any other result
			// keeps the previous ones.
			if (l_Frm.DialogResult == DialogResult.OK)
			{
				vCoef_PaTra.Value = l_Frm.Coef;
				// GetValues also fills _TagValeurs1 through its out parameter, so both fields are
				// updated together.
				_Values1 = l_Frm.GetValues(out _TagValeurs1);
			}

		}

		#endregion

		#region Private Void vBSolde_Click(object sender, EventArgs e)

		private void vBSolde_Click(object sender, EventArgs e)
		{
			_Importation(TImp.Solde);
		}

		#endregion

		#region Private Void vDescription_Click(object sender, EventArgs e)

		private void vDescription_Click(object sender, EventArgs e)
		{
			_Importation(TImp.Description);
		}
		#endregion

		private void vImpClient_Click(object sender, EventArgs e)
		{
			// Without the "ImpClient" specific in the current licence, a translated message is
			// shown and nothing is imported.
			if (SGBDM.Replicateur.CurrentLicence.ContainsAllSpecifics(new string[] { "ImpClient" }))
				_Importation(TImp.Client);
			else
				MessageBox.Show(FindForm(), LoadPack.Translate("Votre licence ne vous permet pas d'importer les clients.\nContacter le service commercial."), LoadPack.Translate("Licence"));
		}

		#region protected override void Dispose(bool disposing)

		protected override void Dispose(bool disposing)
		{
			// Clean up any resources being used.
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion
	}
	#endregion
}
