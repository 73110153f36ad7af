using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using mellaNia.NextGenEDI.Structure;
using NextGen = mellaNia.NextGenEDI.NextGenEDI;

namespace Programme.Tests.mellaNia
{
    /// <summary>
    /// Analyse EDIFACT (NextGenEDI) des échantillons ORDERS et PRICAT, et mise en page de leur export en colonnes
    /// </summary>
    [TestClass]
    public class TestsNextGenEDI
    {
        public static string Echantillon(string Type)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "004_mellaNia", "EDI", Type + ".edi");
        }

        private static IEnumerable<BloqueSegment> Tous(IEnumerable<BloqueSegment> Liste)
        {
            foreach (BloqueSegment b in Liste)
            {
                yield return b;
                foreach (BloqueSegment e in Tous(b.Segments))
                    yield return e;
            }
        }

        private static IEnumerable<Element> Elements(Segment s)
        {
            return s.SousSegments.SelectMany(c => c is SousSegment ? ((SousSegment)c).Elements : new List<Element> { (Element)c });
        }

        private static Element Trouver(List<BloqueSegment> Analyse, string Segment, string Code, string Valeur)
        {
            return Tous(Analyse).OfType<Segment>().Where(s => s.Code == Segment).SelectMany(Elements).First(e => e.Code == Code && e.Valeur == Valeur);
        }

        [TestMethod]
        public void Analyse_DesEchantillonsOrdersEtPricat()
        {
            List<BloqueSegment> a = new NextGen("ORDERS", true).Analyse(null, Echantillon("ORDERS"), false, false, true);
            BloqueSegment message = a.Single(b => b.Code == "ORDERS");
            Assert.IsFalse(message.Erreur, message.MessageErreur);
            List<Segment> segments = Tous(message.Segments).OfType<Segment>().ToList();
            Assert.AreEqual(20, segments.Count, "UNH à UNT");
            Assert.AreEqual(53, segments.SelectMany(Elements).Count());
            Assert.AreEqual(2, Tous(message.Segments).Count(b => b.Code == "SG25"), "deux lignes d'article");
            Assert.AreEqual("Livraison avant 10h+quai 2'B", Trouver(a, "FTX", "4440", "Livraison avant 10h+quai 2'B").Valeur, "caractère libérateur");
            Assert.IsFalse(segments.Any(s => s.Erreur));

            List<BloqueSegment> p = new NextGen("PRICAT", true).Analyse(null, Echantillon("PRICAT"), true, false, true);
            List<Segment> segmentsP = Tous(p.Single(b => b.Code == "PRICAT").Segments).OfType<Segment>().ToList();
            Assert.AreEqual(18, segmentsP.Count(s => s.FileExist));
            Assert.AreEqual(4, Tous(p).Count(b => b.Code == "SG40"), "deux prix par article");
            Segment cnt = segmentsP.Single(s => s.Code == "CNT");
            Assert.IsTrue(cnt.Erreur, "élément obligatoire 6066 vide");
            StringAssert.Contains(cnt.MessageErreur, "6066");
            Segment absent = segmentsP.First(s => s.Code == "FTX");
            Assert.IsFalse(absent.FileExist || absent.Erreur);
        }

        [TestMethod]
        public void MiseEnPage_EnregistreeRelue_DonneLeCSV()
        {
            NextGen n = new NextGen("ORDERS", true);
            List<BloqueSegment> a = n.Analyse(null, Echantillon("ORDERS"), false, false, true);
            n.AddRemoveDonnee(Trouver(a, "BGM", "1004", "CDE123"));
            n.AddRemoveDonnee(Trouver(a, "DTM", "2380", "20261210"));
            n.AddRemoveDonnee(Trouver(a, "LIN", "7140", "3000000000011"));
            n.AddRemoveDonnee(Trouver(a, "QTY", "6060", "5"));
            n.AddRemoveDonnee(Trouver(a, "PRI", "5118", "12.50"));
            BloqueSegment ligne = Tous(a).First(b => b.Code == "SG25");
            n.AddRemoveNewLigne(ligne, null);
            n.AddRemoveNewLigne(ligne, null);
            n.SetChampNewLigne(ligne, "LIGNE");
            n.SetChampNewLigneDefaut("ENTETE");
            Assert.IsFalse(n.SetChampNewTypeColonne(Trouver(a, "LIN", "7140", "3000000000011"), "EAN"));
            Assert.IsFalse(n.SetChampNewTypeColonne(Trouver(a, "QTY", "6060", "5"), "QTE"));
            Assert.IsTrue(n.SetChampNewTypeColonne(Trouver(a, "PRI", "5118", "12.50"), "EAN"), "nom déjà pris");
            n.SetChampNewTypeColonne(Trouver(a, "PRI", "5118", "12.50"), "");
            n.SerOrdre(n.GetEnumerableOrdreOriginal().ElementAt(3), 2);

            NextGen relu = new NextGen("ORDERS", true);
            relu.LoadParamXml(n.SaveParamXml());
            List<BloqueSegment> a2 = relu.Analyse(null, Echantillon("ORDERS"), true, true, true);
            Assert.AreEqual("QTE", relu.IsChampNewTypeColonne(Trouver(a2, "QTY", "6060", "3")));
            Assert.AreEqual("EAN", relu.IsChampNewTypeColonne(Trouver(a2, "LIN", "7140", "3000000000028")));
            Assert.AreEqual("", relu.IsChampNewTypeColonne(Trouver(a2, "PRI", "5118", "12.50")));
            Assert.IsFalse(relu.IsExport(Trouver(a2, "DTM", "2380", "20261220")), "autre qualifiant de date");
            Assert.AreEqual(4, relu.GetCountExport());
            CollectionAssert.AreEqual(new[] { "ENTETE;CDE123;20261210;", "LIGNE;5;3000000000011;12.50", "LIGNE;3;3000000000028;12.50" },
                relu.CalculCSV(a2).Select(l => string.Join(";", l)).ToArray());
        }
    }
}
