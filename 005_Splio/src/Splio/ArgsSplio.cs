using System.Windows.Forms;
using lansaVex;
using LoadResources;
using RepGestionBase.Utilitaire.TacheCron;
using TemplateObjet;
using VegaControl;

namespace Splio
{
    /// <summary>
    /// Paramétrage de la tâche « Splio API 1.8 » : adresse de l'API, compte (univers, clé) et magasins
    /// </summary>
    public class ArgsSplio : VUserControl, ICronConfControl
    {
        private CronArgsSplio _Options;
        private readonly TextBox vDSN = new TextBox { Width = 300 };
        private readonly TextBox vUnivers = new TextBox { Width = 150 };
        private readonly TextBox vCleAPI = new TextBox { Width = 300 };
        private readonly ListeMagasins vMagasins = new ListeMagasins();

        public ArgsSplio()
        {
            FlowLayoutPanel p = new FlowLayoutPanel { Dock = DockStyle.Fill };
            p.Controls.AddRange(new Control[] {
                new Label { Text = "Adresse de l'API".Translate(), AutoSize = true }, vDSN,
                new Label { Text = "Univers".Translate(), AutoSize = true }, vUnivers,
                new Label { Text = "Clé API".Translate(), AutoSize = true }, vCleAPI,
                new Label { Text = "Magasins".Translate(), AutoSize = true }, vMagasins });
            Controls.Add(p);
        }

        #region ICronConfControl Membres

        public void LoadFromString(string XML)
        {
            _Options = XML != "" ? SerializableXml<CronArgsSplio>.LoadFromXML(XML) : new CronArgsSplio();
            vDSN.Text = _Options.DSN;
            vUnivers.Text = _Options.Univers;
            vCleAPI.Text = _Options.CleAPI;
            vMagasins.Charger(_Options.ListMagasin);
        }

        public void PostData(string NoProfil)
        {
        }

        public string SaveToString()
        {
            _Options.DSN = vDSN.Text;
            _Options.Univers = vUnivers.Text;
            _Options.CleAPI = vCleAPI.Text;
            _Options.ListMagasin = vMagasins.Choisis;
            return _Options.ToXml();
        }

        #endregion
    }
}
