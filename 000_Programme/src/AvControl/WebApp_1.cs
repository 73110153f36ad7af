using System;
using System.Configuration;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AvForm;
using LoadResources;

namespace AvControl
{
    /// <summary>
    /// Fenêtre d'une application web de la plateforme SMS (page App de l'adresse PlateformeSMS).
    /// Mono n'a pas de moteur de rendu web ici (WebBrowser sans Gecko) : la page est lue et montrée en texte,
    /// ses lignes de tableau une par ligne (remplaçant du rendu)
    /// </summary>
    public class WebApp_1 : VForm
    {
        private readonly TextBox _Page = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };
        private readonly string _Adresse;

        public WebApp_1(string Titre, string App, string Parametres)
        {
            Text = LoadPack.Translate(Titre);
            _Adresse = ConfigurationManager.AppSettings["PlateformeSMS"].TrimEnd('/') + "/" + App + Parametres;
            Controls.Add(_Page);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                using (WebClient w = new WebClient { Encoding = Encoding.UTF8 })
                    _Page.Text = Rendu(w.DownloadString(_Adresse));
                _Page.Select(0, 0);
            }
            catch (WebException ex)
            {
                _Page.Text = LoadPack.StringFormat("Page {0} indisponible : {1}", _Adresse, ex.Message);
            }
        }

        /// <summary>
        /// Texte d'une page HTML : titres, paragraphes et lignes de tableau sur leur ligne, cellules séparées par |
        /// </summary>
        private static string Rendu(string Html)
        {
            string t = Regex.Replace(Html, @"<head.*?</head>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            t = Regex.Replace(t, @"</t[dh]>\s*<t[dh][^>]*>", " | ", RegexOptions.IgnoreCase);
            t = Regex.Replace(t, @"<(br|/?p|/?h\d|/?tr|/?table|/?div)[^>]*>", "\r\n", RegexOptions.IgnoreCase);
            t = WebUtility.HtmlDecode(Regex.Replace(t, "<[^>]*>", ""));
            return Regex.Replace(t.Trim(), @"(\r\n\s*)+", "\r\n");
        }
    }
}
