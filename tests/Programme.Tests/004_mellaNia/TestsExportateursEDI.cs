using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using mellaNia.ExportationEDI;
using mellaNia.TacheCron;
using Npgsql;
using RepGestionBase;
using TemplateObjet;
using static Programme.Tests.mellaNia.DonneesEDI;

namespace Programme.Tests.mellaNia
{
    /// <summary>
    /// Chaque format d'exportation EDI sur le jeu de données : fichiers écrits, noms, segments, comptes
    /// </summary>
    [TestClass]
    public class TestsExportateursEDI
    {
        [ClassInitialize]
        public static void Initialiser(TestContext Contexte)
        {
            Inserer();
        }

        /// <summary>
        /// Exporte avec l'exportateur créé et rend les fichiers écrits (nom, segments)
        /// </summary>
        private static List<KeyValuePair<string, List<string>>> Exporter(Func<ParamExportEdi, ExportateurEDI> Creer, CronArgsExportEDI Parametres = null)
        {
            string dossier = Path.Combine(Path.GetTempPath(), "edi-" + Guid.NewGuid().ToString("N"));
            using (NpgsqlConnection c = global::Programme.Programme.NouvelleConnexion())
            {
                ProgressTraitment traitment = new ProgressTraitment();
                ParamExportEdi param = new ParamExportEdi { CronArgsExportEDI = Parametres ?? DonneesEDI.Parametres(), CronTraitment = traitment, SqlConnection = c };
                ExportateurEDI exportateur = Creer(param);
                exportateur.RetourAlaLigne = true;
                List<string> chemins = new List<string>(), noms = new List<string>();
                exportateur.Export(new ContexteReplicateur(c, traitment, dossier), chemins, noms);
                Assert.AreEqual(noms.Count, chemins.Count);
                for (int i = 0; i < noms.Count; i++)
                    Assert.AreEqual(Path.Combine(dossier, noms[i]), chemins[i]);
                return noms.Select((n, i) => new KeyValuePair<string, List<string>>(n, Segments(chemins[i]))).ToList();
            }
        }

        private static List<string> UnFichier(List<KeyValuePair<string, List<string>>> Fichiers, string Motif)
        {
            Assert.AreEqual(1, Fichiers.Count);
            NomConforme(Fichiers[0].Key, Motif);
            return Fichiers[0].Value;
        }

        private static void Suite(List<string> Segments, params string[] Attendus)
        {
            int debut = Segments.IndexOf(Attendus[0]);
            Assert.IsTrue(debut >= 0, "absent : " + Attendus[0] + "\n" + string.Join("\n", Segments));
            CollectionAssert.AreEqual(Attendus, Segments.Skip(debut).Take(Attendus.Length).ToList(), string.Join("\n", Segments));
        }

        [TestMethod]
        public void Invrpt35_StockALaDateDeLaTache_UnMessageParMagasinEtMarque()
        {
            List<string> s = UnFichier(Exporter(p => new ExportateurInvrpt35(p, J.AddDays(-1))), @"INVRPT_\d{8}_\d{9}\.edi");
            Assert.AreEqual(3, Nombre(s, "UNH+"));
            Assert.AreEqual(0, Nombre(s, "UNG+"));
            Suite(s, "DTM+366:20261130:102'", "NAD+SU+FOURNA::9'", "NAD+BY+EMET::9'", "NAD+GY+MAG1::9'",
                "LIN+1++3000000000011:EN'", "PIA+1+MOD?+A:SA'", "QTY+145:4:PCE'");
            Suite(s, "NAD+SU+FOURNB::9'", "NAD+BY+EMET::9'", "NAD+GY+MAG1::9'", "LIN+2++3000000000035:EN'", "PIA+1+MODB:SA'", "QTY+145:2:PCE'");
            Suite(s, "NAD+GY+MAG2::9'", "LIN+3++3000000000011:EN'", "PIA+1+MOD?+A:SA'", "QTY+145:1:PCE'");
            Assert.AreEqual(0, Nombre(s, "LIN+4"));
        }

        [TestMethod]
        public void Invrpt35Stock_StockActuelPositif()
        {
            List<string> s = UnFichier(Exporter(p => new ExportateurInvrpt35_stock(p, J)), @"INVRPT_\d{8}_\d{9}\.edi");
            CollectionAssert.AreEqual(new[] { "QTY+145:5:PCE'", "QTY+145:3:PCE'", "QTY+145:2:PCE'" }, s.Where(x => x.StartsWith("QTY")).ToList());
            StringAssert.StartsWith(s[0], "UNB+UNOA:3+EMET:14+DEST:14+");
        }

        [TestMethod]
        public void Invrpt35Bestseller_UNAEtUNOC()
        {
            List<string> s = UnFichier(Exporter(p => new ExportateurInvrpt35Bestseller(p, J)), @"INV_\d{14}_EMET\.edi");
            Assert.AreEqual("UNA:+.? '", s[0]);
            StringAssert.StartsWith(s[1], "UNB+UNOC:3+EMET:14+DEST:14+");
            Assert.AreEqual(3, Nombre(s, "UNH+"));
        }

        [TestMethod]
        public void Invrpt35VFEurope_GroupeEtPrixAAB()
        {
            List<string> s = UnFichier(Exporter(p => new ExportateurInvrpt35VFEurope(p, J.AddDays(-1))), @"INVRPT_\d{8}_\d{9}\.edi");
            StringAssert.StartsWith(s[1], "UNG+INVRPT+EMET:14+DEST:14+");
            StringAssert.EndsWith(s[1], "+UN+D:96A:EAN004'");
            Assert.AreEqual("UNE+3+" + s[1].Split('+')[5] + "'", s[s.Count - 2]);
            Suite(s, "LIN+1++3000000000011:EN'", "PIA+1+MOD?+A:SA'", "QTY+17:4:PCE'", "PRI+AAB:29.9::RTP'");
            Suite(s, "NAD+SU+FOURNA::9'", "NAD+CO+EMET::9'", "NAD+GY+MAG1::9'");
        }

        [TestMethod]
        public void Invrpt35Bestseller2010_UnMessageParMarqueDuMagasin()
        {
            List<string> s = UnFichier(Exporter(p => new ExportateurInvrpt35Bestseller2010(p, J)), @"INV_\d{14}_EMET\.edi");
            Assert.AreEqual("UNA:+.? '", s[0]);
            Assert.AreEqual(3, Nombre(s, "UNH+"));
            Suite(s, "NAD+SU+FOURNB::9'", "NAD+BY+EMET::9'", "NAD+GY+MAG1::9'", "RFF+SD:API1'", "LIN+3++3000000000035:EN'", "IMD+A+DSC+:::MODB'", "QTY+145:3:PCE'");
            Suite(s, "LIN+1++3000000000011:EN'", "IMD+A+DSC+:::MOD?+A'", "QTY+145:5:PCE'");
        }

        [TestMethod]
        public void Invrpt35Esprit_CouleurEtTaille()
        {
            List<string> s = UnFichier(Exporter(p => new ExportateurInvrpt35Esprit(p, J)), @"INVRPT_\d{8}_\d{9}\.edi");
            StringAssert.StartsWith(s[1], "UNB+UNOB:2+EMET:14+DEST:14+");
            Suite(s, "RFF+ADJ:API1'", "NAD+SU+FOURNA::9'", "NAD+BY+EMET::9'", "NAD+SN+MAG1::9'", "LIN+1++3000000000011:EN'", "PIA+5+MOD?+A:SA+Rouge:CL+M:SZ::25'", "QTY+146:5:PCE'");
            Assert.AreEqual(3, Nombre(s, "LIN+"));
        }

        [TestMethod]
        public void Slsrpt_VentesEtRetoursParMarque()
        {
            List<string> s = UnFichier(Exporter(p => new ExporteurSlsrpt(p, J)), @"SLSRPT_\d{8}_\d{9}\.edi");
            Assert.AreEqual(2, Nombre(s, "UNH+"));
            Suite(s, "DTM+90:20261201:102'", "DTM+91:20261201:102'", "NAD+SU+FOURNA::9'", "NAD+BY+EMET::9'", "CUX+2:EUR:10'",
                "LOC+162+MAG1::9'", "DTM+356:20261201:102'", "LIN+1++3000000000011:EN'", "PIA+1+MOD?+A:SA'", "PRI+AAA:27.5::RTP'", "QTY+153:2:PCE'");
            Suite(s, "NAD+SU+FOURNB::9'", "NAD+BY+EMET::9'", "CUX+2:EUR:10'", "LOC+162+MAG1::9'", "DTM+356:20261201:102'",
                "LIN+2++3000000000035:EN'", "PIA+1+MODB:SA'", "PRI+AAA:20::RTP'", "QTY+61:1:PCE'");
            Assert.AreEqual(2, Nombre(s, "BGM+73E+"));
        }

        [TestMethod]
        public void SlsrptBestseller2010_PrixAAAAuPampEtRetour61()
        {
            List<string> s = UnFichier(Exporter(p => new ExporteurSlsrptBestseller2010(p, J)), @"SLS_\d{14}_EMET\.edi");
            Suite(s, "LIN+1++3000000000011:EN'", "IMD+A+DSC+:::MOD?+A'", "RFF+SD:ZZZ1'", "PRI+AAA:20::RTP'", "PRI+AAE:55::RTP'", "QTY+153:2:PCE'");
            Suite(s, "LIN+2++3000000000035:EN'", "IMD+A+DSC+:::MODB'", "RFF+SD:ZZZ1'", "PRI+AAA:8::RTP'", "PRI+AAE:20::RTP'", "QTY+61:1:PCE'");
        }

        [TestMethod]
        public void SlsrptSteetone_CodesDuMagasin()
        {
            List<string> s = UnFichier(Exporter(p => new ExporteurSlsrptSteetone(p, J)), @"SLSRPT_\d{8}_\d{9}\.edi");
            StringAssert.StartsWith(s[1], "UNG+SLSRPT+EMET:14+DEST:14+");
            Suite(s, "LIN+1++3000000000011:EN'", "RFF+PQ:FG1'", "RFF+TN:1'", "PRI+AAA:22.9166666667::RTP'", "PRI+NTP:27.5::RTP'",
                "PRI+AAB:29.9::RTP'", "PRI+GRP:24.9166666667::RTP'", "QTY+153:2:PCE'", "NAD+X47+X47A::ZZZ'");
        }

        [TestMethod]
        public void SlsrptVFEurope_QuantiteVendue()
        {
            List<string> s = UnFichier(Exporter(p => new ExporteurSlsrptVFEurope(p, J)), @"SLSRPT_\d{8}_\d{9}\.edi");
            Suite(s, "LOC+162+MAG1::9'", "DTM+356:20261201:102'", "LIN+1++3000000000011:EN'", "RFF+PQ:1'", "MOA+203:27.5'",
                "PRI+AAA:22.9166666667::RTP'", "PRI+NTP:27.5::RTP'", "PRI+AAB:29.9::RTP'", "QTY+153:2:PCE'", "NAD+X47+1236::ZZZ'");
            Suite(s, "LIN+2++3000000000035:EN'", "RFF+PQ:2'");
            Assert.IsTrue(s.Contains("QTY+153:-1:PCE'"));
            Assert.IsTrue(s.Contains("CTA+PD+00606'"));
        }

        [TestMethod]
        public void SlsrptZALTAZO_UnFichierParJourClotureDuMagasin()
        {
            ExporteurSlsrpZALTAZO exportateur = null;
            List<string> s = UnFichier(Exporter(p => exportateur = new ExporteurSlsrpZALTAZO(p, J)), @"SLSRPT_MAG1_20261201\.edi");
            Assert.AreEqual(1, Nombre(s, "UNH+"));
            StringAssert.StartsWith(s[0], "UNB+UNOC:3+EMET:14+DEST:14+");
            Suite(s, "NAD+BY+EMET::91'", "NAD+SU+DEST::9'", "LOC+150+MAG1::91'", "DTM+356:20261201:102'", "RFF+IN:50:1'", "RFF+OUT:45:1'",
                "LIN+1++3000000000011:EN'", "RFF+PL:1:1'", "RFF+PD:00001:1:ZREM'", "MOA+142:4.8'", "PRI+NTP:55::RTP'", "QTY+153:2:PCE'",
                "LIN+2++3000000000035:EN'", "RFF+PL:1:1'", "PRI+NTP:20::RTP'", "QTY+61:1:PCE'");
            CollectionAssert.AreEqual(new long[] { 1 }, exportateur.HEntVte.Keys.ToList());
        }

        [TestMethod]
        public void RecadvZALTAZO_UnFichierParEtiquetteDansLaFenetre()
        {
            ExporteurRecadvZALTAZO exportateur = null;
            CronArgsExportEDI p = Parametres();
            p.XJouDebut = 10;
            List<string> s = UnFichier(Exporter(x => exportateur = new ExporteurRecadvZALTAZO(x, J), p), @"RECADV_MAG1_TAG123456789\.edi");
            StringAssert.StartsWith(s[1], "UNH+");
            StringAssert.EndsWith(s[1], "+RECADV:D:00A:UN:EAN004'");
            Suite(s, "DTM+50:20261201:102'", "NAD+SN+MAG1::91'", "CPS+1'", "PAC+1'", "PCI+33E'", "GIN+BJ+TAG123456789'",
                "LIN+1++3000000000011:EN::9'", "QTY+12:4:PCE'");
            CollectionAssert.AreEqual(new long[] { 1 }, exportateur.HEntCde.Keys.ToList());
        }

        [TestMethod]
        public void SlsrptEsprit_LieuEtDateParMagasin()
        {
            List<string> s = UnFichier(Exporter(p => new ExporteurSlsrptEsprit(p, J)), @"SLSRPT_\d{8}_\d{9}\.edi");
            StringAssert.StartsWith(s[1], "UNB+UNOC:2+");
            Suite(s, "NAD+SU+FOURNA::9'", "NAD+BY+EMET::9'", "CUX+2:EUR:10'", "LOC+150+MAG1::9'", "DTM+356:20261201:102'",
                "LIN+1++3000000000011:EN'", "PRI+AAA:22.9166666667::RTP'", "PRI+NTP:27.5::RTP'", "QTY+160:2:PCE'");
            // le message de la marque suivante redonne le lieu et la date de vente
            Suite(s, "NAD+SU+FOURNB::9'", "NAD+BY+EMET::9'", "CUX+2:EUR:10'", "LOC+150+MAG1::9'", "DTM+356:20261201:102'", "LIN+2++3000000000035:EN'");
            Assert.IsTrue(s.Contains("BGM+11+" + s[2].Split('+')[1] + "'"));
        }
    }
}
