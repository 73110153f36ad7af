/*
 * Carries the settings of one Splio API task as public fields with initial defaults, on the
 * generic SerializableXml base typed by its own class. It has no methods or checks. The store
 * numbers start at 0 and the flags at false, except NonReTelechargement. The two VNWURL fields and
 * ListMagasin start as new objects rather than null.
 */
using System;
using System.Collections.Generic;
using TemplateObjet;
using NetworkLayer.Utilitaires;
using IOLicence;

namespace lansaVex
{
    public class CronArgsSplioAPI : SerializableXml<CronArgsSplioAPI>
    {
        public long no_magasin_ccv = 0;
        public long no_magasin_mus = 0;
        public long no_magasin_rkr = 0;
        public long no_magasin_rdh = 0;
        public long no_magasin_max = 0;

        public Boolean MiseANiveauClient = false;
        public Boolean JSONvsCSV = false;
        public Boolean test = false;

        public bool DeleteServeur = false;

        public string DSN = "api.splio.com";            //Url API
        public string Univers = "";
        public string CleAPI = "YOUR_API_KEY";          //Clé API

        public List<String> ListMagasin = new List<string>();

        public VNWURL URL = new VNWURL();
        public string EmailSubject = "";
        public string EmailAddress = "";
        public string carte_cado_web = "";
        public string chq_cad = "";
        public VNWURL URL2 = new VNWURL();
        public Boolean NonReTelechargement = true;
    }
}
