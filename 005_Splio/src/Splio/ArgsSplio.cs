/*
 * Settings control for the Splio API task: address, universe, key and stores. ArgsSplioBase fills
 * the text boxes from _Options through Afficher and copies them back through Lire before saving
 * the XML.
 */
using System.Windows.Forms;
using AvControl;
using lansaVex;

namespace Splio
{
    /// <summary>
    /// Paramétrage de la tâche « Splio API 1.8 » : adresse de l'API, compte (univers, clé) et magasins
    /// </summary>
    public class ArgsSplio : ArgsSplioBase<CronArgsSplio>
    {
        private readonly TextBox vDSN = new TextBox { Width = 300 };
        private readonly TextBox vUnivers = new TextBox { Width = 150 };
        private readonly TextBox vCleAPI = new TextBox { Width = 300 };
        private readonly AvMultiMag vMagasins = new AvMultiMag { Width = 300, Height = 150 };

        public ArgsSplio()
        {
            Ajouter("Adresse de l'API", vDSN, "Univers", vUnivers, "Clé API", vCleAPI, "Magasins", vMagasins);
        }

        protected override void Afficher()
        {
            vDSN.Text = _Options.DSN;
            vUnivers.Text = _Options.Univers;
            vCleAPI.Text = _Options.CleAPI;
            // In this class the store list lives in ListMagasin, whereas the other Splio controls
            // use Magasins.
            vMagasins.IncludeListMags(_Options.ListMagasin);
        }

        protected override void Lire()
        {
            _Options.DSN = vDSN.Text;
            _Options.Univers = vUnivers.Text;
            _Options.CleAPI = vCleAPI.Text;
            _Options.ListMagasin = vMagasins.GetListMags();
        }
    }
}
