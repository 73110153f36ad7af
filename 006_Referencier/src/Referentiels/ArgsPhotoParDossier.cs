/*
 * Edits the options of a CronArgsPhotoParDossier as an ICronConfControl. LoadFromString parses the
 * XML into _OptionImport and copies each option into its control. SaveToString checks the required
 * fields, copies the controls back into that same object and returns it as XML. LoadFromString
 * must run first, because SaveToString writes into _OptionImport without creating it. PostData
 * does nothing, and the rest is the designer layout of the labels, text boxes, check boxes, FTP
 * configurator and media-type combo.
 */
using System;
using System.Windows.Forms;
using VegaControl;
using RepGestionBase.Utilitaire.TacheCron;
using TemplateObjet;
using AvForm.VirtualForms;
using AvForm;
using AvControl;
using LienSGBDM.UIs;
using mellaNia.Utilitaire;
using System.ComponentModel;
using System.Drawing;

namespace Referencier.Utilitaires
{
    public class ArgsPhotoParDossier : VUserControl, ICronConfControl
    {
        private VCtrlHotSpot _VCtrlHotSpot1 = null;
        /// <summary>
        /// This options object is shared by load and save and stays null until LoadFromString runs.
        /// </summary>
        private mellaNia.TacheCron.CronArgsPhotoParDossier _OptionImport;
        
        public ArgsPhotoParDossier()
        {
            InitializeComponent();            
        }
        
        #region ICronControl Membres

        public void LoadFromString(string XML) 
        {
            // An empty string skips parsing, and a null parse result is also replaced by default
            // options, so the controls are always filled from a non-null object.
            if (XML != "")
            {
                _OptionImport = SerializableXml<mellaNia.TacheCron.CronArgsPhotoParDossier>.LoadFromXML(XML);
            }
            if (_OptionImport == null)
            {
                _OptionImport = new mellaNia.TacheCron.CronArgsPhotoParDossier();
            }
            vNameFiles.Text = _OptionImport.NameFiles;
            ftpConfigurator1.URL = _OptionImport.URL;
            vCheckModif.Checked = _OptionImport.Modifier;
            vCheckSupp.Checked = _OptionImport.DeleteServeur;
            vTextBox1.Text = _OptionImport.FormeNom;
            vTextCode.Text = _OptionImport.FormeCode;
            vCheckNT.Checked = _OptionImport.NonReTelechargement;
            // The combo lists RepCommon.TypeMedia values through its Enumeration setting, so the
            // enum value can be selected directly.
            avTypeMedia.SelectedItem = _OptionImport.TypeMedia;
        }

        public void PostData(string NoProfil)
        {

        }

        public string SaveToString()
        {
            if (_VCtrlHotSpot1 != null)
            {
                _VCtrlHotSpot1.Close();
            }
            _VCtrlHotSpot1 = null;
            bool Err = false;
            // Both checks run before returning, so each empty required field gets its own hot
            // spot, while vTextCode may stay empty.
            if (vNameFiles.Text == "") 
            {
                new VCtrlHotSpot(vNameFiles, 150994945);
                Err = true;
            }
            if (vTextBox1.Text == "") 
            {
                new VCtrlHotSpot(vTextBox1, 150994945);
                Err = true;
            }
            // An empty string tells the caller that saving failed, and _OptionImport is left as it
            // was.
            if (Err) { return ""; }

            _OptionImport.NameFiles = vNameFiles.Text;
            _OptionImport.URL = ftpConfigurator1.URL;
            _OptionImport.Modifier = vCheckModif.Checked;
            _OptionImport.DeleteServeur = vCheckSupp.Checked;
            _OptionImport.FormeNom = vTextBox1.Text;
            _OptionImport.FormeCode = vTextCode.Text;
            _OptionImport.NonReTelechargement = vCheckNT.Checked;
            // SelectedItem is unboxed to the same enum the combo lists.
            _OptionImport.TypeMedia = (RepCommon.TypeMedia)avTypeMedia.SelectedItem;

            return _OptionImport.ToXml();
        }

        /// <summary>
        /// Disposes the designer container before the base control.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            this.ftpConfigurator1 = new AvControl.FTPConfigurator();
            this.vPanel1 = new VegaControl.VPanel();
            this.vCheckNT = new VegaControl.VCheckBox();
            this.vLabel2 = new VegaControl.VLabel();
            this.vTextCode = new VegaControl.VTextBox();
            this.vCheckModif = new VegaControl.VCheckBox();
            this.vCheckSupp = new VegaControl.VCheckBox();
            this.vLabel3 = new VegaControl.VLabel();
            this.vTextBox1 = new VegaControl.VTextBox();
            this.vNameFiles = new VegaControl.VTextBox();
            this.vLabel1 = new VegaControl.VLabel();
            this.fileEntcde = new LienSGBDM.UIs.FileSchema(this.components);
            this.vTooltip1 = new VegaControl.VTooltip();
            this.avTypeMedia = new VegaControl.AvComboBoxEnum();
            this.vLabel4 = new VegaControl.VLabel();
            this.vPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ftpConfigurator1
            // 
            this.ftpConfigurator1.BackColor = System.Drawing.SystemColors.Control;
            this.ftpConfigurator1.Location = new System.Drawing.Point(-1, 85);
            this.ftpConfigurator1.Name = "ftpConfigurator1";
            this.ftpConfigurator1.Size = new System.Drawing.Size(392, 144);
            this.ftpConfigurator1.TabIndex = 1;
            this.vTooltip1.SetToolTip(this.ftpConfigurator1, "");
            // 
            // vPanel1
            // 
            this.vPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.vPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel1.Controls.Add(this.vLabel4);
            this.vPanel1.Controls.Add(this.avTypeMedia);
            this.vPanel1.Controls.Add(this.vCheckNT);
            this.vPanel1.Controls.Add(this.vLabel2);
            this.vPanel1.Controls.Add(this.vTextCode);
            this.vPanel1.Controls.Add(this.vCheckModif);
            this.vPanel1.Controls.Add(this.vCheckSupp);
            this.vPanel1.Controls.Add(this.vLabel3);
            this.vPanel1.Controls.Add(this.vTextBox1);
            this.vPanel1.Controls.Add(this.vNameFiles);
            this.vPanel1.Controls.Add(this.vLabel1);
            this.vPanel1.Controls.Add(this.ftpConfigurator1);
            this.vPanel1.Location = new System.Drawing.Point(10, 13);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new System.Drawing.Size(685, 441);
            this.vPanel1.TabIndex = 2;
            this.vTooltip1.SetToolTip(this.vPanel1, "");
            // 
            // vCheckNT
            // 
            this.vCheckNT.AutoSize = true;
            this.vCheckNT.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckNT.ImageFromIconPack = null;
            this.vCheckNT.Location = new System.Drawing.Point(410, 131);
            this.vCheckNT.Name = "vCheckNT";
            this.vCheckNT.Size = new System.Drawing.Size(180, 17);
            this.vCheckNT.TabIndex = 27;
            this.vCheckNT.Text = "Ne pas re-télécharger les fichiers";
            this.vTooltip1.SetToolTip(this.vCheckNT, "");
            this.vCheckNT.UseVisualStyleBackColor = true;
            // 
            // vLabel2
            // 
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(-4, 59);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(182, 16);
            this.vLabel2.TabIndex = 20;
            this.vLabel2.Text = "Structure code barre";
            this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel2, "");
            // 
            // vTextCode
            // 
            this.vTextCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.vTextCode.ForceColor = false;
            this.vTextCode.Location = new System.Drawing.Point(193, 59);
            this.vTextCode.Name = "vTextCode";
            this.vTextCode.Size = new System.Drawing.Size(486, 20);
            this.vTextCode.SupportTransparency = false;
            this.vTextCode.TabIndex = 19;
            this.vTextCode.TextInterieur = "";
            this.vTooltip1.SetToolTip(this.vTextCode, "Exemple : ???<codebarre>?*");
            // 
            // vCheckModif
            // 
            this.vCheckModif.AutoSize = true;
            this.vCheckModif.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckModif.ImageFromIconPack = null;
            this.vCheckModif.Location = new System.Drawing.Point(410, 108);
            this.vCheckModif.Name = "vCheckModif";
            this.vCheckModif.Size = new System.Drawing.Size(164, 17);
            this.vCheckModif.TabIndex = 18;
            this.vCheckModif.Text = "Modifier les photos existantes";
            this.vTooltip1.SetToolTip(this.vCheckModif, "");
            this.vCheckModif.UseVisualStyleBackColor = true;
            // 
            // vCheckSupp
            // 
            this.vCheckSupp.AutoSize = true;
            this.vCheckSupp.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckSupp.ImageFromIconPack = null;
            this.vCheckSupp.Location = new System.Drawing.Point(410, 85);
            this.vCheckSupp.Name = "vCheckSupp";
            this.vCheckSupp.Size = new System.Drawing.Size(177, 17);
            this.vCheckSupp.TabIndex = 17;
            this.vCheckSupp.Text = "Supprimer les photos du serveur";
            this.vTooltip1.SetToolTip(this.vCheckSupp, "");
            this.vCheckSupp.UseVisualStyleBackColor = true;
            // 
            // vLabel3
            // 
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(-3, 33);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(190, 16);
            this.vLabel3.TabIndex = 16;
            this.vLabel3.Text = "Structure du nom des photos";
            this.vLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel3, "");
            // 
            // vTextBox1
            // 
            this.vTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.vTextBox1.ForceColor = false;
            this.vTextBox1.Location = new System.Drawing.Point(193, 33);
            this.vTextBox1.Name = "vTextBox1";
            this.vTextBox1.Size = new System.Drawing.Size(486, 20);
            this.vTextBox1.SupportTransparency = false;
            this.vTextBox1.TabIndex = 15;
            this.vTextBox1.Text = "<Modele>-<Niveau1>-<Niveau2>-<Niveau3>-<Niveau4>*.jpg";
            this.vTextBox1.TextInterieur = "";
            this.vTooltip1.SetToolTip(this.vTextBox1, "Balises de formation de noms supportées : \"<Modele>\", \"<Marque>\",\"<Niveau1>\",   \"<Niveau2>\", \"<Niveau3>\",  \"<Niveau4>\", \"<LibelleModele>\", \"<CodeBarre>\", \"<NoCritmod>\",  \"*\" et \"?\"");
            // 
            // vNameFiles
            // 
            this.vNameFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.vNameFiles.ForceColor = false;
            this.vNameFiles.Location = new System.Drawing.Point(193, 7);
            this.vNameFiles.Name = "vNameFiles";
            this.vNameFiles.Size = new System.Drawing.Size(486, 20);
            this.vNameFiles.SupportTransparency = false;
            this.vNameFiles.TabIndex = 3;
            this.vNameFiles.TextInterieur = "";
            this.vTooltip1.SetToolTip(this.vNameFiles, "Noms des fichiers à importer séparés par un point virgule (Exp FT001*.CSV;FT002*" +
                    ".CSV)");
            // 
            // vLabel1
            // 
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(-3, 7);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(181, 16);
            this.vLabel1.TabIndex = 2;
            this.vLabel1.Text = "Noms des fichiers à importer";
            this.vLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel1, "");
            // 
            // fileEntcde
            // 
            this.fileEntcde.Table = "entcde";
            // 
            // vTooltip1
            // 
            this.vTooltip1.AutoPopDelay = 5000;
            this.vTooltip1.ToolTipTitle = "";
            this.vTooltip1.UseAnimation = true;
            // 
            // avTypeMedia
            // 
            this.avTypeMedia.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.avTypeMedia.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avTypeMedia.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avTypeMedia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avTypeMedia.DropDownWidth = 167;
            this.avTypeMedia.Enumeration = "RepCommon.TypeMedia, RepCommon";
            this.avTypeMedia.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avTypeMedia.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avTypeMedia.FormattingEnabled = true;
            this.avTypeMedia.Location = new System.Drawing.Point(410, 175);
            this.avTypeMedia.Name = "avTypeMedia";
            this.avTypeMedia.Size = new System.Drawing.Size(269, 21);
            this.avTypeMedia.TabIndex = 28;
            this.vTooltip1.SetToolTip(this.avTypeMedia, "");
            // 
            // vLabel4
            // 
            this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel4.Location = new System.Drawing.Point(409, 156);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(181, 16);
            this.vLabel4.TabIndex = 29;
            this.vLabel4.Text = "Type de média photo";
            this.vLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel4, "");
            // 
            // ArgsPhotoParDossier
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.vPanel1);
            this.Name = "ArgsPhotoParDossier";
            this.Size = new System.Drawing.Size(707, 470);
            this.vTooltip1.SetToolTip(this, "");
            this.vPanel1.ResumeLayout(false);
            this.vPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        private IContainer components;
        private FTPConfigurator ftpConfigurator1;
        private VPanel vPanel1;
        private VTextBox vNameFiles;
        private VLabel vLabel1;
        private VTooltip vTooltip1;
        private FileSchema fileEntcde;
        private VLabel vLabel3;
        private VTextBox vTextBox1;
        private VCheckBox vCheckModif;
        private VCheckBox vCheckSupp;
        private VLabel vLabel2;
        private VTextBox vTextCode;
        private VCheckBox vCheckNT;
        private VLabel vLabel4;
        private AvComboBoxEnum avTypeMedia;

        #endregion
        #endregion
    }
}
