using System;
using System.Windows.Forms;

namespace Splio
{
    /// <summary>
    /// Date de synchronisation totale (SynchroTotal) : cochée, une dernière exécution antérieure fait tout reprendre ;
    /// décochée, la valeur par défaut (DateTime.MaxValue)
    /// </summary>
    public class DateSynchroTotale : DateTimePicker
    {
        public DateSynchroTotale()
        {
            ShowCheckBox = true;
            Format = DateTimePickerFormat.Custom;
            CustomFormat = "dd/MM/yyyy HH:mm";
            Width = 160;
        }

        public DateTime Date
        {
            get { return Checked ? Value : DateTime.MaxValue; }
            set
            {
                Checked = value != DateTime.MaxValue;
                if (Checked)
                    Value = value;
            }
        }
    }
}
