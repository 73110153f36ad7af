/*
 * Settings control for duplicate-customer checks. It edits three merge or invalidation flags, a
 * full-resync date and a store list. ArgsSplioBase calls Afficher after loading the XML into
 * _Options and Lire before serializing it, so each checkbox maps to one boolean option.
 */
using System.Windows.Forms;
using AvControl;
using lansaVex;
using LoadResources;

namespace Splio
{
    /// <summary>
    /// Paramétrage de la tâche « Contrôle des clients en doublons » : contrôles faits, synchronisation totale, magasins
    /// </summary>
    public class ArgsControle : ArgsSplioBase<CronArgsControle>
    {
        private readonly CheckBox vEmail = new CheckBox { Text = "Fusionner les clients d'un même courriel".Translate(), AutoSize = true };
        private readonly CheckBox vTelNom = new CheckBox { Text = "Fusionner les clients d'un même téléphone, nom et prénom".Translate(), AutoSize = true };
        private readonly CheckBox vTelInvalide = new CheckBox { Text = "Invalider les téléphones en double".Translate(), AutoSize = true };
        private readonly DateSynchroTotale vSynchroTotal = new DateSynchroTotale();
        private readonly AvMultiMag vMagasins = new AvMultiMag { Width = 300, Height = 150 };

        public ArgsControle()
        {
            // The checkboxes carry their own text, so no string comes before them. Each string
            // here becomes a translated label placed ahead of the input that follows it.
            Ajouter(vEmail, vTelNom, vTelInvalide, "Synchronisation totale", vSynchroTotal, "Magasins", vMagasins);
        }

        protected override void Afficher()
        {
            vEmail.Checked = _Options.Email;
            vTelNom.Checked = _Options.TelNom;
            vTelInvalide.Checked = _Options.TelInvalide;
            vSynchroTotal.Date = _Options.SynchroTotal;
            vMagasins.IncludeListMags(_Options.Magasins);
        }

        protected override void Lire()
        {
            _Options.Email = vEmail.Checked;
            _Options.TelNom = vTelNom.Checked;
            _Options.TelInvalide = vTelInvalide.Checked;
            _Options.SynchroTotal = vSynchroTotal.Date;
            _Options.Magasins = vMagasins.GetListMags();
        }
    }
}
