/*
 * Settings control for the Splio Marketing Automation task. It edits the API address and key, five
 * store numbers, several mode flags, two payment codes, one FTP target for CSV delivery with mail
 * recipients, and a second FTP target as the source of blacklists with its two options.
 * ArgsSplioBase loads the XML into _Options and calls Afficher; on save it calls Lire, then
 * serializes. Afficher and Lire pair each input with one option field, in the same order.
 */
using System.Windows.Forms;
using AvControl;
using lansaVex;
using LoadResources;

namespace Splio
{
    /// <summary>
    /// Paramétrage de la tâche « API Splio Marketing Automation V1.0 » : API, magasins des sous-univers, mode CSV et
    /// sa livraison, source des listes noires
    /// </summary>
    public class ArgsSplioAPI : ArgsSplioBase<CronArgsSplioAPI>
    {
        private readonly TextBox vDSN = new TextBox { Width = 300 };
        private readonly TextBox vCleAPI = new TextBox { Width = 300 };
        /// <summary>
        /// All five store-number inputs come from Numero, so they share the same range and width.
        /// </summary>
        private readonly NumericUpDown vCcv = Numero(), vMus = Numero(), vRkr = Numero(), vRdh = Numero(), vMax = Numero();
        private readonly CheckBox vMiseANiveauClient = new CheckBox { Text = "Mise à niveau des clients".Translate(), AutoSize = true };
        private readonly CheckBox vJSONvsCSV = new CheckBox { Text = "Fichiers CSV au lieu de l'API".Translate(), AutoSize = true };
        private readonly CheckBox vTest = new CheckBox { Text = "Test (10 000 clients au plus)".Translate(), AutoSize = true };
        private readonly TextBox vCarteCadoWeb = new TextBox { Width = 100 };
        private readonly TextBox vChqCad = new TextBox { Width = 100 };
        /// <summary>
        /// The first FTP target is where CSV files are delivered.
        /// </summary>
        private readonly FTPConfigurator vURL = new FTPConfigurator { Width = 840 };
        private readonly TextBox vEmailAddress = new TextBox { Width = 300 };
        private readonly TextBox vEmailSubject = new TextBox { Width = 300 };
        /// <summary>
        /// The second FTP target is where the blacklists are read from.
        /// </summary>
        private readonly FTPConfigurator vURL2 = new FTPConfigurator { Width = 840 };
        private readonly CheckBox vDeleteServeur = new CheckBox { Text = "Supprimer les listes noires de la source".Translate(), AutoSize = true };
        private readonly CheckBox vNonReTelechargement = new CheckBox { Text = "Ne pas retélécharger les anciens fichiers".Translate(), AutoSize = true };
        private readonly AvMultiMag vMagasins = new AvMultiMag { Width = 300, Height = 150 };

        /// <summary>
        /// Minimum stays at the default 0 and Maximum is long.MaxValue, so any value entered fits
        /// the long casts in Lire. A negative stored number makes the Value setter in Afficher
        /// throw.
        /// </summary>
        private static NumericUpDown Numero() { return new NumericUpDown { Maximum = long.MaxValue, Width = 80 }; }

        public ArgsSplioAPI()
        {
            // The single label is followed by five inputs whose order matches it: vCcv, vMus,
            // vRkr, vRdh, vMax map to no_magasin_ccv, _mus, _rkr, _rdh, _max in Afficher and Lire.
            Ajouter("Adresse de l'API", vDSN, "Clé API", vCleAPI, "N° magasin ccv, mus, rkr, rdh, max", vCcv, vMus, vRkr, vRdh, vMax,
                vMiseANiveauClient, vJSONvsCSV, vTest, "Règlement carte cadeau web", vCarteCadoWeb, "Règlement chèque cadeau", vChqCad,
                "Livraison des fichiers CSV", vURL, "Courriels (;)", vEmailAddress, "Sujet", vEmailSubject,
                "Source des listes noires", vURL2, vDeleteServeur, vNonReTelechargement, "Magasins", vMagasins);
        }

        protected override void Afficher()
        {
            vDSN.Text = _Options.DSN;
            vCleAPI.Text = _Options.CleAPI;
            vCcv.Value = _Options.no_magasin_ccv;
            vMus.Value = _Options.no_magasin_mus;
            vRkr.Value = _Options.no_magasin_rkr;
            vRdh.Value = _Options.no_magasin_rdh;
            vMax.Value = _Options.no_magasin_max;
            vMiseANiveauClient.Checked = _Options.MiseANiveauClient;
            vJSONvsCSV.Checked = _Options.JSONvsCSV;
            // The option field is the lower-case test; the checkbox only stores a boolean here.
            vTest.Checked = _Options.test;
            vCarteCadoWeb.Text = _Options.carte_cado_web;
            vChqCad.Text = _Options.chq_cad;
            vURL.URL = _Options.URL;
            vEmailAddress.Text = _Options.EmailAddress;
            vEmailSubject.Text = _Options.EmailSubject;
            vURL2.URL = _Options.URL2;
            vDeleteServeur.Checked = _Options.DeleteServeur;
            vNonReTelechargement.Checked = _Options.NonReTelechargement;
            // Like ArgsSplio, this control keeps its stores in ListMagasin.
            vMagasins.IncludeListMags(_Options.ListMagasin);
        }

        protected override void Lire()
        {
            _Options.DSN = vDSN.Text;
            _Options.CleAPI = vCleAPI.Text;
            // Value is a whole-number decimal between 0 and long.MaxValue, so the cast to long
            // cannot overflow.
            _Options.no_magasin_ccv = (long)vCcv.Value;
            _Options.no_magasin_mus = (long)vMus.Value;
            _Options.no_magasin_rkr = (long)vRkr.Value;
            _Options.no_magasin_rdh = (long)vRdh.Value;
            _Options.no_magasin_max = (long)vMax.Value;
            _Options.MiseANiveauClient = vMiseANiveauClient.Checked;
            _Options.JSONvsCSV = vJSONvsCSV.Checked;
            _Options.test = vTest.Checked;
            _Options.carte_cado_web = vCarteCadoWeb.Text;
            _Options.chq_cad = vChqCad.Text;
            _Options.URL = vURL.URL;
            _Options.EmailAddress = vEmailAddress.Text;
            _Options.EmailSubject = vEmailSubject.Text;
            _Options.URL2 = vURL2.URL;
            _Options.DeleteServeur = vDeleteServeur.Checked;
            _Options.NonReTelechargement = vNonReTelechargement.Checked;
            _Options.ListMagasin = vMagasins.GetListMags();
        }
    }
}
