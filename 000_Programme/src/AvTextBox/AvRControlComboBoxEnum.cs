/*
 * A list-cell editor wrapping an AvComboBoxEnum. Donnee returns the selected item inside a
 * one-element array. On write, Donnee accepts either such an array or a bare value.
 */
using System;
using System.Windows.Forms;
using Listes;
using VegaControl;

namespace AvTextBox
{
    /// <summary>
    /// Choix d'une valeur d'énumération dans une cellule de liste ; Donnee est {valeur}
    /// </summary>
    public class AvRControlComboBoxEnum : ControlSaisie
    {
        private readonly AvComboBoxEnum _Liste = new AvComboBoxEnum { Dock = DockStyle.Fill };

        public AvRControlComboBoxEnum()
        {
            Controls.Add(_Liste);
            // Keeps the cell from shrinking below the combo box's height.
            MinimumSize = new System.Drawing.Size(0, _Liste.PreferredHeight);
        }

        public AvRControlComboBoxEnum(Type Enumeration) : this()
        {
            _Liste.Enumeration = Enumeration.FullName;
        }

        public override object Donnee
        {
            get { return new[] { _Liste.SelectedItem }; }
            set
            {
                // Takes the first element when given an array, otherwise the value itself.
                object v = value is object[] ? ((object[])value)[0] : value;
                // A value not among the items leaves the current selection unchanged instead of
                // clearing it.
                if (v != null && _Liste.Items.Contains(v))
                    _Liste.SelectedItem = v;
            }
        }

        public override void SelectAll()
        {
            _Liste.Select();
        }
    }
}
