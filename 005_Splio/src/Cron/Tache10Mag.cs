/*
 * Realigns each customer family's store (familleclient.no_magasin) with the configured store where
 * its members made all of their ten most recent non-cancelled purchases, looking only at sales
 * from the last three years. Run first picks a change cutoff from the last run without error. One
 * SQL query then selects the families to move, limited to families whose member or card rows
 * changed after that cutoff and that are not in quarantine. Each selected family becomes one
 * update instruction, and the whole batch is sent to the replicator in one call. Any exception is
 * reported through OutArgs instead of being thrown.
 */
using ralrifen_Systeme.Utilitaire;
using RepCommon;
using RepGestionBase;
using RepGestionBase.LinqExtension;
using RepGestionBase.Replication;
using RepGestionSQL;
using System;
using System.Linq;


namespace lansaVex
{
    public class Tache10Mag : CronTacheWithArgs<CronArgs10Mag>
    {
        public Tache10Mag() : base()
        {
        }

        protected override void Run(ContexteReplicateur ctx, CronTache.CronTacheRunOutArgs OutArgs)
        {
            // Only sale lines dated after this point count toward a family's latest ten purchases,
            // so older sales never decide the store.
            DateTime RefDate = DateTime.Now.AddYears(-3);
            DateTime d = this.LastExecutionWithoutErrorBase;
            // d is the change cutoff, compared with t_lastmodif on membre and carte. When it is
            // not reset to three years, the one-day step back makes this run overlap the end of
            // the previous one.
            if (_Configuration.SynchroTotal > d)
            {
                // Si la date de la dernière execution est sauvegardée alors que la synhro est au moins plus haute, on la remet à 3 ans
                d = DateTime.Now.AddYears(-3);
            }
            else
            {
                d = d.AddDays(-1);
            }

            OutArgs.IsError = false;
            try
            {
                Instructions ins = new Instructions();
                // The subquery takes a family's ten latest sale lines in the configured stores and
                // returns a store only if all ten fall in it (count > 9). For example, 10 lines in
                // store 5 return 5, so a family recorded under store 3 is selected. With 9 lines
                // in store 5 and 1 in store 7 no group qualifies, and the NULL comparison drops
                // the family.
                ctx.SQLReader(
                $@"select distinct fc.no_familleclient, (SELECT no_magasin 
FROM (
SELECT e.no_magasin FROM carte as c 
LEFT JOIN membre as mm USING(no_membre)
LEFT JOIN ligvte as l USING(no_carte)
LEFT JOIN entvte as e USING(no_entvte)
WHERE mm.no_familleclient = fc.no_familleclient and e.no_magasin In({StringSQL.GenerationIN(_Configuration.Magasins)}) and not l.annulation  and e.date_vte > '{StringSQL.FormatSQLDateTime(RefDate)}'    
ORDER BY date_vte desc, no_ligvte desc
LIMIT 10) as v
GROUP BY no_magasin 
 HAVING count(*) > 9
) 
FROM membre as m 
LEFT JOIN familleclient as fc USING(no_familleclient) 
LEFT JOIN carte as ca USING(no_membre)
WHERE (SELECT no_magasin  as cpt
FROM (
SELECT e.no_magasin FROM carte as c 
LEFT JOIN membre as mm USING(no_membre)
LEFT JOIN ligvte as l USING(no_carte)
LEFT JOIN entvte as e USING(no_entvte)
WHERE mm.no_familleclient = fc.no_familleclient and e.no_magasin In({StringSQL.GenerationIN(_Configuration.Magasins)}) and not l.annulation and e.date_vte > '{StringSQL.FormatSQLDateTime(RefDate)}'  
ORDER BY date_vte desc, no_ligvte desc
LIMIT 10) as v
GROUP BY no_magasin 
 HAVING count(*) > 9
) != fc.no_magasin and (ca.t_lastmodif > '{StringSQL.FormatSQLDateTime(d)}' or m.t_lastmodif > '{StringSQL.FormatSQLDateTime(d)}') and m.quarantaine = 0 and ca.quarantaine = 0 ", (data) =>
                    {
                        // Column 0 is the family number, which keys the update. Column 1 is the
                        // store found by the subquery, written into no_magasin.
                        ins.Add(new InsUpdateMagic("familleclient", new Field[] { new Field("no_magasin", data.DataReader.GetInt64(1)) }, data.DataReader.GetInt64(0)));
                    });
                ctx.Logs.Info("Nombre de familles clients à mettre à jour : {0} ", ins.Count);
                ctx.SendToReplicateur(100, ins, Constantes.RepPriorities.normale, Constantes.JobTypes.JOB_REPLIC_TASK, null, false);
            }
            catch (Exception e)
            {
                // A failed query or send leaves nothing to replicate from this run, and the
                // exception text becomes the run message.
                OutArgs.IsError = true;
                OutArgs.Message = e.Message;
            }
        }
    }
}
