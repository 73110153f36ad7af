/*
 * Runs an EDI export as a cron task. It builds a ParamExportEdi from the task context and the
 * configuration, and picks an exporter from TypeExportEdit. It runs that exporter to fill matching
 * lists of file paths and file names, then writes an audit entry per file. Delivery takes one of
 * two paths: with MessageEdi set and an email protocol, each file goes out as its own plain-text
 * mail; otherwise the non-empty files go out as attachments of one HTML mail through SendFiles.
 * For the two ZALTAZO types it then queues flag updates per store to the replicator. Any exception
 * is written to the log, and errors or warnings mark the run as failed.
 */
using System;
using System.IO;
using TemplateObjet;
using RepCommon;
using static RepCommon.Constantes;
using RepGestionBase;

using RepGestionBase.Replication;
using RepGestionSQL;
using mellaNia.Utilitaire;
using ralrifen_Systeme;
using ralrifen_Systeme.Utilitaire;
using mellaNia.ExportationEDI;
using RepMetier.SpecificCompany;
using LoadResources;
using ralrifen_GestionStock.Metier.Gestion;
using mellaNia.Metier.Constantes;
using System.Collections.Generic;
using static TemplateObjet.API.SUlog;
using ralrifen_Systeme.IMail;
using System.Text;
using System.Data.SqlClient;

namespace mellaNia.TacheCron
{
    public class TacheCronExportEDI : CronTacheWithArgs<CronArgsExportEDI>
    {
        /// <summary>
        /// The result is reset to success first and only set back to error from the log state at
        /// the end.
        /// </summary>
        protected override void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
        {
            OutArgs.IsError = false;
            ParamExportEdi paramEdt = new ParamExportEdi();
            paramEdt.CronArgsExportEDI = _Configuration;
            paramEdt.CronTraitment = ctx.ProgressTraitment;
            paramEdt.RepEnvironment = ctx.RepEnvironment;
            paramEdt.SqlConnection = ctx.SqlConnection;
            // The replicator helper shares the context's progress, connection and environment, so
            // its writes use the same session.
            paramEdt.IEReplicateur = new IEReplicateur(ctx.ProgressTraitment, ctx.SqlConnection, ctx.RepEnvironment, "");

            SansBuffer = _Configuration.SansBuffer;
            // Everything below runs inside this log scope, so ctx.Logs gathers the messages that
            // decide OutArgs.IsError.
            using (ctx.UseLog("Exportation", true, true, false, false))
            {
                // Attached before the exporter runs, so exceptions written through IEReplicateur
                // land in this same log.
                paramEdt.IEReplicateur.SetLog(ctx.Logs);
                ctx.Logs.Info("Exportation EDI automatique".StringFormat());

                // The exporter fills these two lists in parallel: pathFiles[i] is the full path of
                // the file named nameFiles[i], and the email branch relies on that index match.
                List<string> pathFiles = new List<string>();
                List<string> nameFiles = new List<string>();

                try
                {
                    ExportateurEDI exportateurEdi = null;
                    // Each case gives the same parameters and LastExecutionWithoutError to a
                    // different exporter class.
                    switch (_Configuration.TypeExportEdit)
                    {
                        case TypeExportEdit.Invrpt_35:
                            exportateurEdi = new ExportateurInvrpt35(paramEdt, this.LastExecutionWithoutError);
                            break;
                        case TypeExportEdit.Invrpt_35_Stock:
                            exportateurEdi = new ExportateurInvrpt35_stock(paramEdt, this.LastExecutionWithoutError);
                            break;
                        case TypeExportEdit.Invrpt_35VFEurope:
                            exportateurEdi = new ExportateurInvrpt35VFEurope(paramEdt, this.LastExecutionWithoutError);
                            break;
                        case TypeExportEdit.Invrpt_35Bestseller:
                            exportateurEdi = new ExportateurInvrpt35Bestseller(paramEdt, this.LastExecutionWithoutError);
                            break;
                        case TypeExportEdit.Invrpt_35Bestseller2010:
                            exportateurEdi = new ExportateurInvrpt35Bestseller2010(paramEdt, this.LastExecutionWithoutError);
                            break;
                        case TypeExportEdit.Slsrpt:
                            exportateurEdi = new ExporteurSlsrpt(paramEdt, this.LastExecutionWithoutError);
                            break;
                        case TypeExportEdit.Slsrpt_35Bestseller2010:
                            exportateurEdi = new ExporteurSlsrptBestseller2010(paramEdt, this.LastExecutionWithoutError);
                            break;
                        case TypeExportEdit.Slsrpt_35Steetone:
                            exportateurEdi = new ExporteurSlsrptSteetone(paramEdt, this.LastExecutionWithoutError);
                            break;
                        case TypeExportEdit.SlsrptVFEurope:
                            exportateurEdi = new ExporteurSlsrptVFEurope(paramEdt, this.LastExecutionWithoutError);
                            break;
                        case TypeExportEdit.SlsrptZALTAZO:
                            exportateurEdi = new ExporteurSlsrpZALTAZO(paramEdt, this.LastExecutionWithoutError);
                            break;
                        case TypeExportEdit.RecadvZALTAZO:
                            exportateurEdi = new ExporteurRecadvZALTAZO(paramEdt, this.LastExecutionWithoutError);
                            break;
                        case TypeExportEdit.SlsrptEsprit:
                            exportateurEdi = new ExporteurSlsrptEsprit(paramEdt, this.LastExecutionWithoutError);
                            break;
                        case TypeExportEdit.Invrpt_35Esprit:
                            exportateurEdi = new ExportateurInvrpt35Esprit(paramEdt, this.LastExecutionWithoutError);
                            break;
                    }
                    // Set before Export so the exporter knows whether to write line breaks.
                    exportateurEdi.RetourAlaLigne = _Configuration.RetourAlaLigne;

                    exportateurEdi.Export(ctx, pathFiles, nameFiles);
                    foreach (string file in nameFiles)
                    {
                        ctx.Logs.NF525.Audit110_ExportationDonnees(string.Format("Exportation : {0} dans le fichier : {1}", _Configuration.TypeExportEdit.ReturnDescription(), file));
                    }

                    // IndexOf(...) == 0 means the protocol starts with "email", so "email" or
                    // "emailx" take this branch while "ftp" does not.
                    if (_Configuration.MessageEdi && _Configuration.URL.Protocol.IndexOf("email") == 0)
                    {
                        String TempDir = ctx.TmpExePath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + "update-" + NoTache;
                        Directory.CreateDirectory(TempDir);
                        for (int i = 0; i < pathFiles.Count; i++)
                        {
                            // Empty paths are skipped, but nameFiles keeps the same index, so
                            // names stay aligned.
                            if (pathFiles[i] != "")
                            {
                                // File.Copy without overwrite throws if the target exists, so any
                                // old copy is removed first; a failed delete is ignored.
                                try { File.Delete(TempDir + Path.DirectorySeparatorChar + nameFiles[i]); }
                                catch { }
                                string CheminSource = pathFiles[i];
                                File.Copy(CheminSource, TempDir + Path.DirectorySeparatorChar + nameFiles[i]);
                                // Checked between copies so a cancel request stops the loop.
                                ctx.ProgressTraitment.CancelCheck();
                            }
                        }

                        // Lists the whole folder, so any file already in it is mailed along with
                        // the new copies.
                        string[] files = Directory.GetFiles(TempDir);
                        ctx.ProgressTraitment.CancelCheck();
                        for (int i = 0; i < files.Length; i++)
                        {
                            // Empty files are audited and skipped; they are not mailed and not
                            // deleted, so they stay in the folder.
                            if (new FileInfo(files[i]).Length <= 0l)
                            {
                                ctx.Logs.NF525.Audit110_ExportationDonnees(string.Format("Exportation : {0} dans le fichier : {1} est vide", _Configuration.TypeExportEdit.ReturnDescription(), files[i]));
                                continue;
                            }
                            UMessage mail = new UMessage();
                            mail.Encoding = Encoding.ASCII;
                            mail.BigBodyIsHTML = false;                            
                            mail.FTP_URL = _Configuration.URL;                           

                            // The file name is appended to the configured subject, e.g. "Stock"
                            // and "inv.txt" give "Stock inv.txt".
                            mail.Subject = _Configuration.EmailSubject + " " + new FileInfo(files[i]).Name;

                            // Several recipients are separated by ';' and trimmed, so "a; b"
                            // yields two recipients.
                            foreach (string toAddress in _Configuration.EmailAddress.Split(';'))
                            {
                                mail.AddRecipient(toAddress.Trim());
                            }

                            StringBuilder text = new StringBuilder();

                            StreamReader sr = new StreamReader(files[i]);
                            try
                            {
                                // With RetourAlaLigne each line keeps a line break; without it the
                                // lines are joined into one string with no separators.
                                while (sr.EndOfStream == false)
                                {
                                    if (_Configuration.RetourAlaLigne)
                                    {
                                        text.AppendLine(sr.ReadLine());
                                    }
                                    else
                                    {
                                        text.Append(sr.ReadLine());
                                    }
                                }
                            }
                            finally
                            {
                                // In finally so the file handle is released even if reading
                                // throws, before the file is deleted below.
                                sr.Close();
                            }

                            mail.BigBody = text.ToString();

                            mail.Send(ctx);
                            // Deleted only after sending; a failed delete is ignored and leaves
                            // the file in the folder.
                            try { File.Delete(files[i]); }
                            catch { }
                        }
                    }
                    else
                    {
                        // Counts non-empty files only; empty ones get the same "est vide" audit
                        // entry as in the email branch.
                        int nbFichiers = 0;
                        foreach (string file in pathFiles)
                        {
                            if (new FileInfo(file).Length <= 0l)
                            {
                                ctx.Logs.NF525.Audit110_ExportationDonnees(string.Format("Exportation : {0} dans le fichier : {1} est vide", _Configuration.TypeExportEdit.ReturnDescription(), file));
                                continue;
                            }
                            else
                            {
                                nbFichiers += 1;
                            }
                        }

                        StringBuilder body = new StringBuilder();
                        body.AppendLine("<p class=\"hello\">");
                        body.AppendLine("Bonjour,".Translate());
                        body.AppendLine("</p>");
                        body.AppendLine("<p>");
                        body.AppendLine("Vous recevez ce message car vous êtes marqué comme étant le destinataire d'une tâche automatisée {0} consistant à produire un export de données.".StringFormat(LoadPack.ProductName));
                        body.AppendLine("</p>");
                        body.AppendLine("<p>");
                        // The body wording depends on whether any non-empty file was produced.
                        if (nbFichiers > 0)
                        {
                        body.AppendLine("Cette exportation étant terminée, vous en trouverez, jointe à ce message électronique, une copie au format CSV.".Translate());
                        }
                        else
                        {
                            body.AppendLine("Cette exportation étant terminée, mais n'a produit aucune donnée exportable.".Translate());
                        }
                        body.AppendLine("</p>");
                        body.AppendLine("<p class=\"sign\">");
                        body.AppendLine("Le robot de tâches automatisées.".Translate());
                        body.AppendLine("</p>");

                        string subject = _Configuration.EmailSubject;
                        // An empty configured subject is replaced by a translated default.
                        if (subject == string.Empty)
                            subject = "Exportation de données EDI terminée".Translate();

                        // Mail goes out only if at least one file has content, but the full path
                        // and name arrays are passed, empty files included.
                        if (nbFichiers > 0)
                        {
                            SendFiles(ctx, _Configuration.URL, _Configuration.EmailAddress, NoProfil, "",
                                    subject, body.ToString(),
                                    pathFiles.ToArray(), nameFiles.ToArray(),
                                    true, false);
                        }

                    }

                    // Groups the update instructions by store number, so each store gets one
                    // replicator job.
                    Dictionary<long, Instructions> dicIns = new Dictionary<long, Instructions>();
                    switch (_Configuration.TypeExportEdit)
                    {
                        case TypeExportEdit.SlsrptZALTAZO:
                            // The cast matches the exporter built for this same TypeExportEdit;
                            // each entry sets flag = 1 on the entvte row keyed by No_Ent.
                            foreach (KeyValuePair<long, ExporteurRecadvZALTAZO.InfoReplique> item in ((ExporteurSlsrpZALTAZO)exportateurEdi).HEntVte)
                            {
                                if (!dicIns.ContainsKey(item.Value.No_Magasin)) { dicIns.Add(item.Value.No_Magasin, new Instructions()); }
                                dicIns[item.Value.No_Magasin].Add(new RepGestionBase.Replication.InsUpdateMagic("entvte", new Field("flag", 1), item.Value.No_Ent.ToString()));
                            }
                            break;
                        case TypeExportEdit.RecadvZALTAZO:
                            foreach (KeyValuePair<long, ExporteurRecadvZALTAZO.InfoReplique> item in ((ExporteurRecadvZALTAZO)exportateurEdi).HEntCde)
                            {
                                if (!dicIns.ContainsKey(item.Value.No_Magasin)) { dicIns.Add(item.Value.No_Magasin, new Instructions()); }
                                // Same pattern for entcde, setting flag2 = 1 instead.
                                dicIns[item.Value.No_Magasin].Add(new RepGestionBase.Replication.InsUpdateMagic("entcde", new Field("flag2", 1), item.Value.No_Ent.ToString()));
                            }
                            break;
                    }
                    if (dicIns.Count > 0)
                    {
                        foreach (KeyValuePair<long, Instructions> item in dicIns)
                        {
                            // One job per store, with the store number as the only target.
                            ctx.SendToReplicateur(item.Value, RepPriorities.Systemes, JobTypes.ReferenceFormat, new string[] { item.Key.ToString() }, false, false);
                        }
                    }

                }
                catch (Exception exp)
                {
                    // Exceptions from export, delivery or replication are logged rather than
                    // rethrown, so the log check and message below still run.
                    paramEdt.IEReplicateur.WriteException(exp);
                }

                // Warnings count as failure too, not only errors.
                if (ctx.Logs.HasErrors || ctx.Logs.HasWarning)
                {
                    OutArgs.IsError = true;
                }

                ctx.Logs.Info("Fin du traitement".StringFormat());
                // Appends a link to this run's log to the task message.
                OutArgs.Message += TemplateObjet.API.SUlogInfo.GetLien(ctx.Logs);
            }

        }
    }
}
