using System;
using System.Windows.Forms;
using Listes;

namespace AvTextBox
{
    /// <summary>
    /// Saisie numérique d'une cellule de liste (AvNumerique : décimales, bornes)
    /// </summary>
    public class AvRControlNumerique : ControlSaisie
    {
        public readonly NumericUpDown AvNumerique = new NumericUpDown { Dock = DockStyle.Fill, Minimum = 0, Maximum = decimal.MaxValue };

        public AvRControlNumerique()
        {
            Controls.Add(AvNumerique);
            MinimumSize = new System.Drawing.Size(0, AvNumerique.PreferredHeight);
        }

        public override object Donnee
        {
            get
            {
                // le texte tapé n'est pris dans Value qu'à la sortie du contrôle : il est lu ici
                decimal d;
                if (decimal.TryParse(AvNumerique.Text, out d))
                    Valeur(d);
                return AvNumerique.Value;
            }
            set
            {
                decimal d;
                decimal.TryParse(Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture), out d);
                Valeur(d);
            }
        }

        private void Valeur(decimal d)
        {
            AvNumerique.Value = Math.Max(AvNumerique.Minimum, Math.Min(AvNumerique.Maximum, d));
        }

        public override void SelectAll()
        {
            AvNumerique.Select();
            AvNumerique.Select(0, AvNumerique.Text.Length);
        }
    }
}
