using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using mellaNia.EDI.Block;

namespace Programme.Tests.mellaNia
{
    /// <summary>
    /// Règles de l'écrivain EDIFACT : échappement, éléments vides en fin, groupe vide, une ligne par segment
    /// </summary>
    [TestClass]
    public class TestsEcrivainEDI
    {
        private static string Ecrire(UNB UNB, bool RetourAlaLigne)
        {
            StringWriter w = new StringWriter();
            UNB.Write(w, RetourAlaLigne);
            return w.ToString();
        }

        private static UNB Interchange(UNG UNG, UNA UNA)
        {
            UNB unb = new UNB(UNA);
            unb.S002.IdentificationDeLEmetteur = "EM";
            unb.S003.IdentificationDuDestinataire = "DE";
            unb.S004.DateDePreparation = "261201";
            unb.S004.HeureDePreparation = "1000";
            unb.ReferenceDeControle = "R1";
            UNH unh = new UNH(UNA);
            unh.NumeroDeReferenceDuMessage = "M1";
            unh.S009.IdentificationTypeDeMessage = "INVRPT";
            unh.S009.NumeroDeLaVersionDuMessage = "D";
            NAD nad = new NAD(UNA);
            nad.QualifiantDeLIntervenant = "SU";
            nad.C082.IdentificationDeLintervenant = "A+B:C?D'E";
            nad.C082.OrganismeResponsableDeLaListeDeCodes = "9";
            unh.WriteEDIs.Add(nad);
            LIN lin = new LIN(UNA);
            lin.NumeroDeLigne = "1";
            unh.WriteEDIs.Add(lin);
            RFF rff = new RFF(UNA);
            rff.C506.QualifiantDeLaReference = "ON";
            rff.C506.NumeroDeLaLigne = "3";
            unh.WriteEDIs.Add(rff);
            UNG.UNHs.Add(unh);
            unb.UNGs.Add(UNG);
            return unb;
        }

        [TestMethod]
        public void Segments_EchappesEtSansVidesEnFin_GroupeVideNonEcrit()
        {
            UNA una = new UNA();
            string texte = Ecrire(Interchange(new UNG(una), una), false);
            Assert.AreEqual("UNB+UNOA:3+EM:14+DE:14+261201:1000+R1'UNH+M1+INVRPT:D'NAD+SU+A?+B?:C??D?'E::9'LIN+1'RFF+ON::3'UNT+5+M1'UNZ+1+R1'", texte);
        }

        [TestMethod]
        public void GroupeRempli_UNGEtUNE_UNAForce_UneLigneParSegment()
        {
            UNA una = new UNA();
            una.ForceWrite();
            UNG ung = new UNG(una);
            ung.IdentificationDeGroupeFonctionnel = "INVRPT";
            ung.S006.IdentificationDeLEmetteur = "EM";
            ung.S006.QualifiantDuCodeDIdentificationEmetteur = "14";
            ung.NumDeReferenceDuGroupeFonctionnel = "G1";
            ung.AgenceDeControle = "UN";
            string[] lignes = Ecrire(Interchange(ung, una), true).Split(new[] { "\r\n" }, System.StringSplitOptions.None);
            Assert.AreEqual("UNA:+.? '", lignes[0]);
            Assert.AreEqual("UNG+INVRPT+EM:14+++G1+UN'", lignes[2]);
            Assert.AreEqual("UNE+1+G1'", lignes[8]);
            Assert.AreEqual("UNZ+1+R1'", lignes[9]);
            Assert.AreEqual("", lignes[10]);
        }

        [TestMethod]
        public void StringDecimal_MarqueDecimaleDeLUNA()
        {
            UNA una = new UNA();
            Assert.AreEqual("1234.5", una.StringDecimal(1234.50m));
            una.MarqueDecimale = ',';
            Assert.AreEqual("-0,125", una.StringDecimal(-0.125m));
        }
    }
}
