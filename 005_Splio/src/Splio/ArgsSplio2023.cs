using System.Windows.Forms;
using AvControl;
using lansaVex;
using LoadResources;
using RepGestionBase.Utilitaire.TacheCron;
using TemplateObjet;
using VegaControl;

namespace Splio
{
    /// <summary>
    /// Paramétrage de la tâche « Splio CSV 2023 » : livraison des fichiers, synchronisation totale, niveau de la
    /// couleur, magasins
    /// </summary>
    public class ArgsSplio2023 : VUserControl, ICronConfControl
    {
        private CronArgsSplio2023 _Options;
        private readonly FTPConfigurator vURL = new FTPConfigurator { Width = 840 };
        private readonly TextBox vEmailAddress = new TextBox { Width = 300 };
        private readonly TextBox vEmailSubject = new TextBox { Width = 300 };
        private readonly DateSynchroTotale vSynchroTotal = new DateSynchroTotale();
        private readonly NumericUpDown vCouleur = new NumericUpDown { Minimum = 1, Maximum = 4, Width = 50 };
        private readonly ListeMagasins vMagasins = new ListeMagasins();

        public ArgsSplio2023()
        {
            FlowLayoutPanel p = new FlowLayoutPanel { Dock = DockStyle.Fill };
            p.Controls.AddRange(new Control[] {
                new Label { Text = "Livraison des fichiers".Translate(), AutoSize = true }, vURL,
                new Label { Text = "Courriels (;)".Translate(), AutoSize = true }, vEmailAddress,
                new Label { Text = "Sujet".Translate(), AutoSize = true }, vEmailSubject,
                new Label { Text = "Synchronisation totale".Translate(), AutoSize = true }, vSynchroTotal,
                new Label { Text = "Niveau de la couleur".Translate(), AutoSize = true }, vCouleur,
                new Label { Text = "Magasins".Translate(), AutoSize = true }, vMagasins });
            Controls.Add(p);
        }

        #region ICronConfControl Membres

        public void LoadFromString(string XML)
        {
            _Options = XML != "" ? SerializableXml<CronArgsSplio2023>.LoadFromXML(XML) : new CronArgsSplio2023();
            vURL.URL = _Options.URL;
            vEmailAddress.Text = _Options.EmailAddress;
            vEmailSubject.Text = _Options.EmailSubject;
            vSynchroTotal.Date = _Options.SynchroTotal;
            vCouleur.Value = _Options.Couleur;
            vMagasins.Charger(_Options.Magasins);
        }

        public void PostData(string NoProfil)
        {
        }

        public string SaveToString()
        {
            _Options.URL = vURL.URL;
            _Options.EmailAddress = vEmailAddress.Text;
            _Options.EmailSubject = vEmailSubject.Text;
            _Options.SynchroTotal = vSynchroTotal.Date;
            _Options.Couleur = (int)vCouleur.Value;
            _Options.Magasins = vMagasins.Choisis;
            return _Options.ToXml();
        }

        #endregion
    }
}
