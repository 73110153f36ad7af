/*
 * Tests the EDIFACT parser on the ORDERS and PRICAT sample files copied beside the test binaries,
 * and checks that a leading UTF-8 byte order mark does not change the result. The parser returns a
 * tree of blocks. Tous flattens that tree depth-first, Elements flattens one segment's composite
 * and simple components into elements, and Trouver combines the two to reach an element anywhere
 * in a parse. The tests count segments, elements and segment groups on these flat lists and read
 * their error flags and messages.
 */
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
        /// <summary>
        /// Builds the sample path from the base directory without checking that it exists; "ORDERS"
        /// gives &lt;base&gt;/004_mellaNia/EDI/ORDERS.edi.
        /// </summary>
        public static string Echantillon(string Type)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "004_mellaNia", "EDI", Type + ".edi");
        }

        /// <summary>
        /// Walks the tree lazily in pre-order, so segments come out in file order and the recursion
        /// depth equals the nesting depth of the groups.
        /// </summary>
        private static IEnumerable<BloqueSegment> Tous(IEnumerable<BloqueSegment> Liste)
        {
            foreach (BloqueSegment b in Liste)
            {
                // The parent is yielded before its children, so group blocks such as SG25 are
                // counted alongside the segments nested in them.
                yield return b;
                foreach (BloqueSegment e in Tous(b.Segments))
                    yield return e;
            }
        }

        private static IEnumerable<Element> Elements(Segment s)
        {
            // A SousSegment component contributes all of its elements, and any other component is
            // cast to Element, so a component of another type throws InvalidCastException.
            return s.SousSegments.SelectMany(c => c is SousSegment ? ((SousSegment)c).Elements : new List<Element> { (Element)c });
        }

        private static Element Trouver(List<BloqueSegment> Analyse, string Segment, string Code, string Valeur)
        {
            // First throws InvalidOperationException when no element matches on segment code,
            // element code and exact value, and that exception fails the calling test.
            return Tous(Analyse).OfType<Segment>().Where(s => s.Code == Segment).SelectMany(Elements).First(e => e.Code == Code && e.Valeur == Valeur);
        }

        [TestMethod]
        public void Analyse_DesEchantillonsOrdersEtPricat()
        {
            List<BloqueSegment> a = new NextGen("ORDERS", true).Analyse(null, Echantillon("ORDERS"), false, false, true);
            // Single fails unless the parse holds exactly one ORDERS block.
            BloqueSegment message = a.Single(b => b.Code == "ORDERS");
            Assert.IsFalse(message.Erreur, message.MessageErreur);
            List<Segment> segments = Tous(message.Segments).OfType<Segment>().ToList();
            // Twenty counts every segment from UNH to UNT at every nesting level, because Tous
            // descends into the groups.
            Assert.AreEqual(20, segments.Count, "UNH à UNT");
            Assert.AreEqual(53, segments.SelectMany(Elements).Count());
            Assert.AreEqual(2, Tous(message.Segments).Count(b => b.Code == "SG25"), "deux lignes d'article");
            // The expected value keeps '+' and a quote character as data, which shows that the
            // EDIFACT release character was removed and the separators after it were not treated
            // as delimiters.
            Assert.AreEqual("Livraison avant 10h+quai 2'B", Trouver(a, "FTX", "4440", "Livraison avant 10h+quai 2'B").Valeur, "caractère libérateur");
            Assert.IsFalse(segments.Any(s => s.Erreur));

            List<BloqueSegment> p = new NextGen("PRICAT", true).Analyse(null, Echantillon("PRICAT"), true, false, true);
            List<Segment> segmentsP = Tous(p.Single(b => b.Code == "PRICAT").Segments).OfType<Segment>().ToList();
            // Only 18 segments have FileExist set, so the flattened PRICAT tree also holds
            // segments that do not appear in the file.
            Assert.AreEqual(18, segmentsP.Count(s => s.FileExist));
            Assert.AreEqual(4, Tous(p).Count(b => b.Code == "SG40"), "deux prix par article");
            Segment cnt = segmentsP.Single(s => s.Code == "CNT");
            // The CNT segment is flagged because mandatory element 6066 is empty, and its message
            // must name that element.
            Assert.IsTrue(cnt.Erreur, "élément obligatoire 6066 vide");
            StringAssert.Contains(cnt.MessageErreur, "6066");
            // The first FTX is one of the segments absent from the file, and being absent must not
            // count as an error.
            Segment absent = segmentsP.First(s => s.Code == "FTX");
            Assert.IsFalse(absent.FileExist || absent.Erreur);
        }

        [TestMethod]
        public void Analyse_FichierAvecMarqueUtf8_CommeSansMarque()
        {
            string f = Path.Combine(Path.GetTempPath(), "bom-" + Guid.NewGuid().ToString("N") + ".edi");
            // Prepends the three BOM bytes to an unchanged copy of the ORDERS sample.
            File.WriteAllBytes(f, new byte[] { 0xEF, 0xBB, 0xBF }.Concat(File.ReadAllBytes(Echantillon("ORDERS"))).ToArray());
            BloqueSegment message = new NextGen("ORDERS", true).Analyse(null, f, false, false, true).Single(b => b.Code == "ORDERS");
            Assert.IsFalse(message.Erreur, message.MessageErreur);
            // All 20 segments must parse without error, the same count as the file without the
            // mark, so the mark must not corrupt UNH.
            Assert.AreEqual(20, Tous(message.Segments).OfType<Segment>().Count(s => !s.Erreur));
        }
    }
}
