/*
 * Base SMS editing control with a multi-line text box limited to a fixed character set, a live
 * count of the SMS needed, and a combo that inserts field tags. The text is held in _SmsMessage.
 * The virtual SmsMessage setter pushes it into the box, and the TextChanged handler reads it back
 * from the box on every edit. Derived controls override SmsMessage to mirror assignments
 * elsewhere.
 */
using DesignProgress;
using ExtractionWindow;
using IOLicence;
using LienSGBDM;
using LoadResources;
using Parametre;
using RepGestionBase;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TemplateObjet;
using TemplateObjet.API;
using VegaControl;
using piu_GestionStock;
using piu_GestionStock.Metier.Client;
using piu_Systeme.Utilitaire;

namespace Mailing
{
	public partial class vSaisieSMS : VUserControl
    {
        /// <summary>
        /// Wraps one ChampSMS value so the combo shows its description while insertion uses the
        /// enum name as a tag.
        /// </summary>
        public class ComboChampExportItem
        {
            public MetierMailing.ChampSMS Champ;

            public ComboChampExportItem(MetierMailing.ChampSMS Champ)
            {
                this.Champ = Champ;
            }
            public string GetBalise()
            {
                // An enum member named Nom gives "#Nom#".
                return "#" + Enum.GetName(typeof(MetierMailing.ChampSMS), Champ) + "#";
            }
            public override string ToString()
            {
                return EnumDescription.ReturnDescription(Champ);
            }
            public static List<ComboChampExportItem> GetAll()
            {
                List<ComboChampExportItem> ChampsExport = new List<ComboChampExportItem>();
                // Adds one item per enum value; the combo is Sorted, so the displayed order
                // follows the descriptions, not this list.
                foreach (MetierMailing.ChampSMS selChampSMS in Enum.GetValues(typeof(MetierMailing.ChampSMS)))
                {
                    ChampsExport.Add(new ComboChampExportItem(selChampSMS));
                }
                return ChampsExport;
            }
        }

       
        public vSaisieSMS()
        {
            this.InitializeComponent();
            // Items are added only at run time, which leaves the combo empty in the designer.
            if (!Params.DesignMode)
            {
                vComboBoxBalise.Items.AddRange(ComboChampExportItem.GetAll().ToArray());
            }
        }
        private string _SmsMessage = "";

        public virtual string SmsMessage
        {
            get 
            {
                return _SmsMessage;
            }
            set 
            {
                _SmsMessage = value;
                // Assigning Lines changes the box's text and raises TextChanged, which recomputes
                // the count and re-reads _SmsMessage from the box.
                vTextBoxSMS.Lines = FormatString.TransformIntoLines(_SmsMessage);
            }
        }

        private void vTextBoxSMS_TextChanged(object sender, EventArgs e)
        {
            int ImplSms;
            // The count is computed on the raw text, with tags still in #...# form.
            ImplSms = MetierMailing.PointParSMS(vTextBoxSMS.Text, true);
            vLabelNbMsg.Text = LoadPack.StringFormat("{0} sms minimum", ImplSms);
            sauve();
        }

        private void vComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing an item pastes its tag at the caret at once, and the button can paste the
            // same tag again.
            if (vComboBoxBalise.SelectedItem != null) // si ya une sélection on colle un item de balise    
            {
                //on est obligé de passer par une classe chargée de l'affichage dans le drop (ToString) 
                ComboChampExportItem SelComboChamp = vComboBoxBalise.SelectedItem as ComboChampExportItem;
                if (SelComboChamp != null)
                {
                    vTextBoxSMS.Paste(SelComboChamp.GetBalise());
                }
                vButtonInsertBalise.Enabled = true;
            }
            else
                vButtonInsertBalise.Enabled = false;
        }

        private void vButtonInsertBalise_Click(object sender, EventArgs e)
        {
            if (vComboBoxBalise.SelectedIndex >= 0)
            {
                //on est obligé de passer par une classe chargée de l'affichage dans le drop (ToString) 
                ComboChampExportItem SelComboChamp = vComboBoxBalise.SelectedItem as ComboChampExportItem;
                if (SelComboChamp != null)
                {
                    vTextBoxSMS.Paste(SelComboChamp.GetBalise());
                }
            }
        }

        private void vTextBoxSMS_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters such as backspace always pass. Any other key not in the literal
            // set, which also includes the character from ConvertFromUtf32(34), is discarded by
            // setting Handled.
            if (!char.IsControl(e.KeyChar) && !("@£$¥èéùìòÇ`Øø`ÅåΔ_ΦΓΛΩΠΨΣΘΞ`ÆæßÉ!" + Char.ConvertFromUtf32(34) + "#¤%&'()*=,-./0123456789:;<=>?¡ABCDEFGHIJKLMNOPQRSTUVWXYZÄÖÑÜ`¿abcdefghijklmnopqrstuvwxyzäöñüà ").Contains(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Writes the field directly instead of through SmsMessage, which would reset the box's
        /// lines and call any derived override.
        /// </summary>
        private void sauve() // ne la sauve que en mémoire (pas de sauvegarde en base)
        {

            var valeurMessage = vTextBoxSMS.Text;
            _SmsMessage = valeurMessage;
        }

    }
}
