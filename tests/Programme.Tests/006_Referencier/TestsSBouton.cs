/*
 * Checks that the "?" button of an SBouton opens FArrondi on the option's rounding rule (step
 * 0.10). The test replaces the rule with a step of 0.5 rounding upward and accepts the dialog.
 * DataChanged must then have fired, and the InfoParam must now hold the new rule.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using mellaNia.Common;
using Parametrage.Controls;
using Referencier.Objects;
using Referencier.Parametrages;
using TemplateObjet.ParamsControl.TypeParametre;

namespace Programme.Tests.Referencier
{
    /// <summary>
    /// Le bouton « ? » d'une option du référencier : la règle d'arrondi changée dans FArrondi revient dans l'option
    /// </summary>
    [TestClass]
    public class TestsSBouton
    {
        [TestMethod]
        public void Arrondi_ChangeDansFArrondi_RevientDansLOption()
        {
            InfoParam option = new InfoParam(TImp.Modele, OptionImportion.PrixHT_PrixVTTC) { Donnee = new Arrondi { Pas = 0.10m } };
            // The button's data is an object array whose first element is the option it edits.
            SBouton bouton = new SBouton { Donnee = new object[] { option } };
            bool change = false;
            bouton.DataChanged += (s, e) => change = true;
            using (Form editeur = new Form())
            {
                editeur.Controls.Add(bouton);
                editeur.Show();
                // un clic (PerformClick ne clique pas un bouton qui ne prend pas le focus)
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bouton.BoutonSansFocus, new object[] { EventArgs.Empty });
                // Single requires exactly one FArrondi open, the one that click opened.
                FArrondi f = Application.OpenForms.OfType<FArrondi>().Single();
                Assert.AreEqual(0.10m, f.Controls.OfType<ControlArrondi>().Single().Arrondi.Pas);
                f.Controls.OfType<ControlArrondi>().Single().Arrondi = new Arrondi { Pas = 0.5m, Type = Arrondi.TypeArrondi.Superieur };
                ((Button)f.AcceptButton).PerformClick();
            }
            Assert.IsTrue(change);
            Arrondi a = (Arrondi)option.Donnee;
            Assert.AreEqual(0.5m, a.Pas);
            // With a step of 0.5 rounding upward, 29.12 goes to the next multiple, 29.5.
            Assert.AreEqual(29.5m, a.Round(29.12m));
        }
    }
}
