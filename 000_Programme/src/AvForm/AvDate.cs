/*
 * Wraps a short-format DateTimePicker, and Date returns only the day part. DateMin links to
 * another AvDate so that this picker's lowest accepted date follows that control's date as it
 * changes.
 */
using System;
using System.Windows.Forms;

namespace AvForm
{
    /// <summary>
    /// Saisie d'une date (DateMin : la saisie de date qui donne la plus petite date acceptée, null : aucune)
    /// </summary>
    public class AvDate : UserControl
    {
        private readonly DateTimePicker _Date = new DateTimePicker { Dock = DockStyle.Fill, Format = DateTimePickerFormat.Short };

        public AvDate()
        {
            Controls.Add(_Date);
            Height = _Date.PreferredHeight;
        }

        public DateTime Date
        {
            get { return _Date.Value.Date; }
            // Clamps instead of letting the picker reject out-of-range values; for example, a date
            // before MinDate becomes MinDate.
            set { _Date.Value = value < _Date.MinDate ? _Date.MinDate : value > _Date.MaxDate ? _Date.MaxDate : value; }
        }

        private AvDate _DateMin;

        public AvDate DateMin
        {
            get { return _DateMin; }
            set
            {
                // Unhooks the previous control so it no longer moves this MinDate.
                if (_DateMin != null)
                    _DateMin._Date.ValueChanged -= DateMin_Changee;
                _DateMin = value;
                if (_DateMin != null)
                    _DateMin._Date.ValueChanged += DateMin_Changee;
                // Applies the new bound at once rather than on that control's next change.
                DateMin_Changee(this, EventArgs.Empty);
            }
        }

        private void DateMin_Changee(object sender, EventArgs e)
        {
            _Date.MinDate = _DateMin == null ? DateTimePicker.MinimumDateTime : _DateMin.Date;
        }
    }
}
