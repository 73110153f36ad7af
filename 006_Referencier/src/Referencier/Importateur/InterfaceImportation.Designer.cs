namespace Referencier.Importateur
{
    /// <summary>
    /// Classe du formulaire InterfaceImportation.
    /// </summary>
    public partial class InterfaceImportation
    {
        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Initialisation des composants sur InitializeComponent ()
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.vClose = new VegaControl.Templates.VButtonTemplate();
            this.vTabControl1 = new VegaControl.VTabControl();
            this.vTabPage1 = new VegaControl.VTabPage();
            this.vTempListe = new VegaControl.VCheckBox();
            this.vLabel5 = new VegaControl.VLabel();
            this.avMultiMagModele = new AvControl.AvMultiMag();
            this.avSaison = new AvTextBox.AvRechFile();
            this.vBModele = new VegaControl.VButton();
            this.vLabel4 = new VegaControl.VLabel();
            this.vTabPage2 = new VegaControl.VTabPage();
            this.vCal = new VegaControl.VButton();
            this.avTypeCde = new VegaControl.AvComboBoxEnum();
            this.vLabel18 = new VegaControl.VLabel();
            this.vSeparator4 = new VegaControl.VSeparator();
            this.vSeparator3 = new VegaControl.VSeparator();
            this.vSeparator2 = new VegaControl.VSeparator();
            this.vLabel10 = new VegaControl.VLabel();
            this.vCoef_PaCde = new LienSGBDM.UIs.SchemaNumericUpDown();
            this.fileEntcde = new LienSGBDM.UIs.FileSchema(this.components);
            this.avDateLivPre = new AvForm.AvDate();
            this.vLabel8 = new VegaControl.VLabel();
            this.avDateCde = new AvForm.AvDate();
            this.vLabel7 = new VegaControl.VLabel();
            this.avMagasinCde = new AvTextBox.AvRechFile();
            this.vLabel6 = new VegaControl.VLabel();
            this.vBCde = new VegaControl.VButton();
            this.vCheckCde2 = new VegaControl.VCheckBox();
            this.vTabPage3 = new VegaControl.VTabPage();
            this.vButton1 = new VegaControl.VButton();
            this.vLabel13 = new VegaControl.VLabel();
            this.vFraisRec = new LienSGBDM.UIs.SchemaNumericUpDown();
            this.fileEntmvt = new LienSGBDM.UIs.FileSchema(this.components);
            this.vSeparator5 = new VegaControl.VSeparator();
            this.vBRec = new VegaControl.VButton();
            this.vSeparator6 = new VegaControl.VSeparator();
            this.vLabel14 = new VegaControl.VLabel();
            this.vSeparator7 = new VegaControl.VSeparator();
            this.vLabel15 = new VegaControl.VLabel();
            this.vLabel11 = new VegaControl.VLabel();
            this.avMagasinRec = new AvTextBox.AvRechFile();
            this.vCoef_PaRec = new LienSGBDM.UIs.SchemaNumericUpDown();
            this.avDateRec = new AvForm.AvDate();
            this.vTabPage4 = new VegaControl.VTabPage();
            this.vButton2 = new VegaControl.VButton();
            this.vSeparator13 = new VegaControl.VSeparator();
            this.vLabel21 = new VegaControl.VLabel();
            this.vRecCde = new VegaControl.VButton();
            this.vFraisRecCde = new LienSGBDM.UIs.SchemaNumericUpDown();
            this.vLabel23 = new VegaControl.VLabel();
            this.vSeparator11 = new VegaControl.VSeparator();
            this.vSeparator12 = new VegaControl.VSeparator();
            this.vLabel22 = new VegaControl.VLabel();
            this.avDateRecCde = new AvForm.AvDate();
            this.vCoef_PaRecCde = new LienSGBDM.UIs.SchemaNumericUpDown();
            this.vLabel24 = new VegaControl.VLabel();
            this.avMagasinRecCde = new AvTextBox.AvRechFile();
            this.vTabPage5 = new VegaControl.VTabPage();
            this.avDatePrix = new AvForm.AvDate();
            this.avMultiMagPrix = new AvControl.AvMultiMag();
            this.vLabel9 = new VegaControl.VLabel();
            this.vLabel16 = new VegaControl.VLabel();
            this.vBPrix = new VegaControl.VButton();
            this.vTabPage8 = new VegaControl.VTabPage();
            this.vButton3 = new VegaControl.VButton();
            this.vCoef_PaTra = new LienSGBDM.UIs.SchemaNumericUpDown();
            this.vLabel27 = new VegaControl.VLabel();
            this.vBTransfert = new VegaControl.VButton();
            this.avTypeUniversalMvt = new VegaControl.AvComboBoxEnum();
            this.vLabel20 = new VegaControl.VLabel();
            this.vLabel25 = new VegaControl.VLabel();
            this.avMagasinR = new AvTextBox.AvRechFile();
            this.avMagasinE = new AvTextBox.AvRechFile();
            this.vLabel26 = new VegaControl.VLabel();
            this.vTabPage6 = new VegaControl.VTabPage();
            this.vSansModifStock = new VegaControl.VCheckBox();
            this.avVendeur = new AvTextBox.AvRechFile();
            this.vLabel19 = new VegaControl.VLabel();
            this.avRechSousFamille = new AvTextBox.AvRechFile();
            this.vLabel12 = new VegaControl.VLabel();
            this.vBVente = new VegaControl.VButton();
            this.vTabPage9 = new VegaControl.VTabPage();
            this.vBSolde = new VegaControl.VButton();
            this.vtextCode = new LienSGBDM.UIs.SchemaTextBox();
            this.filesolde = new LienSGBDM.UIs.FileSchema(this.components);
            this.vLabel31 = new VegaControl.VLabel();
            this.avMultiMagSolde = new AvControl.AvMultiMag();
            this.vLabel30 = new VegaControl.VLabel();
            this.vInternet = new VegaControl.VCheckBox();
            this.vMagasin = new VegaControl.VCheckBox();
            this.vPromo = new VegaControl.VCheckBox();
            this.avDateFinS = new AvForm.AvDate();
            this.avDateDebS = new AvForm.AvDate();
            this.vLabel28 = new VegaControl.VLabel();
            this.vLabel29 = new VegaControl.VLabel();
            this.vTabPage10 = new VegaControl.VTabPage();
            this.vDescription = new VegaControl.VButton();
            this.vExplainations1 = new VegaControl.VLabel();
            this.avRechFileSite = new AvTextBox.AvRechFile();
            this.vTabPage11 = new VegaControl.VTabPage();
            this.vImpClient = new VegaControl.VButton();
            this.vLabel32 = new VegaControl.VLabel();
            this.avMagasinClient = new AvTextBox.AvRechFile();
            this.vTabPage7 = new VegaControl.VTabPage();
            this.vRadioResa = new VegaControl.VRadioButton();
            this.vRadioGrilleTaille = new VegaControl.VRadioButton();
            this.vColis = new VegaControl.VRadioButton();
            this.vDisponibilite = new VegaControl.VRadioButton();
            this.vChangementModele = new VegaControl.VRadioButton();
            this.vAcquit = new VegaControl.VRadioButton();
            this.vRadioCodeTaille = new VegaControl.VRadioButton();
            this.vRadioNiveau4 = new VegaControl.VRadioButton();
            this.vRadioNiveau3 = new VegaControl.VRadioButton();
            this.vRadioNiveau2 = new VegaControl.VRadioButton();
            this.vRadioNiveau1 = new VegaControl.VRadioButton();
            this.vRadioChCad = new VegaControl.VRadioButton();
            this.vRadioInventaire = new VegaControl.VRadioButton();
            this.vRadioCarteP = new VegaControl.VRadioButton();
            this.vRadioRef = new VegaControl.VRadioButton();
            this.vCheckRFS = new VegaControl.VRadioButton();
            this.vCheckMagasin = new VegaControl.VRadioButton();
            this.vCheckMarque = new VegaControl.VRadioButton();
            this.vCheckCollection = new VegaControl.VRadioButton();
            this.vCheckSaison = new VegaControl.VRadioButton();
            this.vCheckCat4 = new VegaControl.VRadioButton();
            this.vCheckCat3 = new VegaControl.VRadioButton();
            this.vCheckCat2 = new VegaControl.VRadioButton();
            this.vCheckCat1 = new VegaControl.VRadioButton();
            this.vAutres = new VegaControl.VButton();
            this.avCollection = new AvTextBox.AvRechFile();
            this.avFichier1 = new AvTextBox.AvFichier();
            this.vLabel1 = new VegaControl.VLabel();
            this.vLabel2 = new VegaControl.VLabel();
            this.avReferencier = new AvTextBox.AvRechFile();
            this.vSeparator1 = new VegaControl.VSeparator();
            this.vLabel3 = new VegaControl.VLabel();
            this.vLabel17 = new VegaControl.VLabel();
            this.avMarque = new AvTextBox.AvRecherche();
            this.vCheckMonnaies = new VegaControl.VCheckBox();
            this.avRechMonnaies = new AvTextBox.AvRechFile();
            this.vTabControl1.SuspendLayout();
            this.vTabPage1.SuspendLayout();
            this.vTabPage2.SuspendLayout();
            this.vTabPage3.SuspendLayout();
            this.vTabPage4.SuspendLayout();
            this.vTabPage5.SuspendLayout();
            this.vTabPage8.SuspendLayout();
            this.vTabPage6.SuspendLayout();
            this.vTabPage9.SuspendLayout();
            this.vTabPage10.SuspendLayout();
            this.vTabPage11.SuspendLayout();
            this.vTabPage7.SuspendLayout();
            this.SuspendLayout();
            // 
            // vClose
            // 
            this.vClose.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Déconnexion;
            this.vClose.Location = new System.Drawing.Point(757, 531);
            this.vClose.Name = "vClose";
            this.vClose.TabIndex = 8;
            this.vToolTip.SetToolTip(this.vClose, "Ferme la fenêtre");
            this.vClose.UseVisualStyleBackColor = true;
            this.vClose.Click += new System.EventHandler(this.vClose_Click);
            // 
            // vTabControl1
            // 
            this.vTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vTabControl1.Controls.Add(this.vTabPage1);
            this.vTabControl1.Controls.Add(this.vTabPage2);
            this.vTabControl1.Controls.Add(this.vTabPage3);
            this.vTabControl1.Controls.Add(this.vTabPage4);
            this.vTabControl1.Controls.Add(this.vTabPage5);
            this.vTabControl1.Controls.Add(this.vTabPage8);
            this.vTabControl1.Controls.Add(this.vTabPage6);
            this.vTabControl1.Controls.Add(this.vTabPage9);
            this.vTabControl1.Controls.Add(this.vTabPage10);
            this.vTabControl1.Controls.Add(this.vTabPage11);
            this.vTabControl1.Controls.Add(this.vTabPage7);
            this.vTabControl1.Location = new System.Drawing.Point(12, 115);
            this.vTabControl1.Name = "vTabControl1";
            this.vTabControl1.SelectedIndex = 0;
            this.vTabControl1.Size = new System.Drawing.Size(820, 410);
            this.vTabControl1.TabIndex = 7;
            this.vToolTip.SetToolTip(this.vTabControl1, "");
            this.vTabControl1.SelectedIndexChanged += new System.EventHandler(this.vTabControl1_SelectedIndexChanged);
            // 
            // vTabPage1
            // 
            this.vTabPage1.Controls.Add(this.vTempListe);
            this.vTabPage1.Controls.Add(this.vLabel5);
            this.vTabPage1.Controls.Add(this.avMultiMagModele);
            this.vTabPage1.Controls.Add(this.avSaison);
            this.vTabPage1.Controls.Add(this.vBModele);
            this.vTabPage1.Controls.Add(this.vLabel4);
            this.vTabPage1.Location = new System.Drawing.Point(4, 22);
            this.vTabPage1.Name = "vTabPage1";
            this.vTabPage1.Size = new System.Drawing.Size(812, 384);
            this.vTabPage1.TabIndex = 0;
            this.vTabPage1.Text = "Modèles";
            this.vToolTip.SetToolTip(this.vTabPage1, "");
            // 
            // vTempListe
            // 
            this.vTempListe.AutoSize = true;
            this.vTempListe.BackColor = System.Drawing.SystemColors.Control;
            this.vTempListe.ImageFromIconPack = null;
            this.vTempListe.Location = new System.Drawing.Point(323, 11);
            this.vTempListe.Name = "vTempListe";
            this.vTempListe.Size = new System.Drawing.Size(223, 17);
            this.vTempListe.TabIndex = 8;
            this.vTempListe.Text = "Utiliser la liste temporaire pour les modèles";
            this.vToolTip.SetToolTip(this.vTempListe, "");
            this.vTempListe.UseVisualStyleBackColor = true;
            // 
            // vLabel5
            // 
            this.vLabel5.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel5.Location = new System.Drawing.Point(0, 32);
            this.vLabel5.Name = "vLabel5";
            this.vLabel5.Size = new System.Drawing.Size(302, 21);
            this.vLabel5.TabIndex = 2;
            this.vLabel5.Text = "Sélection des magasins par défaut";
            this.vLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel5, "");
            // 
            // avMultiMagModele
            // 
            this.avMultiMagModele.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.avMultiMagModele.BackColor = System.Drawing.SystemColors.Control;
            this.avMultiMagModele.LiaisonFiltre = null;
            this.avMultiMagModele.Location = new System.Drawing.Point(3, 56);
            this.avMultiMagModele.Name = "avMultiMagModele";
            this.avMultiMagModele.Size = new System.Drawing.Size(806, 296);
            this.avMultiMagModele.TabIndex = 3;
            this.vToolTip.SetToolTip(this.avMultiMagModele, "");
            this.avMultiMagModele.BrowseGenerated += new System.EventHandler(this.avMultiMagModele_BrowseGenerated);
            // 
            // avSaison
            // 
            this.avSaison.BackColor = System.Drawing.SystemColors.Control;
            this.avSaison.FormSize = new System.Drawing.Size(0, 0);
            this.avSaison.IgnoreRef = "";
            this.avSaison.Location = new System.Drawing.Point(129, 8);
            this.avSaison.MaxLength = 0;
            this.avSaison.Name = "avSaison";
            this.avSaison.Size = new System.Drawing.Size(176, 23);
            this.avSaison.TabIndex = 1;
            this.avSaison.TableToUse = AvTextBox.AvRechFile.table.saison;
            this.vToolTip.SetToolTip(this.avSaison, "");
            // 
            // vBModele
            // 
            this.vBModele.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vBModele.IconSize = 32;
            this.vBModele.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vBModele.ImageFromIconPack = "import";
            this.vBModele.Location = new System.Drawing.Point(711, 358);
            this.vBModele.MultiLineLabel = true;
            this.vBModele.Name = "vBModele";
            this.vBModele.Size = new System.Drawing.Size(98, 23);
            this.vBModele.TabIndex = 4;
            this.vBModele.Text = "I&mportation";
            this.vToolTip.SetToolTip(this.vBModele, "");
            this.vBModele.UseVisualStyleBackColor = true;
            this.vBModele.Click += new System.EventHandler(this.vBModele_Click);
            // 
            // vLabel4
            // 
            this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel4.Location = new System.Drawing.Point(0, 8);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(110, 21);
            this.vLabel4.TabIndex = 0;
            this.vLabel4.Text = "Saison par défaut";
            this.vLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel4, "");
            // 
            // vTabPage2
            // 
            this.vTabPage2.Controls.Add(this.vCal);
            this.vTabPage2.Controls.Add(this.avTypeCde);
            this.vTabPage2.Controls.Add(this.vLabel18);
            this.vTabPage2.Controls.Add(this.vSeparator4);
            this.vTabPage2.Controls.Add(this.vSeparator3);
            this.vTabPage2.Controls.Add(this.vSeparator2);
            this.vTabPage2.Controls.Add(this.vLabel10);
            this.vTabPage2.Controls.Add(this.vCoef_PaCde);
            this.vTabPage2.Controls.Add(this.avDateLivPre);
            this.vTabPage2.Controls.Add(this.vLabel8);
            this.vTabPage2.Controls.Add(this.avDateCde);
            this.vTabPage2.Controls.Add(this.vLabel7);
            this.vTabPage2.Controls.Add(this.avMagasinCde);
            this.vTabPage2.Controls.Add(this.vLabel6);
            this.vTabPage2.Controls.Add(this.vBCde);
            this.vTabPage2.Controls.Add(this.vCheckCde2);
            this.vTabPage2.Location = new System.Drawing.Point(4, 22);
            this.vTabPage2.Name = "vTabPage2";
            this.vTabPage2.Size = new System.Drawing.Size(812, 384);
            this.vTabPage2.TabIndex = 1;
            this.vTabPage2.Text = "Commandes";
            this.vToolTip.SetToolTip(this.vTabPage2, "");
            // 
            // vCal
            // 
            this.vCal.IconSize = 32;
            this.vCal.ImageFromIconPack = "paramCalc16";
            this.vCal.Location = new System.Drawing.Point(403, 118);
            this.vCal.MultiLineLabel = true;
            this.vCal.Name = "vCal";
            this.vCal.Size = new System.Drawing.Size(21, 21);
            this.vCal.TabIndex = 8;
            this.vToolTip.SetToolTip(this.vCal, "Calcul du coefficient sur prix d\'achat");
            this.vCal.UseVisualStyleBackColor = true;
            this.vCal.Click += new System.EventHandler(this.vCal_Click);
            // 
            // avTypeCde
            // 
            this.avTypeCde.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.avTypeCde.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avTypeCde.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avTypeCde.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avTypeCde.DropDownWidth = 358;
            this.avTypeCde.Enumeration = "RepCommon.TypeCde, RepCommon";
            this.avTypeCde.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avTypeCde.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avTypeCde.FormattingEnabled = true;
            this.avTypeCde.Location = new System.Drawing.Point(245, 145);
            this.avTypeCde.Name = "avTypeCde";
            this.avTypeCde.Size = new System.Drawing.Size(179, 21);
            this.avTypeCde.TabIndex = 10;
            this.vToolTip.SetToolTip(this.avTypeCde, "");
            // 
            // vLabel18
            // 
            this.vLabel18.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel18.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel18.Location = new System.Drawing.Point(0, 145);
            this.vLabel18.Name = "vLabel18";
            this.vLabel18.Size = new System.Drawing.Size(239, 21);
            this.vLabel18.TabIndex = 9;
            this.vLabel18.Text = "Type de commandes";
            this.vLabel18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel18, "");
            // 
            // vSeparator4
            // 
            this.vSeparator4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vSeparator4.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator4.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator4.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator4.Location = new System.Drawing.Point(3, 105);
            this.vSeparator4.Name = "vSeparator4";
            this.vSeparator4.Size = new System.Drawing.Size(806, 10);
            this.vSeparator4.TabIndex = 13;
            this.vSeparator4.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator4, "");
            // 
            // vSeparator3
            // 
            this.vSeparator3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vSeparator3.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator3.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator3.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator3.Location = new System.Drawing.Point(6, 35);
            this.vSeparator3.Name = "vSeparator3";
            this.vSeparator3.Size = new System.Drawing.Size(806, 10);
            this.vSeparator3.TabIndex = 12;
            this.vSeparator3.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator3, "");
            // 
            // vSeparator2
            // 
            this.vSeparator2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vSeparator2.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator2.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator2.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator2.Location = new System.Drawing.Point(3, 324);
            this.vSeparator2.Name = "vSeparator2";
            this.vSeparator2.Size = new System.Drawing.Size(806, 10);
            this.vSeparator2.TabIndex = 14;
            this.vSeparator2.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator2, "");
            // 
            // vLabel10
            // 
            this.vLabel10.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel10.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel10.Location = new System.Drawing.Point(0, 118);
            this.vLabel10.Name = "vLabel10";
            this.vLabel10.Size = new System.Drawing.Size(239, 21);
            this.vLabel10.TabIndex = 6;
            this.vLabel10.Text = "Coefficient sur prix d\'achats";
            this.vLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel10, "");
            // 
            // vCoef_PaCde
            // 
            this.vCoef_PaCde.BackColor = System.Drawing.SystemColors.Window;
            this.vCoef_PaCde.Champs = "coef_pa";
            this.vCoef_PaCde.FileSchema = this.fileEntcde;
            this.vCoef_PaCde.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vCoef_PaCde.Location = new System.Drawing.Point(245, 118);
            this.vCoef_PaCde.Name = "vCoef_PaCde";
            this.vCoef_PaCde.Size = new System.Drawing.Size(152, 21);
            this.vCoef_PaCde.TabIndex = 7;
            this.vToolTip.SetToolTip(this.vCoef_PaCde, "");
            this.vCoef_PaCde.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // fileEntcde
            // 
            this.fileEntcde.Table = "entcde";
            // 
            // avDateLivPre
            // 
            this.avDateLivPre.BackColor = System.Drawing.SystemColors.Control;
            this.avDateLivPre.DateMin = null;
            this.avDateLivPre.Location = new System.Drawing.Point(248, 78);
            this.avDateLivPre.MinimumSize = new System.Drawing.Size(0, 22);
            this.avDateLivPre.Name = "avDateLivPre";
            this.avDateLivPre.Size = new System.Drawing.Size(176, 22);
            this.avDateLivPre.TabIndex = 5;
            this.vToolTip.SetToolTip(this.avDateLivPre, "");
            // 
            // vLabel8
            // 
            this.vLabel8.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel8.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel8.Location = new System.Drawing.Point(3, 78);
            this.vLabel8.Name = "vLabel8";
            this.vLabel8.Size = new System.Drawing.Size(239, 21);
            this.vLabel8.TabIndex = 4;
            this.vLabel8.Text = "Date de réception prévisionnelle par défaut ";
            this.vLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel8, "");
            // 
            // avDateCde
            // 
            this.avDateCde.BackColor = System.Drawing.SystemColors.Control;
            this.avDateCde.DateMin = null;
            this.avDateCde.Location = new System.Drawing.Point(248, 51);
            this.avDateCde.MinimumSize = new System.Drawing.Size(0, 22);
            this.avDateCde.Name = "avDateCde";
            this.avDateCde.Size = new System.Drawing.Size(176, 22);
            this.avDateCde.TabIndex = 3;
            this.vToolTip.SetToolTip(this.avDateCde, "");
            // 
            // vLabel7
            // 
            this.vLabel7.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel7.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel7.Location = new System.Drawing.Point(3, 51);
            this.vLabel7.Name = "vLabel7";
            this.vLabel7.Size = new System.Drawing.Size(186, 21);
            this.vLabel7.TabIndex = 2;
            this.vLabel7.Text = "Date de la commande par défaut";
            this.vLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel7, "");
            // 
            // avMagasinCde
            // 
            this.avMagasinCde.BackColor = System.Drawing.SystemColors.Control;
            this.avMagasinCde.FormSize = new System.Drawing.Size(0, 0);
            this.avMagasinCde.IgnoreRef = "";
            this.avMagasinCde.Location = new System.Drawing.Point(248, 8);
            this.avMagasinCde.MaxLength = 0;
            this.avMagasinCde.Name = "avMagasinCde";
            this.avMagasinCde.Size = new System.Drawing.Size(176, 23);
            this.avMagasinCde.TabIndex = 1;
            this.avMagasinCde.TableToUse = AvTextBox.AvRechFile.table.magasin;
            this.vToolTip.SetToolTip(this.avMagasinCde, "");
            // 
            // vLabel6
            // 
            this.vLabel6.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel6.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel6.Location = new System.Drawing.Point(3, 8);
            this.vLabel6.Name = "vLabel6";
            this.vLabel6.Size = new System.Drawing.Size(120, 21);
            this.vLabel6.TabIndex = 0;
            this.vLabel6.Text = "Magasin par défaut";
            this.vLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel6, "");
            // 
            // vBCde
            // 
            this.vBCde.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vBCde.IconSize = 32;
            this.vBCde.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vBCde.ImageFromIconPack = "import";
            this.vBCde.Location = new System.Drawing.Point(714, 358);
            this.vBCde.MultiLineLabel = true;
            this.vBCde.Name = "vBCde";
            this.vBCde.Size = new System.Drawing.Size(98, 23);
            this.vBCde.TabIndex = 15;
            this.vBCde.Text = "I&mportation";
            this.vToolTip.SetToolTip(this.vBCde, "");
            this.vBCde.UseVisualStyleBackColor = true;
            this.vBCde.Click += new System.EventHandler(this.vBCde_Click);
            // 
            // vCheckCde2
            // 
            this.vCheckCde2.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckCde2.ImageFromIconPack = null;
            this.vCheckCde2.Location = new System.Drawing.Point(455, 146);
            this.vCheckCde2.Name = "vCheckCde2";
            this.vCheckCde2.Size = new System.Drawing.Size(324, 21);
            this.vCheckCde2.TabIndex = 11;
            this.vCheckCde2.Text = "Utiliser le référencier \"Commandes 2 (desadv)\"";
            this.vToolTip.SetToolTip(this.vCheckCde2, "Utiliser le référencier \"Commandes 2 (desadv)\"");
            this.vCheckCde2.UseVisualStyleBackColor = true;
            // 
            // vTabPage3
            // 
            this.vTabPage3.Controls.Add(this.vButton1);
            this.vTabPage3.Controls.Add(this.vLabel13);
            this.vTabPage3.Controls.Add(this.vFraisRec);
            this.vTabPage3.Controls.Add(this.vSeparator5);
            this.vTabPage3.Controls.Add(this.vBRec);
            this.vTabPage3.Controls.Add(this.vSeparator6);
            this.vTabPage3.Controls.Add(this.vLabel14);
            this.vTabPage3.Controls.Add(this.vSeparator7);
            this.vTabPage3.Controls.Add(this.vLabel15);
            this.vTabPage3.Controls.Add(this.vLabel11);
            this.vTabPage3.Controls.Add(this.avMagasinRec);
            this.vTabPage3.Controls.Add(this.vCoef_PaRec);
            this.vTabPage3.Controls.Add(this.avDateRec);
            this.vTabPage3.Location = new System.Drawing.Point(4, 22);
            this.vTabPage3.Name = "vTabPage3";
            this.vTabPage3.Size = new System.Drawing.Size(812, 384);
            this.vTabPage3.TabIndex = 2;
            this.vTabPage3.Text = "Réceptions";
            this.vToolTip.SetToolTip(this.vTabPage3, "");
            // 
            // vButton1
            // 
            this.vButton1.IconSize = 32;
            this.vButton1.ImageFromIconPack = "paramCalc16";
            this.vButton1.Location = new System.Drawing.Point(403, 118);
            this.vButton1.MultiLineLabel = true;
            this.vButton1.Name = "vButton1";
            this.vButton1.Size = new System.Drawing.Size(21, 21);
            this.vButton1.TabIndex = 14;
            this.vToolTip.SetToolTip(this.vButton1, "Calcul du coefficient sur prix d\'achat");
            this.vButton1.UseVisualStyleBackColor = true;
            this.vButton1.Click += new System.EventHandler(this.vButton1_Click);
            // 
            // vLabel13
            // 
            this.vLabel13.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel13.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel13.Location = new System.Drawing.Point(3, 91);
            this.vLabel13.Name = "vLabel13";
            this.vLabel13.Size = new System.Drawing.Size(239, 21);
            this.vLabel13.TabIndex = 8;
            this.vLabel13.Text = "Frais de gestion";
            this.vLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel13, "");
            // 
            // vFraisRec
            // 
            this.vFraisRec.BackColor = System.Drawing.SystemColors.Window;
            this.vFraisRec.Champs = "frais";
            this.vFraisRec.FileSchema = this.fileEntmvt;
            this.vFraisRec.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vFraisRec.Location = new System.Drawing.Point(248, 91);
            this.vFraisRec.Name = "vFraisRec";
            this.vFraisRec.Size = new System.Drawing.Size(176, 21);
            this.vFraisRec.TabIndex = 9;
            this.vToolTip.SetToolTip(this.vFraisRec, "");
            // 
            // fileEntmvt
            // 
            this.fileEntmvt.Table = "entmvt";
            // 
            // vSeparator5
            // 
            this.vSeparator5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vSeparator5.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator5.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator5.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator5.Location = new System.Drawing.Point(6, 78);
            this.vSeparator5.Name = "vSeparator5";
            this.vSeparator5.Size = new System.Drawing.Size(803, 10);
            this.vSeparator5.TabIndex = 5;
            this.vSeparator5.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator5, "");
            // 
            // vBRec
            // 
            this.vBRec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vBRec.IconSize = 32;
            this.vBRec.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vBRec.ImageFromIconPack = "import";
            this.vBRec.Location = new System.Drawing.Point(714, 361);
            this.vBRec.MultiLineLabel = true;
            this.vBRec.Name = "vBRec";
            this.vBRec.Size = new System.Drawing.Size(98, 23);
            this.vBRec.TabIndex = 13;
            this.vBRec.Text = "I&mportation";
            this.vToolTip.SetToolTip(this.vBRec, "");
            this.vBRec.UseVisualStyleBackColor = true;
            this.vBRec.Click += new System.EventHandler(this.vBRec_Click);
            // 
            // vSeparator6
            // 
            this.vSeparator6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vSeparator6.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator6.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator6.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator6.Location = new System.Drawing.Point(6, 35);
            this.vSeparator6.Name = "vSeparator6";
            this.vSeparator6.Size = new System.Drawing.Size(803, 10);
            this.vSeparator6.TabIndex = 2;
            this.vSeparator6.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator6, "");
            // 
            // vLabel14
            // 
            this.vLabel14.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel14.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel14.Location = new System.Drawing.Point(3, 51);
            this.vLabel14.Name = "vLabel14";
            this.vLabel14.Size = new System.Drawing.Size(186, 21);
            this.vLabel14.TabIndex = 3;
            this.vLabel14.Text = "Date de la réception par défaut";
            this.vLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel14, "");
            // 
            // vSeparator7
            // 
            this.vSeparator7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vSeparator7.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator7.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator7.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator7.Location = new System.Drawing.Point(-4, 297);
            this.vSeparator7.Name = "vSeparator7";
            this.vSeparator7.Size = new System.Drawing.Size(813, 10);
            this.vSeparator7.TabIndex = 12;
            this.vSeparator7.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator7, "");
            // 
            // vLabel15
            // 
            this.vLabel15.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel15.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel15.Location = new System.Drawing.Point(3, 8);
            this.vLabel15.Name = "vLabel15";
            this.vLabel15.Size = new System.Drawing.Size(120, 21);
            this.vLabel15.TabIndex = 0;
            this.vLabel15.Text = "Magasin par défaut";
            this.vLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel15, "");
            // 
            // vLabel11
            // 
            this.vLabel11.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel11.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel11.Location = new System.Drawing.Point(3, 118);
            this.vLabel11.Name = "vLabel11";
            this.vLabel11.Size = new System.Drawing.Size(239, 21);
            this.vLabel11.TabIndex = 10;
            this.vLabel11.Text = "Coefficient sur prix d\'achats";
            this.vLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel11, "");
            // 
            // avMagasinRec
            // 
            this.avMagasinRec.BackColor = System.Drawing.SystemColors.Control;
            this.avMagasinRec.FormSize = new System.Drawing.Size(0, 0);
            this.avMagasinRec.IgnoreRef = "";
            this.avMagasinRec.Location = new System.Drawing.Point(248, 8);
            this.avMagasinRec.MaxLength = 0;
            this.avMagasinRec.Name = "avMagasinRec";
            this.avMagasinRec.Size = new System.Drawing.Size(176, 23);
            this.avMagasinRec.TabIndex = 1;
            this.avMagasinRec.TableToUse = AvTextBox.AvRechFile.table.magasin;
            this.vToolTip.SetToolTip(this.avMagasinRec, "");
            // 
            // vCoef_PaRec
            // 
            this.vCoef_PaRec.BackColor = System.Drawing.SystemColors.Window;
            this.vCoef_PaRec.Champs = "coef_pa";
            this.vCoef_PaRec.FileSchema = this.fileEntmvt;
            this.vCoef_PaRec.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vCoef_PaRec.Location = new System.Drawing.Point(248, 118);
            this.vCoef_PaRec.Name = "vCoef_PaRec";
            this.vCoef_PaRec.Size = new System.Drawing.Size(149, 21);
            this.vCoef_PaRec.TabIndex = 11;
            this.vToolTip.SetToolTip(this.vCoef_PaRec, "");
            this.vCoef_PaRec.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // avDateRec
            // 
            this.avDateRec.BackColor = System.Drawing.SystemColors.Control;
            this.avDateRec.DateMin = null;
            this.avDateRec.Location = new System.Drawing.Point(248, 51);
            this.avDateRec.MinimumSize = new System.Drawing.Size(0, 22);
            this.avDateRec.Name = "avDateRec";
            this.avDateRec.Size = new System.Drawing.Size(176, 22);
            this.avDateRec.TabIndex = 4;
            this.vToolTip.SetToolTip(this.avDateRec, "");
            // 
            // vTabPage4
            // 
            this.vTabPage4.Controls.Add(this.vButton2);
            this.vTabPage4.Controls.Add(this.vSeparator13);
            this.vTabPage4.Controls.Add(this.vLabel21);
            this.vTabPage4.Controls.Add(this.vRecCde);
            this.vTabPage4.Controls.Add(this.vFraisRecCde);
            this.vTabPage4.Controls.Add(this.vLabel23);
            this.vTabPage4.Controls.Add(this.vSeparator11);
            this.vTabPage4.Controls.Add(this.vSeparator12);
            this.vTabPage4.Controls.Add(this.vLabel22);
            this.vTabPage4.Controls.Add(this.avDateRecCde);
            this.vTabPage4.Controls.Add(this.vCoef_PaRecCde);
            this.vTabPage4.Controls.Add(this.vLabel24);
            this.vTabPage4.Controls.Add(this.avMagasinRecCde);
            this.vTabPage4.Location = new System.Drawing.Point(4, 22);
            this.vTabPage4.Name = "vTabPage4";
            this.vTabPage4.Size = new System.Drawing.Size(812, 384);
            this.vTabPage4.TabIndex = 3;
            this.vTabPage4.Text = "Réceptions sur commandes";
            this.vToolTip.SetToolTip(this.vTabPage4, "");
            // 
            // vButton2
            // 
            this.vButton2.IconSize = 32;
            this.vButton2.ImageFromIconPack = "paramCalc16";
            this.vButton2.Location = new System.Drawing.Point(403, 118);
            this.vButton2.MultiLineLabel = true;
            this.vButton2.Name = "vButton2";
            this.vButton2.Size = new System.Drawing.Size(21, 21);
            this.vButton2.TabIndex = 14;
            this.vToolTip.SetToolTip(this.vButton2, "Calcul du coefficient sur prix d\'achat");
            this.vButton2.UseVisualStyleBackColor = true;
            this.vButton2.Click += new System.EventHandler(this.vButton2_Click);
            // 
            // vSeparator13
            // 
            this.vSeparator13.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vSeparator13.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator13.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator13.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator13.Location = new System.Drawing.Point(0, 297);
            this.vSeparator13.Name = "vSeparator13";
            this.vSeparator13.Size = new System.Drawing.Size(809, 11);
            this.vSeparator13.TabIndex = 12;
            this.vSeparator13.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator13, "");
            // 
            // vLabel21
            // 
            this.vLabel21.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel21.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel21.Location = new System.Drawing.Point(3, 91);
            this.vLabel21.Name = "vLabel21";
            this.vLabel21.Size = new System.Drawing.Size(239, 21);
            this.vLabel21.TabIndex = 8;
            this.vLabel21.Text = "Frais de gestion";
            this.vLabel21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel21, "");
            // 
            // vRecCde
            // 
            this.vRecCde.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vRecCde.IconSize = 32;
            this.vRecCde.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vRecCde.ImageFromIconPack = "import";
            this.vRecCde.Location = new System.Drawing.Point(711, 361);
            this.vRecCde.MultiLineLabel = true;
            this.vRecCde.Name = "vRecCde";
            this.vRecCde.Size = new System.Drawing.Size(98, 23);
            this.vRecCde.TabIndex = 13;
            this.vRecCde.Text = "I&mportation";
            this.vToolTip.SetToolTip(this.vRecCde, "");
            this.vRecCde.UseVisualStyleBackColor = true;
            this.vRecCde.Click += new System.EventHandler(this.vRecCde_Click);
            // 
            // vFraisRecCde
            // 
            this.vFraisRecCde.BackColor = System.Drawing.SystemColors.Window;
            this.vFraisRecCde.Champs = "frais";
            this.vFraisRecCde.FileSchema = this.fileEntmvt;
            this.vFraisRecCde.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vFraisRecCde.Location = new System.Drawing.Point(248, 91);
            this.vFraisRecCde.Name = "vFraisRecCde";
            this.vFraisRecCde.Size = new System.Drawing.Size(176, 21);
            this.vFraisRecCde.TabIndex = 9;
            this.vToolTip.SetToolTip(this.vFraisRecCde, "");
            // 
            // vLabel23
            // 
            this.vLabel23.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel23.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel23.Location = new System.Drawing.Point(3, 8);
            this.vLabel23.Name = "vLabel23";
            this.vLabel23.Size = new System.Drawing.Size(120, 21);
            this.vLabel23.TabIndex = 0;
            this.vLabel23.Text = "Magasin par défaut";
            this.vLabel23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel23, "");
            // 
            // vSeparator11
            // 
            this.vSeparator11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vSeparator11.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator11.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator11.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator11.Location = new System.Drawing.Point(6, 78);
            this.vSeparator11.Name = "vSeparator11";
            this.vSeparator11.Size = new System.Drawing.Size(803, 10);
            this.vSeparator11.TabIndex = 5;
            this.vSeparator11.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator11, "");
            // 
            // vSeparator12
            // 
            this.vSeparator12.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vSeparator12.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator12.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator12.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator12.Location = new System.Drawing.Point(6, 35);
            this.vSeparator12.Name = "vSeparator12";
            this.vSeparator12.Size = new System.Drawing.Size(803, 10);
            this.vSeparator12.TabIndex = 2;
            this.vSeparator12.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator12, "");
            // 
            // vLabel22
            // 
            this.vLabel22.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel22.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel22.Location = new System.Drawing.Point(3, 51);
            this.vLabel22.Name = "vLabel22";
            this.vLabel22.Size = new System.Drawing.Size(186, 21);
            this.vLabel22.TabIndex = 3;
            this.vLabel22.Text = "Date de la réception par défaut";
            this.vLabel22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel22, "");
            // 
            // avDateRecCde
            // 
            this.avDateRecCde.BackColor = System.Drawing.SystemColors.Control;
            this.avDateRecCde.DateMin = null;
            this.avDateRecCde.Location = new System.Drawing.Point(248, 51);
            this.avDateRecCde.MinimumSize = new System.Drawing.Size(0, 22);
            this.avDateRecCde.Name = "avDateRecCde";
            this.avDateRecCde.Size = new System.Drawing.Size(176, 22);
            this.avDateRecCde.TabIndex = 4;
            this.vToolTip.SetToolTip(this.avDateRecCde, "");
            // 
            // vCoef_PaRecCde
            // 
            this.vCoef_PaRecCde.BackColor = System.Drawing.SystemColors.Window;
            this.vCoef_PaRecCde.Champs = "coef_pa";
            this.vCoef_PaRecCde.FileSchema = this.fileEntmvt;
            this.vCoef_PaRecCde.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vCoef_PaRecCde.Location = new System.Drawing.Point(248, 118);
            this.vCoef_PaRecCde.Name = "vCoef_PaRecCde";
            this.vCoef_PaRecCde.Size = new System.Drawing.Size(149, 21);
            this.vCoef_PaRecCde.TabIndex = 11;
            this.vToolTip.SetToolTip(this.vCoef_PaRecCde, "");
            this.vCoef_PaRecCde.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // vLabel24
            // 
            this.vLabel24.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel24.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel24.Location = new System.Drawing.Point(3, 118);
            this.vLabel24.Name = "vLabel24";
            this.vLabel24.Size = new System.Drawing.Size(239, 21);
            this.vLabel24.TabIndex = 10;
            this.vLabel24.Text = "Coefficient sur prix d\'achats";
            this.vLabel24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel24, "");
            // 
            // avMagasinRecCde
            // 
            this.avMagasinRecCde.BackColor = System.Drawing.SystemColors.Control;
            this.avMagasinRecCde.FormSize = new System.Drawing.Size(0, 0);
            this.avMagasinRecCde.IgnoreRef = "";
            this.avMagasinRecCde.Location = new System.Drawing.Point(248, 8);
            this.avMagasinRecCde.MaxLength = 0;
            this.avMagasinRecCde.Name = "avMagasinRecCde";
            this.avMagasinRecCde.Size = new System.Drawing.Size(176, 23);
            this.avMagasinRecCde.TabIndex = 1;
            this.avMagasinRecCde.TableToUse = AvTextBox.AvRechFile.table.magasin;
            this.vToolTip.SetToolTip(this.avMagasinRecCde, "");
            // 
            // vTabPage5
            // 
            this.vTabPage5.Controls.Add(this.avDatePrix);
            this.vTabPage5.Controls.Add(this.avMultiMagPrix);
            this.vTabPage5.Controls.Add(this.vLabel9);
            this.vTabPage5.Controls.Add(this.vLabel16);
            this.vTabPage5.Controls.Add(this.vBPrix);
            this.vTabPage5.Location = new System.Drawing.Point(4, 22);
            this.vTabPage5.Name = "vTabPage5";
            this.vTabPage5.Size = new System.Drawing.Size(812, 384);
            this.vTabPage5.TabIndex = 4;
            this.vTabPage5.Text = "Tarifications";
            this.vToolTip.SetToolTip(this.vTabPage5, "");
            // 
            // avDatePrix
            // 
            this.avDatePrix.BackColor = System.Drawing.SystemColors.Control;
            this.avDatePrix.DateMin = null;
            this.avDatePrix.Location = new System.Drawing.Point(195, 9);
            this.avDatePrix.MinimumSize = new System.Drawing.Size(0, 22);
            this.avDatePrix.Name = "avDatePrix";
            this.avDatePrix.Size = new System.Drawing.Size(105, 22);
            this.avDatePrix.TabIndex = 1;
            this.vToolTip.SetToolTip(this.avDatePrix, "");
            // 
            // avMultiMagPrix
            // 
            this.avMultiMagPrix.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.avMultiMagPrix.BackColor = System.Drawing.SystemColors.Control;
            this.avMultiMagPrix.LiaisonFiltre = null;
            this.avMultiMagPrix.Location = new System.Drawing.Point(3, 57);
            this.avMultiMagPrix.Name = "avMultiMagPrix";
            this.avMultiMagPrix.Size = new System.Drawing.Size(809, 298);
            this.avMultiMagPrix.TabIndex = 3;
            this.vToolTip.SetToolTip(this.avMultiMagPrix, "");
            this.avMultiMagPrix.BrowseGenerated += new System.EventHandler(this.avMultiMagPrix_BrowseGenerated);
            // 
            // vLabel9
            // 
            this.vLabel9.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel9.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel9.Location = new System.Drawing.Point(3, 9);
            this.vLabel9.Name = "vLabel9";
            this.vLabel9.Size = new System.Drawing.Size(186, 21);
            this.vLabel9.TabIndex = 0;
            this.vLabel9.Text = "Date du changement de prix";
            this.vLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel9, "");
            // 
            // vLabel16
            // 
            this.vLabel16.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel16.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel16.Location = new System.Drawing.Point(3, 33);
            this.vLabel16.Name = "vLabel16";
            this.vLabel16.Size = new System.Drawing.Size(302, 21);
            this.vLabel16.TabIndex = 2;
            this.vLabel16.Text = "Sélection des magasins par défaut";
            this.vLabel16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel16, "");
            // 
            // vBPrix
            // 
            this.vBPrix.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vBPrix.IconSize = 32;
            this.vBPrix.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vBPrix.ImageFromIconPack = "import";
            this.vBPrix.Location = new System.Drawing.Point(714, 361);
            this.vBPrix.MultiLineLabel = true;
            this.vBPrix.Name = "vBPrix";
            this.vBPrix.Size = new System.Drawing.Size(98, 23);
            this.vBPrix.TabIndex = 4;
            this.vBPrix.Text = "I&mportation";
            this.vToolTip.SetToolTip(this.vBPrix, "");
            this.vBPrix.UseVisualStyleBackColor = true;
            this.vBPrix.Click += new System.EventHandler(this.vBPrix_Click);
            // 
            // vTabPage8
            // 
            this.vTabPage8.Controls.Add(this.vButton3);
            this.vTabPage8.Controls.Add(this.vCoef_PaTra);
            this.vTabPage8.Controls.Add(this.vLabel27);
            this.vTabPage8.Controls.Add(this.vBTransfert);
            this.vTabPage8.Controls.Add(this.avTypeUniversalMvt);
            this.vTabPage8.Controls.Add(this.vLabel20);
            this.vTabPage8.Controls.Add(this.vLabel25);
            this.vTabPage8.Controls.Add(this.avMagasinR);
            this.vTabPage8.Controls.Add(this.avMagasinE);
            this.vTabPage8.Controls.Add(this.vLabel26);
            this.vTabPage8.Location = new System.Drawing.Point(4, 22);
            this.vTabPage8.Name = "vTabPage8";
            this.vTabPage8.Size = new System.Drawing.Size(812, 384);
            this.vTabPage8.TabIndex = 7;
            this.vTabPage8.Text = "Transferts";
            this.vToolTip.SetToolTip(this.vTabPage8, "");
            // 
            // vButton3
            // 
            this.vButton3.IconSize = 32;
            this.vButton3.ImageFromIconPack = "paramCalc16";
            this.vButton3.Location = new System.Drawing.Point(332, 91);
            this.vButton3.MultiLineLabel = true;
            this.vButton3.Name = "vButton3";
            this.vButton3.Size = new System.Drawing.Size(21, 21);
            this.vButton3.TabIndex = 39;
            this.vToolTip.SetToolTip(this.vButton3, "Calcul du coefficient sur prix d\'achat");
            this.vButton3.UseVisualStyleBackColor = true;
            this.vButton3.Click += new System.EventHandler(this.vButton3_Click);
            // 
            // vCoef_PaTra
            // 
            this.vCoef_PaTra.BackColor = System.Drawing.SystemColors.Window;
            this.vCoef_PaTra.Champs = "coef_pa";
            this.vCoef_PaTra.FileSchema = this.fileEntmvt;
            this.vCoef_PaTra.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vCoef_PaTra.Location = new System.Drawing.Point(198, 91);
            this.vCoef_PaTra.Name = "vCoef_PaTra";
            this.vCoef_PaTra.Size = new System.Drawing.Size(128, 21);
            this.vCoef_PaTra.TabIndex = 38;
            this.vToolTip.SetToolTip(this.vCoef_PaTra, "");
            this.vCoef_PaTra.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // vLabel27
            // 
            this.vLabel27.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel27.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel27.Location = new System.Drawing.Point(3, 91);
            this.vLabel27.Name = "vLabel27";
            this.vLabel27.Size = new System.Drawing.Size(180, 21);
            this.vLabel27.TabIndex = 37;
            this.vLabel27.Text = "Coefficient sur prix d\'achats";
            this.vLabel27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel27, "");
            // 
            // vBTransfert
            // 
            this.vBTransfert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vBTransfert.IconSize = 32;
            this.vBTransfert.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vBTransfert.ImageFromIconPack = "import";
            this.vBTransfert.Location = new System.Drawing.Point(711, 358);
            this.vBTransfert.MultiLineLabel = true;
            this.vBTransfert.Name = "vBTransfert";
            this.vBTransfert.Size = new System.Drawing.Size(98, 23);
            this.vBTransfert.TabIndex = 36;
            this.vBTransfert.Text = "I&mportation";
            this.vToolTip.SetToolTip(this.vBTransfert, "");
            this.vBTransfert.UseVisualStyleBackColor = true;
            this.vBTransfert.Click += new System.EventHandler(this.vBTransfert_Click);
            // 
            // avTypeUniversalMvt
            // 
            this.avTypeUniversalMvt.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.avTypeUniversalMvt.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avTypeUniversalMvt.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avTypeUniversalMvt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avTypeUniversalMvt.DropDownWidth = 263;
            this.avTypeUniversalMvt.Enumeration = "";
            this.avTypeUniversalMvt.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avTypeUniversalMvt.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avTypeUniversalMvt.FormattingEnabled = true;
            this.avTypeUniversalMvt.Location = new System.Drawing.Point(198, 64);
            this.avTypeUniversalMvt.Name = "avTypeUniversalMvt";
            this.avTypeUniversalMvt.Size = new System.Drawing.Size(155, 21);
            this.avTypeUniversalMvt.TabIndex = 35;
            this.vToolTip.SetToolTip(this.avTypeUniversalMvt, "");
            // 
            // vLabel20
            // 
            this.vLabel20.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel20.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel20.Location = new System.Drawing.Point(3, 63);
            this.vLabel20.Name = "vLabel20";
            this.vLabel20.Size = new System.Drawing.Size(140, 21);
            this.vLabel20.TabIndex = 34;
            this.vLabel20.Text = "Type de transferts";
            this.vLabel20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel20, "");
            // 
            // vLabel25
            // 
            this.vLabel25.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel25.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel25.Location = new System.Drawing.Point(3, 36);
            this.vLabel25.Name = "vLabel25";
            this.vLabel25.Size = new System.Drawing.Size(120, 21);
            this.vLabel25.TabIndex = 33;
            this.vLabel25.Text = "Magasin récepteur";
            this.vLabel25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel25, "");
            // 
            // avMagasinR
            // 
            this.avMagasinR.BackColor = System.Drawing.SystemColors.Control;
            this.avMagasinR.Enabled = false;
            this.avMagasinR.FormSize = new System.Drawing.Size(0, 0);
            this.avMagasinR.IgnoreRef = "";
            this.avMagasinR.Location = new System.Drawing.Point(198, 36);
            this.avMagasinR.MaxLength = 0;
            this.avMagasinR.Name = "avMagasinR";
            this.avMagasinR.Size = new System.Drawing.Size(155, 23);
            this.avMagasinR.TabIndex = 32;
            this.avMagasinR.TableToUse = AvTextBox.AvRechFile.table.magasin;
            this.vToolTip.SetToolTip(this.avMagasinR, "");
            // 
            // avMagasinE
            // 
            this.avMagasinE.BackColor = System.Drawing.SystemColors.Control;
            this.avMagasinE.Enabled = false;
            this.avMagasinE.FormSize = new System.Drawing.Size(0, 0);
            this.avMagasinE.IgnoreRef = "";
            this.avMagasinE.Location = new System.Drawing.Point(198, 9);
            this.avMagasinE.MaxLength = 0;
            this.avMagasinE.Name = "avMagasinE";
            this.avMagasinE.Size = new System.Drawing.Size(155, 23);
            this.avMagasinE.TabIndex = 31;
            this.avMagasinE.TableToUse = AvTextBox.AvRechFile.table.magasin;
            this.vToolTip.SetToolTip(this.avMagasinE, "");
            // 
            // vLabel26
            // 
            this.vLabel26.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel26.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel26.Location = new System.Drawing.Point(3, 9);
            this.vLabel26.Name = "vLabel26";
            this.vLabel26.Size = new System.Drawing.Size(120, 21);
            this.vLabel26.TabIndex = 30;
            this.vLabel26.Text = "Magasin émetteur";
            this.vLabel26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel26, "");
            // 
            // vTabPage6
            // 
            this.vTabPage6.Controls.Add(this.vSansModifStock);
            this.vTabPage6.Controls.Add(this.avVendeur);
            this.vTabPage6.Controls.Add(this.vLabel19);
            this.vTabPage6.Controls.Add(this.avRechSousFamille);
            this.vTabPage6.Controls.Add(this.vLabel12);
            this.vTabPage6.Controls.Add(this.vBVente);
            this.vTabPage6.Location = new System.Drawing.Point(4, 22);
            this.vTabPage6.Name = "vTabPage6";
            this.vTabPage6.Size = new System.Drawing.Size(812, 384);
            this.vTabPage6.TabIndex = 5;
            this.vTabPage6.Text = "Ventes";
            this.vToolTip.SetToolTip(this.vTabPage6, "");
            // 
            // vSansModifStock
            // 
            this.vSansModifStock.AutoSize = true;
            this.vSansModifStock.BackColor = System.Drawing.SystemColors.Control;
            this.vSansModifStock.ImageFromIconPack = null;
            this.vSansModifStock.Location = new System.Drawing.Point(3, 113);
            this.vSansModifStock.Name = "vSansModifStock";
            this.vSansModifStock.Size = new System.Drawing.Size(282, 17);
            this.vSansModifStock.TabIndex = 7;
            this.vSansModifStock.Text = "Forcer la mise à jour des ventes sans changer le stock";
            this.vToolTip.SetToolTip(this.vSansModifStock, "");
            this.vSansModifStock.UseVisualStyleBackColor = true;
            this.vSansModifStock.Visible = false;
            // 
            // avVendeur
            // 
            this.avVendeur.BackColor = System.Drawing.SystemColors.Control;
            this.avVendeur.FormSize = new System.Drawing.Size(0, 0);
            this.avVendeur.IgnoreRef = "";
            this.avVendeur.Location = new System.Drawing.Point(188, 86);
            this.avVendeur.MaxLength = 0;
            this.avVendeur.Name = "avVendeur";
            this.avVendeur.Size = new System.Drawing.Size(176, 23);
            this.avVendeur.TabIndex = 6;
            this.avVendeur.TableToUse = AvTextBox.AvRechFile.table.vendeur;
            this.vToolTip.SetToolTip(this.avVendeur, "");
            // 
            // vLabel19
            // 
            this.vLabel19.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel19.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel19.Location = new System.Drawing.Point(0, 86);
            this.vLabel19.Name = "vLabel19";
            this.vLabel19.Size = new System.Drawing.Size(182, 21);
            this.vLabel19.TabIndex = 5;
            this.vLabel19.Text = "Vendeur par défaut";
            this.vLabel19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel19, "");
            // 
            // avRechSousFamille
            // 
            this.avRechSousFamille.BackColor = System.Drawing.SystemColors.Control;
            this.avRechSousFamille.FormSize = new System.Drawing.Size(0, 0);
            this.avRechSousFamille.IgnoreRef = "";
            this.avRechSousFamille.Location = new System.Drawing.Point(188, 59);
            this.avRechSousFamille.MaxLength = 0;
            this.avRechSousFamille.Name = "avRechSousFamille";
            this.avRechSousFamille.Size = new System.Drawing.Size(176, 23);
            this.avRechSousFamille.TabIndex = 2;
            this.avRechSousFamille.TableToUse = AvTextBox.AvRechFile.table.sous_famille;
            this.vToolTip.SetToolTip(this.avRechSousFamille, "");
            // 
            // vLabel12
            // 
            this.vLabel12.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel12.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel12.Location = new System.Drawing.Point(0, 59);
            this.vLabel12.Name = "vLabel12";
            this.vLabel12.Size = new System.Drawing.Size(182, 21);
            this.vLabel12.TabIndex = 1;
            this.vLabel12.Text = "Sous-famille d\'auto correction";
            this.vLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel12, "");
            // 
            // vBVente
            // 
            this.vBVente.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vBVente.IconSize = 32;
            this.vBVente.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vBVente.ImageFromIconPack = "import";
            this.vBVente.Location = new System.Drawing.Point(714, 361);
            this.vBVente.MultiLineLabel = true;
            this.vBVente.Name = "vBVente";
            this.vBVente.Size = new System.Drawing.Size(98, 23);
            this.vBVente.TabIndex = 3;
            this.vBVente.Text = "I&mportation";
            this.vToolTip.SetToolTip(this.vBVente, "");
            this.vBVente.UseVisualStyleBackColor = true;
            this.vBVente.Click += new System.EventHandler(this.vBVente_Click);
            // 
            // vTabPage9
            // 
            this.vTabPage9.Controls.Add(this.vBSolde);
            this.vTabPage9.Controls.Add(this.vtextCode);
            this.vTabPage9.Controls.Add(this.vLabel31);
            this.vTabPage9.Controls.Add(this.avMultiMagSolde);
            this.vTabPage9.Controls.Add(this.vLabel30);
            this.vTabPage9.Controls.Add(this.vInternet);
            this.vTabPage9.Controls.Add(this.vMagasin);
            this.vTabPage9.Controls.Add(this.vPromo);
            this.vTabPage9.Controls.Add(this.avDateFinS);
            this.vTabPage9.Controls.Add(this.vLabel28);
            this.vTabPage9.Controls.Add(this.avDateDebS);
            this.vTabPage9.Controls.Add(this.vLabel29);
            this.vTabPage9.Location = new System.Drawing.Point(4, 22);
            this.vTabPage9.Name = "vTabPage9";
            this.vTabPage9.Size = new System.Drawing.Size(812, 384);
            this.vTabPage9.TabIndex = 8;
            this.vTabPage9.Text = "Solde";
            this.vToolTip.SetToolTip(this.vTabPage9, "");
            // 
            // vBSolde
            // 
            this.vBSolde.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vBSolde.IconSize = 32;
            this.vBSolde.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vBSolde.ImageFromIconPack = "import";
            this.vBSolde.Location = new System.Drawing.Point(714, 361);
            this.vBSolde.MultiLineLabel = true;
            this.vBSolde.Name = "vBSolde";
            this.vBSolde.Size = new System.Drawing.Size(98, 23);
            this.vBSolde.TabIndex = 19;
            this.vBSolde.Text = "I&mportation";
            this.vToolTip.SetToolTip(this.vBSolde, "");
            this.vBSolde.UseVisualStyleBackColor = true;
            this.vBSolde.Click += new System.EventHandler(this.vBSolde_Click);
            // 
            // vtextCode
            // 
            this.vtextCode.Champs = "code";
            this.vtextCode.FileSchema = this.filesolde;
            this.vtextCode.ForceColor = false;
            this.vtextCode.Location = new System.Drawing.Point(129, 64);
            this.vtextCode.Name = "vtextCode";
            this.vtextCode.Size = new System.Drawing.Size(224, 20);
            this.vtextCode.SupportTransparency = false;
            this.vtextCode.TabIndex = 18;
            this.vtextCode.TextInterieur = "";
            this.vToolTip.SetToolTip(this.vtextCode, "");
            // 
            // filesolde
            // 
            this.filesolde.Table = "soldeentete";
            // 
            // vLabel31
            // 
            this.vLabel31.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel31.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel31.Location = new System.Drawing.Point(3, 64);
            this.vLabel31.Name = "vLabel31";
            this.vLabel31.Size = new System.Drawing.Size(120, 21);
            this.vLabel31.TabIndex = 17;
            this.vLabel31.Text = "Code";
            this.vLabel31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel31, "");
            // 
            // avMultiMagSolde
            // 
            this.avMultiMagSolde.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.avMultiMagSolde.BackColor = System.Drawing.SystemColors.Control;
            this.avMultiMagSolde.LiaisonFiltre = null;
            this.avMultiMagSolde.Location = new System.Drawing.Point(3, 118);
            this.avMultiMagSolde.Name = "avMultiMagSolde";
            this.avMultiMagSolde.Size = new System.Drawing.Size(809, 237);
            this.avMultiMagSolde.TabIndex = 16;
            this.vToolTip.SetToolTip(this.avMultiMagSolde, "");
            // 
            // vLabel30
            // 
            this.vLabel30.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel30.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel30.Location = new System.Drawing.Point(3, 94);
            this.vLabel30.Name = "vLabel30";
            this.vLabel30.Size = new System.Drawing.Size(302, 21);
            this.vLabel30.TabIndex = 15;
            this.vLabel30.Text = "Sélection des magasins par défaut";
            this.vLabel30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel30, "");
            // 
            // vInternet
            // 
            this.vInternet.BackColor = System.Drawing.SystemColors.Control;
            this.vInternet.ImageFromIconPack = null;
            this.vInternet.Location = new System.Drawing.Point(382, 64);
            this.vInternet.Name = "vInternet";
            this.vInternet.Size = new System.Drawing.Size(86, 21);
            this.vInternet.TabIndex = 14;
            this.vInternet.Text = "Internet";
            this.vToolTip.SetToolTip(this.vInternet, "Plan pour les magasins internet");
            this.vInternet.UseVisualStyleBackColor = true;
            // 
            // vMagasin
            // 
            this.vMagasin.BackColor = System.Drawing.SystemColors.Control;
            this.vMagasin.ImageFromIconPack = null;
            this.vMagasin.Location = new System.Drawing.Point(382, 37);
            this.vMagasin.Name = "vMagasin";
            this.vMagasin.Size = new System.Drawing.Size(86, 21);
            this.vMagasin.TabIndex = 13;
            this.vMagasin.Text = "Magasin";
            this.vToolTip.SetToolTip(this.vMagasin, "Plan pour les magasins physiques");
            this.vMagasin.UseVisualStyleBackColor = true;
            // 
            // vPromo
            // 
            this.vPromo.BackColor = System.Drawing.SystemColors.Control;
            this.vPromo.ImageFromIconPack = null;
            this.vPromo.Location = new System.Drawing.Point(382, 10);
            this.vPromo.Name = "vPromo";
            this.vPromo.Size = new System.Drawing.Size(86, 21);
            this.vPromo.TabIndex = 12;
            this.vPromo.Text = "Promo";
            this.vToolTip.SetToolTip(this.vPromo, "Plan promotionnel");
            this.vPromo.UseVisualStyleBackColor = true;
            // 
            // avDateFinS
            // 
            this.avDateFinS.BackColor = System.Drawing.SystemColors.Control;
            this.avDateFinS.DateMin = this.avDateDebS;
            this.avDateFinS.Location = new System.Drawing.Point(248, 36);
            this.avDateFinS.MinimumSize = new System.Drawing.Size(0, 22);
            this.avDateFinS.Name = "avDateFinS";
            this.avDateFinS.Size = new System.Drawing.Size(105, 22);
            this.avDateFinS.TabIndex = 10;
            this.vToolTip.SetToolTip(this.avDateFinS, "");
            // 
            // avDateDebS
            // 
            this.avDateDebS.BackColor = System.Drawing.SystemColors.Control;
            this.avDateDebS.DateMin = null;
            this.avDateDebS.Location = new System.Drawing.Point(248, 9);
            this.avDateDebS.MinimumSize = new System.Drawing.Size(0, 22);
            this.avDateDebS.Name = "avDateDebS";
            this.avDateDebS.Size = new System.Drawing.Size(105, 22);
            this.avDateDebS.TabIndex = 8;
            this.vToolTip.SetToolTip(this.avDateDebS, "");
            // 
            // vLabel28
            // 
            this.vLabel28.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel28.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel28.Location = new System.Drawing.Point(3, 36);
            this.vLabel28.Name = "vLabel28";
            this.vLabel28.Size = new System.Drawing.Size(239, 21);
            this.vLabel28.TabIndex = 9;
            this.vLabel28.Text = "Date de fin des soldes";
            this.vLabel28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel28, "");
            // 
            // vLabel29
            // 
            this.vLabel29.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel29.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel29.Location = new System.Drawing.Point(3, 9);
            this.vLabel29.Name = "vLabel29";
            this.vLabel29.Size = new System.Drawing.Size(186, 21);
            this.vLabel29.TabIndex = 7;
            this.vLabel29.Text = "Date du début des soldes";
            this.vLabel29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel29, "");
            // 
            // vTabPage10
            // 
            this.vTabPage10.Controls.Add(this.vDescription);
            this.vTabPage10.Controls.Add(this.vExplainations1);
            this.vTabPage10.Controls.Add(this.avRechFileSite);
            this.vTabPage10.Location = new System.Drawing.Point(4, 22);
            this.vTabPage10.Name = "vTabPage10";
            this.vTabPage10.Size = new System.Drawing.Size(812, 384);
            this.vTabPage10.TabIndex = 9;
            this.vTabPage10.Text = "Description internet";
            this.vToolTip.SetToolTip(this.vTabPage10, "");
            // 
            // vDescription
            // 
            this.vDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vDescription.IconSize = 32;
            this.vDescription.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vDescription.ImageFromIconPack = "import";
            this.vDescription.Location = new System.Drawing.Point(711, 358);
            this.vDescription.MultiLineLabel = true;
            this.vDescription.Name = "vDescription";
            this.vDescription.Size = new System.Drawing.Size(98, 23);
            this.vDescription.TabIndex = 20;
            this.vDescription.Text = "I&mportation";
            this.vToolTip.SetToolTip(this.vDescription, "");
            this.vDescription.UseVisualStyleBackColor = true;
            this.vDescription.Click += new System.EventHandler(this.vDescription_Click);
            // 
            // vExplainations1
            // 
            this.vExplainations1.BackColor = System.Drawing.SystemColors.Control;
            this.vExplainations1.ColorFix = true;
            this.vExplainations1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vExplainations1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.vExplainations1.Location = new System.Drawing.Point(12, 10);
            this.vExplainations1.Name = "vExplainations1";
            this.vExplainations1.Size = new System.Drawing.Size(356, 18);
            this.vExplainations1.TabIndex = 2;
            this.vExplainations1.Text = "Vous souhaitez modifier les informations du site internet suivant :";
            this.vExplainations1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vExplainations1, "");
            // 
            // avRechFileSite
            // 
            this.avRechFileSite.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.avRechFileSite.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileSite.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileSite.IgnoreRef = "";
            this.avRechFileSite.Location = new System.Drawing.Point(15, 31);
            this.avRechFileSite.MaxLength = 0;
            this.avRechFileSite.Name = "avRechFileSite";
            this.avRechFileSite.Size = new System.Drawing.Size(444, 23);
            this.avRechFileSite.TabIndex = 3;
            this.avRechFileSite.TableToUse = AvTextBox.AvRechFile.table.SiteInternet;
            this.vToolTip.SetToolTip(this.avRechFileSite, "");
            // 
            // vTabPage11
            // 
            this.vTabPage11.Controls.Add(this.vImpClient);
            this.vTabPage11.Controls.Add(this.vLabel32);
            this.vTabPage11.Controls.Add(this.avMagasinClient);
            this.vTabPage11.Location = new System.Drawing.Point(4, 22);
            this.vTabPage11.Name = "vTabPage11";
            this.vTabPage11.Size = new System.Drawing.Size(812, 384);
            this.vTabPage11.TabIndex = 10;
            this.vTabPage11.Text = "Client";
            this.vToolTip.SetToolTip(this.vTabPage11, "");
            // 
            // vImpClient
            // 
            this.vImpClient.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vImpClient.IconSize = 32;
            this.vImpClient.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vImpClient.ImageFromIconPack = "import";
            this.vImpClient.Location = new System.Drawing.Point(711, 358);
            this.vImpClient.MultiLineLabel = true;
            this.vImpClient.Name = "vImpClient";
            this.vImpClient.Size = new System.Drawing.Size(98, 23);
            this.vImpClient.TabIndex = 14;
            this.vImpClient.Text = "I&mportation";
            this.vToolTip.SetToolTip(this.vImpClient, "");
            this.vImpClient.UseVisualStyleBackColor = true;
            this.vImpClient.Click += new System.EventHandler(this.vImpClient_Click);
            // 
            // vLabel32
            // 
            this.vLabel32.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel32.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel32.Location = new System.Drawing.Point(3, 11);
            this.vLabel32.Name = "vLabel32";
            this.vLabel32.Size = new System.Drawing.Size(120, 21);
            this.vLabel32.TabIndex = 2;
            this.vLabel32.Text = "Magasin par défaut";
            this.vLabel32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel32, "");
            // 
            // avMagasinClient
            // 
            this.avMagasinClient.BackColor = System.Drawing.SystemColors.Control;
            this.avMagasinClient.FormSize = new System.Drawing.Size(0, 0);
            this.avMagasinClient.IgnoreRef = "";
            this.avMagasinClient.Location = new System.Drawing.Point(248, 11);
            this.avMagasinClient.MaxLength = 0;
            this.avMagasinClient.Name = "avMagasinClient";
            this.avMagasinClient.Size = new System.Drawing.Size(176, 23);
            this.avMagasinClient.TabIndex = 3;
            this.avMagasinClient.TableToUse = AvTextBox.AvRechFile.table.magasin;
            this.vToolTip.SetToolTip(this.avMagasinClient, "");
            // 
            // vTabPage7
            // 
            this.vTabPage7.Controls.Add(this.vRadioResa);
            this.vTabPage7.Controls.Add(this.vRadioGrilleTaille);
            this.vTabPage7.Controls.Add(this.vColis);
            this.vTabPage7.Controls.Add(this.vDisponibilite);
            this.vTabPage7.Controls.Add(this.vChangementModele);
            this.vTabPage7.Controls.Add(this.vAcquit);
            this.vTabPage7.Controls.Add(this.vRadioCodeTaille);
            this.vTabPage7.Controls.Add(this.vRadioNiveau4);
            this.vTabPage7.Controls.Add(this.vRadioNiveau3);
            this.vTabPage7.Controls.Add(this.vRadioNiveau2);
            this.vTabPage7.Controls.Add(this.vRadioNiveau1);
            this.vTabPage7.Controls.Add(this.vRadioChCad);
            this.vTabPage7.Controls.Add(this.vRadioInventaire);
            this.vTabPage7.Controls.Add(this.vRadioCarteP);
            this.vTabPage7.Controls.Add(this.vRadioRef);
            this.vTabPage7.Controls.Add(this.vCheckRFS);
            this.vTabPage7.Controls.Add(this.vCheckMagasin);
            this.vTabPage7.Controls.Add(this.vCheckMarque);
            this.vTabPage7.Controls.Add(this.vCheckCollection);
            this.vTabPage7.Controls.Add(this.vCheckSaison);
            this.vTabPage7.Controls.Add(this.vCheckCat4);
            this.vTabPage7.Controls.Add(this.vCheckCat3);
            this.vTabPage7.Controls.Add(this.vCheckCat2);
            this.vTabPage7.Controls.Add(this.vCheckCat1);
            this.vTabPage7.Controls.Add(this.vAutres);
            this.vTabPage7.Location = new System.Drawing.Point(4, 22);
            this.vTabPage7.Name = "vTabPage7";
            this.vTabPage7.Size = new System.Drawing.Size(812, 384);
            this.vTabPage7.TabIndex = 6;
            this.vTabPage7.Text = "Autres";
            this.vToolTip.SetToolTip(this.vTabPage7, "");
            // 
            // vRadioResa
            // 
            this.vRadioResa.AutoSize = true;
            this.vRadioResa.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioResa.Location = new System.Drawing.Point(355, 133);
            this.vRadioResa.Name = "vRadioResa";
            this.vRadioResa.Size = new System.Drawing.Size(82, 17);
            this.vRadioResa.TabIndex = 35;
            this.vRadioResa.Text = "Réservation";
            this.vToolTip.SetToolTip(this.vRadioResa, "");
            this.vRadioResa.UseVisualStyleBackColor = true;
            // 
            // vRadioGrilleTaille
            // 
            this.vRadioGrilleTaille.AutoSize = true;
            this.vRadioGrilleTaille.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioGrilleTaille.Location = new System.Drawing.Point(355, 110);
            this.vRadioGrilleTaille.Name = "vRadioGrilleTaille";
            this.vRadioGrilleTaille.Size = new System.Drawing.Size(92, 17);
            this.vRadioGrilleTaille.TabIndex = 34;
            this.vRadioGrilleTaille.Text = "Grille de tailles";
            this.vToolTip.SetToolTip(this.vRadioGrilleTaille, "");
            this.vRadioGrilleTaille.UseVisualStyleBackColor = true;
            // 
            // vColis
            // 
            this.vColis.AutoSize = true;
            this.vColis.BackColor = System.Drawing.SystemColors.Control;
            this.vColis.Location = new System.Drawing.Point(355, 87);
            this.vColis.Name = "vColis";
            this.vColis.Size = new System.Drawing.Size(65, 17);
            this.vColis.TabIndex = 33;
            this.vColis.Text = "Colisage";
            this.vToolTip.SetToolTip(this.vColis, "");
            this.vColis.UseVisualStyleBackColor = true;
            // 
            // vDisponibilite
            // 
            this.vDisponibilite.AutoSize = true;
            this.vDisponibilite.BackColor = System.Drawing.SystemColors.Control;
            this.vDisponibilite.Location = new System.Drawing.Point(355, 64);
            this.vDisponibilite.Name = "vDisponibilite";
            this.vDisponibilite.Size = new System.Drawing.Size(84, 17);
            this.vDisponibilite.TabIndex = 32;
            this.vDisponibilite.Text = "Disponibilité ";
            this.vToolTip.SetToolTip(this.vDisponibilite, "");
            this.vDisponibilite.UseVisualStyleBackColor = true;
            // 
            // vChangementModele
            // 
            this.vChangementModele.AutoSize = true;
            this.vChangementModele.BackColor = System.Drawing.SystemColors.Control;
            this.vChangementModele.Location = new System.Drawing.Point(355, 41);
            this.vChangementModele.Name = "vChangementModele";
            this.vChangementModele.Size = new System.Drawing.Size(142, 17);
            this.vChangementModele.TabIndex = 31;
            this.vChangementModele.Text = "Changement de modèles";
            this.vToolTip.SetToolTip(this.vChangementModele, "");
            this.vChangementModele.UseVisualStyleBackColor = true;
            // 
            // vAcquit
            // 
            this.vAcquit.AutoSize = true;
            this.vAcquit.BackColor = System.Drawing.SystemColors.Control;
            this.vAcquit.Location = new System.Drawing.Point(355, 18);
            this.vAcquit.Name = "vAcquit";
            this.vAcquit.Size = new System.Drawing.Size(142, 17);
            this.vAcquit.TabIndex = 30;
            this.vAcquit.Text = "Acquittement commande";
            this.vToolTip.SetToolTip(this.vAcquit, "");
            this.vAcquit.UseVisualStyleBackColor = true;
            // 
            // vRadioCodeTaille
            // 
            this.vRadioCodeTaille.AutoSize = true;
            this.vRadioCodeTaille.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioCodeTaille.Location = new System.Drawing.Point(155, 202);
            this.vRadioCodeTaille.Name = "vRadioCodeTaille";
            this.vRadioCodeTaille.Size = new System.Drawing.Size(78, 17);
            this.vRadioCodeTaille.TabIndex = 29;
            this.vRadioCodeTaille.Text = "Code Taille";
            this.vToolTip.SetToolTip(this.vRadioCodeTaille, "");
            this.vRadioCodeTaille.UseVisualStyleBackColor = true;
            // 
            // vRadioNiveau4
            // 
            this.vRadioNiveau4.AutoSize = true;
            this.vRadioNiveau4.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioNiveau4.Location = new System.Drawing.Point(155, 179);
            this.vRadioNiveau4.Name = "vRadioNiveau4";
            this.vRadioNiveau4.Size = new System.Drawing.Size(68, 17);
            this.vRadioNiveau4.TabIndex = 28;
            this.vRadioNiveau4.Text = "Niveau 4";
            this.vToolTip.SetToolTip(this.vRadioNiveau4, "");
            this.vRadioNiveau4.UseVisualStyleBackColor = true;
            // 
            // vRadioNiveau3
            // 
            this.vRadioNiveau3.AutoSize = true;
            this.vRadioNiveau3.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioNiveau3.Location = new System.Drawing.Point(155, 156);
            this.vRadioNiveau3.Name = "vRadioNiveau3";
            this.vRadioNiveau3.Size = new System.Drawing.Size(68, 17);
            this.vRadioNiveau3.TabIndex = 27;
            this.vRadioNiveau3.Text = "Niveau 3";
            this.vToolTip.SetToolTip(this.vRadioNiveau3, "");
            this.vRadioNiveau3.UseVisualStyleBackColor = true;
            // 
            // vRadioNiveau2
            // 
            this.vRadioNiveau2.AutoSize = true;
            this.vRadioNiveau2.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioNiveau2.Location = new System.Drawing.Point(155, 133);
            this.vRadioNiveau2.Name = "vRadioNiveau2";
            this.vRadioNiveau2.Size = new System.Drawing.Size(68, 17);
            this.vRadioNiveau2.TabIndex = 26;
            this.vRadioNiveau2.Text = "Niveau 2";
            this.vToolTip.SetToolTip(this.vRadioNiveau2, "");
            this.vRadioNiveau2.UseVisualStyleBackColor = true;
            // 
            // vRadioNiveau1
            // 
            this.vRadioNiveau1.AutoSize = true;
            this.vRadioNiveau1.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioNiveau1.Location = new System.Drawing.Point(155, 110);
            this.vRadioNiveau1.Name = "vRadioNiveau1";
            this.vRadioNiveau1.Size = new System.Drawing.Size(68, 17);
            this.vRadioNiveau1.TabIndex = 25;
            this.vRadioNiveau1.Text = "Niveau 1";
            this.vToolTip.SetToolTip(this.vRadioNiveau1, "");
            this.vRadioNiveau1.UseVisualStyleBackColor = true;
            // 
            // vRadioChCad
            // 
            this.vRadioChCad.AutoSize = true;
            this.vRadioChCad.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioChCad.Location = new System.Drawing.Point(154, 87);
            this.vRadioChCad.Name = "vRadioChCad";
            this.vRadioChCad.Size = new System.Drawing.Size(180, 17);
            this.vRadioChCad.TabIndex = 24;
            this.vRadioChCad.Text = "Importation de chèques cadeaux";
            this.vToolTip.SetToolTip(this.vRadioChCad, "Import de fichier d\'inventaire");
            this.vRadioChCad.UseVisualStyleBackColor = true;
            // 
            // vRadioInventaire
            // 
            this.vRadioInventaire.AutoSize = true;
            this.vRadioInventaire.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioInventaire.Location = new System.Drawing.Point(154, 64);
            this.vRadioInventaire.Name = "vRadioInventaire";
            this.vRadioInventaire.Size = new System.Drawing.Size(127, 17);
            this.vRadioInventaire.TabIndex = 23;
            this.vRadioInventaire.Text = "Importation Inventaire";
            this.vToolTip.SetToolTip(this.vRadioInventaire, "Import de fichier d\'inventaire");
            this.vRadioInventaire.UseVisualStyleBackColor = true;
            // 
            // vRadioCarteP
            // 
            this.vRadioCarteP.AutoSize = true;
            this.vRadioCarteP.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioCarteP.Enabled = false;
            this.vRadioCarteP.Location = new System.Drawing.Point(154, 41);
            this.vRadioCarteP.Name = "vRadioCarteP";
            this.vRadioCarteP.Size = new System.Drawing.Size(110, 17);
            this.vRadioCarteP.TabIndex = 22;
            this.vRadioCarteP.Text = "Cartes pré-payées";
            this.vToolTip.SetToolTip(this.vRadioCarteP, "Import de cartes pré-payées");
            this.vRadioCarteP.UseVisualStyleBackColor = true;
            // 
            // vRadioRef
            // 
            this.vRadioRef.AutoSize = true;
            this.vRadioRef.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioRef.Location = new System.Drawing.Point(154, 18);
            this.vRadioRef.Name = "vRadioRef";
            this.vRadioRef.Size = new System.Drawing.Size(85, 17);
            this.vRadioRef.TabIndex = 21;
            this.vRadioRef.Text = "Référenciers";
            this.vToolTip.SetToolTip(this.vRadioRef, "Importe les nouveaux paramétres du référencier");
            this.vRadioRef.UseVisualStyleBackColor = true;
            // 
            // vCheckRFS
            // 
            this.vCheckRFS.AutoSize = true;
            this.vCheckRFS.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckRFS.Location = new System.Drawing.Point(17, 202);
            this.vCheckRFS.Name = "vCheckRFS";
            this.vCheckRFS.Size = new System.Drawing.Size(86, 17);
            this.vCheckRFS.TabIndex = 20;
            this.vCheckRFS.Text = "Sous-familles";
            this.vToolTip.SetToolTip(this.vCheckRFS, "");
            this.vCheckRFS.UseVisualStyleBackColor = true;
            // 
            // vCheckMagasin
            // 
            this.vCheckMagasin.AutoSize = true;
            this.vCheckMagasin.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckMagasin.Location = new System.Drawing.Point(17, 156);
            this.vCheckMagasin.Name = "vCheckMagasin";
            this.vCheckMagasin.Size = new System.Drawing.Size(70, 17);
            this.vCheckMagasin.TabIndex = 19;
            this.vCheckMagasin.Text = "Magasins";
            this.vToolTip.SetToolTip(this.vCheckMagasin, "");
            this.vCheckMagasin.UseVisualStyleBackColor = true;
            // 
            // vCheckMarque
            // 
            this.vCheckMarque.AutoSize = true;
            this.vCheckMarque.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckMarque.Location = new System.Drawing.Point(17, 179);
            this.vCheckMarque.Name = "vCheckMarque";
            this.vCheckMarque.Size = new System.Drawing.Size(66, 17);
            this.vCheckMarque.TabIndex = 18;
            this.vCheckMarque.Text = "Marques";
            this.vToolTip.SetToolTip(this.vCheckMarque, "");
            this.vCheckMarque.UseVisualStyleBackColor = true;
            // 
            // vCheckCollection
            // 
            this.vCheckCollection.AutoSize = true;
            this.vCheckCollection.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckCollection.Location = new System.Drawing.Point(17, 133);
            this.vCheckCollection.Name = "vCheckCollection";
            this.vCheckCollection.Size = new System.Drawing.Size(76, 17);
            this.vCheckCollection.TabIndex = 17;
            this.vCheckCollection.Text = "Collections";
            this.vToolTip.SetToolTip(this.vCheckCollection, "");
            this.vCheckCollection.UseVisualStyleBackColor = true;
            // 
            // vCheckSaison
            // 
            this.vCheckSaison.AutoSize = true;
            this.vCheckSaison.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckSaison.Location = new System.Drawing.Point(17, 110);
            this.vCheckSaison.Name = "vCheckSaison";
            this.vCheckSaison.Size = new System.Drawing.Size(62, 17);
            this.vCheckSaison.TabIndex = 16;
            this.vCheckSaison.Text = "Saisons";
            this.vToolTip.SetToolTip(this.vCheckSaison, "");
            this.vCheckSaison.UseVisualStyleBackColor = true;
            // 
            // vCheckCat4
            // 
            this.vCheckCat4.AutoSize = true;
            this.vCheckCat4.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckCat4.Location = new System.Drawing.Point(17, 87);
            this.vCheckCat4.Name = "vCheckCat4";
            this.vCheckCat4.Size = new System.Drawing.Size(84, 17);
            this.vCheckCat4.TabIndex = 15;
            this.vCheckCat4.Text = "Catégories 4";
            this.vToolTip.SetToolTip(this.vCheckCat4, "");
            this.vCheckCat4.UseVisualStyleBackColor = true;
            // 
            // vCheckCat3
            // 
            this.vCheckCat3.AutoSize = true;
            this.vCheckCat3.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckCat3.Location = new System.Drawing.Point(17, 64);
            this.vCheckCat3.Name = "vCheckCat3";
            this.vCheckCat3.Size = new System.Drawing.Size(84, 17);
            this.vCheckCat3.TabIndex = 14;
            this.vCheckCat3.Text = "Catégories 3";
            this.vToolTip.SetToolTip(this.vCheckCat3, "");
            this.vCheckCat3.UseVisualStyleBackColor = true;
            // 
            // vCheckCat2
            // 
            this.vCheckCat2.AutoSize = true;
            this.vCheckCat2.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckCat2.Location = new System.Drawing.Point(17, 41);
            this.vCheckCat2.Name = "vCheckCat2";
            this.vCheckCat2.Size = new System.Drawing.Size(84, 17);
            this.vCheckCat2.TabIndex = 13;
            this.vCheckCat2.Text = "Catégories 2";
            this.vToolTip.SetToolTip(this.vCheckCat2, "");
            this.vCheckCat2.UseVisualStyleBackColor = true;
            // 
            // vCheckCat1
            // 
            this.vCheckCat1.AutoSize = true;
            this.vCheckCat1.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckCat1.Location = new System.Drawing.Point(17, 18);
            this.vCheckCat1.Name = "vCheckCat1";
            this.vCheckCat1.Size = new System.Drawing.Size(84, 17);
            this.vCheckCat1.TabIndex = 12;
            this.vCheckCat1.Text = "Catégories 1";
            this.vToolTip.SetToolTip(this.vCheckCat1, "");
            this.vCheckCat1.UseVisualStyleBackColor = true;
            // 
            // vAutres
            // 
            this.vAutres.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vAutres.IconSize = 32;
            this.vAutres.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vAutres.ImageFromIconPack = "import";
            this.vAutres.Location = new System.Drawing.Point(711, 358);
            this.vAutres.MultiLineLabel = true;
            this.vAutres.Name = "vAutres";
            this.vAutres.Size = new System.Drawing.Size(98, 23);
            this.vAutres.TabIndex = 11;
            this.vAutres.Text = "I&mportation";
            this.vToolTip.SetToolTip(this.vAutres, "");
            this.vAutres.UseVisualStyleBackColor = true;
            this.vAutres.Click += new System.EventHandler(this.vAutres_Click);
            // 
            // avCollection
            // 
            this.avCollection.BackColor = System.Drawing.SystemColors.Control;
            this.avCollection.FormSize = new System.Drawing.Size(0, 0);
            this.avCollection.IgnoreRef = "";
            this.avCollection.Location = new System.Drawing.Point(145, 81);
            this.avCollection.MaxLength = 0;
            this.avCollection.Name = "avCollection";
            this.avCollection.Size = new System.Drawing.Size(176, 23);
            this.avCollection.TabIndex = 6;
            this.avCollection.TableToUse = AvTextBox.AvRechFile.table.collection;
            this.vToolTip.SetToolTip(this.avCollection, "");
            // 
            // avFichier1
            // 
            this.avFichier1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.avFichier1.BackColor = System.Drawing.SystemColors.Control;
            this.avFichier1.Location = new System.Drawing.Point(145, 39);
            this.avFichier1.MinimumSize = new System.Drawing.Size(0, 22);
            this.avFichier1.Name = "avFichier1";
            this.avFichier1.Size = new System.Drawing.Size(687, 22);
            this.avFichier1.TabIndex = 3;
            this.vToolTip.SetToolTip(this.avFichier1, "");
            // 
            // vLabel1
            // 
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(13, 12);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(126, 21);
            this.vLabel1.TabIndex = 0;
            this.vLabel1.Text = "Type de réferencier";
            this.vLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // vLabel2
            // 
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(13, 39);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(126, 20);
            this.vLabel2.TabIndex = 2;
            this.vLabel2.Text = "Fichier à importer";
            this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel2, "");
            // 
            // avReferencier
            // 
            this.avReferencier.BackColor = System.Drawing.SystemColors.Control;
            this.avReferencier.FormSize = new System.Drawing.Size(0, 0);
            this.avReferencier.IgnoreRef = "";
            this.avReferencier.Location = new System.Drawing.Point(145, 12);
            this.avReferencier.MaxLength = 0;
            this.avReferencier.Name = "avReferencier";
            this.avReferencier.Size = new System.Drawing.Size(176, 23);
            this.avReferencier.TabIndex = 1;
            this.avReferencier.TableToUse = AvTextBox.AvRechFile.table.ParamReferencier;
            this.vToolTip.SetToolTip(this.avReferencier, "");
            this.avReferencier.DataValidated += new System.EventHandler(this.avReferencier_DataValidated);
            // 
            // vSeparator1
            // 
            this.vSeparator1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vSeparator1.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator1.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator1.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator1.Location = new System.Drawing.Point(12, 65);
            this.vSeparator1.Name = "vSeparator1";
            this.vSeparator1.Size = new System.Drawing.Size(820, 10);
            this.vSeparator1.TabIndex = 4;
            this.vSeparator1.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator1, "");
            // 
            // vLabel3
            // 
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(13, 81);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(126, 21);
            this.vLabel3.TabIndex = 5;
            this.vLabel3.Text = "Collection";
            this.vLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel3, "");
            // 
            // vLabel17
            // 
            this.vLabel17.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel17.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel17.Location = new System.Drawing.Point(395, 12);
            this.vLabel17.Name = "vLabel17";
            this.vLabel17.Size = new System.Drawing.Size(55, 21);
            this.vLabel17.TabIndex = 9;
            this.vLabel17.Text = "Marque";
            this.vLabel17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel17, "");
            // 
            // avMarque
            // 
            this.avMarque.BackColor = System.Drawing.SystemColors.Control;
            this.avMarque.BaseModifier = "BaseSetup.ParamMarques, BaseSetup";
            this.avMarque.Champ = "nom";
            this.avMarque.Distinct = true;
            this.avMarque.FormSize = new System.Drawing.Size(0, 0);
            this.avMarque.GuidBrowse = "{BF5AE7A8-A027-435D-A75A-59E53BB6A641}";
            this.avMarque.IgnoreRef = "";
            this.avMarque.Location = new System.Drawing.Point(490, 12);
            this.avMarque.MaxLength = 0;
            this.avMarque.Name = "avMarque";
            this.avMarque.PreActiveRechereche = false;
            this.avMarque.RefInterne = "marque.no_marque";
            this.avMarque.Size = new System.Drawing.Size(153, 23);
            this.avMarque.SQLAddCondition = "marque.quarantaine = 0";
            this.avMarque.SQLAddJointure = "LEFT JOIN lienfourmarque AS lfm ON(marque.no_marque = lfm.no_marque)";
            this.avMarque.SqlAddTable = "marque AS m LEFT JOIN lienfourmarque AS lfm ON (m.no_marque = lfm.no_marque)";
            this.avMarque.SqlAddWhere = "m.quarantaine = 0";
            this.avMarque.SqlChampDeReference = "m.no_marque";
            this.avMarque.TabIndex = 10;
            this.avMarque.Table = "marque";
            this.avMarque.Titre = "Sélection d\'une marque";
            this.vToolTip.SetToolTip(this.avMarque, "");
            // 
            // vCheckMonnaies
            // 
            this.vCheckMonnaies.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckMonnaies.ImageFromIconPack = null;
            this.vCheckMonnaies.Location = new System.Drawing.Point(398, 81);
            this.vCheckMonnaies.Name = "vCheckMonnaies";
            this.vCheckMonnaies.Size = new System.Drawing.Size(86, 21);
            this.vCheckMonnaies.TabIndex = 11;
            this.vCheckMonnaies.Text = "Monnaies";
            this.vToolTip.SetToolTip(this.vCheckMonnaies, "Monnaies du référencier");
            this.vCheckMonnaies.UseVisualStyleBackColor = true;
            this.vCheckMonnaies.CheckedChanged += new System.EventHandler(this.vCheckMonnaies_CheckedChanged);
            // 
            // avRechMonnaies
            // 
            this.avRechMonnaies.BackColor = System.Drawing.SystemColors.Control;
            this.avRechMonnaies.Enabled = false;
            this.avRechMonnaies.FormSize = new System.Drawing.Size(0, 0);
            this.avRechMonnaies.IgnoreRef = "";
            this.avRechMonnaies.Location = new System.Drawing.Point(490, 81);
            this.avRechMonnaies.MaxLength = 0;
            this.avRechMonnaies.Name = "avRechMonnaies";
            this.avRechMonnaies.Size = new System.Drawing.Size(153, 23);
            this.avRechMonnaies.TabIndex = 12;
            this.avRechMonnaies.TableToUse = AvTextBox.AvRechFile.table.Monnaies;
            this.vToolTip.SetToolTip(this.avRechMonnaies, "");
            // 
            // InterfaceImportation
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.vClose;
            this.ClientSize = new System.Drawing.Size(844, 566);
            this.Controls.Add(this.avRechMonnaies);
            this.Controls.Add(this.vCheckMonnaies);
            this.Controls.Add(this.avMarque);
            this.Controls.Add(this.vLabel17);
            this.Controls.Add(this.avCollection);
            this.Controls.Add(this.vLabel3);
            this.Controls.Add(this.vSeparator1);
            this.Controls.Add(this.avReferencier);
            this.Controls.Add(this.vLabel2);
            this.Controls.Add(this.vLabel1);
            this.Controls.Add(this.avFichier1);
            this.Controls.Add(this.vTabControl1);
            this.Controls.Add(this.vClose);
            this.MinimumSize = new System.Drawing.Size(671, 605);
            this.Name = "InterfaceImportation";
            this.Text = "Importations...";
            this.vToolTip.SetToolTip(this, "");
            this.ApresLectureXml += new System.EventHandler(this.InterfaceImportation_ApresLectureXml);
            this.AvantSauvegardXml += new System.EventHandler(this.InterfaceImportation_AvantSauvegardXml);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.InterfaceImportation_FormClosed);
            this.Load += new System.EventHandler(this.InterfaceImportation_Load);
            this.vTabControl1.ResumeLayout(false);
            this.vTabPage1.ResumeLayout(false);
            this.vTabPage1.PerformLayout();
            this.vTabPage2.ResumeLayout(false);
            this.vTabPage3.ResumeLayout(false);
            this.vTabPage4.ResumeLayout(false);
            this.vTabPage5.ResumeLayout(false);
            this.vTabPage8.ResumeLayout(false);
            this.vTabPage6.ResumeLayout(false);
            this.vTabPage6.PerformLayout();
            this.vTabPage9.ResumeLayout(false);
            this.vTabPage9.PerformLayout();
            this.vTabPage10.ResumeLayout(false);
            this.vTabPage11.ResumeLayout(false);
            this.vTabPage7.ResumeLayout(false);
            this.vTabPage7.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
