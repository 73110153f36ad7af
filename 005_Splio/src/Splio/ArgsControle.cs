using System.Windows.Forms;
using lansaVex;
using LoadResources;
using RepGestionBase.Utilitaire.TacheCron;
using TemplateObjet;
using VegaControl;

namespace Splio
{
    /// <summary>
    /// Paramétrage de la tâche « Contrôle des clients en doublons » : contrôles faits, synchronisation totale, magasins
    /// </summary>
    public class ArgsControle : VUserControl, ICronConfControl
    {
        private CronArgsControle _Options;
        private readonly CheckBox vEmail = new CheckBox { Text = "Fusionner les clients d'un même courriel".Translate(), AutoSize = true };
        private readonly CheckBox vTelNom = new CheckBox { Text = "Fusionner les clients d'un même téléphone, nom et prénom".Translate(), AutoSize = true };
        private readonly CheckBox vTelInvalide = new CheckBox { Text = "Invalider les téléphones en double".Translate(), AutoSize = true };
        private readonly DateSynchroTotale vSynchroTotal = new DateSynchroTotale();
        private readonly ListeMagasins vMagasins = new ListeMagasins();

        public ArgsControle()
        {
            FlowLayoutPanel p = new FlowLayoutPanel { Dock = DockStyle.Fill };
            p.Controls.AddRange(new Control[] {
                vEmail, vTelNom, vTelInvalide,
                new Label { Text = "Synchronisation totale".Translate(), AutoSize = true }, vSynchroTotal,
                new Label { Text = "Magasins".Translate(), AutoSize = true }, vMagasins });
            Controls.Add(p);
        }

        #region ICronConfControl Membres

        public void LoadFromString(string XML)
        {
            _Options = XML != "" ? SerializableXml<CronArgsControle>.LoadFromXML(XML) : new CronArgsControle();
            vEmail.Checked = _Options.Email;
            vTelNom.Checked = _Options.TelNom;
            vTelInvalide.Checked = _Options.TelInvalide;
            vSynchroTotal.Date = _Options.SynchroTotal;
            vMagasins.Charger(_Options.Magasins);
        }

        public void PostData(string NoProfil)
        {
        }

        public string SaveToString()
        {
            _Options.Email = vEmail.Checked;
            _Options.TelNom = vTelNom.Checked;
            _Options.TelInvalide = vTelInvalide.Checked;
            _Options.SynchroTotal = vSynchroTotal.Date;
            _Options.Magasins = vMagasins.Choisis;
            return _Options.ToXml();
        }

        #endregion
    }
}
