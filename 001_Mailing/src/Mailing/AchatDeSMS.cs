using System;
using System.Windows.Forms;
using LoadResources;
using Parametre;
using piu_Systeme.Utilitaire;
using VegaControl;

namespace Mailing
{
    /// <summary>
    /// Crédit de points SMS disponible sur la plateforme SMS (l'achat de points se fait sur la plateforme)
    /// </summary>
    public class AchatDeSMS : VUserControl
    {
        private readonly Label _Label = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };

        public AchatDeSMS()
        {
            Controls.Add(_Label);
        }

        /// <summary>
        /// Crédit disponible en points SMS, lu à l'affichage
        /// </summary>
        public decimal Credit { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Params.DesignMode)
                return;
            try
            {
                Credit = new SendSMS().GetCredit();
                _Label.Text = LoadPack.StringFormat("Crédit disponible : {0} point(s) SMS prémium(s)", Credit);
            }
            catch (Exception ex)
            {
                Credit = 0;
                _Label.Text = LoadPack.StringFormat("Crédit SMS indisponible : {0}", ex.Message);
            }
        }
    }
}
