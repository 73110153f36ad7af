/*
 * Edits an Arrondi rule. The step is a NumericUpDown from 0 to 100000 with two decimals and a 0.05
 * increment. The direction is a combo whose index is cast to and from Arrondi.TypeArrondi. Every
 * read of Arrondi builds a new instance from the two controls.
 */
using System;
using System.Windows.Forms;
using TemplateObjet.ParamsControl.TypeParametre;

namespace Parametrage.Controls
{
    /// <summary>
    /// Saisie d'une règle d'arrondi : le pas et le sens
    /// </summary>
    public class ControlArrondi : UserControl
    {
        private readonly NumericUpDown _Pas = new NumericUpDown { DecimalPlaces = 2, Increment = 0.05m, Maximum = 100000, Width = 90 };
        private readonly ComboBox _Type = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 140 };

        public ControlArrondi()
        {
            // The item index is cast to Arrondi.TypeArrondi, so this order is what ties each label
            // to a direction.
            _Type.Items.AddRange(new object[] { "Au plus proche", "Inférieur", "Supérieur" });
            _Type.SelectedIndex = 0;
            FlowLayoutPanel p = new FlowLayoutPanel { Dock = DockStyle.Fill };
            p.Controls.AddRange(new Control[] { new Label { Text = "Arrondi au pas de", AutoSize = true }, _Pas, new Label { Text = "Sens", AutoSize = true }, _Type });
            Controls.Add(p);
        }

        public Arrondi Arrondi
        {
            get { return new Arrondi { Pas = _Pas.Value, Type = (Arrondi.TypeArrondi)_Type.SelectedIndex }; }
            set
            {
                // A null value loads Arrondi.Empty() instead.
                Arrondi a = value ?? Arrondi.Empty();
                // The step is clamped to the box's range, so 250000 becomes 100000 and -1 becomes
                // 0.
                _Pas.Value = Math.Min(_Pas.Maximum, Math.Max(0, a.Pas));
                _Type.SelectedIndex = (int)a.Type;
            }
        }
    }
}
