using System.Windows.Forms;
using lansaVex;
using LoadResources;
using RepGestionBase.Utilitaire.TacheCron;
using TemplateObjet;
using VegaControl;

namespace Splio
{
    /// <summary>
    /// Paramétrage de la tâche « Magasin des 10 derniers achats » : synchronisation totale, magasins
    /// </summary>
    public class Args10Mag : VUserControl, ICronConfControl
    {
        private CronArgs10Mag _Options;
        private readonly DateSynchroTotale vSynchroTotal = new DateSynchroTotale();
        private readonly ListeMagasins vMagasins = new ListeMagasins();

        public Args10Mag()
        {
            FlowLayoutPanel p = new FlowLayoutPanel { Dock = DockStyle.Fill };
            p.Controls.AddRange(new Control[] {
                new Label { Text = "Synchronisation totale".Translate(), AutoSize = true }, vSynchroTotal,
                new Label { Text = "Magasins".Translate(), AutoSize = true }, vMagasins });
            Controls.Add(p);
        }

        #region ICronConfControl Membres

        public void LoadFromString(string XML)
        {
            _Options = XML != "" ? SerializableXml<CronArgs10Mag>.LoadFromXML(XML) : new CronArgs10Mag();
            vSynchroTotal.Date = _Options.SynchroTotal;
            vMagasins.Charger(_Options.Magasins);
        }

        public void PostData(string NoProfil)
        {
        }

        public string SaveToString()
        {
            _Options.SynchroTotal = vSynchroTotal.Date;
            _Options.Magasins = vMagasins.Choisis;
            return _Options.ToXml();
        }

        #endregion
    }
}
