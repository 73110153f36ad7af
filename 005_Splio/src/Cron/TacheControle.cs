/*
 * Checks members of the configured stores for duplicate data and acts on what it finds, and it may
 * only run on a TLR context. Three checks, each switched on by its own configuration flag, run in
 * this order. Members sharing an email are merged in pairs. Members sharing a phone number and the
 * same name are merged in pairs. Every other holder of a phone number that several members share
 * gets that number marked with a "?!" prefix. Each check appends either a report section or a
 * "none found" line to OutArgs.Message. Finding any duplicate marks the run as an error, so a run
 * only ends clean when nothing was found.
 */
using ralrifen_Systeme.Utilitaire;
using RepCommon;
using RepGestionBase;
using RepGestionBase.LinqExtension;
using RepGestionBase.Replication;
using RepGestionSQL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static RepCommon.Constantes;

namespace lansaVex
{
    public class TacheControle : CronTacheWithArgs<CronArgsControle>
    {
        DateTime RefDate = DateTime.MinValue;

        public TacheControle() : base()
        {
        }

        protected override void Run(ContexteReplicateur ctx, CronTache.CronTacheRunOutArgs OutArgs)
        {
            // The check stops here before touching the database, and the run is reported as an
            // error with its explanatory message.
            if (!ctx.IsTLR)
            {
                OutArgs.IsError = true;
                OutArgs.Message = "Tâche autorisée seulement sur TLR";
                return;
            }

            // RefDate is set to three years back when a full synchronisation is more recent than
            // the last run without error. Otherwise it is that run's time minus 15 minutes.
            RefDate = this.LastExecutionWithoutErrorBase;
            if (_Configuration.SynchroTotal > RefDate)
            {
                // Si la date de la dernière execution est sauvegardée alors que la synhro est au moins plus haute, on la remet à 3 ans
                RefDate = DateTime.Now.AddYears(-3);
            }
            else
            {
                RefDate = RefDate.AddMinutes(-15);
            }

            OutArgs.IsError = false;
            OutArgs.Message = "";
            // count is reset before each check and decides whether that check prints its heading
            // or its "none found" line. countg keeps adding up over all checks for the final error
            // decision.
            int count = 0; 
            int countg = 0;
            try
            {
                // The outer readers run on this separate connection, which is disposed at the end.
                // The member lookups, merges and replication calls made inside the callbacks use
                // ctx.
                using (ContexteMetier ctx2 = ctx.GetNewConnexion())
                {
                    StringBuilder sb = new StringBuilder();

                   if(_Configuration.Email)
                    {
                        // Each row is one email held by more than one non-quarantined member of
                        // the configured stores. Column 2 is a PostgreSQL array of member numbers,
                        // read back as long[].
                        ctx2.SQLReader($@"SELECT mail, count(*), array_agg(no_membre) as no_membres
FROM membre as m 
LEFT JOIN familleclient as fc USING(no_familleclient) 
WHERE mail != '' and fc.no_magasin IN ({StringSQL.GenerationIN(_Configuration.Magasins)}) and m.quarantaine = 0
GROUP BY mail HAVING count(*) > 1", (data) =>
                        {
                            count++; countg++;
                            if (count == 1)
                            {
                                sb.AppendLine("<b>Liste des emails en double :</b>");
                            }
                            // This reloads the grouped members ordered oldest-modified first, by
                            // t_lastmodif and then date_create, so the merge pairs follow that
                            // order.
                            List<long> listcli = ctx.SqlList<long>(
                            $@"SELECT no_membre FROM membre as m LEFT JOIN familleclient as fc USING(no_familleclient) WHERE no_membre in({String.Join(",", (long[])data.DataReader.GetValue(2))}) order by m.t_lastmodif, date_create");
                            // On fusionne avec le plus recent de l'autre.
                            for (int i = 0; i < listcli.Count - 1; i++)
                            {
                                // Neighbours are merged in sequence, so members [A, B, C] give the
                                // merges A+B and then B+C.
                                sb.AppendLine("Fusion " + data.DataReader.GetString(0) + " : " + listcli[i] + " et " + listcli[i + 1]);
                                // A failed merge is logged in the report and flags the run as an
                                // error, but the remaining pairs are still processed.
                                try
                                {
                                   ralrifen_Clients.MetierClient.FusionUnClient(ctx, listcli[i], listcli[i + 1]);
                                }
                                catch (Exception e)
                                {
                                    sb.AppendLine("Erreur : " + e.Message);
                                    OutArgs.IsError = true;
                                }
                            }
                        });

                        // The HTML-marked section is added only when at least one duplicate email
                        // was found.
                        if (count > 0)
                        {
                            OutArgs.Message += sb.ToString();
                        }
                        else
                        {
                            OutArgs.Message += "Aucun email en double\n";
                        }

                    }

                    if(_Configuration.TelNom)
                    {
                        sb = new StringBuilder();
                        count = 0;
                        // Numbers from tel1 and tel2 are stacked with UNION ALL, so a number found
                        // in either column counts. Numbers already marked with "?!" are left out,
                        // and grouping also on nom and prenom restricts matches to members with
                        // the same name.
                        ctx2.SQLReader($@"SELECT tel, count(*), array_agg(no_membre) as no_membres
FROM (SELECT tel1 as tel,no_membre, nom, prenom FROM membre as m 
LEFT JOIN familleclient as fc USING(no_familleclient) 
WHERE tel1 != '' and fc.no_magasin IN ({StringSQL.GenerationIN(_Configuration.Magasins)}) and m.quarantaine = 0 and position('?!' in tel1) = 0
UNION ALL
SELECT tel2 as tel, no_membre, nom, prenom  FROM membre as m
LEFT JOIN familleclient as fc USING(no_familleclient) 
WHERE tel2 != '' and fc.no_magasin IN ({StringSQL.GenerationIN(_Configuration.Magasins)}) and m.quarantaine = 0 and position('?!' in tel2) = 0) as t 
GROUP BY tel, nom, prenom  HAVING count(*) > 1", (data) =>
                        {
                            count++; countg++;
                            if (count == 1)
                            {
                                sb.AppendLine("<b>Liste des téléphones en double d'un même client (nom, prénom) :</b>");
                            }
                            List<long> listcli = ctx.SqlList<long>(
                            $@"SELECT no_membre FROM membre as m LEFT JOIN familleclient as fc USING(no_familleclient) WHERE no_membre in({String.Join(",", (long[])data.DataReader.GetValue(2))}) order by m.t_lastmodif, date_create");
                            // On fusionne avec le plus recent de l'autre.
                            for (int i = 0; i < listcli.Count - 1; i++)
                            {
                                // The merging works the same way as the email check, with column 0
                                // now holding the shared phone number.
                                sb.AppendLine("Fusion " + data.DataReader.GetString(0) + " : " + listcli[i] + " et " + listcli[i + 1]);
                                try
                                {
                                   ralrifen_Clients.MetierClient.FusionUnClient(ctx, listcli[i], listcli[i + 1]);
                                }
                                catch(Exception e)
                                {
                                    sb.AppendLine("Erreur : " + e.Message);
                                    OutArgs.IsError = true;
                                }
                            }
                        });
                        if (count > 0)
                        {
                            OutArgs.Message += sb.ToString();
                        }
                        else
                        {
                            OutArgs.Message += "Aucun téléphone en double  d'un même client (nom, prénom)\n";
                        }
                    }

                    if(_Configuration.TelInvalide)
                    {
                        sb = new StringBuilder();
                        count = 0;
                        // This check groups by phone number alone, so members with different names
                        // who share a number are also reported here.
                        ctx2.SQLReader($@"SELECT tel, count(*), array_agg(no_membre) as no_membres
FROM (SELECT tel1 as tel,no_membre FROM membre as m 
LEFT JOIN familleclient as fc USING(no_familleclient) 
WHERE tel1 != '' and fc.no_magasin IN ({StringSQL.GenerationIN(_Configuration.Magasins)}) and m.quarantaine = 0 and position('?!' in tel1) = 0
UNION ALL
SELECT tel2 as tel, no_membre  FROM membre as m
LEFT JOIN familleclient as fc USING(no_familleclient) 
WHERE tel2 != '' and fc.no_magasin IN ({StringSQL.GenerationIN(_Configuration.Magasins)}) and m.quarantaine = 0 and position('?!' in tel2) = 0) as t 
GROUP BY tel  HAVING count(*) > 1", (data) =>
                        {
                            count++; countg++;
                            if (count == 1)
                            {
                                sb.AppendLine("<b>Liste des téléphones en double : </b>");
                            }
                            List<long> listcli = ctx.SqlList<long>(
                            $@"SELECT no_membre FROM membre as m LEFT JOIN familleclient as fc USING(no_familleclient)  WHERE no_membre in({String.Join(",", (long[])data.DataReader.GetValue(2))}) order by m.t_lastmodif, date_create");
                            // The loop stops before the last member, so the most recently modified
                            // holder keeps the number and every earlier holder is invalidated.
                            for (int i = 0; i < listcli.Count - 1; i++)
                            {
                                sb.AppendLine("Invalidation " + data.DataReader.GetString(0) + " : " + listcli[i]);
                                // The update prefixes tel1 with "?!" only where tel1 still equals
                                // the shared number for this member. Single quotes are doubled so
                                // the number stays a valid SQL literal, and the prefix keeps it
                                // out of later phone checks.
                                var udpDel = new InsUpdateConditionMagic("membre", new Field[] { new Field("tel1", "?!" + data.DataReader.GetString(0)) }, "tel1 = '" + data.DataReader.GetString(0).Replace("'", "''") + "' and membre.no_membre = {0}", new Field[] { new Field("no_membre", listcli[i]) });
                                udpDel.Erreur = false;
                                ctx.SendToReplicateur(udpDel, RepPriorities.normale, JobTypes.JOB_REPLIC_TASK, null, false);

                                // The same update is sent separately for tel2, because the shared
                                // number may sit in either column, and each condition matches only
                                // the column that holds it.
                                udpDel = new InsUpdateConditionMagic("membre", new Field[] { new Field("tel2", "?!" + data.DataReader.GetString(0)) }, "tel2 = '" + data.DataReader.GetString(0).Replace("'", "''") + "' and membre.no_membre = {0}", new Field[] { new Field("no_membre", listcli[i]) });
                                udpDel.Erreur = false;
                                ctx.SendToReplicateur(udpDel, RepPriorities.normale, JobTypes.JOB_REPLIC_TASK, null, false);
                            }
                        });
                        if (count > 0)
                        {
                            OutArgs.Message += sb.ToString();
                        }
                        else
                        {
                            OutArgs.Message += "Aucun téléphone en double\n";
                        }
                    }

                    // Finding any duplicate in any check marks the run as an error, even when
                    // every merge and invalidation succeeded.
                    if(countg > 0)
                    {
                        OutArgs.IsError = true;
                    }

                }
            }
            catch (Exception e)
            {
                // An exception adds its text after whatever the checks had already reported, so
                // earlier sections are kept.
                OutArgs.IsError = true;
                OutArgs.Message += e.Message;
            }

        }
    }
}
