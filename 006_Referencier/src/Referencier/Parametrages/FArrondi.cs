/*
 * Dialog for editing the rounding rule of computed selling prices. The rule is shown in
 * ControlArrondi and read back from it only when Valider is clicked.
 */
using System;
using System.Windows.Forms;
using TemplateObjet.ParamsControl.TypeParametre;

namespace Referencier.Parametrages
{
    /// <summary>
    /// Règle d'arrondi d'une option du référencier (prix de vente calculé) : pas et sens de l'arrondi
    /// </summary>
    public class FArrondi : AvForm.VForm
    {
        private Arrondi _Arrondi;

        /// <summary>
        /// La règle saisie (à relire quand la fenêtre est fermée par Valider)
        /// </summary>
        public Arrondi Arrondi
        {
            get { return _Arrondi; }
        }

        public FArrondi(Arrondi Arrondi)
        {
            InitializeComponent();
            // A null rule becomes Arrondi.Empty(), so the control is never given null.
            _Arrondi = Arrondi ?? Arrondi.Empty();
            controlArrondi1.Arrondi = _Arrondi;
        }

        private void vOk_Click(object sender, EventArgs e)
        {
            // Reads the control's rule before setting OK, so the Arrondi property returns the
            // edited rule.
            _Arrondi = controlArrondi1.Arrondi;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void vClose_Click(object sender, EventArgs e)
        {
            // Closes without reading the control back.
            Close();
        }

        private void InitializeComponent()
        {
            this.controlArrondi1 = new Parametrage.Controls.ControlArrondi();
            this.vOk = new VegaControl.Templates.VButtonTemplate();
            this.vClose = new VegaControl.Templates.VButtonTemplate();
            this.SuspendLayout();
            // 
            // controlArrondi1
            // 
            this.controlArrondi1.Location = new System.Drawing.Point(12, 12);
            this.controlArrondi1.Name = "controlArrondi1";
            this.controlArrondi1.Size = new System.Drawing.Size(460, 34);
            this.controlArrondi1.TabIndex = 0;
            // 
            // vOk
            // 
            this.vOk.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Valider;
            this.vOk.Location = new System.Drawing.Point(316, 56);
            this.vOk.Name = "vOk";
            this.vOk.Size = new System.Drawing.Size(75, 23);
            this.vOk.TabIndex = 1;
            this.vOk.Click += new System.EventHandler(this.vOk_Click);
            // 
            // vClose
            // 
            this.vClose.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Fermer;
            this.vClose.Location = new System.Drawing.Point(397, 56);
            this.vClose.Name = "vClose";
            this.vClose.Size = new System.Drawing.Size(75, 23);
            this.vClose.TabIndex = 2;
            this.vClose.Click += new System.EventHandler(this.vClose_Click);
            // 
            // FArrondi
            // 
            this.AcceptButton = this.vOk;
            this.CancelButton = this.vClose;
            this.ClientSize = new System.Drawing.Size(484, 91);
            this.Controls.Add(this.controlArrondi1);
            this.Controls.Add(this.vOk);
            this.Controls.Add(this.vClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FArrondi";
            this.Text = "Arrondi des prix de vente";
            this.ResumeLayout(false);
        }

        private Parametrage.Controls.ControlArrondi controlArrondi1;
        private VegaControl.Templates.VButtonTemplate vOk;
        private VegaControl.Templates.VButtonTemplate vClose;
    }
}
