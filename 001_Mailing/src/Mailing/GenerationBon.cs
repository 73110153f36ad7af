/*
 * Edits the discount-voucher settings of a mailing, held in the InfoBon returned by
 * _Metier.GetMailingParams().Bons. SetMailingParams must run first, since RefreshBonUi and
 * CheckData both dereference _Metier. RefreshBonUi copies the InfoBon into the controls, creating
 * a default InfoBon when none exists. CheckData copies the controls back and asks the business
 * object to validate them. The calculation-mode radios and the generation checkbox all route
 * through Affichage, while the validity-date radios only toggle their own input.
 */
using System;
using System.Windows.Forms;
using RepMetier;
using RepGestionBase;
using VegaControl;
using AvForm;

namespace Mailing
{
    public partial class GenerationBon : VUserControl
    {

        /// <summary>
        /// Business object read and written by both RefreshBonUi and CheckData; it stays null until
        /// SetMailingParams is called.
        /// </summary>
        private piu_GestionStock.Metier.Client.IMetierFiltreMailing _Metier;

        public GenerationBon()
        {
            InitializeComponent();
        }

        public void SetMailingParams(piu_GestionStock.Metier.Client.IMetierFiltreMailing Metier)
        {
            _Metier = Metier;
        }

        /// <summary>
        /// Writes every control value into the current InfoBon in place, then returns the result of
        /// _Metier.CheckData. Expects RefreshBonUi to have run, because a null Bons would fail at
        /// the first assignment.
        /// </summary>
        public bool CheckData()
        {
            piu_GestionStock.Metier.Client.MetierMailing.InfoBon infoBon = _Metier.GetMailingParams().Bons;
            infoBon.ArrondiXML = controlArrondi1.Arrondi.ToXml();
           
            // When neither the fixed nor the Pourcentage radio is checked, the type falls through
            // to PourCent, the percentage-of-sales-between-two-dates mode.
            if (this.vRadioFixe.Checked)
                infoBon.Type = piu_GestionStock.Metier.Client.MetierMailing.TypeDeBon.MontantFixe;
            else if (this.vRadioP100.Checked)
            {
                infoBon.Type = piu_GestionStock.Metier.Client.MetierMailing.TypeDeBon.PourCent100;
                
            }
            else
                infoBon.Type = piu_GestionStock.Metier.Client.MetierMailing.TypeDeBon.PourCent;


            infoBon.PlusCher = this.vpluscher.Checked;
            infoBon.NoMonnaies = this.avMonnaie.NextGenChoix;
            infoBon.Seuil = this.vSeuil.Value;
            infoBon.DateDebut = this.avDateDeb.Date;
            infoBon.DateFin = this.avDateFin.Date;
            infoBon.Montant = this.vMontPour.Value;

            switch (infoBon.GetTypeDateGenerate())
            {
                case piu_GestionStock.Metier.Client.MetierMailing.InfoBon.TypeGenerationDate.SansDate:                    
                    infoBon.DateValid = DateTime.MaxValue;
                    infoBon.NJour = 0;
                    break;
                case piu_GestionStock.Metier.Client.MetierMailing.InfoBon.TypeGenerationDate.DateFixe:
                    break;
                case piu_GestionStock.Metier.Client.MetierMailing.InfoBon.TypeGenerationDate.NJours:
                    break;
            }
            {
                //Sans date Date.Max
                infoBon.DateValid = DateTime.MaxValue;
                infoBon.NJour = 0;
            }
            // DateValid and NJour have just been reset to DateTime.MaxValue and 0, so only the
            // checked radio overrides one of them: Date fixe sets DateValid, Nombre de jours sets
            // NJour, and Sans limite keeps both defaults.
            if (vRadioDateFixe.Checked)
                infoBon.DateValid = avDateValidite.Date;
            else if (vRadioNombreJ.Checked)
                infoBon.NJour = this.vNJour.ValueInt;

            infoBon.GenerationBon = this.vCheckGBon.Checked;
            // The callback flags the currency field for error 3 and places a hot spot on the
            // amount field for error 4. Any other error code sets ForceValidation, so it does not
            // block the result.
            bool bRet = _Metier.CheckData(new LienSGBDM.ContexteFrontEnd(new TemplateObjet.ProgressTraitment()), delegate(object sender, RepMetier.CMetier.CheckDataEventArgs e)
            {
                switch (e.Erreur)
                {
                    case 3://devise doit exister
                        avMonnaie.CheckMustExist(true);
                        break;
                    case 4://montant doit exister
                        new AvForm.VCtrlHotSpot(vMontPour, 150994945);
                        break;
                    default:
                        e.ForceValidation = true;
                        break;
                }
            });

            return bRet;
        }

        internal void RefreshBonUi()
        {
            piu_GestionStock.Metier.Client.MetierMailing.InfoBon infoBon = _Metier.GetMailingParams().Bons;

            // With no stored vouchers, the controls get defaults: fixed amount, empty rounding and
            // the user's default currency. A new empty InfoBon is then attached so that later
            // calls to CheckData find one.
            if (infoBon == null)
            {
                //Initialiser par défaut le contenu des bons !
                this.vRadioFixe.Checked = true;
                controlArrondi1.Arrondi = TemplateObjet.ParamsControl.TypeParametre.Arrondi.Empty();
                avMonnaie.Choix = Parametre.CurrentUser.Params.LocalComportement.MonnaieDefaut;
                //Init
                _Metier.GetMailingParams().Bons = new piu_GestionStock.Metier.Client.MetierMailing.InfoBon();
            }
            else//afficher le contenu des bons
            {
              


                // Affichage below reapplies the layout for the selected mode, even if no
                // CheckedChanged handler ran when the radio was set.
                if (infoBon.Type == piu_GestionStock.Metier.Client.MetierMailing.TypeDeBon.MontantFixe)
                    vRadioFixe.Checked = true;
                else if (infoBon.Type == piu_GestionStock.Metier.Client.MetierMailing.TypeDeBon.PourCent100)
                    vRadioP100.Checked = true;
                else
                    vRadioPourcentage.Checked = true;

                Affichage();

                try
                {
                    // Any exception while parsing the stored rounding XML falls back to an empty
                    // rounding.
                    controlArrondi1.Arrondi = TemplateObjet.SerializableXml<TemplateObjet.ParamsControl.TypeParametre.Arrondi>.LoadFromXML(infoBon.ArrondiXML);
                }
                catch
                {
                    //nouvel arrondi !!
                    controlArrondi1.Arrondi = TemplateObjet.ParamsControl.TypeParametre.Arrondi.Empty();
                }              

                // A null currency choice leaves the currency control unchanged.
                if (infoBon.NoMonnaies != null)
                {
                    avMonnaie.NextGenChoix = infoBon.NoMonnaies;
                }
                avDateDeb.Date = infoBon.DateDebut;
                avDateFin.Date = infoBon.DateFin;

                // Both validity inputs start disabled. The switch enables only the one matching
                // the stored mode, and Sans limite leaves both off.
                avDateValidite.Enabled = false;
                vNJour.Enabled = false;
                switch (infoBon.GetTypeDateGenerate())
                {
                    case piu_GestionStock.Metier.Client.MetierMailing.InfoBon.TypeGenerationDate.SansDate:
                        vRadioSLimite.Checked = true;
                        break;
                    case piu_GestionStock.Metier.Client.MetierMailing.InfoBon.TypeGenerationDate.DateFixe:
                        vRadioDateFixe.Checked = true;
                        avDateValidite.Date = infoBon.DateValid;
                        avDateValidite.Enabled = true;
                        break;
                    case piu_GestionStock.Metier.Client.MetierMailing.InfoBon.TypeGenerationDate.NJours:                        
                        vRadioNombreJ.Checked = true;
                        vNJour.Value = infoBon.NJour;
                        vNJour.Enabled = true;
                        break;                    
                }

                vCheckGBon.Checked = infoBon.GenerationBon;
                // Must come after Affichage, which resets vMontPour to 0 and sets its Maximum and
                // decimals. For example, a stored 15.5 in percentage-of-sales mode is applied only
                // once the Maximum is already 100.
                vMontPour.Value = infoBon.Montant;
                vpluscher.Checked = infoBon.PlusCher;
                this.vSeuil.Value = infoBon.Seuil;
            }

        }

        private void vCheckGBon_CheckedChanged(object sender, EventArgs e)
        {
            Affichage();
        }
        /// <summary>
        /// Recomputes the enabled state and the amount field's label, precision and range from the
        /// generation checkbox and the calculation mode. Fixed amount allows values up to 100000000
        /// with two decimals. Pourcentage allows whole numbers up to 100 and enables Sur le plus
        /// cher. Percentage of sales allows values up to 100 with two decimals and enables the date
        /// range and the rounding control.
        /// </summary>
        private void Affichage()
        {
            // The branches below set controlArrondi1.Enabled again from the mode alone.
            this.vPanel3.Enabled = this.controlArrondi1.Enabled = vCheckGBon.Checked;
            this.avDateDeb.Enabled = this.avDateFin.Enabled = this.vRadioPourcentage.Checked;
            this.vpluscher.Enabled =  this.vRadioP100.Checked;
            if (this.vRadioPourcentage.Checked)
            {
                this.vLabelText.Text = LoadResources.LoadPack.Translate("Pourcentage des ventes");
                vMontPour.DecimalPlaces = 2;
                vMontPour.Maximum = 100;
                this.controlArrondi1.Enabled = true;
            }
            else if (this.vRadioP100.Checked)
            {
                this.vLabelText.Text = LoadResources.LoadPack.Translate("Même % pour tous les bons");
                vMontPour.DecimalPlaces = 0;
                vMontPour.Maximum= 100;
                this.controlArrondi1.Enabled = false;               
            }
            else
            {
                this.vLabelText.Text = LoadResources.LoadPack.Translate("Montant des bons");
                vMontPour.DecimalPlaces = 2;
                vMontPour.Maximum = 100000000;

                this.controlArrondi1.Enabled = false;
            }
            // Every call clears the amount, so switching mode or toggling vCheckGBon discards the
            // typed value. Callers that restore a stored amount must set it afterwards.
            vMontPour.Value = 0;
        }

        private void vRadioFixe_CheckedChanged(object sender, EventArgs e)
        {
            Affichage();
        }

        private void vRadioP100_CheckedChanged(object sender, EventArgs e)
        {
            Affichage();
        }

        private void vRadioPourcentage_CheckedChanged(object sender, EventArgs e)
        {
            Affichage();
        }

        /// <summary>
        /// Keeps the fixed validity date editable only while its radio is checked.
        /// </summary>
        private void vRadioDateFixe_CheckedChanged(object sender, EventArgs e)
        {
            this.avDateValidite.Enabled = this.vRadioDateFixe.Checked;
        }

        private void vRadioNombreJ_CheckedChanged(object sender, EventArgs e)
        {
            this.vNJour.Enabled = this.vRadioNombreJ.Checked;
        }
    }
}
