using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Npgsql;
using ralrifen_GestionStock.Metier;
using RepCommon;
using RepGestionBase;
using TemplateObjet;

namespace Programme.Tests.mellaNia
{
    [TestClass]
    public class TestsObjetsModele
    {
        [TestMethod]
        public void ModeleEcrit()
        {
            using (NpgsqlConnection c = global::Programme.Programme.NouvelleConnexion())
            {
                ContexteMetier ctx = new ContexteMetier(c, new ProgressTraitment());
                MetierGrilleTaille g = new MetierGrilleTaille(ctx.UserParams);
                g.SetGrilleTailleLibelle("G1");
                g.CompleteGrille(ctx, new List<string> { "s", "m" }, null);
                long nog = g.GetGrilleTailleNoGrilleTaille();
                List<long> tailles = ctx.SqlList<long>("SELECT no_libtaille FROM libtaille WHERE no_grille_taille = {0} ORDER BY ordre", nog);
                MetierModele m = new MetierModele();
                MetierModele.CritMod cm = m.GetCritMod(m.AddCritMod());
                m.SetModeleCode_Modele("TST1");
                m.SetModeleGrilleTaille(nog);
                cm.SetNiveau(1, null, "Rouge");
                m.SetModeleLongueur(10, UniteMettre.CM);
                cm.AddArticle(ctx, 1, tailles[0], 1, 2, 3, 4)["qsm"] = 5;
                MetierGencod gc = m.AddGencod(ctx, true, true, TTypeDeCode.Feed);
                gc.AddGencod(cm, tailles[0], "4006381333931");
                ctx.Transaction(true);
                m.Sauvegarde(ctx, true);
                ctx.Commit();
                Console.WriteLine(cm.No_CritMod + " " + m.GetModeleNoModele());
                Assert.AreEqual(1L, ctx.SqlGet<long>("SELECT count(*) FROM critcode WHERE no_critmod = {0}", cm.No_CritMod));
                MetierModele m2 = MetierModele.LoadFromCritMod(ctx, cm.No_CritMod.Value, null);
                MetierModele.CritMod cm2 = m2.GetCritMod(cm.No_CritMod.Value);
                m2.SetModeleLibelle("nouveau");
                cm2.AddArticle(ctx, 1, tailles[0], 1, 2, 9, 4);
                MetierGencod gc2 = m2.AddGencod(ctx, true, true, TTypeDeCode.Feed);
                Assert.IsNotNull(gc2.AddGencod(cm2, tailles[0], "4006381333931").No_Code);
                gc2.AddGencod(cm2, tailles[1], "4006381333932");
                try { m2.Sauvegarde(ctx, true); Assert.Fail(); } catch (InvalidOperationException e) { Console.WriteLine(e.Message); }
                MetierDisponibilite d = MetierDisponibilite.LoadFromCritmod(ctx, cm.No_CritMod.Value, true);
                d.AddDispo(tailles[0], MetierDisponibilite.TypeDispo.Disponible, DateTime.Today, 3, (MetierDisponibilite.TypeDispo)(-1), null, null, true, "S");
                d.Sauvegarde(ctx, true);
            }
        }
    }
}
