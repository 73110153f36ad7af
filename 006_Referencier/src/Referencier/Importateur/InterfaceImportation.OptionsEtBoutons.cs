/*
 * Handles the follow-up steps of the import window and sets which input controls are enabled from
 * stored options. After a model import, flags on the model object can ask for reference-table
 * editors to open. Each editor's closing re-enters _ApresTraitementIModeleNew with the same
 * treatment, so the flags are used up one at a time before the save step runs in a background
 * treatment. Choosing a referencier parameter loads its stored import options and brand data in
 * the background. The completion handler keeps these in fields, then _ControlAffichage enables or
 * disables controls. Buttons map to import types passed to _Importation, and three coefficient
 * calculators each keep their own last inputs.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using AvForm;
using Listes.Geolocalisation;
using Listes.Geolocalisation.Utilitaires.RechGeoloc;
using Listes.NSListeGeoloc;
using logger;
using mellaNia.Common;
using mellaNia.Importateur;
using IModele = mellaNia.Importateur.IModeleNew;
using AvTextBox;
using mellaNia.Utilitaire;
using RepClient;
using RepGestionBase;
using RepGestionSQL;
using Listes;
using Errors = mellaNia.Utilitaire.Errors;
using LienSGBDM;
using TemplateObjet;
using Templates;
using System.Data.Common;
using VegaControl;
using Referencier.Tarification;
using Image = System.Drawing.Image;
using Referencier.Utilitaires;

namespace Referencier.Importateur
{
	public partial class InterfaceImportation : VForm
	{		
		#region IModele
		/// <summary>
		/// Checks the model's open-request flags in a fixed order and opens the editor for the
		/// first flag set, or starts saving the model when none is left.
		/// </summary>
		private void _ApresTraitementIModeleNew(DesignProgress.Traitment Source)
		{
			// The model is read from index 1 of the context array. Source itself is later stored
			// in each editor's Tag so the close handler can hand it back here.
			IModeleNew IM = (IModeleNew)((object[])Source.ContextDatas)[1];			

			if (IM.OpenCategorie1)
			{
				// The flag is cleared before the editor opens because closing the editor calls
				// this method again with the same Source. Without the reset, the same editor would
				// reopen each time. For example, with OpenCategorie1 and OpenMarque both set, the
				// first pass opens RefCategorie1, its closing opens RefMarque, and a third pass
				// reaches the save step.
				IM.OpenCategorie1 = false;
				
				// Each editor is filtered on the model's parameter number, so it shows only
				// entries for the current referencier parameter.
				ManagingParent frm = new Referencier.TableRef.RefCategorie1();
				frm.Filtre(IM.No_Param_Referencier);
				// Tag carries the original treatment so _ApresParentReactive can resume this chain
				// when the editor is reactivated.
				frm.Tag = Source;
				frm.ApresParentReactive += new EventHandler(_ApresParentReactive);
				frm.ShowOwned(Source.GraphicsInvokeControl.FindForm());
				// Returning here keeps a single editor open at a time; the remaining flags wait
				// until this one closes.
				return;
			}
			if (IM.OpenCategorie2)
			{
				IM.OpenCategorie2 = false;

				ManagingParent frm = new Referencier.TableRef.RefCategorie2();
				frm.Filtre(IM.No_Param_Referencier);
				frm.Tag = Source;
				frm.ApresParentReactive += new EventHandler(_ApresParentReactive);
				frm.ShowOwned(Source.GraphicsInvokeControl.FindForm());
				return;
			}
			if (IM.OpenCategorie3)
			{
				IM.OpenCategorie3 = false;

				ManagingParent frm = new Referencier.TableRef.RefCategorie3();
				frm.Filtre(IM.No_Param_Referencier);
				frm.Tag = Source;
				frm.ApresParentReactive += new EventHandler(_ApresParentReactive);
				frm.ShowOwned(Source.GraphicsInvokeControl.FindForm());
				return;
			}
			if (IM.OpenCategorie4)
			{
				IM.OpenCategorie4 = false;

				ManagingParent frm = new Referencier.TableRef.RefCategorie4();
				frm.Filtre(IM.No_Param_Referencier);
				frm.Tag = Source;
				frm.ApresParentReactive += new EventHandler(_ApresParentReactive);
				frm.ShowOwned(Source.GraphicsInvokeControl.FindForm());
				return;
			}
			if (IM.OpenNiveau1)
			{
				IM.OpenNiveau1 = false;

				ManagingParent frm = new Referencier.TableRef.RefNiveau1();
				frm.Filtre(IM.No_Param_Referencier);
				frm.Tag = Source;
				frm.ApresParentReactive += new EventHandler(_ApresParentReactive);
				frm.ShowOwned(Source.GraphicsInvokeControl.FindForm());
				return;
			}
			if (IM.OpenNiveau2)
			{
				IM.OpenNiveau2 = false;

				ManagingParent frm = new Referencier.TableRef.RefNiveau2();
				frm.Filtre(IM.No_Param_Referencier);
				frm.Tag = Source;
				frm.ApresParentReactive += new EventHandler(_ApresParentReactive);
				frm.ShowOwned(Source.GraphicsInvokeControl.FindForm());
				return;
			}
			if (IM.OpenNiveau3)
			{
				IM.OpenNiveau3 = false;

				ManagingParent frm = new Referencier.TableRef.RefNiveau3();
				frm.Filtre(IM.No_Param_Referencier);
				frm.Tag = Source;
				frm.ApresParentReactive += new EventHandler(_ApresParentReactive);
				frm.ShowOwned(Source.GraphicsInvokeControl.FindForm());
				return;
			}
			if (IM.OpenNiveau4)
			{
				IM.OpenNiveau4 = false;

				ManagingParent frm = new Referencier.TableRef.RefNiveau4();
				frm.Filtre(IM.No_Param_Referencier);
				frm.Tag = Source;
				frm.ApresParentReactive += new EventHandler(_ApresParentReactive);
				frm.ShowOwned(Source.GraphicsInvokeControl.FindForm());
				return;
			}
			if (IM.OpenCollection)
			{
				IM.OpenCollection = false;

				ManagingParent frm = new Referencier.TableRef.RefCollection();
				frm.Filtre(IM.No_Param_Referencier);
				frm.Tag = Source;
				frm.ApresParentReactive += new EventHandler(_ApresParentReactive);
				frm.ShowOwned(Source.GraphicsInvokeControl.FindForm());
				return;
			}
			if (IM.OpenMagasin)
			{
				IM.OpenMagasin = false;

				ManagingParent frm = new Referencier.TableRef.RefMagasin();
				frm.Filtre(IM.No_Param_Referencier);
				frm.Tag = Source;
				frm.ApresParentReactive += new EventHandler(_ApresParentReactive);
				frm.ShowOwned(Source.GraphicsInvokeControl.FindForm());
				return;
			}
			if (IM.OpenMarque)
			{
				IM.OpenMarque = false;

				ManagingParent frm = new Referencier.TableRef.RefMarque();
				frm.Filtre(IM.No_Param_Referencier);
				frm.Tag = Source;
				frm.ApresParentReactive += new EventHandler(_ApresParentReactive);
				frm.ShowOwned(Source.GraphicsInvokeControl.FindForm());
				return;
			}
			if (IM.OpenSaison)
			{
				IM.OpenSaison = false;

				ManagingParent frm = new Referencier.TableRef.RefSaison();
				frm.Filtre(IM.No_Param_Referencier);
				frm.Tag = Source;
				frm.ApresParentReactive += new EventHandler(_ApresParentReactive);
				frm.ShowOwned(Source.GraphicsInvokeControl.FindForm());
				return;
			}
			if (IM.OpenSous_Famille)
			{
				IM.OpenSous_Famille = false;

				ManagingParent frm = new Referencier.TableRef.RefRFS();
				frm.Filtre(IM.No_Param_Referencier);
				frm.Tag = Source;
				frm.ApresParentReactive += new EventHandler(_ApresParentReactive);
				frm.ShowOwned(Source.GraphicsInvokeControl.FindForm());
				return;
			}
			// Once no flag is set, the save runs in a new background treatment. Its context holds
			// the model at index 0, not index 1 as in Source.
			DesignProgress.Traitment T = new DesignProgress.Traitment();
			T.TraitmentProc += new DesignProgress.Traitment.TraitmentEventHandler(TraitmentModele_TraitmentProc);
			T.TraitmentComplete += new DesignProgress.Traitment.TraitmentCompleteEventHandler(TraitmentModele_TraitmentComplete);
			T.BeginExecute(this, new object[] {IM});
		}

		/// <summary>
		/// On success, opens the manual import form when the model lists models, and otherwise
		/// shows the extraction log. When Error is not null, nothing is done and ExceptionHandled
		/// is left unchanged.
		/// </summary>
		void TraitmentModele_TraitmentComplete(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
		{
			if (Error == null)
			{
				IModele IM = ((object[])Source.ContextDatas)[0] as IModele;
				// A non-empty DicListeModele means some models need handling by hand before the
				// log is shown.
				if(IM != null && IM.DicListeModele.Count > 0)
				{
					
					ImportManuel frm = new ImportManuel(IM, _OptionImp);
					// The model is kept in Tag so importmanuel_ApresParentReactive can read its
					// log after the manual form closes.
					frm.Tag = IM;
					frm.ApresParentReactive += new EventHandler(importmanuel_ApresParentReactive);
					frm.ShowOwned(this);
					return;
				}
				else if (IM != null)
				{
					// With no model to handle by hand, the log of the extraction is shown
					// directly, using the same display flags as the other calls.
					Journal.ViewJournal(IM.IExtracteur.GetULogInfo(), this.FindForm(), false, false, true);
				}
				else
				{
					IModeleNew IMN = ((object[])Source.ContextDatas)[0] as IModeleNew;
					Journal.ViewJournal(IMN.IExtracteur.GetULogInfo(), this.FindForm(), false, false, true);
				}
				
			}
			
		}

		/// <summary>
		/// Runs when the manual import form is reactivated. It reads the model back from the form's
		/// Tag and shows its log.
		/// </summary>
		void importmanuel_ApresParentReactive(object sender, EventArgs e)
		{
			Extracteur IM = (Extracteur)((Form)sender).Tag;
			Journal.ViewJournal(IM.IExtracteur.GetULogInfo(), this.FindForm(), false, false, true);
		}

		/// <summary>
		/// Background step of the save. The lock on the model object serializes treatments that
		/// share it. A connection is taken from the pool for this treatment and released in
		/// finally.
		/// </summary>
		void TraitmentModele_TraitmentProc(DesignProgress.Traitment Source, ProgressStats Stats)
		{
			Extracteur IM = (Extracteur)((object[])Source.ContextDatas)[0];
			lock (IM)
			{
				
					IM.IExtracteur.SqlConnection = LienSGBDM.SGBDM.ListeConnexions.GetConnection(Source);
					try
					{
						// Exceptions from Enregistrement are written to the model's log rather
						// than rethrown. The completion handler then gets a null Error and shows
						// the journal with the failure in it.
						IM.Enregistrement(Source);

					}
					catch (Exception e)
					{
						IM.WriteException(e);
					}
					finally
					{
						// The connection is released only if one was obtained. The property is
						// then cleared so the model does not keep a connection that has gone back
						// to the pool.
						if (IM.IExtracteur.SqlConnection != null)
						{
							LienSGBDM.SGBDM.ListeConnexions.Delock(IM.IExtracteur.SqlConnection);
						}

						IM.IExtracteur.SqlConnection = null;
					}
				
			}
		}
		#endregion

		

		#region Importation - Export
		
		/// <summary>
		/// Close handler shared by all reference editors. It resumes the flag chain with the
		/// treatment stored in the editor's Tag.
		/// </summary>
		private void _ApresParentReactive(object sender, EventArgs e)
		{
			_ApresTraitementIModeleNew((DesignProgress.Traitment)((Form)sender).Tag);
		}

		/// <summary>
		/// Background file import. The context holds the client at [0], the extractor at [1] and
		/// the file path at [2]. There is no catch, so exceptions from Importer reach the
		/// treatment's completion handler, while finally still returns the connection.
		/// </summary>
		void reader_TraitmentProc(DesignProgress.Traitment Source, ProgressStats Stats)
		{
			IEClient i = (IEClient)((object[])Source.ContextDatas)[0];
			Extracteur extract = (Extracteur)((object[])Source.ContextDatas)[1];
			string filename = (string) ((object[])Source.ContextDatas)[2];
			i.SqlConnection = LienSGBDM.SGBDM.ListeConnexions.GetConnection(Source);
			try
			{
				extract.Importer(filename, Source);
			}
			finally
			{
				if (i.SqlConnection != null)
					LienSGBDM.SGBDM.ListeConnexions.Delock(i.SqlConnection);

				i.SqlConnection = null;
			}
		}
		#endregion

		#region Option

		/// <summary>
		/// When a referencier parameter is validated, its options are loaded in a background
		/// treatment with the chosen number as context.
		/// </summary>
		private void avReferencier_DataValidated(object sender, EventArgs e)
		{
			DesignProgress.Traitment T = new DesignProgress.Traitment();
			T.TraitmentComplete += new DesignProgress.Traitment.TraitmentCompleteEventHandler(Traitement_TraitmentComplete);
			T.TraitmentProc += new DesignProgress.Traitment.TraitmentEventHandler(Traitement_TraitmentProc);
			T.BeginExecute(this, new object[]{avReferencier.Choix});
		}

		void Traitement_TraitmentProc(DesignProgress.Traitment Source, ProgressStats Stats)
		{
			// The query returns one row per parameter with the options XML, a count of
			// non-quarantined brands linked to the supplier, the smallest such brand number, the
			// supplier and the label. Single quotes are doubled before being placed in the
			// literal, so O'Brien becomes O''Brien. Left joins keep the row when the supplier has
			// no brand; the count is then 0 and the minimum is null.
			string noParam = (string)((object[])Source.ContextDatas)[0];
			SQLDirectReader Reader = new SQLDirectReader(SGBDM.ListeConnexions, 
				string.Format(
				"SELECT pr.donneexml, count(mr.no_marque), min(mr.no_marque), pr.no_fournisseur, pr.libelle " +
				"FROM param_referencier AS pr " +
				"LEFT JOIN lienfourmarque AS m ON(m.no_fournisseur  = pr.no_fournisseur ) " +
				"LEFT JOIN marque AS mr ON(mr.no_marque = m.no_marque AND mr.quarantaine = 0)  " +
				"WHERE pr.no_param_referencier = '{0}' " +
				"GROUP BY pr.donneexml, pr.no_fournisseur, pr.libelle"
				, 
				(noParam == null ? null : noParam.Replace("'", "''"))
				));
			// reader_DatasTraitment reads the row and fills Reader.ContextReturnData, which is
			// copied to Source so the completion handler can read it.
			Reader.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(reader_DatasTraitment);
			Reader.Execute(Source);
			Source.ContextReturnData = Reader.ContextReturnData;
		}

		/// <summary>
		/// Unpacks the five values in the order reader_DatasTraitment builds them: options, brand
		/// count, single brand, supplier and label.
		/// </summary>
		void Traitement_TraitmentComplete(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
		{
			if (Error == null)
			{
				_OptionImp = (OptionImp)Source.ContextReturnDatas[0];
				_NombreMarque = (int)Source.ContextReturnDatas[1];
				_MarqueSiUnique = (string)Source.ContextReturnDatas[2];
				_No_Fournisseur = (string)Source.ContextReturnDatas[3];
				nom = (string)Source.ContextReturnDatas[4];
				
				avMarque.Filtre = _No_Fournisseur;
				
				// The brand chooser's extra SQL condition uses the same quote doubling as the
				// query and excludes quarantined brands.
				avMarque.SQLAddCondition = "AND lfm.no_fournisseur = '" + (_No_Fournisseur == null ? null : _No_Fournisseur.Replace("'", "''")) + "' AND marque.quarantaine = 0";
				
				// With exactly one brand, it is preselected; any other count, including 0, clears
				// the choice. _ControlAffichage also disables the chooser in the one-brand case.
				if (_NombreMarque == 1)
				{
					avMarque.Choix = _MarqueSiUnique;
				}
				else
				{
					avMarque.ResetObject();
				}

				// Control states are refreshed only after the new options and brand count are
				// stored.
				_ControlAffichage();
			}
		}

		/// <summary>
		/// Reads only the first row. No row throws one error code. Options XML that loads as null
		/// throws another, after ContextReturnData has already been filled.
		/// </summary>
		void reader_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
		{
			if (SqlDataResult.DataReader.Read())
			{
				OptionImp OI = SerializableXml<OptionImp>.LoadFromXML(SqlDataResult.DataReader.GetString(0)) ;

				Reader.ContextReturnData = new object[]{OI 
					, SqlDataResult.DataReader.GetInt32(1)
					, SqlDataResult.DataReader.GetString(2)
					, SqlDataResult.DataReader.GetString(3)
					, SqlDataResult.DataReader.GetString(4)
				};

				if (OI == null)
				{
					throw new UEG_Exception(16777322);
				}
			}
			else
			{
				throw new UEG_Exception(16777320);
			}
		}

		/// <summary>
		/// For each import type, a field marked Actif in the options turns off the matching manual
		/// input, and an inactive field turns it on. While _OptionImp is null, the controls keep
		/// their current state.
		/// </summary>
		private void _ControlAffichage()
		{
			if (_OptionImp != null)
			{
				#region Stocks
				InfoImportation II = _OptionImp[TImp.Modele];

				if (II[ChampDImportation.Saison].Actif)
				{
					this.avSaison.Enabled = false;
				}
				else
				{
					this.avSaison.Enabled = true;
				}

				// The brand chooser is also disabled when the supplier has exactly one brand,
				// because that brand was preselected in Traitement_TraitmentComplete.
				if (II[ChampDImportation.Marque].Actif || _NombreMarque == 1)
				{
					this.avMarque.Enabled = false;
				}
				else
				{
					this.avMarque.Enabled = true;
				}				

				if (II[ChampDImportation.Magasin].Actif)
				{
					this.avMultiMagModele.Enabled = false;
				}
				else
				{
					this.avMultiMagModele.Enabled = true;
				}

				// Order import options control the store for orders and the purchase coefficient
				// filled by vCal's calculator.
				InfoImportation II2 = _OptionImp[TImp.Commande];

				if (II2[ChampDImportation.Magasin].Actif)
				{
					this.avMagasinCde.Enabled = false;
				}
				else
				{
					this.avMagasinCde.Enabled = true;
				}

				if (II2[ChampDImportation.PrixAchat_HT_Remise].Actif)
				{
					this.vCoef_PaCde.Enabled = false;
				}
				else
				{
					this.vCoef_PaCde.Enabled = true;
				}

				#endregion

				// Reception import options control only the reception store chooser.
				if (_OptionImp[TImp.Reception][ChampDImportation.Magasin].Actif)
				{
					this.avMagasinRec.Enabled = false;
				}
				else
				{
					this.avMagasinRec.Enabled = true;					
				}


				#region Transfert espace client
				// Client import options control the client store and vCoef_PaRec, the box filled
				// by vButton1's calculator.
				InfoImportation II3 = _OptionImp[TImp.Client];

				if (II3[ChampDImportation.Magasin].Actif)
				{
					this.avMagasinClient.Enabled = false;
				}
				else
				{
					this.avMagasinClient.Enabled = true;
				}

				if (II3[ChampDImportation.PrixAchat_HT_Remise].Actif)
				{
					this.vCoef_PaRec.Enabled = false;
				}
				else
				{
					this.vCoef_PaRec.Enabled = true;
				}
				#endregion

				#region Stock des receptions Fournisseurs
				// RecCde import options control the reception-order store and vCoef_PaRecCde,
				// filled by vButton2's calculator.
				InfoImportation II4 = _OptionImp[TImp.RecCde];

				if (II4[ChampDImportation.Magasin].Actif)
				{
					this.avMagasinRecCde.Enabled = false;
				}
				else
				{
					this.avMagasinRecCde.Enabled = true;
				}

				if (II4[ChampDImportation.PrixAchat_HT_Remise].Actif)
				{
					this.vCoef_PaRecCde.Enabled = false;
				}
				else
				{
					this.vCoef_PaRecCde.Enabled = true;
				}
				#endregion

				if (_OptionImp[TImp.Prix][ChampDImportation.Magasin].Actif)
				{
					this.avMultiMagPrix.Enabled = false;
				}
				else
				{
					this.avMultiMagPrix.Enabled = true;
				}

				#region Transfert
				// Transfert uses the sender and receiver folder fields instead of a single store
				// field.
				InfoImportation II5 = _OptionImp[TImp.Transfert];

				if (II5[ChampDImportation.DossierEmetteur].Actif)
				{
					this.avMagasinE.Enabled = false;
				}
				else
				{
					this.avMagasinE.Enabled = true;
				}
				
				if (II5[ChampDImportation.DossierRecepteur].Actif)
				{
					this.avMagasinR.Enabled = false;
				}
				else
				{
					this.avMagasinR.Enabled = true;
				}
				#endregion

				#region PARAM PROMO

				// Solde import options control the promotion inputs: stores, promo flag, store
				// threshold, internet, old code and the start and end dates.
				InfoImportation II6 = _OptionImp[TImp.Solde];

				if (II6[ChampDImportation.Magasin].Actif)
				{
					this.avMultiMagSolde.Enabled = false;
				}
				else
				{
					this.avMultiMagSolde.Enabled = true;
				}

				if (II6[ChampDImportation.PromoOK_Solde].Actif)
				{
					this.vPromo.Enabled = false;
				}
				else
				{
					this.vPromo.Enabled = true;
				}

				if (II6[ChampDImportation.Magasin_QteSeuil].Actif)
				{
					this.vMagasin.Enabled = false;
				}
				else
				{
					this.vMagasin.Enabled = true;
				}

				if (II6[ChampDImportation.Internet].Actif)
				{
					this.vInternet.Enabled = false;
				}
				else
				{
					this.vInternet.Enabled = true;
				}

				if (II6[ChampDImportation.AncienCode].Actif)
				{
					this.vtextCode.Enabled = false;
				}
				else
				{
					this.vtextCode.Enabled = true;
				}

				if (II6[ChampDImportation.DateDebutSolde].Actif)
				{
					this.avDateDebS.Enabled = false;
				}
				else
				{
					this.avDateDebS.Enabled = true;
				}

				if (II6[ChampDImportation.DateFinSolde].Actif)
				{
					this.avDateFinS.Enabled = false;
				}
				else
				{
					this.avDateFinS.Enabled = true;
				}
				#endregion

				// The Description import's export file field controls the site file chooser.
				if (_OptionImp[TImp.Description][ChampDImportation.File_Exporter].Actif)
				{
					this.avRechFileSite.Enabled = false;
				}
				else
				{
					this.avRechFileSite.Enabled = true;
				}
			}
		}
		#endregion

		/// <summary>
		/// Closes both hotspot windows if present and drops the references so they are not reused
		/// after the form closes.
		/// </summary>
		private void InterfaceImportation_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (_VCtrlHotSpot1 != null)
			{
				_VCtrlHotSpot1.Close();
			}
			_VCtrlHotSpot1 = null;

			if (_VCtrlHotSpot2 != null)
			{
				_VCtrlHotSpot2.Close();
			}
			_VCtrlHotSpot2 = null;
		}

		#region Boutons
		private void vBPrix_Click(object sender, EventArgs e)
		{
			_Importation(TImp.Prix);
		}

		private void vRecCde_Click(object sender, EventArgs e)
		{
			_Importation(TImp.RecCde);
		}

		private void vBRec_Click(object sender, EventArgs e)
		{
			_Importation(TImp.Reception);
		}

		/// <summary>
		/// When the second order checkbox is ticked, the return stops the plain Commande import
		/// from also running.
		/// </summary>
		private void vBCde_Click(object sender, EventArgs e)
		{
			if (this.vCheckCde2.Checked)
			{
				_Importation(TImp.CommandeTwo);
				return;
			}
			_Importation(TImp.Commande);
		}

		private void vBVente_Click(object sender, EventArgs e)
		{
			_Importation(TImp.Vente);
		}

		/// <summary>
		/// Each checked control launches its own import in the order listed, so one click can start
		/// several imports. Unlike vBCde_Click, there is no early return.
		/// </summary>
		private void vAutres_Click(object sender, EventArgs e)
		{
			if (this.vCheckRFS.Checked)
			{
				_Importation(TImp.SousFamille);
			}
			if (this.vCheckCat1.Checked)
			{
				_Importation(TImp.Categorie1);
			}
			if (this.vCheckCat2.Checked)
			{
				_Importation(TImp.Categorie2);
			}
			if (this.vCheckCat3.Checked)
			{
				_Importation(TImp.Categorie3);
			}
			if (this.vCheckCat4.Checked)
			{
				_Importation(TImp.Categorie4);
			}
			if (this.vCheckSaison.Checked)
			{
				_Importation(TImp.Saison);
			}
			if (this.vCheckCollection.Checked)
			{
				_Importation(TImp.Collection);
			}
			if (this.vCheckMagasin.Checked)
			{
				_Importation(TImp.Magasin);
			}
			if (this.vCheckMarque.Checked)
			{
				_Importation(TImp.Marque);
			}
			if (this.vRadioRef.Checked)
			{
				_Importation(TImp.Referencier);
			}
			if (vRadioCarteP.Checked)
			{
				_Importation(TImp.CartePoints);
			}
			if (vRadioInventaire.Checked)
			{
				_Importation(TImp.Inventaire);
			}
			if (vRadioChCad.Checked)
			{
				_Importation(TImp.Cadeaux);
			}
			if (this.vRadioNiveau1.Checked)
			{
				_Importation(TImp.Niveau1);
			}
			if (this.vRadioNiveau2.Checked)
			{
				_Importation(TImp.Niveau2);
			}
			if (this.vRadioNiveau3.Checked)
			{
				_Importation(TImp.Niveau3);
			}
			if (this.vRadioNiveau4.Checked)
			{
				_Importation(TImp.Niveau4);
			}
			if (this.vRadioCodeTaille.Checked)
			{
				_Importation(TImp.Taille);
			}
			if (this.vRadioGrilleTaille.Checked)
			{
				_Importation(TImp.TailleGrille);
			}
			if (this.vRadioResa.Checked)
			{
				_Importation(TImp.Reservation);
			}
			if (this.vAcquit.Checked)
			{
				_Importation(TImp.AcquittementCde);
			}
			if (this.vChangementModele.Checked)
			{
				_Importation(TImp.ChangementDeModele);
			}
			if (this.vDisponibilite.Checked)
			{
				_Importation(TImp.Disponibilite);
			}
			if (this.vColis.Checked)
			{
				_Importation(TImp.Colis);
			}
		}
		#endregion

		#region Gestion Affichage

		/// <summary>
		/// The currency chooser is usable only while its checkbox is ticked.
		/// </summary>
		private void vCheckMonnaies_CheckedChanged(object sender, EventArgs e)
		{
			avRechMonnaies.Enabled = vCheckMonnaies.Checked;			 
		}

		/// <summary>
		/// Restores the user's saved choices, with empty or false defaults. The keys must match
		/// those written in InterfaceImportation_AvantSauvegardXml, or the saved value is not
		/// found.
		/// </summary>
		private void InterfaceImportation_ApresLectureXml(object sender, EventArgs e)
		{
			avRechMonnaies.Choix = (string)Parametre.CurrentUser.ConfortParams.GetParam(NomDeSauveGarde, "avRechMonnaies", "");
			vCheckMonnaies.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam(NomDeSauveGarde, "vCheckMonnaies", false);
			avSaison.Choix = (string)Parametre.CurrentUser.ConfortParams.GetParam(NomDeSauveGarde, "avSaison", "");
			avCollection.Choix = (string)Parametre.CurrentUser.ConfortParams.GetParam(NomDeSauveGarde, "avCollection", "");		
		}

		private void InterfaceImportation_AvantSauvegardXml(object sender, EventArgs e)
		{
			Parametre.CurrentUser.ConfortParams.SetParam(NomDeSauveGarde, "avRechMonnaies", avRechMonnaies.Choix);
			Parametre.CurrentUser.ConfortParams.SetParam(NomDeSauveGarde, "vCheckMonnaies", vCheckMonnaies.Checked);
			Parametre.CurrentUser.ConfortParams.SetParam(NomDeSauveGarde, "avSaison", avSaison.Choix);
			Parametre.CurrentUser.ConfortParams.SetParam(NomDeSauveGarde, "avCollection", avCollection.Choix);
		}

		/// <summary>
		/// Three calculator pairs exist: vCal uses _Values0 for vCoef_PaCde, vButton1 uses _Values1
		/// for vCoef_PaRec, and vButton2 uses _Values2 for vCoef_PaRecCde. The previous inputs are
		/// passed in so the dialog reopens with them.
		/// </summary>
		private void vButton2_Click(object sender, EventArgs e)
		{
			Mouvements.Utilitaires.CalCulCoef UCoef = new Mouvements.Utilitaires.CalCulCoef();
			UCoef.ApresParentReactive += new EventHandler(CalCulCoef_ApresParentReactive2);
			UCoef.SetValues(_Values2);
			UCoef.ShowOwned(this.FindForm());
		}

		void CalCulCoef_ApresParentReactive2(object sender, EventArgs e)
		{
			Mouvements.Utilitaires.CalCulCoef UCoef = (Mouvements.Utilitaires.CalCulCoef)sender;
			// Only an OK result replaces the coefficient and the saved inputs; otherwise the
			// previous values are kept for the next opening.
			if (UCoef.DialogResult == DialogResult.OK)
			{
				vCoef_PaRecCde.Value = UCoef.Coef;

				_Values2 = UCoef.GetValues(out _TagValeurs2);
			}
		}

		private void vButton1_Click(object sender, EventArgs e)
		{
			Mouvements.Utilitaires.CalCulCoef UCoef = new Mouvements.Utilitaires.CalCulCoef();
			UCoef.ApresParentReactive += new EventHandler(CalCulCoef_ApresParentReactive1);
			UCoef.SetValues(_Values1);
			UCoef.ShowOwned(this.FindForm());
		}

		void CalCulCoef_ApresParentReactive1(object sender, EventArgs e)
		{
			Mouvements.Utilitaires.CalCulCoef UCoef = (Mouvements.Utilitaires.CalCulCoef)sender;
			if (UCoef.DialogResult == DialogResult.OK)
			{
				vCoef_PaRec.Value = UCoef.Coef;

				_Values1 = UCoef.GetValues(out _TagValeurs1);
			}
		}

		private void vCal_Click(object sender, EventArgs e)
		{
			Mouvements.Utilitaires.CalCulCoef UCoef = new Mouvements.Utilitaires.CalCulCoef();
			UCoef.ApresParentReactive += new EventHandler(CalCulCoef_ApresParentReactive0);
			UCoef.SetValues(_Values0);
			UCoef.ShowOwned(this.FindForm());
		}

		void CalCulCoef_ApresParentReactive0(object sender, EventArgs e)
		{
			Mouvements.Utilitaires.CalCulCoef UCoef = (Mouvements.Utilitaires.CalCulCoef)sender;
			if (UCoef.DialogResult == DialogResult.OK)
			{
				vCoef_PaCde.Value = UCoef.Coef;

				_Values0 = UCoef.GetValues(out _TagValeurs0);
			}
		}
		#endregion

		private void vBTransfert_Click(object sender, EventArgs e)
		{
			_Importation(TImp.Transfert);
		}
	}
}
