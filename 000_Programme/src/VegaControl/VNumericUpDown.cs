using System;
using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>
    /// Saisie numérique du programme
    /// </summary>
    public class VNumericUpDown : NumericUpDown
    {
        /// <summary>
        /// Valeur en entier
        /// </summary>
        public int ValueInt
        {
            get { return Convert.ToInt32(Value); }
            set { Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }
    }
}
