/*
 * Drives the EDI parameter setup the way its window does. ConstructionEDI turns the ORDERS sample
 * into a tree of rows. Element rows are toggled for export with AddRemove and columns are named
 * with SetChampNewLigne. The columns are listed and reordered through BrowseOrdre. The NextGen
 * layout is then saved to XML and loaded into a fresh NextGen, and a second builder's CSV preview
 * must show the checked columns, names and order.
 */
using System.Collections.Generic;
using System.Linq;
using Listes;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using mellaNia.NextGenEDI.Structure;
using Referencier.EDI;
using NextGen = mellaNia.NextGenEDI.NextGenEDI;
using Echantillons = Programme.Tests.mellaNia.TestsNextGenEDI;

namespace Programme.Tests.Referencier
{
    /// <summary>
    /// Le paramétrage EDI comme la fenêtre le conduit (ConstructionEDI, BrowseOrdre) : colonnes cochées, nommées,
    /// réordonnées, mise en page enregistrée puis relue, aperçu CSV de l'échantillon ORDERS
    /// </summary>
    [TestClass]
    public class TestsParametrageEDI
    {
        private static ConstructionEDI Construction(NextGen n, out BListViewItemCollection Arbre)
        {
            // The reloaded layout is built with the same integer arguments as the first one, so
            // both trees are laid out alike.
            ConstructionEDI c = new ConstructionEDI(n, 3, 0, 1, 2, 1, 2, 3, 4, 5, 6, 7, 8, 9);
            Arbre = c.Construction(null, Echantillons.Echantillon("ORDERS"), false, false);
            return c;
        }

        private static BListViewItem Ligne(BListViewItemCollection Arbre, string Code, string Valeur = null)
        {
            // An Element row matches on both code and value, so the default null value only finds
            // elements whose value is null. A BloqueSegment row matches on its code alone. First
            // throws when no row matches.
            return Arbre.First(i => i.data[3].donnee is Element ? ((Element)i.data[3].donnee).Code == Code && ((Element)i.data[3].donnee).Valeur == Valeur
                : i.data[3].donnee is BloqueSegment && ((BloqueSegment)i.data[3].donnee).Code == Code);
        }

        private static string[] Apercu(BListView Csv)
        {
            // Each preview row becomes its cells joined by ";", and a null cell becomes an empty
            // string. This is why the header row's expected text ends with a separator.
            return Csv.Items.Select(i => string.Join(";", i.data.Select(d => d.donnee))).ToArray();
        }

        [TestMethod]
        public void MiseEnPage_CocheeNommeeReordonnee_RelueDonneLApercu()
        {
            NextGen n = new NextGen("ORDERS", true);
            BListViewItemCollection arbre;
            ConstructionEDI c = Construction(n, out arbre);
            BListView csv = new BListView();
            BrowseOrdre ordre = new BrowseOrdre();
            BListView edi = new BListView();
            edi.Columns.AddRange(new[] { new BColumnHeader(), new BColumnHeader(), new BColumnHeader() });
            edi.Items = arbre;
            // Five element rows, each picked by code and value, are checked for export.
            foreach (BListViewItem l in new[] { Ligne(arbre, "1004", "CDE123"), Ligne(arbre, "2380", "20261210"), Ligne(arbre, "7140", "3000000000011"),
                Ligne(arbre, "6060", "5"), Ligne(arbre, "5118", "12.50") })
                c.AddRemove(l);
            // Checking the 2380 element with one value does not check another 2380 element that
            // carries a different value.
            Assert.IsFalse(n.IsExport((Element)Ligne(arbre, "2380", "20261220").data[3].donnee), "autre qualifiant de date");
            BListViewItem lin = Ligne(arbre, "SG25");
            c.AddRemove(lin);
            c.AddRemove(lin);
            c.SetChampNewLigne(lin, "LIGNE", edi, csv, ordre);
            c.SetChampNewLigne(Ligne(arbre, "BGM"), "ENTETE", edi, csv, ordre);
            c.SetChampNewLigne(Ligne(arbre, "7140", "3000000000011"), "EAN", edi, csv, ordre);
            c.SetChampNewLigne(Ligne(arbre, "6060", "5"), "QTE", edi, csv, ordre);
            // Giving the price column the name "EAN", which the EAN column already has, returns
            // true; the next line then clears the price column's name with an empty string.
            Assert.IsTrue(n.SetChampNewTypeColonne((Element)Ligne(arbre, "5118", "12.50").data[3].donnee, "EAN"), "nom déjà pris");
            n.SetChampNewTypeColonne((Element)Ligne(arbre, "5118", "12.50").data[3].donnee, "");
            // The name was set on the quantity row with value 5, yet it shows on the row with
            // value 3, because the name belongs to the column.
            Assert.AreEqual("QTE", Ligne(arbre, "6060", "3").data[2].donnee, "le nom vaut pour la colonne, à chaque ligne");
            // CalculListCSV fills the order list with one entry for each of the five checked
            // columns.
            c.CalculListCSV(csv, ordre, true);
            Assert.AreEqual(5, ordre.Items.Count);
            // la quantité avant le code EAN, comme par les boutons de BrowseOrdre
            c.SerOrdre(csv, ordre, (string)ordre.Items[3].data[ordre.Columns.Count].donnee, 2);

            NextGen relu = new NextGen("ORDERS", true);
            // The saved layout XML is loaded into a new NextGen, and a second builder then
            // rebuilds the tree from it.
            relu.LoadParamXml(n.SaveParamXml());
            BListViewItemCollection arbre2;
            ConstructionEDI c2 = Construction(relu, out arbre2);
            Assert.AreEqual("QTE", arbre2.Select(i => i.data[2].donnee).OfType<string>().FirstOrDefault(s => s == "QTE"));
            BListView csv2 = new BListView();
            c2.CalculListCSV(csv2, new BrowseOrdre(), true);
            string[] apercu = Apercu(csv2);
            // The second builder is given a fresh BrowseOrdre, so the reordering must come from
            // the reloaded layout itself.
            Assert.AreEqual(5, apercu.Length, "deux lignes d'en-têtes de colonnes et trois lignes de données");
            // The header segment fills the first two data columns and leaves the third empty. Each
            // order line fills the quantity, EAN and price columns, so the segment levels share
            // the same columns.
            CollectionAssert.AreEqual(new[] { "ENTETE;CDE123;20261210;", "LIGNE;5;3000000000011;12.50", "LIGNE;3;3000000000028;12.50" }, apercu.Skip(2).ToArray());
            // The second row holds the column captions, with the quantity column first after the
            // reordering.
            StringAssert.StartsWith(apercu[1], "Tag de lignes;6060 - 21 :  Quantité - Quantité commandée;7140 - EN");
        }
    }
}
