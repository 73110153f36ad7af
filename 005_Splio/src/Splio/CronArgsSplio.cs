/*
 * Defines two settings classes. CronArgsSplio2023 holds a VNWURL, mail fields, a SynchroTotal
 * date, Couleur defaulting to 2 and a store list. The DSN, Univers and CleAPI of CronArgsSplio
 * feed SplioUI.
 */
using System;
using System.Collections.Generic;
using TemplateObjet;
using NetworkLayer.Utilitaires;
using IOLicence;

namespace lansaVex
{
    public class CronArgsSplio2023 : SerializableXml<CronArgsSplio2023>
    {
        public VNWURL URL = new VNWURL();
        public string EmailSubject = "";
        public string EmailAddress = "";
        public DateTime SynchroTotal = DateTime.MaxValue;
        public Int32 Couleur = 2;
        public List<String> Magasins = new List<string>();
    }
    public class CronArgsSplio : SerializableXml<CronArgsSplio>
    {
        public string DSN = "s3s.fr/api/data/1.8/";     // API URL
        public string Univers = "";                     // API User
        public string CleAPI = "";                      // API Password
        public List<String> ListMagasin = new List<string>();
    }
}
