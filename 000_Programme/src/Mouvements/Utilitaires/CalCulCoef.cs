/*
 * A dialog with five numeric fields: the currency parity, then four percentages. Any change
 * recomputes Coef and refreshes the result label. Coef multiplies the parity by (1 + p/100) for
 * each of the three fees and by (1 − p/100) for the last field, the discount, then rounds to four
 * decimals. SetValues preloads earlier values, and GetValues returns them with a bitmask of the
 * fields that were changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using LoadResources;
using VegaControl;
using VegaControl.Templates;

namespace Mouvements.Utilitaires
{
    /// <summary>
    /// Calcul du coefficient du prix d'achat : parité de la monnaie × (1 + frais d'approche %) × (1 + droits de douane %)
    /// × (1 + autres frais %) × (1 - remise %) ; Ok rend le coefficient (Coef) et les valeurs saisies (GetValues)
    /// </summary>
    public class CalCulCoef : VForm
    {
        private static readonly string[] _Libelles = { "Parité de la monnaie", "Frais d'approche (%)", "Droits de douane (%)", "Autres frais (%)", "Remise (%)" };
        /// <summary>
        /// These neutral values give a coefficient of 1, and they are the reference used by
        /// SetValues and GetValues.
        /// </summary>
        private static readonly decimal[] _Neutres = { 1, 0, 0, 0, 0 };
        private readonly VNumericUpDown[] _Valeurs = new VNumericUpDown[_Libelles.Length];
        private readonly VLabel _Resultat = new VLabel();

        public CalCulCoef()
        {
            Text = LoadPack.Translate("Calcul du coefficient");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            // Each field adds 30 px, so five fields give a client height of 220.
            ClientSize = new Size(360, 70 + 30 * _Libelles.Length);
            for (int i = 0; i < _Libelles.Length; i++)
            {
                Controls.Add(new VLabel { Text = LoadPack.Translate(_Libelles[i]), Location = new Point(12, 14 + 30 * i), AutoSize = true });
                // The parity ranges from 0 to 100000, and the percentages from -100 to 1000.
                _Valeurs[i] = new VNumericUpDown { Location = new Point(220, 12 + 30 * i), Width = 120, DecimalPlaces = 4, Minimum = i == 0 ? 0 : -100, Maximum = i == 0 ? 100000 : 1000, Value = _Neutres[i] };
                _Valeurs[i].ValueChanged += (s, e) => _Resultat.Text = LoadPack.StringFormat("Coefficient : {0}", Coef);
                Controls.Add(_Valeurs[i]);
            }
            _Resultat.Location = new Point(12, 20 + 30 * _Libelles.Length);
            _Resultat.AutoSize = true;
            // The label gets its first text here because setting Value in the initialiser raises
            // no event yet.
            _Resultat.Text = LoadPack.StringFormat("Coefficient : {0}", Coef);
            Controls.Add(_Resultat);
            VButtonTemplate ok = new VButtonTemplate { ButtonTemplate = VButtonTemplateType.Ok, DialogResult = DialogResult.OK, Location = new Point(190, 36 + 30 * _Libelles.Length) };
            VButtonTemplate annuler = new VButtonTemplate { ButtonTemplate = VButtonTemplateType.Annulation, DialogResult = DialogResult.Cancel, Location = new Point(275, 36 + 30 * _Libelles.Length) };
            ok.Click += (s, e) => Close();
            annuler.Click += (s, e) => Close();
            Controls.Add(ok);
            Controls.Add(annuler);
            AcceptButton = ok;
            CancelButton = annuler;
        }

        /// <summary>
        /// Coefficient des valeurs saisies (4 décimales)
        /// </summary>
        public decimal Coef
        {
            get
            {
                decimal coef = _Valeurs[0].Value;
                for (int i = 1; i < _Valeurs.Length; i++)
                    coef *= i == _Valeurs.Length - 1 ? 1 - _Valeurs[i].Value / 100 : 1 + _Valeurs[i].Value / 100;
                return Math.Round(coef, 4);
            }
        }

        /// <summary>
        /// Reprend les valeurs d'un calcul précédent (rien : valeurs neutres)
        /// </summary>
        public void SetValues(decimal[] Valeurs)
        {
            for (int i = 0; i < _Valeurs.Length; i++)
                _Valeurs[i].Value = Valeurs != null && i < Valeurs.Length ? Valeurs[i] : _Neutres[i];
        }

        /// <summary>
        /// Les valeurs saisies ; Tag reçoit les lignes qui ne sont pas neutres (bit i pour la ligne i)
        /// </summary>
        public decimal[] GetValues(out int Tag)
        {
            Tag = 0;
            decimal[] valeurs = new decimal[_Valeurs.Length];
            for (int i = 0; i < _Valeurs.Length; i++)
            {
                valeurs[i] = _Valeurs[i].Value;
                // For example, fees 10 and discount 20 set bits 1 and 4, which gives Tag = 18.
                if (valeurs[i] != _Neutres[i])
                    Tag |= 1 << i;
            }
            return valeurs;
        }
    }
}
