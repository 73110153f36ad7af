using System;
using System.Drawing;
using System.Windows.Forms;
using Listes;
using VegaControl;
using AvTextBox;
using AvControl;
using LienSGBDM.UIs;

namespace Referencier.Utilitaires
{
    partial class ArgsImportations
    {
        private System.ComponentModel.IContainer components;
        private BrowseTImp bType;
        private FTPConfigurator ftpConfigurator1;
        private VPanel vPanel1;
        private VTextBox vNameFiles;
        private VLabel vLabel1;
        private VTooltip vTooltip1;
        private AvRecherche avMarque;
        private VLabel vLabel17;
        private AvRechFile avReferencier;
        private VLabel vLabel2;
        private VLabel vLabel5;
        private AvRechFile avSaison;
        private VLabel vLabel4;
        private VCheckBox vSupFile;
        private VCheckBox vArchive;
        private AvComboBoxEnum avTypeCde;
        private VLabel vLabel18;
        private VLabel vLabel10;
        private SchemaNumericUpDown vCoef_PaCde;
        private AvRechFile avMagasinRec;
        private VLabel vLabel15;
        private FileSchema fileEntcde;
        private AvRepertoire avRepertoire1;
        private VTabControl vTabControl1;
        private VTabPage vTabPage1;
        private VTabPage vTabPage2;
        private AvRechFile avVendeur;
        private VLabel vLabel19;
        private AvRechFile avRechSousFamille;
        private VLabel vLabel12;
        private VTabPage vTabPage3;
        private AvMultiMag avMultiMagModele;
        private AvRechFile avRechMonnaies;
        private VCheckBox vCheckMonnaies;
        private VCheckBox vSansModifStock;
        private VLabel vLabel6;
        private AvRechFile avMagasinR;
        private AvRechFile avMagasinE;
        private VLabel vLabel3;
        private AvComboBoxEnum avTypeUniversalMvt;
        private VLabel vLabel7;
        private VTabPage vTabPage4;
        private VCheckBox vInternet;
        private VCheckBox vMagasin;
        private VCheckBox vPromo;
        private VCheckBox vCheckNT;
        private VLabel vExplainations1;
        private AvRechFile avRechFileSite;
        private VCheckBox vTempListe;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ftpConfigurator1 = new FTPConfigurator();
            this.vPanel1 = new VPanel();
            this.vCheckNT = new VCheckBox();
            this.vTabControl1 = new VTabControl();
            this.vTabPage3 = new VTabPage();
            this.vExplainations1 = new VLabel();
            this.avRechFileSite = new AvRechFile();
            this.avRechMonnaies = new AvRechFile();
            this.vCheckMonnaies = new VCheckBox();
            this.avRepertoire1 = new AvRepertoire();
            this.vSupFile = new VCheckBox();
            this.vArchive = new VCheckBox();
            this.vTabPage1 = new VTabPage();
            this.avTypeUniversalMvt = new AvComboBoxEnum();
            this.vLabel7 = new VLabel();
            this.vLabel6 = new VLabel();
            this.avMagasinR = new AvRechFile();
            this.avMagasinE = new AvRechFile();
            this.vLabel3 = new VLabel();
            this.avMultiMagModele = new AvMultiMag();
            this.vCoef_PaCde = new SchemaNumericUpDown();
            this.fileEntcde = new FileSchema(this.components);
            this.vLabel5 = new VLabel();
            this.vLabel4 = new VLabel();
            this.vLabel10 = new VLabel();
            this.avTypeCde = new AvComboBoxEnum();
            this.avMagasinRec = new AvRechFile();
            this.avSaison = new AvRechFile();
            this.vLabel18 = new VLabel();
            this.vLabel15 = new VLabel();
            this.vTabPage2 = new VTabPage();
            this.vSansModifStock = new VCheckBox();
            this.avVendeur = new AvRechFile();
            this.vLabel19 = new VLabel();
            this.avRechSousFamille = new AvRechFile();
            this.vLabel12 = new VLabel();
            this.vTabPage4 = new VTabPage();
            this.vInternet = new VCheckBox();
            this.vMagasin = new VCheckBox();
            this.vPromo = new VCheckBox();
            this.avMarque = new AvRecherche();
            this.vLabel17 = new VLabel();
            this.avReferencier = new AvRechFile();
            this.vLabel2 = new VLabel();
            this.vNameFiles = new VTextBox();
            this.vLabel1 = new VLabel();
            this.bType = new BrowseTImp();
            this.vTooltip1 = new VTooltip();
            this.vTempListe = new VCheckBox();
            this.vPanel1.SuspendLayout();
            this.vTabControl1.SuspendLayout();
            this.vTabPage3.SuspendLayout();
            this.vTabPage1.SuspendLayout();
            this.vTabPage2.SuspendLayout();
            this.vTabPage4.SuspendLayout();
            this.SuspendLayout();
            // 
            // ftpConfigurator1
            // 
            this.ftpConfigurator1.BackColor = SystemColors.Control;
            this.ftpConfigurator1.Location = new Point(3, 55);
            this.ftpConfigurator1.Name = "ftpConfigurator1";
            this.ftpConfigurator1.Size = new Size(392, 144);
            this.ftpConfigurator1.TabIndex = 1;
            this.vTooltip1.SetToolTip(this.ftpConfigurator1, "");
            // 
            // vPanel1
            // 
            this.vPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.vPanel1.BackColor = SystemColors.Control;
            this.vPanel1.Controls.Add(this.vCheckNT);
            this.vPanel1.Controls.Add(this.vTabControl1);
            this.vPanel1.Controls.Add(this.avMarque);
            this.vPanel1.Controls.Add(this.vLabel17);
            this.vPanel1.Controls.Add(this.avReferencier);
            this.vPanel1.Controls.Add(this.vLabel2);
            this.vPanel1.Controls.Add(this.vNameFiles);
            this.vPanel1.Controls.Add(this.vLabel1);
            this.vPanel1.Controls.Add(this.bType);
            this.vPanel1.Controls.Add(this.ftpConfigurator1);
            this.vPanel1.Location = new Point(10, 13);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new Size(685, 441);
            this.vPanel1.TabIndex = 2;
            this.vTooltip1.SetToolTip(this.vPanel1, "");
            // 
            // vCheckNT
            // 
            this.vCheckNT.AutoSize = true;
            this.vCheckNT.BackColor = SystemColors.Control;
            this.vCheckNT.ImageFromIconPack = null;
            this.vCheckNT.Location = new Point(3, 205);
            this.vCheckNT.Name = "vCheckNT";
            this.vCheckNT.Size = new Size(180, 17);
            this.vCheckNT.TabIndex = 26;
            this.vCheckNT.Text = "Ne pas re-télécharger les fichiers";
            this.vTooltip1.SetToolTip(this.vCheckNT, "");
            this.vCheckNT.UseVisualStyleBackColor = true;
            // 
            // vTabControl1
            // 
            this.vTabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.vTabControl1.Controls.Add(this.vTabPage3);
            this.vTabControl1.Controls.Add(this.vTabPage1);
            this.vTabControl1.Controls.Add(this.vTabPage2);
            this.vTabControl1.Controls.Add(this.vTabPage4);
            this.vTabControl1.Location = new Point(3, 228);
            this.vTabControl1.Name = "vTabControl1";
            this.vTabControl1.SelectedIndex = 0;
            this.vTabControl1.Size = new Size(679, 210);
            this.vTabControl1.TabIndex = 25;
            this.vTooltip1.SetToolTip(this.vTabControl1, "");
            // 
            // vTabPage3
            // 
            this.vTabPage3.Controls.Add(this.vTempListe);
            this.vTabPage3.Controls.Add(this.vExplainations1);
            this.vTabPage3.Controls.Add(this.avRechFileSite);
            this.vTabPage3.Controls.Add(this.avRechMonnaies);
            this.vTabPage3.Controls.Add(this.vCheckMonnaies);
            this.vTabPage3.Controls.Add(this.avRepertoire1);
            this.vTabPage3.Controls.Add(this.vSupFile);
            this.vTabPage3.Controls.Add(this.vArchive);
            this.vTabPage3.Location = new Point(4, 22);
            this.vTabPage3.Name = "vTabPage3";
            this.vTabPage3.Size = new Size(671, 184);
            this.vTabPage3.TabIndex = 2;
            this.vTabPage3.Text = "Général";
            this.vTooltip1.SetToolTip(this.vTabPage3, "");
            // 
            // vExplainations1
            // 
            this.vExplainations1.BackColor = SystemColors.Control;
            this.vExplainations1.ColorFix = true;
            this.vExplainations1.ForeColor = SystemColors.WindowText;
            this.vExplainations1.ImageAlign = ContentAlignment.TopLeft;
            this.vExplainations1.Location = new Point(3, 108);
            this.vExplainations1.Name = "vExplainations1";
            this.vExplainations1.Size = new Size(356, 18);
            this.vExplainations1.TabIndex = 20;
            this.vExplainations1.Text = "Vous souhaitez modifier les informations du site internet suivant :";
            this.vExplainations1.TextAlign = ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vExplainations1, "");
            // 
            // avRechFileSite
            // 
            this.avRechFileSite.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.avRechFileSite.BackColor = SystemColors.Control;
            this.avRechFileSite.FormSize = new Size(0, 0);
            this.avRechFileSite.IgnoreRef = "";
            this.avRechFileSite.Location = new Point(6, 129);
            this.avRechFileSite.MaxLength = 32767;
            this.avRechFileSite.Name = "avRechFileSite";
            this.avRechFileSite.Size = new Size(335, 23);
            this.avRechFileSite.TabIndex = 21;
            this.avRechFileSite.TableToUse = AvRechFile.table.SiteInternet;
            this.vTooltip1.SetToolTip(this.avRechFileSite, "");
            // 
            // avRechMonnaies
            // 
            this.avRechMonnaies.BackColor = SystemColors.Control;
            this.avRechMonnaies.Enabled = false;
            this.avRechMonnaies.FormSize = new Size(0, 0);
            this.avRechMonnaies.IgnoreRef = "";
            this.avRechMonnaies.Location = new Point(95, 75);
            this.avRechMonnaies.MaxLength = 32767;
            this.avRechMonnaies.Name = "avRechMonnaies";
            this.avRechMonnaies.Size = new Size(153, 23);
            this.avRechMonnaies.TabIndex = 19;
            this.avRechMonnaies.TableToUse = AvRechFile.table.Monnaies;
            this.vTooltip1.SetToolTip(this.avRechMonnaies, "");
            // 
            // vCheckMonnaies
            // 
            this.vCheckMonnaies.BackColor = SystemColors.Control;
            this.vCheckMonnaies.ImageFromIconPack = null;
            this.vCheckMonnaies.Location = new Point(3, 75);
            this.vCheckMonnaies.Name = "vCheckMonnaies";
            this.vCheckMonnaies.Size = new Size(86, 21);
            this.vCheckMonnaies.TabIndex = 18;
            this.vCheckMonnaies.Text = "Monnaies";
            this.vTooltip1.SetToolTip(this.vCheckMonnaies, "");
            this.vCheckMonnaies.UseVisualStyleBackColor = true;
            this.vCheckMonnaies.CheckedChanged += new EventHandler(this.vCheckMonnaies_CheckedChanged);
            // 
            // avRepertoire1
            // 
            this.avRepertoire1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.avRepertoire1.BackColor = SystemColors.Control;
            this.avRepertoire1.Enabled = false;
            this.avRepertoire1.Location = new Point(22, 49);
            this.avRepertoire1.Name = "avRepertoire1";
            this.avRepertoire1.Repertoire = "";
            this.avRepertoire1.Size = new Size(646, 20);
            this.avRepertoire1.TabIndex = 17;
            this.vTooltip1.SetToolTip(this.avRepertoire1, "");
            // 
            // vSupFile
            // 
            this.vSupFile.AutoSize = true;
            this.vSupFile.BackColor = SystemColors.Control;
            this.vSupFile.ImageFromIconPack = null;
            this.vSupFile.Location = new Point(3, 3);
            this.vSupFile.Name = "vSupFile";
            this.vSupFile.Size = new Size(178, 17);
            this.vSupFile.TabIndex = 15;
            this.vSupFile.Text = "Supprimer les fichiers du serveur";
            this.vTooltip1.SetToolTip(this.vSupFile, "");
            this.vSupFile.UseVisualStyleBackColor = true;
            // 
            // vArchive
            // 
            this.vArchive.AutoSize = true;
            this.vArchive.BackColor = SystemColors.Control;
            this.vArchive.ImageFromIconPack = null;
            this.vArchive.Location = new Point(3, 26);
            this.vArchive.Name = "vArchive";
            this.vArchive.Size = new Size(65, 17);
            this.vArchive.TabIndex = 16;
            this.vArchive.Text = "Archiver";
            this.vTooltip1.SetToolTip(this.vArchive, "");
            this.vArchive.UseVisualStyleBackColor = true;
            this.vArchive.CheckedChanged += new EventHandler(this.vArchive_CheckedChanged);
            // 
            // vTabPage1
            // 
            this.vTabPage1.Controls.Add(this.avTypeUniversalMvt);
            this.vTabPage1.Controls.Add(this.vLabel7);
            this.vTabPage1.Controls.Add(this.vLabel6);
            this.vTabPage1.Controls.Add(this.avMagasinR);
            this.vTabPage1.Controls.Add(this.avMagasinE);
            this.vTabPage1.Controls.Add(this.vLabel3);
            this.vTabPage1.Controls.Add(this.avMultiMagModele);
            this.vTabPage1.Controls.Add(this.vCoef_PaCde);
            this.vTabPage1.Controls.Add(this.vLabel5);
            this.vTabPage1.Controls.Add(this.vLabel4);
            this.vTabPage1.Controls.Add(this.vLabel10);
            this.vTabPage1.Controls.Add(this.avTypeCde);
            this.vTabPage1.Controls.Add(this.avMagasinRec);
            this.vTabPage1.Controls.Add(this.avSaison);
            this.vTabPage1.Controls.Add(this.vLabel18);
            this.vTabPage1.Controls.Add(this.vLabel15);
            this.vTabPage1.Location = new Point(4, 22);
            this.vTabPage1.Name = "vTabPage1";
            this.vTabPage1.Size = new Size(671, 184);
            this.vTabPage1.TabIndex = 0;
            this.vTabPage1.Text = "Mouvements";
            this.vTooltip1.SetToolTip(this.vTabPage1, "");
            // 
            // avTypeUniversalMvt
            // 
            this.avTypeUniversalMvt.BackColor_ligne1 = Color.FromArgb(220, 232, 255);
            this.avTypeUniversalMvt.BackColor_ligne2 = SystemColors.Window;
            this.avTypeUniversalMvt.DrawMode = DrawMode.OwnerDrawFixed;
            this.avTypeUniversalMvt.DropDownStyle = ComboBoxStyle.DropDownList;
            this.avTypeUniversalMvt.DropDownWidth = 263;
            this.avTypeUniversalMvt.Enabled = false;
            this.avTypeUniversalMvt.Enumeration = "";
            this.avTypeUniversalMvt.ForeColor_ligne1 = SystemColors.WindowText;
            this.avTypeUniversalMvt.ForeColor_ligne2 = SystemColors.WindowText;
            this.avTypeUniversalMvt.FormattingEnabled = true;
            this.avTypeUniversalMvt.Location = new Point(192, 168);
            this.avTypeUniversalMvt.Name = "avTypeUniversalMvt";
            this.avTypeUniversalMvt.Size = new Size(155, 21);
            this.avTypeUniversalMvt.TabIndex = 29;
            this.vTooltip1.SetToolTip(this.avTypeUniversalMvt, "");
            // 
            // vLabel7
            // 
            this.vLabel7.BackColor = SystemColors.Control;
            this.vLabel7.ForeColor = SystemColors.WindowText;
            this.vLabel7.Location = new Point(-3, 167);
            this.vLabel7.Name = "vLabel7";
            this.vLabel7.Size = new Size(140, 21);
            this.vLabel7.TabIndex = 28;
            this.vLabel7.Text = "Type de transferts";
            this.vLabel7.TextAlign = ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel7, "");
            // 
            // vLabel6
            // 
            this.vLabel6.BackColor = SystemColors.Control;
            this.vLabel6.ForeColor = SystemColors.WindowText;
            this.vLabel6.Location = new Point(-3, 140);
            this.vLabel6.Name = "vLabel6";
            this.vLabel6.Size = new Size(120, 21);
            this.vLabel6.TabIndex = 27;
            this.vLabel6.Text = "Magasin récepteur";
            this.vLabel6.TextAlign = ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel6, "");
            // 
            // avMagasinR
            // 
            this.avMagasinR.BackColor = SystemColors.Control;
            this.avMagasinR.Enabled = false;
            this.avMagasinR.FormSize = new Size(0, 0);
            this.avMagasinR.IgnoreRef = "";
            this.avMagasinR.Location = new Point(192, 140);
            this.avMagasinR.MaxLength = 32767;
            this.avMagasinR.Name = "avMagasinR";
            this.avMagasinR.Size = new Size(155, 23);
            this.avMagasinR.TabIndex = 26;
            this.avMagasinR.TableToUse = AvRechFile.table.magasin;
            this.vTooltip1.SetToolTip(this.avMagasinR, "");
            // 
            // avMagasinE
            // 
            this.avMagasinE.BackColor = SystemColors.Control;
            this.avMagasinE.Enabled = false;
            this.avMagasinE.FormSize = new Size(0, 0);
            this.avMagasinE.IgnoreRef = "";
            this.avMagasinE.Location = new Point(192, 113);
            this.avMagasinE.MaxLength = 32767;
            this.avMagasinE.Name = "avMagasinE";
            this.avMagasinE.Size = new Size(155, 23);
            this.avMagasinE.TabIndex = 25;
            this.avMagasinE.TableToUse = AvRechFile.table.magasin;
            this.vTooltip1.SetToolTip(this.avMagasinE, "");
            // 
            // vLabel3
            // 
            this.vLabel3.BackColor = SystemColors.Control;
            this.vLabel3.ForeColor = SystemColors.WindowText;
            this.vLabel3.Location = new Point(-3, 113);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new Size(120, 21);
            this.vLabel3.TabIndex = 24;
            this.vLabel3.Text = "Magasin émetteur";
            this.vLabel3.TextAlign = ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel3, "");
            // 
            // avMultiMagModele
            // 
            this.avMultiMagModele.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.avMultiMagModele.BackColor = SystemColors.Control;
            this.avMultiMagModele.Enabled = false;
            this.avMultiMagModele.LiaisonFiltre = null;
            this.avMultiMagModele.Location = new Point(356, 29);
            this.avMultiMagModele.Name = "avMultiMagModele";
            this.avMultiMagModele.Size = new Size(312, 169);
            this.avMultiMagModele.TabIndex = 23;
            this.vTooltip1.SetToolTip(this.avMultiMagModele, "");
            // 
            // vCoef_PaCde
            // 
            this.vCoef_PaCde.BackColor = SystemColors.Window;
            this.vCoef_PaCde.Champs = "coef_pa";
            this.vCoef_PaCde.FileSchema = this.fileEntcde;
            this.vCoef_PaCde.ForeColor = SystemColors.WindowText;
            this.vCoef_PaCde.Location = new Point(192, 86);
            this.vCoef_PaCde.Name = "vCoef_PaCde";
            this.vCoef_PaCde.Size = new Size(155, 21);
            this.vCoef_PaCde.TabIndex = 20;
            this.vTooltip1.SetToolTip(this.vCoef_PaCde, "");
            this.vCoef_PaCde.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // fileEntcde
            // 
            this.fileEntcde.Table = "entcde";
            // 
            // vLabel5
            // 
            this.vLabel5.BackColor = SystemColors.Control;
            this.vLabel5.ForeColor = SystemColors.WindowText;
            this.vLabel5.Location = new Point(353, 3);
            this.vLabel5.Name = "vLabel5";
            this.vLabel5.Size = new Size(258, 21);
            this.vLabel5.TabIndex = 6;
            this.vLabel5.Text = "Sélection des magasins par défaut";
            this.vLabel5.TextAlign = ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel5, "");
            // 
            // vLabel4
            // 
            this.vLabel4.BackColor = SystemColors.Control;
            this.vLabel4.ForeColor = SystemColors.WindowText;
            this.vLabel4.Location = new Point(-1, 3);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new Size(123, 21);
            this.vLabel4.TabIndex = 4;
            this.vLabel4.Text = "Saison par défaut";
            this.vLabel4.TextAlign = ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel4, "");
            // 
            // vLabel10
            // 
            this.vLabel10.BackColor = SystemColors.Control;
            this.vLabel10.ForeColor = SystemColors.WindowText;
            this.vLabel10.Location = new Point(-1, 86);
            this.vLabel10.Name = "vLabel10";
            this.vLabel10.Size = new Size(187, 21);
            this.vLabel10.TabIndex = 19;
            this.vLabel10.Text = "Coefficient sur prix d'achats";
            this.vLabel10.TextAlign = ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel10, "");
            // 
            // avTypeCde
            // 
            this.avTypeCde.BackColor_ligne1 = Color.FromArgb(220, 232, 255);
            this.avTypeCde.BackColor_ligne2 = SystemColors.Window;
            this.avTypeCde.DrawMode = DrawMode.OwnerDrawFixed;
            this.avTypeCde.DropDownStyle = ComboBoxStyle.DropDownList;
            this.avTypeCde.DropDownWidth = 358;
            this.avTypeCde.Enabled = false;
            this.avTypeCde.Enumeration = "RepCommon.TypeCde, RepCommon";
            this.avTypeCde.ForeColor_ligne1 = SystemColors.WindowText;
            this.avTypeCde.ForeColor_ligne2 = SystemColors.WindowText;
            this.avTypeCde.FormattingEnabled = true;
            this.avTypeCde.Location = new Point(192, 59);
            this.avTypeCde.Name = "avTypeCde";
            this.avTypeCde.Size = new Size(155, 21);
            this.avTypeCde.TabIndex = 18;
            this.vTooltip1.SetToolTip(this.avTypeCde, "");
            // 
            // avMagasinRec
            // 
            this.avMagasinRec.BackColor = SystemColors.Control;
            this.avMagasinRec.Enabled = false;
            this.avMagasinRec.FormSize = new Size(0, 0);
            this.avMagasinRec.IgnoreRef = "";
            this.avMagasinRec.Location = new Point(192, 29);
            this.avMagasinRec.MaxLength = 32767;
            this.avMagasinRec.Name = "avMagasinRec";
            this.avMagasinRec.Size = new Size(155, 23);
            this.avMagasinRec.TabIndex = 22;
            this.avMagasinRec.TableToUse = AvRechFile.table.magasin;
            this.vTooltip1.SetToolTip(this.avMagasinRec, "");
            // 
            // avSaison
            // 
            this.avSaison.BackColor = SystemColors.Control;
            this.avSaison.Enabled = false;
            this.avSaison.FormSize = new Size(0, 0);
            this.avSaison.IgnoreRef = "";
            this.avSaison.Location = new Point(192, 3);
            this.avSaison.MaxLength = 32767;
            this.avSaison.Name = "avSaison";
            this.avSaison.Size = new Size(155, 23);
            this.avSaison.TabIndex = 5;
            this.avSaison.TableToUse = AvRechFile.table.saison;
            this.vTooltip1.SetToolTip(this.avSaison, "");
            // 
            // vLabel18
            // 
            this.vLabel18.BackColor = SystemColors.Control;
            this.vLabel18.ForeColor = SystemColors.WindowText;
            this.vLabel18.Location = new Point(-1, 59);
            this.vLabel18.Name = "vLabel18";
            this.vLabel18.Size = new Size(140, 21);
            this.vLabel18.TabIndex = 17;
            this.vLabel18.Text = "Type de commandes";
            this.vLabel18.TextAlign = ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel18, "");
            // 
            // vLabel15
            // 
            this.vLabel15.BackColor = SystemColors.Control;
            this.vLabel15.ForeColor = SystemColors.WindowText;
            this.vLabel15.Location = new Point(-1, 29);
            this.vLabel15.Name = "vLabel15";
            this.vLabel15.Size = new Size(120, 21);
            this.vLabel15.TabIndex = 21;
            this.vLabel15.Text = "Magasin par défaut";
            this.vLabel15.TextAlign = ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel15, "");
            // 
            // vTabPage2
            // 
            this.vTabPage2.Controls.Add(this.vSansModifStock);
            this.vTabPage2.Controls.Add(this.avVendeur);
            this.vTabPage2.Controls.Add(this.vLabel19);
            this.vTabPage2.Controls.Add(this.avRechSousFamille);
            this.vTabPage2.Controls.Add(this.vLabel12);
            this.vTabPage2.Location = new Point(4, 22);
            this.vTabPage2.Name = "vTabPage2";
            this.vTabPage2.Size = new Size(671, 184);
            this.vTabPage2.TabIndex = 1;
            this.vTabPage2.Text = "Ventes";
            this.vTooltip1.SetToolTip(this.vTabPage2, "");
            // 
            // vSansModifStock
            // 
            this.vSansModifStock.AutoSize = true;
            this.vSansModifStock.BackColor = SystemColors.Control;
            this.vSansModifStock.ImageFromIconPack = null;
            this.vSansModifStock.Location = new Point(3, 103);
            this.vSansModifStock.Name = "vSansModifStock";
            this.vSansModifStock.Size = new Size(282, 17);
            this.vSansModifStock.TabIndex = 13;
            this.vSansModifStock.Text = "Forcer la mise à jour des ventes sans changer le stock";
            this.vTooltip1.SetToolTip(this.vSansModifStock, "");
            this.vSansModifStock.UseVisualStyleBackColor = true;
            this.vSansModifStock.Visible = false;
            // 
            // avVendeur
            // 
            this.avVendeur.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.avVendeur.BackColor = SystemColors.Control;
            this.avVendeur.FormSize = new Size(0, 0);
            this.avVendeur.IgnoreRef = "";
            this.avVendeur.Location = new Point(233, 76);
            this.avVendeur.MaxLength = 32767;
            this.avVendeur.Name = "avVendeur";
            this.avVendeur.Size = new Size(155, 23);
            this.avVendeur.TabIndex = 12;
            this.avVendeur.TableToUse = AvRechFile.table.vendeur;
            this.vTooltip1.SetToolTip(this.avVendeur, "");
            // 
            // vLabel19
            // 
            this.vLabel19.BackColor = SystemColors.Control;
            this.vLabel19.ForeColor = SystemColors.WindowText;
            this.vLabel19.Location = new Point(0, 76);
            this.vLabel19.Name = "vLabel19";
            this.vLabel19.Size = new Size(151, 21);
            this.vLabel19.TabIndex = 11;
            this.vLabel19.Text = "Vendeur par défaut";
            this.vLabel19.TextAlign = ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel19, "");
            // 
            // avRechSousFamille
            // 
            this.avRechSousFamille.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.avRechSousFamille.BackColor = SystemColors.Control;
            this.avRechSousFamille.FormSize = new Size(0, 0);
            this.avRechSousFamille.IgnoreRef = "";
            this.avRechSousFamille.Location = new Point(233, 49);
            this.avRechSousFamille.MaxLength = 32767;
            this.avRechSousFamille.Name = "avRechSousFamille";
            this.avRechSousFamille.Size = new Size(155, 23);
            this.avRechSousFamille.TabIndex = 9;
            this.avRechSousFamille.TableToUse = AvRechFile.table.sous_famille;
            this.vTooltip1.SetToolTip(this.avRechSousFamille, "");
            // 
            // vLabel12
            // 
            this.vLabel12.BackColor = SystemColors.Control;
            this.vLabel12.ForeColor = SystemColors.WindowText;
            this.vLabel12.Location = new Point(0, 49);
            this.vLabel12.Name = "vLabel12";
            this.vLabel12.Size = new Size(227, 21);
            this.vLabel12.TabIndex = 8;
            this.vLabel12.Text = "Sous-famille d'auto correction";
            this.vLabel12.TextAlign = ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel12, "");
            // 
            // vTabPage4
            // 
            this.vTabPage4.Controls.Add(this.vInternet);
            this.vTabPage4.Controls.Add(this.vMagasin);
            this.vTabPage4.Controls.Add(this.vPromo);
            this.vTabPage4.Location = new Point(4, 22);
            this.vTabPage4.Name = "vTabPage4";
            this.vTabPage4.Size = new Size(671, 184);
            this.vTabPage4.TabIndex = 3;
            this.vTabPage4.Text = "Solde";
            this.vTooltip1.SetToolTip(this.vTabPage4, "");
            // 
            // vInternet
            // 
            this.vInternet.BackColor = SystemColors.Control;
            this.vInternet.ImageFromIconPack = null;
            this.vInternet.Location = new Point(187, 3);
            this.vInternet.Name = "vInternet";
            this.vInternet.Size = new Size(86, 21);
            this.vInternet.TabIndex = 25;
            this.vInternet.Text = "Internet";
            this.vTooltip1.SetToolTip(this.vInternet, "");
            this.vInternet.UseVisualStyleBackColor = true;
            // 
            // vMagasin
            // 
            this.vMagasin.BackColor = SystemColors.Control;
            this.vMagasin.ImageFromIconPack = null;
            this.vMagasin.Location = new Point(95, 3);
            this.vMagasin.Name = "vMagasin";
            this.vMagasin.Size = new Size(86, 21);
            this.vMagasin.TabIndex = 24;
            this.vMagasin.Text = "Magasin";
            this.vTooltip1.SetToolTip(this.vMagasin, "");
            this.vMagasin.UseVisualStyleBackColor = true;
            // 
            // vPromo
            // 
            this.vPromo.BackColor = SystemColors.Control;
            this.vPromo.ImageFromIconPack = null;
            this.vPromo.Location = new Point(3, 3);
            this.vPromo.Name = "vPromo";
            this.vPromo.Size = new Size(86, 21);
            this.vPromo.TabIndex = 23;
            this.vPromo.Text = "Promo";
            this.vTooltip1.SetToolTip(this.vPromo, "");
            this.vPromo.UseVisualStyleBackColor = true;
            // 
            // avMarque
            // 
            this.avMarque.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.avMarque.BackColor = SystemColors.Control;
            this.avMarque.BaseModifier = "BaseSetup.ParamMarques, BaseSetup";
            this.avMarque.Champ = "nom";
            this.avMarque.Distinct = true;
            this.avMarque.FormSize = new Size(0, 0);
            this.avMarque.GuidBrowse = "{3A0CC74C-F716-4BAC-ADA8-7BBC26C7A90E}";
            this.avMarque.IgnoreRef = "";
            this.avMarque.Location = new Point(506, 0);
            this.avMarque.MaxLength = 32767;
            this.avMarque.Name = "avMarque";
            this.avMarque.PreActiveRechereche = false;
            this.avMarque.RefInterne = "marque.no_marque";
            this.avMarque.Size = new Size(176, 23);
            this.avMarque.SQLAddJointure = "LEFT JOIN lienfourmarque AS lfm ON(marque.no_marque = lfm.no_marque)";
            this.avMarque.SqlAddTable = "marque AS m LEFT JOIN lienfourmarque AS lfm ON (m.no_marque = lfm.no_marque)";
            this.avMarque.SqlChampDeReference = "m.no_marque";
            this.avMarque.TabIndex = 14;
            this.avMarque.Table = "marque";
            this.avMarque.Titre = "Sélection d'une marque";
            this.vTooltip1.SetToolTip(this.avMarque, "");
            // 
            // vLabel17
            // 
            this.vLabel17.BackColor = SystemColors.Control;
            this.vLabel17.ForeColor = SystemColors.WindowText;
            this.vLabel17.Location = new Point(346, 0);
            this.vLabel17.Name = "vLabel17";
            this.vLabel17.Size = new Size(126, 21);
            this.vLabel17.TabIndex = 13;
            this.vLabel17.Text = "Marque";
            this.vLabel17.TextAlign = ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel17, "");
            // 
            // avReferencier
            // 
            this.avReferencier.BackColor = SystemColors.Control;
            this.avReferencier.FormSize = new Size(0, 0);
            this.avReferencier.IgnoreRef = "";
            this.avReferencier.Location = new Point(164, 0);
            this.avReferencier.MaxLength = 32767;
            this.avReferencier.Name = "avReferencier";
            this.avReferencier.Size = new Size(176, 23);
            this.avReferencier.TabIndex = 12;
            this.avReferencier.TableToUse = AvRechFile.table.ParamReferencier;
            this.vTooltip1.SetToolTip(this.avReferencier, "");
            this.avReferencier.DataValidated += new EventHandler(this.avReferencier_DataValidated);
            // 
            // vLabel2
            // 
            this.vLabel2.BackColor = SystemColors.Control;
            this.vLabel2.ForeColor = SystemColors.WindowText;
            this.vLabel2.Location = new Point(0, 0);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new Size(126, 21);
            this.vLabel2.TabIndex = 11;
            this.vLabel2.Text = "Type de réferencier";
            this.vLabel2.TextAlign = ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel2, "");
            // 
            // vNameFiles
            // 
            this.vNameFiles.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.vNameFiles.ForceColor = false;
            this.vNameFiles.Location = new Point(164, 29);
            this.vNameFiles.Name = "vNameFiles";
            this.vNameFiles.Size = new Size(518, 20);
            this.vNameFiles.SupportTransparency = false;
            this.vNameFiles.TabIndex = 3;
            this.vNameFiles.TextInterieur = "";
            this.vTooltip1.SetToolTip(this.vNameFiles, "Noms des fichiers à importer séparés par un point virgule (Exp FT001*.CSV;FT002*.CSV)");
            // 
            // vLabel1
            // 
            this.vLabel1.AutoSize = true;
            this.vLabel1.BackColor = SystemColors.Control;
            this.vLabel1.ForeColor = SystemColors.WindowText;
            this.vLabel1.Location = new Point(0, 32);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new Size(139, 13);
            this.vLabel1.TabIndex = 2;
            this.vLabel1.Text = "Noms des fichiers à importer";
            this.vTooltip1.SetToolTip(this.vLabel1, "");
            // 
            // bType
            // 
            this.bType.ActiveLecture = false;
            this.bType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.bType.BackColor_ligne1 = Color.FromArgb(220, 232, 255);
            this.bType.BackColor_ligne2 = SystemColors.Window;
            this.bType.BClone = null;
            this.bType.BCreer = null;
            this.bType.BModifier = null;
            this.bType.BSelect = null;
            this.bType.BSupprimer = null;
            this.bType.ColorDisable = SystemColors.GrayText;
            this.bType.ColorFondTotal = SystemColors.Window;
            this.bType.ColorGrille = Color.LightGray;
            this.bType.ColorPreSelectFond = Color.FromArgb(224, 238, 249);
            this.bType.ColorSelectContour = SystemColors.Highlight;
            this.bType.ColorSelectFond = Color.FromArgb(160, 208, 246);
            this.bType.ColorTotal = SystemColors.WindowText;
            this.bType.FenetrePop = false;
            this.bType.ForeColor_ligne1 = SystemColors.WindowText;
            this.bType.ForeColor_ligne2 = SystemColors.WindowText;
            this.bType.Location = new Point(404, 55);
            this.bType.Metro = false;
            this.bType.MonoLecture = true;
            this.bType.Name = "bType";
            this.bType.Quarantaine = false;
            this.bType.SaisieBox = true;
            this.bType.SelectNiveauTree = 0;
            this.bType.Size = new Size(278, 144);
            this.bType.TabIndex = 0;
            this.bType.TailleHeader = 20;
            this.bType.Tailleligne = 18;
            this.bType.TailleSupHeader = 20;
            this.bType.Text = "browse1";
            this.vTooltip1.SetToolTip(this.bType, "");
            this.bType.TreeColumn = null;
            this.bType.TypeFormSaisie = "";
            this.bType.EvCheckBoxChange += new EventHandler<EventArgsCheckBox>(this.bType_EvCheckBoxChange);
            this.bType.ValideEdit += new BListView.PEdit(this.bType_ValideEdit);
            // 
            // vTooltip1
            // 
            this.vTooltip1.AutoPopDelay = 5000;
            this.vTooltip1.ToolTipTitle = "";
            this.vTooltip1.UseAnimation = true;
            // 
            // vTempListe
            // 
            this.vTempListe.AutoSize = true;
            this.vTempListe.BackColor = SystemColors.Control;
            this.vTempListe.ImageFromIconPack = null;
            this.vTempListe.Location = new Point(252, 3);
            this.vTempListe.Name = "vTempListe";
            this.vTempListe.Size = new Size(223, 17);
            this.vTempListe.TabIndex = 22;
            this.vTempListe.Text = "Utiliser la liste temporaire pour les modèles";
            this.vTooltip1.SetToolTip(this.vTempListe, "");
            this.vTempListe.UseVisualStyleBackColor = true;
            // 
            // ArgsImportations
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.Controls.Add(this.vPanel1);
            this.Name = "ArgsImportations";
            this.Size = new Size(707, 470);
            this.vTooltip1.SetToolTip(this, "");
            this.vPanel1.ResumeLayout(false);
            this.vPanel1.PerformLayout();
            this.vTabControl1.ResumeLayout(false);
            this.vTabPage3.ResumeLayout(false);
            this.vTabPage3.PerformLayout();
            this.vTabPage1.ResumeLayout(false);
            this.vTabPage2.ResumeLayout(false);
            this.vTabPage2.PerformLayout();
            this.vTabPage4.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
