namespace Mailing
{
    partial class GenerationBon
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
            this.vChoixBoutonBons = new VegaControl.Block.VChoixBouton();
            this.vPanel3 = new VegaControl.VPanel();
            this.vSeuil = new VegaControl.VNumericUpDown();
            this.vLabel8 = new VegaControl.VLabel();
            this.vGroupBox2 = new VegaControl.VGroupBox();
            this.vNJour = new VegaControl.VNumericUpDown();
            this.vRadioDateFixe = new VegaControl.VRadioButton();
            this.vRadioNombreJ = new VegaControl.VRadioButton();
            this.vRadioSLimite = new VegaControl.VRadioButton();
            this.avDateValidite = new AvForm.AvDate();
            this.vLabel2 = new VegaControl.VLabel();
            this.avMonnaie = new AvTextBox.AvRechFile();
            this.vLabel4 = new VegaControl.VLabel();
            this.vLabel3 = new VegaControl.VLabel();
            this.vMontPour = new VegaControl.VNumericUpDown();
            this.avDateFin = new AvForm.AvDate();
            this.avDateDeb = new AvForm.AvDate();
            this.vLabelText = new VegaControl.VLabel();
            this.vGroupBox1 = new VegaControl.VGroupBox();
            this.vpluscher = new VegaControl.VCheckBox();
            this.vRadioP100 = new VegaControl.VRadioButton();
            this.vRadioPourcentage = new VegaControl.VRadioButton();
            this.vRadioFixe = new VegaControl.VRadioButton();
            this.controlArrondi1 = new Parametrage.Controls.ControlArrondi();
            this.vChoixBouton1 = new VegaControl.Block.VChoixBouton();
            this.vPanel1 = new VegaControl.VPanel();
            this.vCheckGBon = new VegaControl.VCheckBox();
            this.vPanel3.SuspendLayout();
            this.vGroupBox2.SuspendLayout();
            this.vGroupBox1.SuspendLayout();
            this.vPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vChoixBoutonBons
            // 
            this.vChoixBoutonBons.Dock = System.Windows.Forms.DockStyle.Top;
            this.vChoixBoutonBons.Font = new System.Drawing.Font("Arial Black", 8.25F);
            this.vChoixBoutonBons.IconSize = 32;
            this.vChoixBoutonBons.ImageFromIconPack = null;
            this.vChoixBoutonBons.Location = new System.Drawing.Point(0, 0);
            this.vChoixBoutonBons.MultiLineLabel = true;
            this.vChoixBoutonBons.Name = "vChoixBoutonBons";
            this.vChoixBoutonBons.Size = new System.Drawing.Size(810, 38);
            this.vChoixBoutonBons.TabIndex = 0;
            this.vChoixBoutonBons.Text = "Génération de bons";
            this.vChoixBoutonBons.TitreInfo = "Génération de bons";
            this.vChoixBoutonBons.UseVisualStyleBackColor = true;
            // 
            // vPanel3
            // 
            this.vPanel3.Controls.Add(this.vSeuil);
            this.vPanel3.Controls.Add(this.vLabel8);
            this.vPanel3.Controls.Add(this.vGroupBox2);
            this.vPanel3.Controls.Add(this.vLabel2);
            this.vPanel3.Controls.Add(this.avMonnaie);
            this.vPanel3.Controls.Add(this.vLabel4);
            this.vPanel3.Controls.Add(this.vLabel3);
            this.vPanel3.Controls.Add(this.vMontPour);
            this.vPanel3.Controls.Add(this.avDateFin);
            this.vPanel3.Controls.Add(this.avDateDeb);
            this.vPanel3.Controls.Add(this.vLabelText);
            this.vPanel3.Controls.Add(this.vGroupBox1);
            this.vPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanel3.Location = new System.Drawing.Point(0, 64);
            this.vPanel3.Name = "vPanel3";
            this.vPanel3.Size = new System.Drawing.Size(810, 194);
            this.vPanel3.TabIndex = 4;
            // 
            // vSeuil
            // 
            this.vSeuil.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vSeuil.BackColor = System.Drawing.SystemColors.Window;
            this.vSeuil.DecimalPlaces = 2;
            this.vSeuil.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vSeuil.Location = new System.Drawing.Point(486, 165);
            this.vSeuil.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.vSeuil.Name = "vSeuil";
            this.vSeuil.Size = new System.Drawing.Size(101, 21);
            this.vSeuil.TabIndex = 11;
            // 
            // vLabel8
            // 
            this.vLabel8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel8.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel8.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel8.Location = new System.Drawing.Point(305, 165);
            this.vLabel8.Name = "vLabel8";
            this.vLabel8.Size = new System.Drawing.Size(107, 21);
            this.vLabel8.TabIndex = 10;
            this.vLabel8.Text = "&Seuil d\'activation";
            this.vLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vGroupBox2
            // 
            this.vGroupBox2.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox2.Controls.Add(this.vNJour);
            this.vGroupBox2.Controls.Add(this.vRadioDateFixe);
            this.vGroupBox2.Controls.Add(this.vRadioNombreJ);
            this.vGroupBox2.Controls.Add(this.vRadioSLimite);
            this.vGroupBox2.Controls.Add(this.avDateValidite);
            this.vGroupBox2.Location = new System.Drawing.Point(3, 102);
            this.vGroupBox2.Name = "vGroupBox2";
            this.vGroupBox2.Size = new System.Drawing.Size(296, 90);
            this.vGroupBox2.TabIndex = 1;
            this.vGroupBox2.TabStop = false;
            this.vGroupBox2.Text = "Date de validité";
            // 
            // vNJour
            // 
            this.vNJour.BackColor = System.Drawing.SystemColors.Window;
            this.vNJour.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNJour.Location = new System.Drawing.Point(143, 65);
            this.vNJour.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.vNJour.Name = "vNJour";
            this.vNJour.Size = new System.Drawing.Size(101, 21);
            this.vNJour.TabIndex = 22;
            // 
            // vRadioDateFixe
            // 
            this.vRadioDateFixe.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioDateFixe.Location = new System.Drawing.Point(12, 42);
            this.vRadioDateFixe.Name = "vRadioDateFixe";
            this.vRadioDateFixe.Size = new System.Drawing.Size(125, 20);
            this.vRadioDateFixe.TabIndex = 2;
            this.vRadioDateFixe.TabStop = true;
            this.vRadioDateFixe.Text = "Date fixe";
            this.vRadioDateFixe.UseVisualStyleBackColor = true;
            this.vRadioDateFixe.CheckedChanged += new System.EventHandler(this.vRadioDateFixe_CheckedChanged);
            // 
            // vRadioNombreJ
            // 
            this.vRadioNombreJ.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioNombreJ.Location = new System.Drawing.Point(12, 65);
            this.vRadioNombreJ.Name = "vRadioNombreJ";
            this.vRadioNombreJ.Size = new System.Drawing.Size(125, 19);
            this.vRadioNombreJ.TabIndex = 1;
            this.vRadioNombreJ.TabStop = true;
            this.vRadioNombreJ.Text = "Nombre de jours";
            this.vRadioNombreJ.UseVisualStyleBackColor = true;
            this.vRadioNombreJ.CheckedChanged += new System.EventHandler(this.vRadioNombreJ_CheckedChanged);
            // 
            // vRadioSLimite
            // 
            this.vRadioSLimite.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioSLimite.Location = new System.Drawing.Point(12, 19);
            this.vRadioSLimite.Name = "vRadioSLimite";
            this.vRadioSLimite.Size = new System.Drawing.Size(125, 17);
            this.vRadioSLimite.TabIndex = 0;
            this.vRadioSLimite.TabStop = true;
            this.vRadioSLimite.Text = "Sans limite";
            this.vRadioSLimite.UseVisualStyleBackColor = true;
            // 
            // avDateValidite
            // 
            this.avDateValidite.BackColor = System.Drawing.SystemColors.Control;
            this.avDateValidite.DateMin = null;
            this.avDateValidite.Location = new System.Drawing.Point(143, 39);
            this.avDateValidite.MinimumSize = new System.Drawing.Size(0, 22);
            this.avDateValidite.Name = "avDateValidite";
            this.avDateValidite.Size = new System.Drawing.Size(101, 22);
            this.avDateValidite.TabIndex = 21;
            // 
            // vLabel2
            // 
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(305, 120);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(83, 21);
            this.vLabel2.TabIndex = 8;
            this.vLabel2.Text = "Monnaie";
            this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // avMonnaie
            // 
            this.avMonnaie.BackColor = System.Drawing.SystemColors.Control;
            this.avMonnaie.FormSize = new System.Drawing.Size(0, 0);
            this.avMonnaie.IgnoreRef = "";
            this.avMonnaie.Location = new System.Drawing.Point(394, 120);
            this.avMonnaie.MaxLength = 0;
            this.avMonnaie.Name = "avMonnaie";
            this.avMonnaie.Size = new System.Drawing.Size(193, 23);
            this.avMonnaie.TabIndex = 9;
            this.avMonnaie.TableToUse = AvTextBox.AvRechFile.table.Monnaies;
            // 
            // vLabel4
            // 
            this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel4.Location = new System.Drawing.Point(305, 75);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(142, 21);
            this.vLabel4.TabIndex = 6;
            this.vLabel4.Text = "Date de fin";
            this.vLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vLabel3
            // 
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(305, 48);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(143, 21);
            this.vLabel3.TabIndex = 4;
            this.vLabel3.Text = "Date de début";
            this.vLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vMontPour
            // 
            this.vMontPour.BackColor = System.Drawing.SystemColors.Window;
            this.vMontPour.DecimalPlaces = 2;
            this.vMontPour.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vMontPour.Location = new System.Drawing.Point(486, 21);
            this.vMontPour.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.vMontPour.Name = "vMontPour";
            this.vMontPour.Size = new System.Drawing.Size(101, 21);
            this.vMontPour.TabIndex = 3;
            // 
            // avDateFin
            // 
            this.avDateFin.BackColor = System.Drawing.SystemColors.Control;
            this.avDateFin.DateMin = null;
            this.avDateFin.Location = new System.Drawing.Point(486, 75);
            this.avDateFin.MinimumSize = new System.Drawing.Size(0, 22);
            this.avDateFin.Name = "avDateFin";
            this.avDateFin.Size = new System.Drawing.Size(101, 22);
            this.avDateFin.TabIndex = 7;
            // 
            // avDateDeb
            // 
            this.avDateDeb.BackColor = System.Drawing.SystemColors.Control;
            this.avDateDeb.DateMin = null;
            this.avDateDeb.Location = new System.Drawing.Point(486, 48);
            this.avDateDeb.MinimumSize = new System.Drawing.Size(0, 22);
            this.avDateDeb.Name = "avDateDeb";
            this.avDateDeb.Size = new System.Drawing.Size(101, 22);
            this.avDateDeb.TabIndex = 5;
            // 
            // vLabelText
            // 
            this.vLabelText.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelText.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelText.Location = new System.Drawing.Point(305, 21);
            this.vLabelText.Name = "vLabelText";
            this.vLabelText.Size = new System.Drawing.Size(175, 21);
            this.vLabelText.TabIndex = 2;
            this.vLabelText.Text = "Pourcentage des ventes";
            this.vLabelText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vGroupBox1
            // 
            this.vGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox1.Controls.Add(this.vpluscher);
            this.vGroupBox1.Controls.Add(this.vRadioP100);
            this.vGroupBox1.Controls.Add(this.vRadioPourcentage);
            this.vGroupBox1.Controls.Add(this.vRadioFixe);
            this.vGroupBox1.Location = new System.Drawing.Point(3, 6);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new System.Drawing.Size(296, 90);
            this.vGroupBox1.TabIndex = 0;
            this.vGroupBox1.TabStop = false;
            this.vGroupBox1.Text = "Calcul du montant";
            // 
            // vpluscher
            // 
            this.vpluscher.Enabled = false;
            this.vpluscher.ImageFromIconPack = null;
            this.vpluscher.Location = new System.Drawing.Point(143, 42);
            this.vpluscher.Name = "vpluscher";
            this.vpluscher.Size = new System.Drawing.Size(147, 19);
            this.vpluscher.TabIndex = 3;
            this.vpluscher.Text = "Sur le plus cher";
            this.vpluscher.UseVisualStyleBackColor = false;
            // 
            // vRadioP100
            // 
            this.vRadioP100.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioP100.Location = new System.Drawing.Point(12, 39);
            this.vRadioP100.Name = "vRadioP100";
            this.vRadioP100.Size = new System.Drawing.Size(125, 24);
            this.vRadioP100.TabIndex = 2;
            this.vRadioP100.TabStop = true;
            this.vRadioP100.Text = "Pourcentage";
            this.vRadioP100.UseVisualStyleBackColor = true;
            this.vRadioP100.CheckedChanged += new System.EventHandler(this.vRadioP100_CheckedChanged);
            // 
            // vRadioPourcentage
            // 
            this.vRadioPourcentage.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioPourcentage.Location = new System.Drawing.Point(12, 61);
            this.vRadioPourcentage.Name = "vRadioPourcentage";
            this.vRadioPourcentage.Size = new System.Drawing.Size(278, 23);
            this.vRadioPourcentage.TabIndex = 1;
            this.vRadioPourcentage.TabStop = true;
            this.vRadioPourcentage.Text = "Pourcentage des ventes entre deux dates";
            this.vRadioPourcentage.UseVisualStyleBackColor = true;
            this.vRadioPourcentage.CheckedChanged += new System.EventHandler(this.vRadioPourcentage_CheckedChanged);
            // 
            // vRadioFixe
            // 
            this.vRadioFixe.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioFixe.Location = new System.Drawing.Point(12, 19);
            this.vRadioFixe.Name = "vRadioFixe";
            this.vRadioFixe.Size = new System.Drawing.Size(232, 17);
            this.vRadioFixe.TabIndex = 0;
            this.vRadioFixe.TabStop = true;
            this.vRadioFixe.Text = "Montant fixe";
            this.vRadioFixe.UseVisualStyleBackColor = true;
            this.vRadioFixe.CheckedChanged += new System.EventHandler(this.vRadioFixe_CheckedChanged);
            // 
            // controlArrondi1
            // 
            this.controlArrondi1.BackColor = System.Drawing.SystemColors.Control;
            this.controlArrondi1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlArrondi1.Location = new System.Drawing.Point(0, 296);
            this.controlArrondi1.Name = "controlArrondi1";
            this.controlArrondi1.Size = new System.Drawing.Size(810, 267);
            this.controlArrondi1.TabIndex = 4;
            // 
            // vChoixBouton1
            // 
            this.vChoixBouton1.Dock = System.Windows.Forms.DockStyle.Top;
            this.vChoixBouton1.Font = new System.Drawing.Font("Arial Black", 8.25F);
            this.vChoixBouton1.IconSize = 32;
            this.vChoixBouton1.ImageFromIconPack = null;
            this.vChoixBouton1.Location = new System.Drawing.Point(0, 258);
            this.vChoixBouton1.MultiLineLabel = true;
            this.vChoixBouton1.Name = "vChoixBouton1";
            this.vChoixBouton1.Size = new System.Drawing.Size(810, 38);
            this.vChoixBouton1.TabIndex = 3;
            this.vChoixBouton1.Text = "Gestion des arrondis sur le calcul du montant des bons en pourcentage des ventes";
            this.vChoixBouton1.TitreInfo = "Gestion des arrondis sur le calcul du montant des bons en pourcentage des ventes";
            this.vChoixBouton1.UseVisualStyleBackColor = true;
            // 
            // vPanel1
            // 
            this.vPanel1.Controls.Add(this.vCheckGBon);
            this.vPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanel1.Location = new System.Drawing.Point(0, 38);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new System.Drawing.Size(810, 26);
            this.vPanel1.TabIndex = 1;
            // 
            // vCheckGBon
            // 
            this.vCheckGBon.AutoSize = true;
            this.vCheckGBon.ImageFromIconPack = null;
            this.vCheckGBon.Location = new System.Drawing.Point(15, 6);
            this.vCheckGBon.Name = "vCheckGBon";
            this.vCheckGBon.Size = new System.Drawing.Size(232, 17);
            this.vCheckGBon.TabIndex = 0;
            this.vCheckGBon.Text = "Générer des bons de remise pour ce mailing";
            this.vCheckGBon.UseVisualStyleBackColor = false;
            this.vCheckGBon.CheckedChanged += new System.EventHandler(this.vCheckGBon_CheckedChanged);
            // 
            // GenerationBon
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.controlArrondi1);
            this.Controls.Add(this.vChoixBouton1);
            this.Controls.Add(this.vPanel3);
            this.Controls.Add(this.vPanel1);
            this.Controls.Add(this.vChoixBoutonBons);
            this.Name = "GenerationBon";
            this.Size = new System.Drawing.Size(810, 563);
            this.vPanel3.ResumeLayout(false);
            this.vGroupBox2.ResumeLayout(false);
            this.vGroupBox1.ResumeLayout(false);
            this.vPanel1.ResumeLayout(false);
            this.vPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private VegaControl.Block.VChoixBouton vChoixBoutonBons;
        private VegaControl.VPanel vPanel3;
        private VegaControl.VLabel vLabel2;
        private AvTextBox.AvRechFile avMonnaie;
        private VegaControl.VLabel vLabel4;
        private VegaControl.VLabel vLabel3;
        private VegaControl.VNumericUpDown vMontPour;
        private AvForm.AvDate avDateFin;
        private AvForm.AvDate avDateDeb;
        private VegaControl.VLabel vLabelText;
        private VegaControl.VGroupBox vGroupBox1;
        private VegaControl.VRadioButton vRadioPourcentage;
        private VegaControl.VRadioButton vRadioFixe;
        private AvForm.AvDate avDateValidite;
        private Parametrage.Controls.ControlArrondi controlArrondi1;
        private VegaControl.Block.VChoixBouton vChoixBouton1;
        private VegaControl.VPanel vPanel1;
        private VegaControl.VCheckBox vCheckGBon;
        private VegaControl.VRadioButton vRadioP100;
        private VegaControl.VGroupBox vGroupBox2;
        private VegaControl.VNumericUpDown vNJour;
        private VegaControl.VRadioButton vRadioDateFixe;
        private VegaControl.VRadioButton vRadioNombreJ;
        private VegaControl.VRadioButton vRadioSLimite;
        private VegaControl.VCheckBox vpluscher;
        private VegaControl.VNumericUpDown vSeuil;
        private VegaControl.VLabel vLabel8;
    }
}
