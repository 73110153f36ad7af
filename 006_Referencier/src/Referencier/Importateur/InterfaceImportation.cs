/*
 * Collects the settings for importing a file into the referencing system: models, orders,
 * receptions, prices, sales, inventories, transfers, sales periods and descriptions, each on its
 * own tab page. Each import button passes a TImp kind to _Importation, as vBModele_Click does with
 * TImp.Modele. _Verification checks the fields for that kind: first the checks common to every
 * kind, then the ones for the chosen kind, then that the file exists. It returns true when any
 * check fails, and it marks each faulty control with a VCtrlHotSpot. The constructor sets the
 * defaults those checks depend on, and the Load handler fills in the user's default collection.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using AvControl;
using AvForm;
using AvForm.VirtualForms;
using AvTextBox;
using VegaControl;
using VegaControl.Templates;
using LienSGBDM.Import;
using LienSGBDM.UIs;
using LoadResources;
using RepClient.iCommon;
using RepCommon;
using RepGestionSQL.Cls;
using NetworkLayer;
using ralrifen_GestionStock.Metier.Mouvement;
using Parametre;
using mellaNia.Common;
using IOLicence;
using logger;
using Filters;

namespace Referencier.Importateur
{
    public partial class InterfaceImportation : VForm
    {
        #region variable

        private decimal[] _Values0;
        private decimal[] _Values1;
        private decimal[] _Values2;


        private int _TagValeurs0;

        private int _TagValeurs1;

        private int _TagValeurs2;

        /// <summary>
        /// Hot spot markers held between calls to _Verification, which closes and clears both at
        /// its start so markers from an earlier run do not stay on screen.
        /// </summary>
        private VCtrlHotSpot _VCtrlHotSpot1;

        private VCtrlHotSpot _VCtrlHotSpot2;


        private IContainer components;

        private VButtonTemplate vClose;

        private VTabControl vTabControl1;

        private VTabPage vTabPage1;

        private VTabPage vTabPage2;

        private VTabPage vTabPage3;

        private VTabPage vTabPage4;

        private VTabPage vTabPage5;

        private VTabPage vTabPage6;

        private AvFichier avFichier1;

        private VLabel vLabel1;

        private VLabel vLabel2;

        private AvRechFile avReferencier;

        private VButton vBModele;

        private VButton vBCde;

        private VButton vBRec;

        private VButton vRecCde;

        private VButton vBPrix;

        private VButton vBVente;

        private VSeparator vSeparator1;

        private VLabel vLabel3;

        private AvRechFile avCollection;

        private AvRechFile avSaison;

        private VLabel vLabel4;

        private VLabel vLabel5;

        private AvMultiMag avMultiMagModele;

        private VLabel vLabel6;

        private AvRechFile avMagasinCde;

        private SchemaNumericUpDown vCoef_PaCde;

        private AvDate avDateLivPre;

        private VLabel vLabel8;

        private AvDate avDateCde;

        private VLabel vLabel7;

        private FileSchema fileEntcde;

        private FileSchema fileEntmvt;

        private VLabel vLabel10;

        private VSeparator vSeparator4;

        private VSeparator vSeparator3;

        private VSeparator vSeparator2;

        private VSeparator vSeparator5;

        private VSeparator vSeparator6;

        private VLabel vLabel14;

        private VSeparator vSeparator7;

        private VLabel vLabel15;

        private VLabel vLabel11;

        private AvRechFile avMagasinRec;

        private SchemaNumericUpDown vCoef_PaRec;

        private AvDate avDateRec;

        private VLabel vLabel13;

        private SchemaNumericUpDown vFraisRec;

        private VSeparator vSeparator13;

        private VLabel vLabel21;

        private SchemaNumericUpDown vFraisRecCde;

        private VLabel vLabel23;

        private VSeparator vSeparator11;

        private VSeparator vSeparator12;

        private VLabel vLabel22;

        private AvDate avDateRecCde;

        private SchemaNumericUpDown vCoef_PaRecCde;

        private VLabel vLabel24;

        private AvRechFile avMagasinRecCde;

        private AvMultiMag avMultiMagPrix;

        private VLabel vLabel16;

        private VLabel vLabel17;

        private AvRecherche avMarque;

        private AvComboBoxEnum avTypeCde;

        private VLabel vLabel18;

        private AvDate avDatePrix;

        private VLabel vLabel9;

        private AvRechFile avRechSousFamille;

        private VLabel vLabel12;

        private AvRechFile avVendeur;

        private VLabel vLabel19;

        private VTabPage vTabPage7;

        private VRadioButton vCheckRFS;

        private VRadioButton vCheckMagasin;

        private VRadioButton vCheckMarque;

        private VRadioButton vCheckCollection;

        private VRadioButton vCheckSaison;

        private VRadioButton vCheckCat4;

        private VRadioButton vCheckCat3;

        private VRadioButton vCheckCat2;

        private VRadioButton vCheckCat1;

        private VButton vAutres;

        private VCheckBox vCheckMonnaies;

        private AvRechFile avRechMonnaies;

        private VButton vCal;

        private VButton vButton1;

        private VButton vButton2;

        private VCheckBox vSansModifStock;

        private VRadioButton vRadioRef;

        private VRadioButton vRadioCarteP;

        private VRadioButton vRadioInventaire;

        private VRadioButton vRadioChCad;

        private VTabPage vTabPage8;

        private AvComboBoxEnum avTypeUniversalMvt;

        private VLabel vLabel20;

        private VLabel vLabel25;

        private AvRechFile avMagasinR;

        private AvRechFile avMagasinE;

        private VLabel vLabel26;

        private VButton vBTransfert;

        private VButton vButton3;

        private SchemaNumericUpDown vCoef_PaTra;

        private VLabel vLabel27;

        private VRadioButton vRadioNiveau4;

        private VRadioButton vRadioNiveau3;

        private VRadioButton vRadioNiveau2;

        private VRadioButton vRadioNiveau1;

        private VRadioButton vRadioCodeTaille;

        private VRadioButton vAcquit;

        private VRadioButton vChangementModele;

        private VTabPage vTabPage9;

        private AvDate avDateFinS;

        private AvDate avDateDebS;

        private VLabel vLabel28;

        private VLabel vLabel29;

        private VCheckBox vInternet;

        private VCheckBox vMagasin;

        private VCheckBox vPromo;

        private VLabel vLabel31;

        private AvMultiMag avMultiMagSolde;

        private VLabel vLabel30;

        private FileSchema filesolde;

        private SchemaTextBox vtextCode;

        private VButton vBSolde;

        private VRadioButton vDisponibilite;

        private VRadioButton vColis;

        private VRadioButton vRadioGrilleTaille;

        private VTabPage vTabPage10;

        private VLabel vExplainations1;

        private AvRechFile avRechFileSite;

        private VButton vDescription;

        private VRadioButton vRadioResa;

        private VTabPage vTabPage11;

        private VLabel vLabel32;

        private AvRechFile avMagasinClient;

        private VButton vImpClient;

        private VCheckBox vCheckCde2;

        private VCheckBox vTempListe;

        private OptionImp _OptionImp;

        private int _NombreMarque;

        private string _MarqueSiUnique = "";

        private string _No_Fournisseur = "";

        private string nom = "";

        #endregion

        #region Constructeur

        /// <summary>
        /// Les constructeurs
        /// </summary>
        public InterfaceImportation()
        {
            InitializeComponent();
            // The three purchase price coefficients start at 1 because _Verification rejects a
            // coefficient of 0. A form left untouched therefore passes that check for orders,
            // receptions and receptions with order.
            vCoef_PaCde.Value = 1;
            vCoef_PaRec.Value = 1;
            vCoef_PaRecCde.Value = 1;
            // Passes TypeCde.Achat and TypeCde.VenteConsigne to the order type combo's Filter, so
            // the combo works from these two values of TypeCde.
            avTypeCde.Filter(TypeCde.Achat, TypeCde.VenteConsigne);
			// The combo is pointed at the nested TypeUniversalMvt enum by type and assembly name
			// before Filter is called, because the values given to Filter belong to that enum.
			avTypeUniversalMvt.Enumeration = "ralrifen_GestionStock.Metier.Mouvement.MetierMvt+TypeUniversalMvt, piu-GestionStock";
			avTypeUniversalMvt.Filter(ralrifen_GestionStock.Metier.Mouvement.MetierMvt.TypeUniversalMvt.Inventaire, ralrifen_GestionStock.Metier.Mouvement.MetierMvt.TypeUniversalMvt.Inventaire_PrixOrigine, MetierMvt.TypeUniversalMvt.MutationPlus, MetierMvt.TypeUniversalMvt.MutationPlus_PrixOrigine, MetierMvt.TypeUniversalMvt.MutationPlusChangementCondition, MetierMvt.TypeUniversalMvt.MutationPlusChangementCondition_PrixOrigine, MetierMvt.TypeUniversalMvt.Porte);
			// The inventory handler is attached only when the current licence lacks the
			// InventaireDotation option. With the option the radio button behaves normally, and
			// without it every attempt to tick it is undone by vRadioInventaire_CheckedChanged.
			if (!LienSGBDM.SGBDM.Replicateur.CurrentLicence.HaveOption(IOLicenceOptions.InventaireDotation))
            {
                vRadioInventaire.CheckedChanged += vRadioInventaire_CheckedChanged;
            }
        }

		#endregion

		#region Méthodes
		/// <summary>
		/// Shows only when the radio becomes ticked. Setting Checked back to false raises
		/// CheckedChanged again, but Checked is then false, so the message is not shown twice.
		/// </summary>
		private void vRadioInventaire_CheckedChanged(object sender, EventArgs e)
        {
            if (vRadioInventaire.Checked)
            {
                // Both the message and its caption go through Translate, and FindForm gives the
                // owning window for the message box.
                MessageBox.Show(FindForm(), "L'import d'inventaires est disponible sur option, si vous souhaitez utiliser ce module contactez votre revendeur.".Translate(),"Option indisponible".Translate());
                vRadioInventaire.Checked = false;
            }
        }
        /// <summary>
        /// Au chargement, la collection par défaut
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void InterfaceImportation_Load(object sender, EventArgs e)
        {
            // At load the collection field takes the collection set in the current user's local
            // behaviour parameters.
            avCollection.Choix = Parametre.CurrentUser.Params.LocalComportement.CollectionDefaut;


        }

        /// <summary>
        /// Fermer la fenêtre
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void vClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Lancer l'importation des fiches
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void vBModele_Click(object sender, EventArgs e)
        {
            // Starts a model import. The other import buttons call _Importation in the same way
            // with their own TImp kind.
            _Importation(TImp.Modele);
        }

        /// <summary>
        /// Contrôles des saisies
        /// </summary>
        /// <param name="TImp"> </param>
        /// <returns> </returns>
        private bool _Verification(TImp TImp)
        {
            // Any markers left from the previous check are closed and the fields are set to null
            // before new checks begin.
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

            // Checks do not stop at the first failure; each one sets this flag, so every faulty
            // field gets its marker in a single pass. The flag is true when at least one check
            // failed.
            bool boErreur = false;

            // Fields that are disabled are skipped. CheckMustExist(true) returning false counts as
            // an error. For example, an enabled collection holding an unknown code sets the flag,
            // while the same code in a disabled field is ignored.
            if (avCollection.Enabled)
            {
                if (!avCollection.CheckMustExist(true))
                {
                    boErreur = true;
                }
            }

            if (avMarque.Enabled)
            {
                if (!avMarque.CheckMustExist(true))
                {
                    boErreur = true;
                }
            }
            // The referencing file, unlike collection and brand, is checked even when it is
            // disabled.
            if (!avReferencier.CheckMustExist(true))
            {
                boErreur = true;
            }
            // The currency field is checked only when the currencies box is ticked.
            if (vCheckMonnaies.Checked)
            {
                if (!avRechMonnaies.CheckMustExist(true))
                {
                    boErreur = true;
                }
            }

            // An empty file name gets a marker here. The existence check further down is skipped
            // for an empty name, so that field gets only one marker.
            if (avFichier1.Fichier == "")
            {
                new VCtrlHotSpot(avFichier1, 150994945);
                boErreur = true;
            }

            // Checks for each import kind. A TImp value with no case here gets only the common
            // checks above.
            switch (TImp)
            {
                case TImp.Modele:
                    if (avMultiMagModele.Enabled)
                    {
                        // ControlSaisie works the opposite way to CheckMustExist: a true result
                        // means the multi-store entry is wrong and sets the error flag.
                        if (avMultiMagModele.ControlSaisie(true))
                        {
                            boErreur = true;
                        }
                    }

                    if (avSaison.Enabled)
                    {
                        if (!avSaison.CheckMustExist(true))
                        {
                            boErreur = true;
                        }
                    }
                    break;
                case TImp.Commande:
                    if (avMagasinCde.Enabled)
                    {
                        if (!avMagasinCde.CheckMustExist(true))
                        {
                            boErreur = true;
                        }
                    }

                    // Only a coefficient of exactly 0 is rejected here. The constructor's default
                    // of 1 passes.
                    if (vCoef_PaCde.Value == 0)
                    {
                        new VCtrlHotSpot(vCoef_PaCde, 150994945);
                        boErreur = true;
                    }
                    break;

                case TImp.Reception:
                    if (avMagasinRec.Enabled)
                    {
                        if (!avMagasinRec.CheckMustExist(true))
                        {
                            boErreur = true;
                        }
                    }

                    if (vCoef_PaRec.Value == 0)
                    {
                        new VCtrlHotSpot(vCoef_PaRec, 150994945);
                        boErreur = true;
                    }
                    break;

                case TImp.Vente:
                    // Sales imports check only the client store field, and only when it is
                    // enabled.
                    if (avMagasinClient.Enabled)
                    {
                        if (!avMagasinClient.CheckMustExist(true))
                        {
                            boErreur = true;
                        }
                    }

                    break;

                case TImp.RecCde:
                    // Receptions with order follow the same rules as plain receptions, but use
                    // their own store and coefficient fields.
                    if (avMagasinRecCde.Enabled)
                    {
                        if (!avMagasinRecCde.CheckMustExist(true))
                        {
                            boErreur = true;
                        }
                    }

                    if (vCoef_PaRecCde.Value == 0)
                    {
                        new VCtrlHotSpot(vCoef_PaRecCde, 150994945);
                        boErreur = true;
                    }
                    break;

                case TImp.Prix:
                    // Price imports check the multi-store selection only. The price date is not
                    // checked here.
                    if (avMultiMagPrix.Enabled)
                    {
                        if (avMultiMagPrix.ControlSaisie(true))
                        {
                            boErreur = true;
                        }
                    }


                    break;

                case TImp.Inventaire:
                    // For inventories the seller and the sub-family are checked whether or not
                    // their fields are enabled.
                    if (!avVendeur.CheckMustExist(true))
                    {
                        boErreur = true;
                    }

                    if (!avRechSousFamille.CheckMustExist(true))
                    {
                        boErreur = true;
                    }
                    break;

                case TImp.Transfert:
                    // Transfers check both the sending store and the receiving store, each only
                    // when its field is enabled. Both can fail together and both get a marker.
                    if (avMagasinE.Enabled)
                    {
                        if (!avMagasinE.CheckMustExist(true))
                        {
                            boErreur = true;
                        }
                    }

                    if (avMagasinR.Enabled)
                    {
                        if (!avMagasinR.CheckMustExist(true))
                        {
                            boErreur = true;
                        }
                    }

                    break;
                case TImp.Solde:
                    // The sales period import uses the same inverted ControlSaisie check as the
                    // model and price imports.
                    if (avMultiMagSolde.Enabled)
                    {
                        if (avMultiMagSolde.ControlSaisie(true))
                        {
                            boErreur = true;
                        }
                    }
                    break;
                case TImp.Description:
                    // Descriptions need only the site field, when it is enabled.
                    if (avRechFileSite.Enabled)
                    {
                        if (!avRechFileSite.CheckMustExist(true))
                        {
                            boErreur = true;
                        }
                    }

                    break;

            }

            // The existence check runs last, after the kind-specific checks. Any exception raised
            // while checking the path is treated like a missing file and gets the same marker
            // code.
            try
            {
                if (avFichier1.Fichier != "")
                {
                    if (!File.Exists(avFichier1.Fichier))
                    {
                        new VCtrlHotSpot(avFichier1, 150995000);
                        boErreur = true;
                    }
                }



            }
            catch
            {
                new VCtrlHotSpot(avFichier1, 150995000);
                boErreur = true;
            }

            // True means at least one check failed and its controls carry markers. False means
            // every check done for this TImp kind passed.
            return boErreur;
        }

        #endregion


    }
}
