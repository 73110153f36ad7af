/*
 * Adds send, save and manage actions to the SMS editor and ties the edited text to a mailing
 * filter object. Assigning MetierFiltreMailing enables sending and loads its stored message, and
 * SaisieSMS_Load then runs InitSMS through SGBDM.Action and reloads the text. Typing only updates
 * the inherited field, so the send and save handlers both copy the current text into
 * GetMailingParams().SmsMessage before Sauvegarde runs. Sending and managing both require the SMS
 * client right.
 */
using DesignProgress;
using ExtractionWindow;
using IOLicence;
using LienSGBDM;
using LoadResources;
using Parametre;
using RepGestionBase;
using System;
using System.Windows.Forms;
using TemplateObjet;
using VegaControl;
using piu_GestionStock;
using piu_GestionStock.Metier.Client;
using piu_Systeme.Utilitaire;

namespace Mailing
{
    public partial class SaisieSMS : vSaisieSMS
    {
        /// <summary>
        /// Null until the property is assigned; while null, the send button stays disabled and
        /// SaisieSMS_Load does nothing.
        /// </summary>
        private IMetierFiltreMailing _MetierFiltreMailing = null;

        public SaisieSMS()
        {
            this.InitializeComponent();
        }
        internal IMetierFiltreMailing MetierFiltreMailing
        {
            get
            {
                return _MetierFiltreMailing;
            }
            set
            {
                _MetierFiltreMailing = value;
                if (_MetierFiltreMailing != null)
                {
                    vExportation.Enabled = _MetierFiltreMailing.SupportEnvoie;
                    // This goes through this class's SmsMessage override, so the loaded text is
                    // also written back into the same params object.
                    SmsMessage = _MetierFiltreMailing.GetMailingParams().SmsMessage;
                    
                }
                else
                    vExportation.Enabled = false;
            }
        }

        private void vExportation_Click(object sender, EventArgs e)
        {
            if (!SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.Clients.SMS))
            {
                MessageBox.Show(FindForm(),LoadPack.Translate("Vous n'avez pas le droit de poster des SMS/MessageMobile."), LoadPack.Translate("Droits"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Length counts the raw characters, tags included: a 7-character message is refused
            // and an 8-character one is accepted.
            if (SmsMessage.Length < 8)
            {
                MessageBox.Show(FindForm(),LoadPack.Translate("Le message doit faire plus de 8 caractères pour être envoyé"), LoadPack.Translate("Envoi SMS"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            SendSMS.Travail travail = null;
            var contenu = SmsMessage;
            // The text box updates only the base field while typing, so the params must receive
            // the current text here before Sauvegarde stores them.
            _MetierFiltreMailing.GetMailingParams().SmsMessage = contenu;
            SGBDM.Action(this.FindForm(), (c) =>
            {
                _MetierFiltreMailing.Sauvegarde(c);
                // travail stays null unless this assignment sets it, and the second callback opens
                // DemandeEnvoie only for a non-null result, handing it the SendSMS method.
                travail = _MetierFiltreMailing.SetEnvoiPublicPostage(c, contenu);
            }, (t) =>
            {
                if (travail != null)
                {
                    new DemandeEnvoie(travail,_MetierFiltreMailing.SendSMS).ShowOwned(FindForm());
                }
            });
        }

        private void vGestion_Click(object sender, EventArgs e)
        {
            if (!SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.Clients.SMS))
            {
                MessageBox.Show(FindForm(),LoadPack.Translate("Vous n'avez pas le droit de gérer des SMS/MessageMobile."), LoadPack.Translate("Droits"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            new InformationSMS().ShowOwned(FindForm());
        }

        /// <summary>
        /// No event is wired to this here, so the owner must call it after MetierFiltreMailing is
        /// set and the control is on a form; otherwise it returns at once.
        /// </summary>
        public void SaisieSMS_Load()
        {
            if (_MetierFiltreMailing == null || FindForm() == null)
            {
                return;
            }

            if (!Parametre.Params.DesignMode)
            {
                SGBDM.Action(this.FindForm(), (c) => 
                { 
                    _MetierFiltreMailing.InitSMS(c);
                }, (t) =>
                {
                    // Runs after InitSMS, so the display shows the params' message as that call
                    // left it.
                    SmsMessage = _MetierFiltreMailing.GetMailingParams().SmsMessage;
                });
            }
        }

        public override string SmsMessage
        {
            get
            {
                return base.SmsMessage;
            }
            set
            {
                base.SmsMessage = value;
                // Mirrors every assignment made in code into the params; typed text does not pass
                // through this setter.
                if (_MetierFiltreMailing != null)
                    _MetierFiltreMailing.GetMailingParams().SmsMessage = value;
            }
        }
        private void vSauvegard_Click(object sender, EventArgs e)
        {
            var contenu = SmsMessage;
            // This is the same copy as when sending; without it, Sauvegarde would store the last
            // assigned message instead of the edited text.
            _MetierFiltreMailing.GetMailingParams().SmsMessage = contenu;
            SGBDM.Action(this.FindForm(), (c) =>
            {
                _MetierFiltreMailing.Sauvegarde(c);
            });
        }
    }
}
