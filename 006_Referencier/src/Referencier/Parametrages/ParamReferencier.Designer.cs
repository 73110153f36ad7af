namespace Referencier.Parametrages
{
    partial class ParamReferencier
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.vLabel1 = new VegaControl.VLabel();
            this.vTabControl1 = new VegaControl.VTabControl();
            this.vTabPage1 = new VegaControl.VTabPage();
            this.vImport = new VegaControl.VButton();
            this.avFournisseur = new AvTextBox.AvRechFile();
            this.vLabel3 = new VegaControl.VLabel();
            this.vTextLibelle = new LienSGBDM.UIs.SchemaTextBox();
            this.vLabel2 = new VegaControl.VLabel();
            this.vSplitContainer1 = new VegaControl.VSplitContainer();
            this.vTabControl3 = new VegaControl.VTabControl();
            this.vTabPage3 = new VegaControl.VTabPage();
            this.vBOption = new Referencier.Objects.BInfoParam();
            this.bParamName = new Listes.BColumnHeader();
            this.bDonnee = new Listes.BColumnHeader();
            this.vTabControl2 = new VegaControl.VTabControl();
            this.vTabPage2 = new VegaControl.VTabPage();
            this.vFiltre = new VegaControl.VButton();
            this.vBChamps = new Referencier.Objects.BInfoChamp();
            this.bChampName = new Listes.BColumnHeader();
            this.bChampColonne = new Listes.BColumnHeader();
            this.bChampDebut = new Listes.BColumnHeader();
            this.bChampFin = new Listes.BColumnHeader();
            this.avTypeImport = new VegaControl.AvComboBoxEnum();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.vTabControl1.SuspendLayout();
            this.vTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainer1)).BeginInit();
            this.vSplitContainer1.Panel1.SuspendLayout();
            this.vSplitContainer1.Panel2.SuspendLayout();
            this.vSplitContainer1.SuspendLayout();
            this.vTabControl3.SuspendLayout();
            this.vTabPage3.SuspendLayout();
            this.vTabControl2.SuspendLayout();
            this.vTabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // vLabel1
            // 
            this.vLabel1.AutoSize = true;
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(3, 38);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(93, 13);
            this.vLabel1.TabIndex = 4;
            this.vLabel1.Text = "Type d\'importation";
            // 
            // vTabControl1
            // 
            this.vTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vTabControl1.Controls.Add(this.vTabPage1);
            this.vTabControl1.Location = new System.Drawing.Point(0, 0);
            this.vTabControl1.Name = "vTabControl1";
            this.vTabControl1.SelectedIndex = 0;
            this.vTabControl1.Size = new System.Drawing.Size(732, 364);
            this.vTabControl1.TabIndex = 0;
            // 
            // vTabPage1
            // 
            this.vTabPage1.Controls.Add(this.vImport);
            this.vTabPage1.Controls.Add(this.avFournisseur);
            this.vTabPage1.Controls.Add(this.vLabel3);
            this.vTabPage1.Controls.Add(this.vTextLibelle);
            this.vTabPage1.Controls.Add(this.vLabel2);
            this.vTabPage1.Controls.Add(this.vSplitContainer1);
            this.vTabPage1.Controls.Add(this.avTypeImport);
            this.vTabPage1.Controls.Add(this.vLabel1);
            this.vTabPage1.Location = new System.Drawing.Point(4, 22);
            this.vTabPage1.Name = "vTabPage1";
            this.vTabPage1.Size = new System.Drawing.Size(724, 338);
            this.vTabPage1.TabIndex = 0;
            this.vTabPage1.Text = "Paramètres";
            // 
            // vImport
            // 
            this.vImport.IconSize = 32;
            this.vImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vImport.ImageFromIconPack = "import";
            this.vImport.Location = new System.Drawing.Point(343, 35);
            this.vImport.MultiLineLabel = true;
            this.vImport.Name = "vImport";
            this.vImport.Size = new System.Drawing.Size(100, 21);
            this.vImport.TabIndex = 7;
            this.vImport.Text = "&Importation";
            this.vToolTip.SetToolTip(this.vImport, "Importation des paramétres d\'un référencier fournisseur");
            this.vImport.UseVisualStyleBackColor = true;
            this.vImport.Click += new System.EventHandler(this.vImport_Click);
            // 
            // avFournisseur
            // 
            this.avFournisseur.BackColor = System.Drawing.SystemColors.Control;
            this.avFournisseur.FormSize = new System.Drawing.Size(0, 0);
            this.avFournisseur.IgnoreRef = "";
            this.avFournisseur.Location = new System.Drawing.Point(456, 9);
            this.avFournisseur.MaxLength = 32767;
            this.avFournisseur.Name = "avFournisseur";
            this.avFournisseur.Size = new System.Drawing.Size(176, 20);
            this.avFournisseur.TabIndex = 3;
            this.avFournisseur.TableToUse = AvTextBox.AvRechFile.table.FOURNISSEUR;
            // 
            // vLabel3
            // 
            this.vLabel3.AutoSize = true;
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(340, 12);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(61, 13);
            this.vLabel3.TabIndex = 2;
            this.vLabel3.Text = "Fournisseur";
            // 
            // vTextLibelle
            // 
            this.vTextLibelle.Champs = "libelle";
            this.vTextLibelle.FileSchema = this.TableSchema;
            this.vTextLibelle.ForceColor = false;
            this.vTextLibelle.Location = new System.Drawing.Point(116, 9);
            this.vTextLibelle.Name = "vTextLibelle";
            this.vTextLibelle.Size = new System.Drawing.Size(197, 20);
            this.vTextLibelle.SupportTransparency = false;
            this.vTextLibelle.TabIndex = 1;
            this.vTextLibelle.TextInterieur = "";
            // 
            // vLabel2
            // 
            this.vLabel2.AutoSize = true;
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(3, 12);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(37, 13);
            this.vLabel2.TabIndex = 0;
            this.vLabel2.Text = "Libellé";
            // 
            // vSplitContainer1
            // 
            this.vSplitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vSplitContainer1.Location = new System.Drawing.Point(0, 62);
            this.vSplitContainer1.Name = "vSplitContainer1";
            // 
            // vSplitContainer1.Panel1
            // 
            this.vSplitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer1.Panel1.Controls.Add(this.vTabControl3);
            // 
            // vSplitContainer1.Panel2
            // 
            this.vSplitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer1.Panel2.Controls.Add(this.vTabControl2);
            this.vSplitContainer1.Size = new System.Drawing.Size(724, 276);
            this.vSplitContainer1.SplitterDistance = 341;
            this.vSplitContainer1.TabIndex = 6;
            this.vSplitContainer1.TabStop = false;
            // 
            // vTabControl3
            // 
            this.vTabControl3.Controls.Add(this.vTabPage3);
            this.vTabControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vTabControl3.Location = new System.Drawing.Point(0, 0);
            this.vTabControl3.Name = "vTabControl3";
            this.vTabControl3.SelectedIndex = 0;
            this.vTabControl3.Size = new System.Drawing.Size(341, 276);
            this.vTabControl3.TabIndex = 0;
            // 
            // vTabPage3
            // 
            this.vTabPage3.Controls.Add(this.vBOption);
            this.vTabPage3.Location = new System.Drawing.Point(4, 22);
            this.vTabPage3.Name = "vTabPage3";
            this.vTabPage3.Size = new System.Drawing.Size(333, 250);
            this.vTabPage3.TabIndex = 0;
            this.vTabPage3.Text = "Options d\'importation";
            // 
            // vBOption
            // 
            this.vBOption.ActiveLecture = false;
            this.vBOption.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.vBOption.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.vBOption.BClone = null;
            this.vBOption.BCreer = null;
            this.vBOption.BModifier = null;
            this.vBOption.BSelect = null;
            this.vBOption.BSupprimer = null;
            this.vBOption.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.vBOption.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.vBOption.ColorGrille = System.Drawing.Color.LightGray;
            this.vBOption.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.vBOption.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.vBOption.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.vBOption.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.vBOption.Columns.AddRange(new global::Listes.BColumnHeader[] {
            this.bParamName,
            this.bDonnee});
            this.vBOption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vBOption.FenetrePop = false;
            this.vBOption.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.vBOption.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.vBOption.Location = new System.Drawing.Point(0, 0);
            this.vBOption.Metro = false;
            this.vBOption.Name = "vBOption";
            this.vBOption.SaisieBox = true;
            this.vBOption.SelectNiveauTree = 0;
            this.vBOption.Size = new System.Drawing.Size(333, 250);
            this.vBOption.TabIndex = 0;
            this.vBOption.TailleHeader = 20;
            this.vBOption.Tailleligne = 18;
            this.vBOption.TailleSupHeader = 20;
            this.vBOption.Text = "listeAvecBouton1";
            this.vBOption.TreeColumn = null;
            this.vBOption.TypeFormSaisie = "";
            this.vBOption.ValideEdit += new Listes.BListView.PEdit(this.vBOption_ValideEdit);
            this.vBOption.CanEditLine += new Listes.BListView.PEdit(this.vBOption_CanEditLine);
            // 
            // bParamName
            // 
            this.bParamName.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bParamName.ColForeColor = System.Drawing.Color.Black;
            this.bParamName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bParamName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bParamName.IconPackImg = null;
            this.bParamName.ListView = this.vBOption;
            this.bParamName.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bParamName.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bParamName.Text = "Nom du paramètre";
            this.bParamName.Width = 150;
            // 
            // bDonnee
            // 
            this.bDonnee.AutoTrie = false;
            this.bDonnee.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDonnee.ColForeColor = System.Drawing.Color.Black;
            this.bDonnee.ColonneEdit = true;
            this.bDonnee.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDonnee.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bDonnee.FormatChamp = RepCommon.ColumnCasing.UpperLower;
            this.bDonnee.IconPackImg = null;
            this.bDonnee.ListView = this.vBOption;
            this.bDonnee.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bDonnee.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDonnee.Text = "Valeurs";
            this.bDonnee.Width = 120;
            // 
            // vTabControl2
            // 
            this.vTabControl2.Controls.Add(this.vTabPage2);
            this.vTabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vTabControl2.Location = new System.Drawing.Point(0, 0);
            this.vTabControl2.Name = "vTabControl2";
            this.vTabControl2.SelectedIndex = 0;
            this.vTabControl2.Size = new System.Drawing.Size(379, 276);
            this.vTabControl2.TabIndex = 0;
            // 
            // vTabPage2
            // 
            this.vTabPage2.Controls.Add(this.vFiltre);
            this.vTabPage2.Controls.Add(this.vBChamps);
            this.vTabPage2.Location = new System.Drawing.Point(4, 22);
            this.vTabPage2.Name = "vTabPage2";
            this.vTabPage2.Size = new System.Drawing.Size(371, 250);
            this.vTabPage2.TabIndex = 0;
            this.vTabPage2.Text = "Champs de données";
            // 
            // vFiltre
            // 
            this.vFiltre.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vFiltre.IconSize = 32;
            this.vFiltre.ImageFromIconPack = null;
            this.vFiltre.Location = new System.Drawing.Point(0, 227);
            this.vFiltre.MultiLineLabel = true;
            this.vFiltre.Name = "vFiltre";
            this.vFiltre.Size = new System.Drawing.Size(75, 23);
            this.vFiltre.TabIndex = 1;
            this.vFiltre.Text = "&Filtres";
            this.vFiltre.UseVisualStyleBackColor = true;
            // 
            // vBChamps
            // 
            this.vBChamps.ActiveLecture = false;
            this.vBChamps.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vBChamps.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.vBChamps.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.vBChamps.BClone = null;
            this.vBChamps.BCreer = null;
            this.vBChamps.BModifier = this.vFiltre;
            this.vBChamps.BSelect = null;
            this.vBChamps.BSupprimer = null;
            this.vBChamps.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.vBChamps.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.vBChamps.ColorGrille = System.Drawing.Color.LightGray;
            this.vBChamps.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.vBChamps.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.vBChamps.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.vBChamps.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.vBChamps.Columns.AddRange(new global::Listes.BColumnHeader[] {
            this.bChampName,
            this.bChampColonne,
            this.bChampDebut,
            this.bChampFin});
            this.vBChamps.FenetrePop = false;
            this.vBChamps.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.vBChamps.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.vBChamps.Location = new System.Drawing.Point(0, 0);
            this.vBChamps.Metro = false;
            this.vBChamps.Name = "vBChamps";
            this.vBChamps.Quarantaine = false;
            this.vBChamps.SaisieBox = true;
            this.vBChamps.SelectNiveauTree = 0;
            this.vBChamps.Size = new System.Drawing.Size(371, 221);
            this.vBChamps.TabIndex = 0;
            this.vBChamps.TailleHeader = 20;
            this.vBChamps.Tailleligne = 18;
            this.vBChamps.TailleSupHeader = 20;
            this.vBChamps.TreeColumn = null;
            this.vBChamps.TypeFormSaisie = "Referencier.Parametrages.FiltreChamp, Referencier";
            // 
            // bChampName
            // 
            this.bChampName.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bChampName.ColForeColor = System.Drawing.Color.Black;
            this.bChampName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bChampName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bChampName.IconPackImg = null;
            this.bChampName.ImageIndex = 0;
            this.bChampName.ListView = this.vBChamps;
            this.bChampName.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bChampName.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bChampName.Text = "Champs";
            this.bChampName.Width = 90;
            // 
            // bChampColonne
            // 
            this.bChampColonne.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bChampColonne.ColForeColor = System.Drawing.Color.Black;
            this.bChampColonne.ColonneEdit = true;
            this.bChampColonne.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bChampColonne.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bChampColonne.FormatChamp = RepCommon.ColumnCasing.NoneAccentUpp;
            this.bChampColonne.IconPackImg = null;
            this.bChampColonne.ListView = this.vBChamps;
            this.bChampColonne.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bChampColonne.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bChampColonne.Text = "Colonne";
            this.bChampColonne.TypeSaisie = 1;
            this.bChampColonne.Width = 60;
            // 
            // bChampDebut
            // 
            this.bChampDebut.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bChampDebut.ColForeColor = System.Drawing.Color.Black;
            this.bChampDebut.ColonneEdit = true;
            this.bChampDebut.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bChampDebut.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bChampDebut.FormatChamp = RepCommon.ColumnCasing.NoneAccentUpp;
            this.bChampDebut.IconPackImg = null;
            this.bChampDebut.ListView = this.vBChamps;
            this.bChampDebut.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bChampDebut.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bChampDebut.Text = "Extraction début";
            this.bChampDebut.TypeSaisie = 1;
            this.bChampDebut.Width = 96;
            // 
            // bChampFin
            // 
            this.bChampFin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bChampFin.ColForeColor = System.Drawing.Color.Black;
            this.bChampFin.ColonneEdit = true;
            this.bChampFin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bChampFin.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bChampFin.FormatChamp = RepCommon.ColumnCasing.NoneAccentUpp;
            this.bChampFin.IconPackImg = null;
            this.bChampFin.ListView = this.vBChamps;
            this.bChampFin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bChampFin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bChampFin.Text = "Extraction fin";
            this.bChampFin.TypeSaisie = 1;
            this.bChampFin.Width = 81;
            // 
            // avTypeImport
            // 
            this.avTypeImport.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.avTypeImport.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avTypeImport.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avTypeImport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avTypeImport.DropDownWidth = 178;
            this.avTypeImport.Enumeration = "mellaNia.Common.TImp";
            this.avTypeImport.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avTypeImport.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avTypeImport.FormattingEnabled = true;
            this.avTypeImport.Location = new System.Drawing.Point(116, 35);
            this.avTypeImport.Name = "avTypeImport";
            this.avTypeImport.Size = new System.Drawing.Size(197, 21);
            this.avTypeImport.TabIndex = 5;
            this.avTypeImport.SelectedIndexChanged += new System.EventHandler(this.avTypeImport_SelectedIndexChanged);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "Xml";
            this.openFileDialog1.Filter = "Fichier Xml|*.Xml";
            this.openFileDialog1.RestoreDirectory = true;
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // ParamReferencier
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.vTabControl1);
            this.Name = "ParamReferencier";
            this.ParentResizable = true;
            this.Size = new System.Drawing.Size(732, 364);
            this.Load += new System.EventHandler(this.ParamReferencier_Load);
            this.vTabControl1.ResumeLayout(false);
            this.vTabPage1.ResumeLayout(false);
            this.vTabPage1.PerformLayout();
            this.vSplitContainer1.Panel1.ResumeLayout(false);
            this.vSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainer1)).EndInit();
            this.vSplitContainer1.ResumeLayout(false);
            this.vTabControl3.ResumeLayout(false);
            this.vTabPage3.ResumeLayout(false);
            this.vTabControl2.ResumeLayout(false);
            this.vTabPage2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
