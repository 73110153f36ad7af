/*
 * Settings control for the Splio CSV task: FTP delivery target, mail recipients and subject,
 * full-resync date, colour level and stores. ArgsSplioBase loads the XML into _Options and calls
 * Afficher; on save it calls Lire, then serializes.
 */
using System.Windows.Forms;
using AvControl;
using lansaVex;

namespace Splio
{
    /// <summary>
    /// Paramétrage de la tâche « Splio CSV 2023 » : livraison des fichiers, synchronisation totale, niveau de la
    /// couleur, magasins
    /// </summary>
    public class ArgsSplio2023 : ArgsSplioBase<CronArgsSplio2023>
    {
        private readonly FTPConfigurator vURL = new FTPConfigurator { Width = 840 };
        private readonly TextBox vEmailAddress = new TextBox { Width = 300 };
        private readonly TextBox vEmailSubject = new TextBox { Width = 300 };
        private readonly DateSynchroTotale vSynchroTotal = new DateSynchroTotale();
        /// <summary>
        /// The range is limited to 1–4, so only those levels can be entered.
        /// </summary>
        private readonly NumericUpDown vCouleur = new NumericUpDown { Minimum = 1, Maximum = 4, Width = 50 };
        private readonly AvMultiMag vMagasins = new AvMultiMag { Width = 300, Height = 150 };

        public ArgsSplio2023()
        {
            // The recipient field is stored as the raw text typed in; the label only tells the
            // user to separate addresses with semicolons.
            Ajouter("Livraison des fichiers", vURL, "Courriels (;)", vEmailAddress, "Sujet", vEmailSubject,
                "Synchronisation totale", vSynchroTotal, "Niveau de la couleur", vCouleur, "Magasins", vMagasins);
        }

        protected override void Afficher()
        {
            vURL.URL = _Options.URL;
            vEmailAddress.Text = _Options.EmailAddress;
            vEmailSubject.Text = _Options.EmailSubject;
            vSynchroTotal.Date = _Options.SynchroTotal;
            // A stored Couleur outside 1–4 makes the NumericUpDown Value setter throw
            // ArgumentOutOfRangeException.
            vCouleur.Value = _Options.Couleur;
            vMagasins.IncludeListMags(_Options.Magasins);
        }

        protected override void Lire()
        {
            _Options.URL = vURL.URL;
            _Options.EmailAddress = vEmailAddress.Text;
            _Options.EmailSubject = vEmailSubject.Text;
            _Options.SynchroTotal = vSynchroTotal.Date;
            // With no decimal places the decimal Value is a whole number, so the int cast loses
            // nothing.
            _Options.Couleur = (int)vCouleur.Value;
            _Options.Magasins = vMagasins.GetListMags();
        }
    }
}
