/*
 * Runs a scheduled export that pushes stores, contacts (members), orders (sale lines) and products
 * to the remote API wrapped by SplioUIAPI. When JSONvsCSV is set, it instead writes contacts,
 * orders, order items and products to CSV files and mails them. Before the contact pass, it also
 * reads blacklist files from FTP or a folder and deletes the matching opt-in links. Each pass
 * resumes from a watermark kept in internaldatas. That watermark is a timestamp, plus a row id for
 * contacts and sales, so the queries can page by (time, id). The shared field execute carries the
 * current position between the row callbacks, the stop handlers and the file names.
 */
using LoadResources;
using NetworkLayer.Comm;
using NetworkLayer.Utilitaires;
using mellaNia.Utilitaire;
using ralrifen_Systeme.Utilitaire;
using RepCommon;
using static RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using TemplateObjet;
using TemplateObjet.API;
using static TemplateObjet.ProgressTraitment;
using static NetworkLayer.Comm.VNWLicence;
using static ralrifen_Systeme.Utilitaire.CronTache;

namespace lansaVex
{
    /// <summary>
    /// Scheduled task whose settings come from the inherited _Configuration (CronArgsSplioAPI). Run
    /// is the only entry point; the private helpers below build field lists, flush orders and mail
    /// the CSV files.
    /// </summary>
    public class TacheSplioAPI : CronTacheWithArgs<CronArgsSplioAPI>
    {
        /// <summary>
        /// Position of the pass in progress. Each pass first sets it to the current UTC time, then
        /// each streamed row overwrites it with that row's change time. The value is saved as the
        /// pass watermark, and GetNameFile also stamps file names with it, so its value at the
        /// moment of a call matters.
        /// </summary>
        DateTime execute;
        DateTime _Datedeb;

        /// <summary>
        /// Rollover threshold for every CSV file. Counters start at 1 and are incremented before
        /// each row, and a file is rolled once the counter exceeds 190000. So the first file gets
        /// 189999 data rows and each later file 190000.
        /// </summary>
        private int limitLine = 190000;

        /// <summary>
        /// Private exception used as a stop signal. Each pass catches it, saves its current
        /// watermark, then throws a new one. The outermost handler logs it as an ordinary stop
        /// instead of an error.
        /// </summary>
        class finexec : Exception { }

        public TacheSplioAPI()
        { }


        /// <summary>
        /// Phases run in a fixed order: read or seed the watermarks, send the seed inserts, get a
        /// token, sync stores, apply blacklist files, delete contacts, export contacts, mail the
        /// contact files, export sales and products, then mail those files. A failure in one phase
        /// skips all later phases. OutArgs.IsError is set only when an exception reaches the last
        /// handler and carries no stop signal.
        /// </summary>
        protected override void Run(ContexteReplicateur ctx, CronTache.CronTacheRunOutArgs OutArgs)
        {
            // Cut-off for re-downloading FTP files when NonReTelechargement is set. It is three
            // days before the last error-free run, or MinValue when there has never been one, so
            // every file then qualifies. For example, a last good run on the 10th accepts files
            // dated from the 7th.
            DateTime debexecution = this.LastExecutionWithoutError == DateTime.MinValue ? DateTime.MinValue : this.LastExecutionWithoutError.AddDays(-3);
            _Datedeb = DateTime.UtcNow;
            // listTemp and listName are parallel lists: the temp file path at index i is attached
            // under the name at index i. Postfile consumes both lists and clears them.
            List<string> listTemp = new List<string>();
            List<string> listName = new List<string>();

            // Filled during contact deletion with members whose mapping changed. Their orders are
            // deleted remotely, and the sales query adds an OR clause that selects all their sale
            // lines again, whatever the watermark.
            List<string> listclientventeAReposter = new List<string>();

            // CSV mode forces catch-up mode off on the shared configuration object. So a CSV run
            // never resets the contact watermarks, and it always reaches the sales pass.
            if (_Configuration.JSONvsCSV)
            {
                _Configuration.MiseANiveauClient = false;
            }


            OutArgs.IsError = false;

            using (LogSwitch log = ctx.UseLog("Splio API", true))
            {
                try
                {
                    // Collects the inserts that create missing watermark rows. They are sent in
                    // one batch before any pass, because every later watermark write is an UPDATE
                    // that assumes the row exists.
                    Instructions cmd = new Instructions();


                    //Parcours magasins

                    string datemag = (string)ctx.SQLReader("SELECT data_value FROM internaldatas WHERE data_name = 'splio_datemagasin'");
                    // First run for stores: seeding 1900-01-01 makes every configured store count
                    // as changed, so all of them are sent.
                    if (datemag == null)
                    {
                        cmd.Add(new InstSQL("INSERT INTO internaldatas (data_name, data_value) values ('splio_datemagasin', '1900-01-01')"));
                        datemag = "1900-01-01";
                    }

                    // Parcours client
                    string datemembre = (string)ctx.SQLReader("SELECT data_value FROM internaldatas WHERE data_name = 'splio_datemembre'");
                    // A missing contact watermark, or catch-up mode, restarts the contact export
                    // four years back. The upsert overwrites an existing row, and the local
                    // variable is set the same way so this run already uses it.
                    if ((datemembre == null) || (_Configuration.MiseANiveauClient == true))
                    {
                        cmd.Add(new InstSQL(string.Format("INSERT INTO internaldatas (data_name, data_value) values ('splio_datemembre', '{0}') ON CONFLICT (data_name) DO UPDATE SET data_value = excluded.data_value", StringSQL.FormatSQLDate(DateTime.Now.AddYears(-4)))));
                        datemembre = StringSQL.FormatSQLDate(DateTime.Now.AddYears(-4));
                    }

                    // Row-id part of the contact keyset cursor. It is reset to 0 in the same cases
                    // as the date. Otherwise it is parsed, and Int64.Parse throws on a non-numeric
                    // value; this happens before the try that holds the catch handlers, so such an
                    // error leaves Run.
                    string no_membreStr = (string)ctx.SQLReader("SELECT data_value FROM internaldatas WHERE data_name = 'splio_membre'");
                    long no_membre = 0;
                    if ((no_membreStr == null) || (_Configuration.MiseANiveauClient == true))
                    {
                        cmd.Add(new InstSQL(string.Format("INSERT INTO internaldatas (data_name, data_value) values ('splio_membre', '0') ON CONFLICT (data_name) DO UPDATE SET data_value = '0'")));
                    }
                    else
                    {
                        no_membre = Int64.Parse(no_membreStr);
                    }

                    // Parcours vente

                    string datevente = (string)ctx.SQLReader("SELECT data_value FROM internaldatas WHERE data_name = 'splio_datevente'");
                    // The sales watermark defaults to four years back, like contacts, but it is
                    // never reset by catch-up mode.
                    if (datevente == null)
                    {
                        cmd.Add(new InstSQL(string.Format("INSERT INTO internaldatas (data_name, data_value) values ('splio_datevente', '{0}')", StringSQL.FormatSQLDate(DateTime.Now.AddYears(-4)))));
                        datevente = StringSQL.FormatSQLDate(DateTime.Now.AddYears(-4));
                    }

                    // Row-id part of the sales keyset cursor; it is kept as a string because it is
                    // written straight into SQL text.
                    string ligvte = (string)ctx.SQLReader("SELECT data_value FROM internaldatas WHERE data_name = 'splio_ligvte'");
                    if (ligvte == null)
                    {
                        cmd.Add(new InstSQL(string.Format("INSERT INTO internaldatas (data_name, data_value) values ('splio_ligvte', '0')")));
                        ligvte = "0";
                    }


                    // The batch is sent only when at least one watermark row was missing, and it
                    // is then cleared.
                    if (cmd.Count > 0)
                    {
                        ctx.SendToReplicateur(cmd, RepPriorities.medium, JobTypes.UPDATE, null);
                        cmd.Clear();
                    }

                    try
                    {
                        // Paired with RestaureOptimisation in the finally block below, so the
                        // setting is restored whatever way the passes end.
                        ctx.SetOptimisation();

                        // One client and one token serve every pass. If GetToken fails, control
                        // goes to the generic handler and the run is marked as an error.
                        SplioUIAPI splioui = new SplioUIAPI(_Configuration);
                        splioui.GetToken();

                        // The store watermark is taken before the store query. Stores edited while
                        // the pass runs are then picked up again on the next run instead of being
                        // lost.
                        execute = DateTime.UtcNow;

                        // One minute of overlap is subtracted. A watermark of 10:00:00 queries
                        // changes from 09:59:00, so stores touched near the boundary are sent
                        // twice rather than missed.
                        DateTime datemagasin = StringSQL.FromSQLDateTime(datemag).AddMinutes(-1);
                        ctx.Logs.Info("Date de référence : " + datemagasin.ToString());
                        try
                        {
                            ctx.Logs.Info("Mise à jour des magasins");

                            // Selects the configured stores whose own row or company row changed
                            // since the reference time. The opening hours are built from bit flags
                            // in jourouverture (1 = Sunday … 64 = Saturday). For example,
                            // jourouverture = 3 gives Sunday and Monday with their start-end hours
                            // and 'Fermé' for the other days. The column order must match the
                            // index reads below; ville and exterieur are selected twice on
                            // purpose.
                            ctx.SQLReader(string.Format(@"SELECT m.code_magasin, m.nom, m.ville, m.exterieur, m.adresse1, m.adresse2, m.adresse3, m.code_postal, m.ville, p.pays, m.exterieur, m.longitude, m.latitude, m.mail1, m.tel1, m.quarantaine,
'Dimanche : ' || CASE WHEN (m.jourouverture & 1) = 0 THEN 'Fermé' ELSE COALESCE(m.dimanche_hd, '') || '-' ||  COALESCE(m.dimanche_hf, '') END
|| ', Lundi : ' || CASE WHEN (m.jourouverture & 2) = 0 THEN 'Fermé' ELSE COALESCE(m.lundi_hd, '') || '-' ||  COALESCE(m.lundi_hf, '') END
|| ', Mardi : ' || CASE WHEN (m.jourouverture & 4) = 0 THEN 'Fermé' ELSE COALESCE(m.mardi_hd, '') || '-' ||  COALESCE(m.mardi_hf, '') END
|| ', Mercredi : ' || CASE WHEN (m.jourouverture & 8) = 0 THEN 'Fermé' ELSE COALESCE(m.mercredi_hd, '') || '-' ||  COALESCE(m.mercredi_hf, '') END
|| ', Jeudi : ' || CASE WHEN (m.jourouverture & 16) = 0 THEN 'Fermé' ELSE COALESCE(m.jeudi_hd, '') || '-' ||  COALESCE(m.jeudi_hf, '') END
|| ', Vendredi : ' || CASE WHEN (m.jourouverture & 32) = 0 THEN 'Fermé' ELSE COALESCE(m.vendredi_hd, '') || '-' ||  COALESCE(m.vendredi_hf, '') END
|| ', Samedi : ' || CASE WHEN (m.jourouverture & 64) = 0 THEN 'Fermé' ELSE COALESCE(m.samedi_hd, '') || '-' ||  COALESCE(m.samedi_hf, '') END
 FROM magasin as m LEFT JOIN pays as p USING(no_pays) LEFT JOIN societe as s USING(no_societe) WHERE no_magasin in({0}) and (m.t_lastmodif >= '{1}' or s.t_lastmodif >= '{1}')", StringSQL.GenerationIN(_Configuration.ListMagasin), StringSQL.FormatSQLDateTime(datemagasin)), delegate (SQLReaderResult data)
                            {
                                // index walks the columns in SELECT order. Every read advances it,
                                // so a skipped read would shift every field after it.
                                int index = 0;
                                string matricule = data.DataReader.GetString(index++);


                                // The store is looked up by its code. If nothing comes back, a new
                                // object is created and the create flag decides which SetStore
                                // call is made.
                                SplioUIAPI.Store store = splioui.GetStore(matricule);
                                bool create = false;
                                if (store == null)
                                {
                                    store = new SplioUIAPI.Store();
                                    create = true;
                                }

                                store.external_id = matricule;
                                // The format string keeps only argument {1}, the store name. The
                                // three reads still run in argument order and advance index past
                                // nom and the first ville.
                                store.name = String.Format("{1}", matricule, data.DataReader.GetString(index++), data.DataReader.GetString(index++));
                                // The first exterieur column gives the type: true becomes
                                // "Internet", false "Physique". The second exterieur column, read
                                // a few lines below, sets store.online.
                                store.store_type = data.DataReader.GetBoolean(index++) ? "Internet" : "Physique";

                                Dictionary<string, SplioUIAPI.fields> dic = new Dictionary<string, SplioUIAPI.fields>();
                                AddFields(dic, "address1", data.DataReader.GetString(index++));
                                AddFields(dic, "address2", data.DataReader.GetString(index++));
                                AddFields(dic, "address3", data.DataReader.GetString(index++));
                                AddFields(dic, "postal_code", data.DataReader.GetString(index++).Trim());
                                AddFields(dic, "city", data.DataReader.GetString(index++));
                                AddFields(dic, "country", data.DataReader.GetString(index++));
                                store.online = data.DataReader.GetBoolean(index++);
                                AddFields(dic, "longitude", data.DataReader.GetString(index++));
                                AddFields(dic, "latitude", data.DataReader.GetString(index++));
                                AddFields(dic, "email", data.DataReader.GetString(index++));
                                AddFields(dic, "phone", data.DataReader.GetString(index++));
                                // quarantaine is inverted: a quarantined store is sent with active
                                // "false".
                                AddFields(dic, "active", data.DataReader.GetBoolean(index++) ? "false" : "true");
                                AddFields(dic, "hours", data.DataReader.GetString(index++));


                                List<SplioUIAPI.fields> srcchs = new List<SplioUIAPI.fields>();
                                srcchs.AddRange(dic.Values);
                                store.custom_fields = srcchs.ToArray();

                                // A null id creates the store; passing the code updates the
                                // existing remote store.
                                if (create)
                                {
                                    splioui.SetStore(store, null);
                                }
                                else
                                {
                                    splioui.SetStore(store, matricule);
                                }

                            });
                            // The store watermark is saved only after every row is sent. If
                            // another exception escapes, the watermark stays put and the stores
                            // are retried next run.
                            ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_datemagasin'", StringSQL.FormatSQLDateTime(execute))), RepPriorities.medium, JobTypes.UPDATE, null, false);
                        }
                        catch (finexec)
                        {
                            // On a stop signal the watermark is still saved before the signal is
                            // passed on, so stores already sent are not sent again.
                            ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_datemagasin'", StringSQL.FormatSQLDateTime(execute))), RepPriorities.medium, JobTypes.UPDATE, null, false);

                            throw new finexec();
                        }




                        // Parcours client

                        Dictionary<string, string> dicfichier = new Dictionary<string, string>();



                        // Working folder for the blacklist files. It is unique per licence and
                        // task number, and it is wiped and recreated each run so only this run's
                        // files are parsed.
                        string pathTRS = ctx.Daemon.Config.TmpExePath + "import-" + ctx.Daemon.Licence.Name + "-" + NoTache;

                        DirectoryInfo TRSFolder = null;
                        if (Directory.Exists(pathTRS))
                        {
                            // Create a new DirectoryInfo object.
                            TRSFolder = new DirectoryInfo(pathTRS);

                            ctx.Logs.Info(LoadResources.LoadPack.StringFormat("Suppression des fichiers temporaires dans le dossier {0}", pathTRS));
                            TemplateObjet.IOPlus.DeleteDossier(pathTRS);
                        }
                        TRSFolder = Directory.CreateDirectory(pathTRS);
                        ctx.Logs.Info(LoadResources.LoadPack.StringFormat("Création du dossier {0}", pathTRS));

                        // si on est en FTP
                        if (_Configuration.URL2.Host != "")
                        {
                            FtpClient f = new FtpClient(ctx.Daemon.Config.Proxy);
                            f.URL = _Configuration.URL2;

                            f.Login(ctx.ProgressTraitment);

                            try
                            {
                                // The pattern list is semicolon-separated and holds one entry.
                                // Each entry becomes an anchored regex with ? → (.) and * → (.*),
                                // so "*_blacklists_*" matches "x_blacklists_1.csv".
                                string[] str = "*_blacklists_*".Split(';');
                                foreach (string choix in str)
                                {
                                    FtpClient.InfoFileFTP[] fl = f.GetFileListAll(ctx.ProgressTraitment);
                                    Regex rx = new Regex(("^" + choix + "$").Replace("?", "(.)").Replace("*", "(.*)"));
                                    foreach (FtpClient.InfoFileFTP item in fl)
                                    {
                                        if (rx.IsMatch(item.Name))
                                        {
                                            // dicfichier removes duplicate names and records each
                                            // file for the deletion step. The name is added before
                                            // the download, so a file whose download fails (it is
                                            // only logged as a warning) still counts as fetched.
                                            if (dicfichier.ContainsKey(item.Name) == false)
                                            {
                                                // A file is downloaded when it is newer than the
                                                // cut-off, or whenever re-download suppression is
                                                // off.
                                                if ((item.Date >= debexecution) || (_Configuration.NonReTelechargement == false))
                                                {
                                                    dicfichier.Add(item.Name, "");
                                                    ctx.Logs.Info(LoadResources.LoadPack.StringFormat("Téléchargement du fichier : {0}", item.Name));
                                                    try
                                                    {
                                                        f.Download(ctx.ProgressTraitment, item.Name, pathTRS.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + item.Name);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        ctx.Logs.Warning(ex);
                                                    }
                                                }
                                                else
                                                {
                                                    ctx.Logs.Info(LoadResources.LoadPack.StringFormat("Déjà Téléchargement précédemment de : {0}", item.Name));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                // The FTP session is closed even if listing or matching throws.
                                f.Close();
                            }
                        }
                        else if (_Configuration.URL2.Path != "")  // sans source de listes noires, rien à lire
                        {
                            // The configured path is normalised in place, so the deletion step
                            // later reuses the same form.
                            _Configuration.URL2.Path = _Configuration.URL2.Path.Replace('/', Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);

                            string[] str = "*_blacklists_*".Split(';');
                            List<FileInfo> lstFile = new List<FileInfo>();
                            lstFile.AddRange(new DirectoryInfo(_Configuration.URL2.Path).GetFiles());
                            // Files are sorted by name so that copy and parse order does not
                            // depend on the file system.
                            lstFile.Sort(delegate (FileInfo x, FileInfo y)
                            {
                                return x.Name.CompareTo(y.Name);
                            });

                            foreach (string choix in str)
                            {
                                // In the folder branch, matching, the dedup keys and the copied
                                // file names are all lower-cased. The FTP branch keeps the
                                // original case.
                                Regex rx = new Regex(("^" + choix.ToLower() + "$").Replace("?", "(.)").Replace("*", "(.*)"));
                                foreach (FileInfo file in lstFile)
                                {
                                    if (rx.IsMatch(file.Name.ToLower()))
                                    {
                                        if (dicfichier.ContainsKey(file.Name.ToLower()) == false)
                                        {
                                            dicfichier.Add(file.Name.ToLower(), "");
                                            ctx.Logs.Info(LoadResources.LoadPack.StringFormat("Copie du fichier : {0}", file));
                                            file.CopyTo(pathTRS.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + file.Name.ToLower(), true);
                                        }
                                    }
                                }
                            }

                        }

                        List<string> listerreur = new List<string>();
                        // Unpacks any archives in the working folder; each entry it reports in
                        // listerreur is logged.
                        mellaNia.Utilitaire.Extracteur.DecompressionLocal(pathTRS, dicfichier, listerreur);


                        foreach (string err in listerreur)
                        {
                            ctx.Logs.Info(LoadResources.LoadPack.StringFormat("Extraction de {0}", err));
                        }

                        // The list type comes from the full path: "email" means type 2,
                        // "cellphone" type 3. Any other file is skipped.
                        foreach (FileSystemInfo file in TRSFolder.GetFileSystemInfos())
                        {
                            int type = 0;
                            if (file.FullName.IndexOf("email") >= 0)
                            {
                                type = 2;
                            }
                            else if (file.FullName.IndexOf("cellphone") >= 0)
                            {
                                type = 3;
                            }
                            else
                            {
                                continue;
                            }


                            Instructions cmdBlackList = new Instructions();
                            using (StreamReader Sr = new StreamReader(file.FullName))
                            {
                                // on lit la ligne de titre.
                                string Ligne = Sr.ReadLine();

                                // The first line is a header. The member-id column is found by
                                // name with quotes stripped. A file without that column is logged
                                // as invalid and skipped, and no batch is sent for it.
                                if (Ligne != null)
                                {
                                    string[] Champ = Ligne.Split(';');
                                    int indexChamp = -1;
                                    for (int i = 0; i != Champ.Length; i++)
                                    {
                                        if (Champ[i].Trim('\"') == "ID_POLARIS")
                                        {
                                            indexChamp = i;
                                            break;
                                        }
                                    }

                                    if (indexChamp == -1)
                                    {
                                        ctx.Logs.Error("Fichier invalide : " + file.FullName);
                                        continue;
                                    }


                                    // Each data line adds one conditional delete of the member's
                                    // link to the email list (32768) or SMS list (49152). Empty
                                    // ids are skipped. These are the same two ids the contact pass
                                    // reads to set optin_email and optin_sms.
                                    while ((Ligne = Sr.ReadLine()) != null)
                                    {
                                        Champ = Ligne.Split(';');

                                        if (Champ.Length != 0)
                                        {

                                            string no_membreFiltre = Champ[indexChamp].Trim('\"');
                                            if (no_membreFiltre != "")
                                            {
                                                string table = "clidiffusionlien";
                                                string condition = "clidiffusionlien.no_membre = {0} and clidiffusionlien.no_clidiffusion = ";
                                                condition += (type == 2 ? "32768" : "49152");
                                                InstructionDeleteWithCondition ins = new InstructionDeleteWithCondition(table, condition, new Field("no_membre", no_membreFiltre));
                                                ins.Erreur = false;
                                                ins.ErreurStop = false;
                                                cmdBlackList.Add(ins);
                                            }
                                        }

                                    }
                                }
                            }

                            // One batch is sent per parsed file, even when it holds no deletes.
                            ctx.SendToReplicateur(100, cmdBlackList, RepPriorities.medium, JobTypes.INSERT, null);
                        }



                        // When DeleteServeur is set, every file recorded in dicfichier is removed
                        // from its source, on FTP or in the folder.
                        if (_Configuration.DeleteServeur == true)
                        {
                            // si on est en FTP
                            if (_Configuration.URL2.Host != "")
                            {
                                FtpClient f = new FtpClient(ctx.Daemon.Config.Proxy);
                                f.URL = _Configuration.URL2;

                                f.Login(ctx.ProgressTraitment);
                                try
                                {
                                    foreach (string fichier in dicfichier.Keys)
                                    {
                                        f.DeleteRemoteFile(ctx.ProgressTraitment, fichier);
                                    }
                                }
                                finally
                                {
                                    f.Close();
                                }
                            }
                            else
                            {
                                _Configuration.URL2.Path = _Configuration.URL2.Path.Replace('/', Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);
                                foreach (string fichier in dicfichier.Keys)
                                {
                                    File.Delete(_Configuration.URL2.Path.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + fichier);
                                }
                            }
                        }

                        // The working folder is removed once every file is parsed.
                        IOPlus.DeleteDossier(TRSFolder);


                        try
                        {
                            // If the contact query returns no rows, execute keeps this start time,
                            // and that time becomes the saved contact watermark.
                            execute = DateTime.UtcNow;

                            DateTime datemembreOut = StringSQL.FromSQLDateTime(datemembre);
                            ctx.Logs.Info("Mise à jour des clients");

                            // A second connection streams contacts, so the per-row lookups through
                            // ctx can run while this reader is open.
                            using (ContexteMetier ctx2 = ctx.GetNewConnexion())
                            {
                                // Remote deletions run only in incremental API mode. CSV output
                                // and catch-up runs skip them.
                                if ((_Configuration.MiseANiveauClient == false) && (_Configuration.JSONvsCSV == false))
                                {
                                    List<string> listclientventeASuppimer = new List<string>();
                                    // Members with a changed mapping are deleted remotely and
                                    // queued for both order deletion and order reposting. A
                                    // failure is logged per member and the loop goes on.
                                    ctx2.SQLReader(string.Format(@"SELECT vno_interne, vno_interne  from mappage where t_lastmodif >= '{0}' and nomtable = 'membre'", datemembre), delegate (SQLReaderResult data)
                                    {
                                        try
                                        {
                                            splioui.DeleteContact(data.DataReader.GetString(0));
                                            listclientventeASuppimer.Add(data.DataReader.GetString(1));
                                            listclientventeAReposter.Add(data.DataReader.GetString(1));
                                        }
                                        catch (Exception ex)
                                        {
                                            ctx.Logs.Error(ex.ToString());
                                        }

                                    });
                                    // Quarantined members changed since the watermark are deleted
                                    // with their orders, but they are not queued for reposting.
                                    ctx2.SQLReader(string.Format(@"SELECT no_membre from membre where t_lastmodif >= '{0}' and quarantaine = 1", datemembre), delegate (SQLReaderResult data)
                                    {
                                        try
                                        {
                                            splioui.DeleteContact(data.DataReader.GetString(0));
                                            listclientventeASuppimer.Add(data.DataReader.GetString(0));
                                        }
                                        catch (Exception ex)
                                        {
                                            ctx.Logs.Error(ex.ToString());
                                        }
                                    });

                                    // Every sale line on a card of a deleted member is removed
                                    // remotely. Each failure is logged on its own, so one bad line
                                    // does not stop the rest.
                                    foreach (string no_ligvte in ctx2.SqlList<string>(string.Format(@"SELECT no_ligvte FROM ligvte LEFT JOIN carte USING(no_carte) WHERE no_membre IN({0})", StringSQL.GenerationIN(listclientventeASuppimer))))
                                    {
                                        try
                                        {
                                            splioui.DeleteOrder(no_ligvte);
                                        }
                                        catch (Exception ex)
                                        {
                                            ctx.Logs.Error(ex.ToString());
                                        }
                                    }

                                }


                                // In CSV mode the first contact file is opened with its header
                                // row, as UTF-8 without a byte-order mark.
                                StreamWriter fileContact = null;
                                int cptfile = 1;
                                if (_Configuration.JSONvsCSV)
                                {
                                    listName.Add(GetNameFile("contacts", ctx));
                                    string pathtemp = ctx.Daemon.GetNewTmpFilename();
                                    listTemp.Add(pathtemp);
                                    fileContact = new StreamWriter(pathtemp, false, new UTF8Encoding(false));
                                    SplioUIAPI.Contact.ToTitreCSV(fileContact);
                                }

                                // Counts consecutive web errors across all rows and is reset after
                                // each row that succeeds. Nine failures in a row are tolerated;
                                // the tenth ends the pass.
                                int indexChamp = 0; // erreurs web consécutives, tous clients confondus
                                try
                                {
                                    // Change time is the greatest of four timestamps, truncated to
                                    // seconds. The keyset takes rows strictly after the watermark,
                                    // or at the same second with no_membre at or above the cursor,
                                    // ordered by (time, no_membre). Saved (T, 500) resumes with
                                    // member 500 at T. Catch-up mode adds members whose last sale
                                    // is 274.5+ days before the watermark, or whose family has
                                    // several members. Each card of a member yields its own row.
                                    ctx2.SQLReader(string.Format(
                                @"SELECT m.mail, (SELECT ARRAY_ACCUM(cle) FROM cachemembre as cm WHERE cm.no_membre = m.no_membre and cm.prefix = 'splio'), p.no_pays, m.tel1, m.tel2, date_trunc ('seconds', GREATEST(m.t_lastmaj, ad.t_lastmaj, fc.t_lastmaj, m.t_lastmodif)), m.no_membre, m.no_familleclient, 
                                m.prenom, m.nom, p.codeiso, fc.date_create, 
                                ma.code_magasin, ma.nom, ma.ville, ma.no_magasin, m.aa1, m.mm1, m.jj1, 
                                CASE WHEN m.aa1 > 0 THEN date_part('year', age('now', ('0001-01-01'::date + make_interval(m.aa1 - 1,m.mm1 - 1,days =>(m.jj1 - 1)))::date)) ELSE 0 END, 
                                CASE WHEN m.sexe = 1 THEN 'homme' ELSE CASE WHEN m.sexe = 2 THEN 'femme' ELSE '' END  END, ad.code_postal, m.modifanniversaire, ca.vente * 0.07, ca.n_passage, 
                                GREATEST(m.t_lastmaj, ad.t_lastmaj, fc.t_lastmaj, m.t_lastmodif)
                                FROM membre as m
                                LEFT JOIN familleclient as fc USING(no_familleclient)                             
                                LEFT JOIN carte AS ca USING(no_membre)
								LEFT JOIN adresses as ad USING(no_adresses)
								LEFT JOIN pays as p USING(no_pays)
                                LEFT JOIN magasin as ma USING(no_magasin)
                                WHERE (date_trunc ('seconds', GREATEST(m.t_lastmaj, ad.t_lastmaj, fc.t_lastmaj, m.t_lastmodif)) > '{0}' or (date_trunc ('seconds', GREATEST(m.t_lastmaj, ad.t_lastmaj, fc.t_lastmaj, m.t_lastmodif)) >= '{0}' and m.no_membre >= {1})) {2}
                                ORDER BY date_trunc ('seconds', GREATEST(m.t_lastmaj, ad.t_lastmaj, fc.t_lastmaj, m.t_lastmodif)), m.no_membre{3}",
                                StringSQL.FormatSQLDateTime(datemembreOut),
                                no_membre,
                                (_Configuration.MiseANiveauClient == true ? string.Format(" OR  (COALESCE((SELECT max(date_vte) FROM entvte LEFT JOIN ligvte USING(no_entvte) LEFT JOIN carte USING(no_carte) where carte.no_membre = m.no_membre), '2100-01-01'::date) <= '{0}' or (SELECT count(*) FROM membre WHERE membre.no_familleclient = m.no_familleclient) > 1)", StringSQL.FormatSQLDateTime(datemembreOut.AddDays(-274.5))) : ""),
                                _Configuration.test ? " LIMIT 10000" : ""),
                                12, 50, 50,
                                delegate (SQLReaderResult data)
                                {

                                    // Kept outside the try so the catch handlers can log the
                                    // contact's JSON.
                                    SplioUIAPI.Contact CSPlus = null;

                                    try
                                    {
                                        // Rolls over to a new contact file once the limit is
                                        // passed. The new file name is stamped with the row's
                                        // change time.
                                        cptfile += 1;
                                        // Dans on découpe les fichiers car le fichier final est trop gros
                                        if (cptfile > limitLine && fileContact != null)
                                        {
                                            cptfile = 1;
                                            fileContact.Close();
                                            listName.Add(GetNameFile("contacts", ctx));
                                            string pathtemp = ctx.Daemon.GetNewTmpFilename();
                                            listTemp.Add(pathtemp);
                                            fileContact = new StreamWriter(pathtemp, false, new UTF8Encoding(false));
                                            SplioUIAPI.Contact.ToTitreCSV(fileContact);
                                        }

                                        bool create = false;

                                        // Position is updated before any work on the row. A stop
                                        // signal then saves this row's (time, id), and because the
                                        // query uses >= the row is processed again on resume.
                                        execute = data.DataReader.GetDateTime(5);
                                        no_membre = data.DataReader.GetInt64(6);
                                        long no_famille = data.DataReader.GetInt64(7);

                                        maxexecution();

                                        string email = data.DataReader.GetString(0) ?? "";
                                        // Remote contact ids cached for this member under the
                                        // prefix 'splio'.
                                        string[] listemail = (string[])data.DataReader.GetValue(1);




                                        // An invalid address is logged and sent as empty, which
                                        // clears it on the remote contact.
                                        if (FormatString.IsMailForce(email) == false)
                                        {
                                            ctx.Logs.Error("Client Email invalide " + email);
                                            email = "";
                                        }

                                        if (email.Contains("#"))
                                        {
                                            email = email.Substring(email.IndexOf("#") + 1);
                                        }

                                        // tel1 is kept when it is empty or valid. A non-empty
                                        // invalid tel1 is replaced by tel2, and by an empty string
                                        // when tel2 is invalid too. An empty tel1 never falls back
                                        // to tel2.
                                        long no_pays = data.DataReader.GetInt64(2);
                                        string telephone2 = data.DataReader.GetString(3);
                                        if ((telephone2 != "") && (FormatString.IsPhone(telephone2, ctx.UserParams, no_pays, true) == false))
                                        {
                                            telephone2 = data.DataReader.GetString(4);
                                            if (FormatString.IsPhone(telephone2, ctx.UserParams, no_pays, true) == false)
                                            {
                                                telephone2 = "";
                                            }
                                        }


                                        // Distinct cached ids, parsed as numbers. A non-numeric
                                        // key makes Convert.ToInt64 throw, and the generic handler
                                        // logs it and skips the member.
                                        HashSet<long> eeee = new HashSet<long>();


                                        if (_Configuration.JSONvsCSV == false)
                                        {
                                            if (listemail.Length != 0)
                                            {
                                                foreach (string n in listemail)
                                                {
                                                    long at = Convert.ToInt64(n);
                                                    if (!eeee.Contains(at))
                                                    {
                                                        eeee.Add(at);
                                                    }
                                                }
                                            }


                                            // When two cached ids both resolve to existing
                                            // contacts, the member is logged as merged and
                                            // skipped; the error counter is not reset. When no
                                            // cached id resolves, the lookup falls back to
                                            // no_membre.
                                            foreach (long at in eeee)
                                            {
                                                SplioUIAPI.Contact CSPlus2 = splioui.GetContact(at.ToString());
                                                if (CSPlus != null && CSPlus2 != null)
                                                {
                                                    ctx.Logs.Warning(string.Format("Erreur client fusionné : {0}", StringSQL.GenerationIN(eeee)));
                                                    return;
                                                }
                                                CSPlus = CSPlus2;
                                            }

                                            if (CSPlus == null)
                                            {
                                                CSPlus = splioui.GetContact(no_membre.ToString());
                                            }
                                        }
                                        if (CSPlus == null)
                                        {
                                            CSPlus = new SplioUIAPI.Contact();
                                            create = true;
                                        }

                                        // si create on force  
                                        // ont ajoue pas no_membre car on pourrait le changer dans le front
                                        bool modif = false;
                                        if (CSPlus.cellphone != telephone2)
                                        {
                                            CSPlus.cellphone = telephone2;
                                            modif = true;
                                        }

                                        if (CSPlus.email != email)
                                        {
                                            CSPlus.email = email;
                                            modif = true;
                                        }



                                        // Jumps to prenom; the columns before it were read by
                                        // position above.
                                        int index = 8;
                                        string firstname = data.DataReader.GetString(index++);
                                        if (firstname != CSPlus.firstname)
                                        {
                                            CSPlus.firstname = firstname;
                                            modif = true;
                                        }
                                        string lastname = data.DataReader.GetString(index++);
                                        if (lastname != CSPlus.lastname)
                                        {
                                            CSPlus.lastname = lastname;
                                            modif = true;
                                        }
                                        CSPlus.language = data.DataReader.GetString(index++);
                                        CSPlus.creation_date = StringSQL.FormatSQLDate(data.DataReader.GetDateTime(index++));


                                        // Existing remote fields are indexed by lower-cased name,
                                        // so AddFields compares against current remote values. For
                                        // a duplicate name only the first field is kept.
                                        Dictionary<string, SplioUIAPI.fields> dicfds = new Dictionary<string, SplioUIAPI.fields>();

                                        if (CSPlus.custom_fields != null)
                                        {
                                            foreach (SplioUIAPI.fields fds in CSPlus.custom_fields)
                                            {
                                                if (dicfds.ContainsKey(fds.name.ToLower()) == false)
                                                {
                                                    dicfds.Add(fds.name.ToLower(), fds);
                                                }
                                            }
                                        }

                                        // Only argument {1}, the store name, is kept. All three
                                        // reads still advance index past code_magasin, nom and
                                        // ville.
                                        AddFields(dicfds, "mag_rattachement", String.Format("{1}", data.DataReader.GetString(index++), data.DataReader.GetString(index++), data.DataReader.GetString(index++)), ref modif);
                                        long nomag = data.DataReader.GetInt64(index++);
                                        // A missing or small year is clamped to 1900, so month 5
                                        // and day 12 with no year give 1900-05-12. An impossible
                                        // date such as 31/02 throws, is swallowed, and leaves the
                                        // birth date empty.
                                        int jjyear = data.DataReader.GetInt32(index++);
                                        if (jjyear < 1900)
                                        {
                                            jjyear = 1900;
                                        }
                                        int mmmonth = data.DataReader.GetInt32(index++);
                                        int dddday = data.DataReader.GetInt32(index++);
                                        string aniv = "";
                                        if (mmmonth > 0 && dddday > 0)
                                        {
                                            try
                                            {
                                                aniv = StringSQL.FormatSQLDate(new DateTime(jjyear, mmmonth, dddday));
                                            }
                                            catch { }
                                        }
                                        AddFields(dicfds, "birthdate", aniv, ref modif);
                                        AddFields(dicfds, "age", data.DataReader.GetString(index++), ref modif);
                                        AddFields(dicfds, "gender", data.DataReader.GetString(index++), ref modif);
                                        string codepostal = data.DataReader.GetString(index++);
                                        // The department is the first two characters of the postal
                                        // code; a shorter code is kept whole.
                                        AddFields(dicfds, "departement", codepostal.Substring(0, Math.Min(2, codepostal.Length)), ref modif);

                                        // index is advanced by the null test, so the non-null
                                        // branch reads the same column again at index - 1.
                                        if (data.DataReader.IsDBNull(index++))
                                        {
                                            AddFields(dicfds, "last_bday_date_update", "", ref modif);
                                        }
                                        else
                                        {
                                            AddFields(dicfds, "last_bday_date_update", StringSQL.FormatSQLDate(data.DataReader.GetDateTime(index - 1)), ref modif);
                                        }



                                        // Gets the member's two most-bought brands by quantity
                                        // across all cards. No sales gives a NULL array, and both
                                        // fields become empty.
                                        string[] marque1_marq1 = ctx.SqlGet<string[]>(@"SELECT array_agg(marque) FROM 
 	                                        (SELECT ma.nom as marque, SUM(qt_vte) as qt_vte 
	                                         FROM marque as ma 
	                                         LEFT JOIN modele as m1 USING(no_marque) 
	                                         LEFT JOIN critmod as c1 USING(no_modele) 
	                                         LEFT JOIN detvte as d1 USING(no_critmod) 
	                                         LEFT JOIN ligvte as l1 USING(no_ligvte) 
	                                         LEFT JOIN carte as ca1 USING(no_carte) 
	                                         WHERE ca1.no_membre = {0}
	                                         GROUP BY ma.nom ORDER BY SUM(qt_vte) desc LIMIT 2) as marque", no_membre);
                                        if (marque1_marq1 != null)
                                        {
                                            AddFields(dicfds, "prefered_brand_1", marque1_marq1.Length != 0 ? marque1_marq1[0].ToString() : "", ref modif);
                                            AddFields(dicfds, "prefered_brand_2", marque1_marq1.Length > 1 ? marque1_marq1[1].ToString() : "", ref modif);
                                        }
                                        else
                                        {
                                            AddFields(dicfds, "prefered_brand_1", "", ref modif);
                                            AddFields(dicfds, "prefered_brand_2", "", ref modif);
                                        }


                                        // Same ranking for product families, taken from the parent
                                        // classification of each model's classification.
                                        string[] marque1_marq2 = ctx.SqlGet<string[]>(@"SELECT array_agg(famille) FROM 
 	                                        (SELECT fam1.libelle as famille, SUM(qt_vte) as qt_vte 
	                                         FROM classification as fam1 
	                                         LEFT JOIN classification as cl1 ON(cl1.no_classificationlien = fam1.no_classification) 
	                                         LEFT JOIN modele as m1 ON(cl1.no_classification = m1.no_classification) 
	                                         LEFT JOIN critmod as c1 USING(no_modele) 
	                                         LEFT JOIN detvte as d1 USING(no_critmod) 
	                                         LEFT JOIN ligvte as l1 USING(no_ligvte) 
	                                         LEFT JOIN carte as ca1 USING(no_carte) 
	                                         WHERE ca1.no_membre =  {0}  
	                                         GROUP BY fam1.libelle ORDER BY SUM(qt_vte) desc LIMIT 2) as famille", no_membre);
                                        if (marque1_marq2 != null)
                                        {
                                            AddFields(dicfds, "prefered_family_1", marque1_marq2.Length != 0 ? marque1_marq2[0].ToString() : "", ref modif);
                                            AddFields(dicfds, "prefered_family_2", marque1_marq2.Length > 1 ? marque1_marq2[1].ToString() : "", ref modif);
                                        }
                                        else
                                        {
                                            AddFields(dicfds, "prefered_family_1", "", ref modif);
                                            AddFields(dicfds, "prefered_family_2", "", ref modif);
                                        }

                                        // The window function returns the whole family's id list
                                        // on every row. The callback runs once per family member,
                                        // each time writing the same comma-joined value.
                                        ctx.SqlForEach(
                                            @"SELECT 
                                                array_agg(m1.no_membre) OVER (PARTITION BY fc1.no_familleclient) as listmembre, no_familleclient
                                                FROM familleclient as fc1 
                                                LEFT JOIN membre as m1 USING(no_familleclient)                             
                                                WHERE fc1.no_familleclient = {0}"
                                        , delegate (DataVega data2)
                                        {
                                            AddFields(dicfds, "members_id_list", string.Join(",", (long[])data2.GetValue(0)), ref modif);
                                        }, no_famille);


                                        // Finds the next birthday among the other family members,
                                        // counted from today in UTC. A month and day strictly
                                        // before today moves to next year, and the earliest date
                                        // wins. With today on 10 June, 03/03 becomes next year's 3
                                        // March and 10/06 stays this year. A 29 February in a
                                        // non-leap year throws and that member is ignored.
                                        DateTime? datedernanniv = null;
                                        long? nomembreanni = null;
                                        DateTime datesource = DateTime.UtcNow;
                                        string firstname2 = "";

                                        ctx.SqlForEach(
                                            @"SELECT m.mm1, m.jj1, m.prenom, m.no_membre
                                                        FROM familleclient as fc1 
                                                        LEFT JOIN membre as m USING(no_familleclient)  
                                                        WHERE fc1.no_familleclient = {0} and no_membre != {1}"
                                        , delegate (DataVega data2)
                                        {
                                            int mm2 = data2.GetInt32(0);
                                            int jj2 = data2.GetInt32(1);
                                            if (mm2 > 0 && jj2 > 0)
                                            {
                                                try
                                                {
                                                    int y = 0;
                                                    if (mm2 < datesource.Month)
                                                    {
                                                        y = 1;
                                                    }
                                                    else if (mm2 == datesource.Month)
                                                    {
                                                        if (jj2 < datesource.Day)
                                                        {
                                                            y = 1;
                                                        }
                                                    }
                                                    if (datedernanniv == null)
                                                    {
                                                        datedernanniv = new DateTime(datesource.Year + y, mm2, jj2);
                                                        firstname2 = data2.GetString(2);
                                                        nomembreanni = data2.GetInt64(3);
                                                    }
                                                    else
                                                    {
                                                        DateTime date1 = new DateTime(datesource.Year + y, mm2, jj2);
                                                        if (date1 < datedernanniv)
                                                        {
                                                            datedernanniv = date1;
                                                            firstname2 = data2.GetString(2);
                                                            nomembreanni = data2.GetInt64(3);
                                                        }
                                                    }


                                                }
                                                catch { }
                                            }

                                        }, no_famille, no_membre);

                                        // Sent as month and day only, so 3 March becomes "0303".
                                        AddFields(dicfds, "next_bday_date", (datedernanniv == null ? "" : string.Format("{0:MMdd}", datedernanniv.Value)), ref modif);
                                        AddFields(dicfds, "next_bday_firstname", firstname2, ref modif);
                                        // For that family member, the top family and the top brand
                                        // (the first of up to two) are looked up.
                                        if (nomembreanni != null)
                                        {
                                            string[] membre1 = ctx.SqlGet<string[]>(@"SELECT array_agg(famille) FROM 
 	                                        (SELECT fam1.libelle as famille, SUM(qt_vte) as qt_vte 
	                                            FROM classification as fam1 
	                                            LEFT JOIN classification as cl1 ON(cl1.no_classificationlien = fam1.no_classification) 
	                                            LEFT JOIN modele as m1 ON(cl1.no_classification = m1.no_classification) 
	                                            LEFT JOIN critmod as c1 USING(no_modele) 
	                                            LEFT JOIN detvte as d1 USING(no_critmod) 
	                                            LEFT JOIN ligvte as l1 USING(no_ligvte) 
	                                            LEFT JOIN carte as ca1 USING(no_carte) 
                                                LEFT JOIN membre as me1 USING(no_membre)
	                                            WHERE me1.no_membre = {0}
	                                            GROUP BY fam1.libelle ORDER BY SUM(qt_vte) desc LIMIT 1) as famille ", nomembreanni.Value);

                                            AddFields(dicfds, "next_bday_prefered_family1", (membre1 != null && membre1.Length != 0 ? membre1[0] : ""), ref modif);

                                            string[] membre2 = ctx.SqlGet<string[]>(@"SELECT array_agg(marque) FROM 
 	                                        (SELECT ma.nom as marque, SUM(qt_vte) as qt_vte 
	                                            FROM marque as ma 
	                                            LEFT JOIN modele as m1 USING(no_marque) 
	                                            LEFT JOIN critmod as c1 USING(no_modele) 
	                                            LEFT JOIN detvte as d1 USING(no_critmod) 
	                                            LEFT JOIN ligvte as l1 USING(no_ligvte) 
	                                            LEFT JOIN carte as ca1 USING(no_carte) 
	                                            LEFT JOIN membre as me1 USING(no_membre)
	                                            WHERE me1.no_membre = {0}
	                                            GROUP BY ma.nom ORDER BY SUM(qt_vte) desc LIMIT 2) as marque ", nomembreanni.Value);

                                            AddFields(dicfds, "next_bday_prefered_brand1", (membre2 != null && membre2.Length != 0 ? membre2[0] : ""), ref modif);

                                        }
                                        else
                                        {
                                            AddFields(dicfds, "next_bday_prefered_family1", "", ref modif);
                                            AddFields(dicfds, "next_bday_prefered_brand1", "", ref modif);
                                        }






                                        // The decimal comma of the cumulative amount is turned
                                        // into a point.
                                        AddFields(dicfds, "reward_mont_cum_encours", data.DataReader.GetString(index++).Replace(',', '.'), ref modif);

                                        // Passes left are 7 minus n_passage, with a floor of 0: 3
                                        // visits give 4, 9 give 0. GetInt32 does not advance
                                        // index, so it is advanced by hand.
                                        int nbpass = 7 - data.DataReader.GetInt32(index);
                                        if (nbpass < 0)
                                        {
                                            nbpass = 0;
                                        }
                                        AddFields(dicfds, "reward_nb_pass_reste", nbpass.ToString(), ref modif);
                                        index++; // nbpass

                                        // Uses the untruncated change time, unlike the truncated
                                        // one that drives the keyset.
                                        AddFields(dicfds, "updated_at", GetDateHeure(data.DataReader.GetDateTime(index++)), ref modif);


                                        // Newest expiry date of an active type-1 voucher whose
                                        // label contains "anniversaire", matched
                                        // case-insensitively.
                                        DateTime? dateexpire = ctx.SqlGet<DateTime?>(@"SELECT max(date_validite)::timestamp FROM bon Where no_membre = {0} and quarantaine = 0 and type_bon = 1 and libelle ilike '%anniversaire%'", no_membre);

                                        if (dateexpire != null)
                                        {
                                            AddFields(dicfds, "reward_birthday_expirydate", StringSQL.FormatSQLDate(dateexpire.Value), ref modif);
                                        }
                                        else
                                        {
                                            AddFields(dicfds, "reward_birthday_expirydate", "", ref modif);
                                        }


                                        // The member's store picks the sub-universe. Any store
                                        // other than the four configured ones maps to "ccv".
                                        if (nomag == _Configuration.no_magasin_max)
                                        {
                                            AddFields(dicfds, "sous_univers", "max", ref modif);
                                        }
                                        else if (nomag == _Configuration.no_magasin_mus)
                                        {
                                            AddFields(dicfds, "sous_univers", "mus", ref modif);
                                        }
                                        else if (nomag == _Configuration.no_magasin_rdh)
                                        {
                                            AddFields(dicfds, "sous_univers", "rdh", ref modif);
                                        }
                                        else if (nomag == _Configuration.no_magasin_rkr)
                                        {
                                            AddFields(dicfds, "sous_univers", "rkr", ref modif);
                                        }
                                        else
                                        {
                                            AddFields(dicfds, "sous_univers", "ccv", ref modif);
                                        }

                                        bool testReward = false;

                                        // Windows are counted back from execute, the row's change
                                        // time, not from now. With execute at 12:00 the window
                                        // starts 3 years and 1 month earlier.
                                        ctx.SqlForEach("SELECT montant FROM bon Where no_membre = {0} and quarantaine = 0 and date_emis >= {1} and type_bon = 2  ORDER BY date_emis desc limit 1", delegate (DataVega data2)
                                        {
                                            AddFields(dicfds, "reward_mont_avoir1", data2.GetString(0).Replace(',', '.'), ref modif);
                                            testReward = true;
                                        }, no_membre, execute.AddYears(-3).AddMonths(-1));

                                        if (testReward == false)
                                        {
                                            AddFields(dicfds, "reward_mont_avoir1", "", ref modif);
                                        }


                                        testReward = false;

                                        ctx.SqlForEach("SELECT montant, code FROM bon LEFT JOIN code USING(no_code) Where no_membre = {0} and quarantaine = 0 and date_emis >= {1} and type_bon = 1 and montant is not null and libelle not ilike '%anniversaire%'  ORDER BY date_emis desc limit 1", delegate (DataVega data2)
                                        {
                                            AddFields(dicfds, "reward_mont_chq1", data2.GetString(0).Replace(',', '.'), ref modif);
                                            AddFields(dicfds, "reward_code_chq1", data2.GetString(1).Trim(), ref modif);
                                            testReward = true;
                                        }, no_membre, execute.AddYears(-3).AddMonths(-1));

                                        if (testReward == false)
                                        {
                                            AddFields(dicfds, "reward_mont_chq1", "", ref modif);
                                            AddFields(dicfds, "reward_code_chq1", "", ref modif);
                                        }

                                        bool testDate = false;
                                        // Takes the last purchase since the window start.
                                        // Inactivity buckets: 730+ days gives "24m", 457.5+ gives
                                        // "15m", 274.5+ gives "9m". Days is an integer, so 458
                                        // days is the first "15m" and 500 days gives "15m".
                                        ctx.SqlForEach("SELECT code_magasin, pvtttc, date_vte  FROM ligvte as l LEFT JOIN carte as c USING(no_carte) LEFT JOIN entvte USING(no_entvte) LEFT JOIN magasin USING(no_magasin) Where no_membre = {0} and date_vte > {1} ORDER BY date_vte desc limit 1", delegate (DataVega data2)
                                        {
                                            AddFields(dicfds, "last_purchase_amount", data2.GetString(1).Replace(',', '.'), ref modif);
                                            AddFields(dicfds, "last_store_purchase_id", data2.GetString(0), ref modif);
                                            TimeSpan diff = execute - data2.GetDateTime(2);
                                            if (diff.Days >= 730)
                                            {
                                                AddFields(dicfds, "reward_inact_type", "24m", ref modif);
                                            }
                                            else if (diff.Days >= 457.5)
                                            {
                                                AddFields(dicfds, "reward_inact_type", "15m", ref modif);
                                            }
                                            else if (diff.Days >= 274.5)
                                            {
                                                AddFields(dicfds, "reward_inact_type", "9m", ref modif);
                                            }
                                            else
                                            {
                                                AddFields(dicfds, "reward_inact_type", "", ref modif);
                                            }

                                            testDate = true;
                                        }, no_membre, execute.AddYears(-3).AddMonths(-1));

                                        if (testDate == false)
                                        {
                                            AddFields(dicfds, "last_purchase_amount", "", ref modif);
                                            AddFields(dicfds, "last_store_purchase_id", "", ref modif);
                                            AddFields(dicfds, "reward_inact_type", "", ref modif);

                                        }

                                        bool testTotal = false;

                                        // An aggregate with no GROUP BY always returns one row, so
                                        // the callback runs even with no sales, and a NULL sum
                                        // becomes an empty string.
                                        ctx.SqlForEach("SELECT SUM(pvtttc) FROM ligvte as l LEFT JOIN carte as c USING(no_carte) LEFT JOIN entvte USING(no_entvte) LEFT JOIN magasin USING(no_magasin) Where no_membre = {0} and date_vte > {1}", delegate (DataVega data2)
                                        {
                                            AddFields(dicfds, "total_amount_multi_ccv", (data2.GetString(0) ?? "").Replace(',', '.'), ref modif);
                                            testTotal = true;
                                        }, no_membre, execute.AddYears(-3).AddMonths(-1));

                                        if (testTotal == false)
                                        {
                                            AddFields(dicfds, "total_amount_multi_ccv", "", ref modif);
                                        }

                                        bool optinMail = false;
                                        bool optinTel = false;
                                        // Link 32768 sets the email opt-in and its date, and link
                                        // 49152 the SMS opt-in. Missing links are sent explicitly
                                        // as "0" below.
                                        ctx.SqlForEach("SELECT no_clidiffusion, dateentrer  FROM clidiffusionlien Where no_membre = {0}", delegate (DataVega data2)
                                        {
                                            if (data2.GetInt64(0) == 32768)
                                            {
                                                AddFields(dicfds, "optin_email", "1", ref modif);
                                                AddFields(dicfds, "last_email_optindate_ccv", StringSQL.FormatSQLDate(data2.GetDateTime(1)), ref modif);
                                                optinMail = true;
                                            }
                                            if (data2.GetInt64(0) == 49152)
                                            {
                                                AddFields(dicfds, "optin_sms", "1", ref modif);
                                                optinTel = true;
                                            }
                                        }, no_membre);


                                        if (optinMail == false)
                                        {
                                            AddFields(dicfds, "last_email_optindate_ccv", "", ref modif);
                                            AddFields(dicfds, "optin_email", "0", ref modif);
                                        }
                                        if (optinTel == false)
                                        {
                                            AddFields(dicfds, "optin_sms", "0", ref modif);
                                        }







                                        // The member id field is written only on creation or in
                                        // CSV mode. This overload never sets modif.
                                        if (create || _Configuration.JSONvsCSV)
                                        {
                                            AddFields(dicfds, "ID_POLARIS", no_membre.ToString());
                                        }

                                        // Fields read from the remote contact and never touched
                                        // here are kept, because the array is rebuilt from the
                                        // merged dictionary.
                                        List<SplioUIAPI.fields> srcchs = new List<SplioUIAPI.fields>();
                                        srcchs.AddRange(dicfds.Values);

                                        CSPlus.custom_fields = srcchs.ToArray();

                                        // Email lists use odd ids 1-9 and SMS lists even ids 2-10.
                                        // "+" marks the one list picked by the member's store,
                                        // when the member opted in to that channel. Email opt-in
                                        // at no_magasin_mus with no SMS gives
                                        // "-1,-3,-5,+7,-9,-2,-4,-6,-8,-10".
                                        string lststr = "";
                                        if (optinMail == true)
                                        {
                                            if (nomag == _Configuration.no_magasin_max)
                                            {
                                                lststr = "-1,-3,-5,-7,+9,";
                                            }
                                            else if (nomag == _Configuration.no_magasin_mus)
                                            {
                                                lststr = "-1,-3,-5,+7,-9,";
                                            }
                                            else if (nomag == _Configuration.no_magasin_rdh)
                                            {
                                                lststr = "-1,+3,-5,-7,-9,";
                                            }
                                            else if (nomag == _Configuration.no_magasin_rkr)
                                            {
                                                lststr = "-1,-3,+5,-7,-9,";
                                            }
                                            else
                                            {
                                                lststr = "+1,-3,-5,-7,-9,";
                                            }
                                        }
                                        else
                                        {
                                            lststr = "-1,-3,-5,-7,-9,";
                                        }



                                        if (optinTel == true)
                                        {

                                            if (nomag == _Configuration.no_magasin_max)
                                            {
                                                lststr += "-2,-4,-6,-8,+10";
                                            }
                                            else if (nomag == _Configuration.no_magasin_mus)
                                            {
                                                lststr += "-2,-4,-6,+8,-10";
                                            }
                                            else if (nomag == _Configuration.no_magasin_rdh)
                                            {
                                                lststr += "-2,+4,-6,-8,-10";
                                            }
                                            else if (nomag == _Configuration.no_magasin_rkr)
                                            {
                                                lststr += "-2,-4,+6,-8,-10";
                                            }
                                            else
                                            {
                                                lststr += "+2,-4,-6,-8,-10";
                                            }
                                        }
                                        else
                                        {
                                            lststr += "-2,-4,-6,-8,-10";
                                        }



                                        // CSV mode writes every selected contact, whether it
                                        // changed or not.
                                        if (_Configuration.JSONvsCSV)
                                        {
                                            CSPlus.ToCsv(fileContact, dicfds, lststr);
                                        }
                                        else
                                        {
                                            if (create || modif)
                                            {
                                                // Only the "+" entries survive, because "+7" parses
                                                // to 7 and "-1" to a negative. The email part ends
                                                // with a comma and the SMS part does not, so the
                                                // split yields exactly ten tokens.
                                                string[] listesope = lststr.Split(',');

                                                List<SplioUIAPI.lists> lst1 = new List<SplioUIAPI.lists>();
                                                foreach (string campagne in listesope)
                                                {
                                                    if (Convert.ToInt32(campagne) > 0)
                                                    {
                                                        lst1.Add(new SplioUIAPI.lists()
                                                        {
                                                            id = Convert.ToInt32(campagne).ToString()
                                                        });
                                                    }
                                                }
                                                CSPlus.lists = lst1.ToArray();
                                            }

                                            // A new contact is created without an id. An existing
                                            // one is updated under no_membre, but only when
                                            // something changed.
                                            if (create)
                                            {
                                                CSPlus = splioui.SetContact(CSPlus);
                                            }
                                            else if (modif)
                                            {
                                                CSPlus = splioui.SetContact(CSPlus, no_membre.ToString());
                                            }
                                        }


                                        // The cache is rewritten to the single key no_membre when
                                        // that id is not among the cached keys or when several
                                        // keys are cached. The old 'splio' rows are deleted before
                                        // the insert.
                                        if (eeee.Contains(no_membre) == false || listemail.Length > 1)
                                        {
                                            Instructions instrs = new Instructions();
                                            instrs.Add(new InstructionDeleteWithCondition("cachemembre", "no_membre = {0} and prefix = 'splio'", new Field("no_membre", no_membre)));
                                            instrs.Add(new InsInsertMagic("cachemembre", new Field("no_membre", no_membre), new Field("prefix", "splio"), new Field("cle", no_membre)));
                                            ctx.SendToReplicateur(instrs, RepPriorities.medium, JobTypes.INSERT, null, false);
                                        }

                                        indexChamp = 0;
                                    }
                                    catch (WebException ex)
                                    {
                                        string json = "";
                                        if (CSPlus != null)
                                        {
                                            json = SerializableJSON<SplioUIAPI.Contact>.ToJSON(CSPlus);
                                        }


                                        ctx.Logs.Error(ex, "Exportation client splio : " + json);

                                        indexChamp++;		// erreur sur le client on passe au suivant


                                        if (indexChamp < 10)
                                        {
                                            Thread.Sleep(3000);
                                            return;
                                        }
                                        ctx.Logs.Error(ex, " Exportation client splio : trop d'erreur web");
                                        throw ex;
                                    }
                                    catch (finexec)
                                    {
                                        // When the row's second differs from the stored watermark,
                                        // the id cursor drops to 1 so every member at the new
                                        // second is read again. When still on the same second, the
                                        // current id is kept so the run progresses within that
                                        // second.
                                        if (StringSQL.FormatSQLDateTime(execute) != datemembre)
                                        {
                                            no_membre = 1;
                                        }

                                        ctx.AddLogWarning("client " + StringSQL.FormatSQLDateTime(execute));
                                        ctx.AddLogWarning("client " + datemembre);


                                        ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_datemembre'", StringSQL.FormatSQLDateTime(execute))), RepPriorities.medium, JobTypes.UPDATE, null, false);
                                        ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_membre'", no_membre)), RepPriorities.medium, JobTypes.UPDATE, null, false);

                                        throw new finexec();
                                    }
                                    catch (Exception ex)
                                    {
                                        string json = "";
                                        if (CSPlus != null)
                                        {
                                            json = SerializableJSON<SplioUIAPI.Contact>.ToJSON(CSPlus);
                                        }

                                        ctx.Logs.Error(ex, ex.GetType().ToString() + " Exportation client splio : " + json);
                                    }

                                });

                                }
                                finally
                                {
                                    // The current contact file is closed on every exit, so its
                                    // content is flushed before Postfile attaches it.
                                    if (fileContact != null)
                                    {
                                        fileContact.Close();
                                    }
                                }
                            }
                            // On normal completion the watermark becomes the last row's change
                            // time, or the start time when there were no rows, and the id cursor
                            // goes back to 0.
                            ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_datemembre'", StringSQL.FormatSQLDateTime(execute))), RepPriorities.medium, JobTypes.UPDATE, null, false);
                            ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_membre'", "0")), RepPriorities.medium, JobTypes.UPDATE, null, false);
                            ctx.Logs.Info("Fin de l'exportation des clients");
                        }
                        catch (finexec)
                        {
                            throw new finexec();
                        }

                        // Contact files are mailed on their own here, and the lists are cleared so
                        // the sales files go in a second message.
                        Postfile(ctx, listTemp, listName);





                        // The sales pass is skipped in catch-up mode, which only occurs in API
                        // mode.
                        if (_Configuration.MiseANiveauClient == false)
                        {
                            // Ajout des nouveaux





                            ctx.Logs.Info("Exportation des ventes");


                            // Product codes already handled in this run, so each product is looked
                            // up and sent at most once per run.
                            HashSet<string> codeexiste = new HashSet<string>();

                            try
                            {
                                // Passed to SauveOrder, which records the contact ids of orders
                                // that it rejects as unknown customers.
                                HashSet<string> erreurclient = new HashSet<string>();

                                execute = DateTime.UtcNow;

                                DateTime datevenre = StringSQL.FromSQLDateTime(datevente);

                                // Rows are grouped into orders by watching no_ligvte change
                                // between consecutive rows. The pending order is flushed when the
                                // id changes, and once more after the reader ends.
                                long oldno_ligvte = 0;

                                SplioUIAPI.Order order = null;
                                int index = 2;
                                List<SplioUIAPI.products> dicProduits = new List<SplioUIAPI.products>();




                                StreamWriter fileOrders = null;
                                StreamWriter fileOrdersItems = null;
                                StreamWriter fileProduit = null;
                                int cptfileOrders = 1;



                                int cptfileOrdersItems = 1;



                                int cptfilefileProduit = 1;

                                // In CSV mode three files are opened, each with its own header and
                                // its own rollover counter.
                                if (_Configuration.JSONvsCSV)
                                {
                                    listName.Add(GetNameFile("orders", ctx));
                                    string pathtemp = ctx.Daemon.GetNewTmpFilename();
                                    listTemp.Add(pathtemp);
                                    fileOrders = new StreamWriter(pathtemp, false, new UTF8Encoding(false));
                                    SplioUIAPI.Order.ToTitreCSV(fileOrders);

                                    listName.Add(GetNameFile("ordersitems", ctx));
                                    pathtemp = ctx.Daemon.GetNewTmpFilename();
                                    listTemp.Add(pathtemp);
                                    fileOrdersItems = new StreamWriter(pathtemp, false, new UTF8Encoding(false));
                                    SplioUIAPI.Order.ToTitreCSV2(fileOrdersItems);

                                    listName.Add(GetNameFile("products", ctx));
                                    pathtemp = ctx.Daemon.GetNewTmpFilename();
                                    listTemp.Add(pathtemp);
                                    fileProduit = new StreamWriter(pathtemp, false, new UTF8Encoding(false));
                                    SplioUIAPI.Product.ToTitreCSV(fileProduit);
                                }

                                try
                                {
                                    using (ContexteMetier ctx2 = ctx.GetNewConnexion())
                                    {
                                        // Consecutive web-error counter for sales, with the same
                                        // ten-error limit as for contacts.
                                        int idex = 0; // erreurs web consécutives, toutes lignes confondues
                                        // Selects detail rows with positive quantity and total, an
                                        // article and a member. The keyset on (detail change time,
                                        // no_ligvte) matches the contact pass, and reposted
                                        // members are added by an OR. {3} and {4} are the payment
                                        // types summed into the gift-card and gift-cheque columns.
                                        // Column order: 0 line id through 15 gift cheque for the
                                        // order, then 16-21 for the product line.
                                        ctx2.SQLReader(string.Format(
                                                    @"SELECT l.no_ligvte, m.mail, ma.code_magasin, date_trunc ('seconds', d.t_lastmodif), m.no_membre, 
                                                         COALESCE(l.pvtttc - l.pvtht, 0),
                                                         COALESCE(l.pvtttc, 0), 
                                                         COALESCE(l.remisettc, 0), 
                                                         e.date_vte,
                                                         l.nomlogiciel,
                                                         COALESCE(l.typeventeinternet, 0),
                                                         ad.code_postal,
                                                         (SELECT SUM(remise) FROM detvte WHERE detvte.no_ligvte = l.no_ligvte and detvte.typeensemble ilike '%3=2%') as remise3pour2,
                                                         (SELECT SUM(remise) FROM detvte WHERE detvte.no_ligvte = l.no_ligvte and detvte.typeensemble ilike '%75/15%') as remise75pour15,
                                                         (SELECT SUM(rg) FROM modreg LEFT JOIN reglement USING(no_reglement) WHERE modreg.no_ligvte = l.no_ligvte and reglement.type_reg = '{3}') as carte_cado_web,
                                                         (SELECT SUM(rg) FROM modreg LEFT JOIN reglement USING(no_reglement) WHERE modreg.no_ligvte = l.no_ligvte and reglement.type_reg = '{4}') as chq_cad,
                                                         
                                                         (SELECT min(code) FROM code LEFT JOIN critcode as cc USING(no_code) LEFT JOIN article as a ON(a.no_critmod = cc.no_critmod and a.no_libtaille = cc.no_libtaille) WHERE a.no_article = d.no_article and type = 14), d.qt_vte, d.pv, d.tva, d.remise + d.remiseartttc, d.pvt
                                        FROM ligvte As l                
                                        LEFT JOIN detvte as d USING(no_ligvte)
                                        LEFT JOIN critmod USING(no_critmod)
                                        LEFT JOIN entvte AS e USING(no_entvte)
                                        LEFT JOIN magasin as ma USING(no_magasin)
                                        LEFT JOIN carte As ca USING(no_carte)
                                        LEFT JOIN membre as m  USING(no_membre)
                                        LEFT JOIN familleclient as fc USING(no_familleclient)
                                        LEFT JOIN adresses as ad USING(no_adresses)
                                        LEFT JOIN article as a USING(no_article)
                                  
                                        LEFT JOIN modele as mo USING(no_modele)
                                        LEFT JOIN niveau1 as n1 USING(no_niveau1)
                                        LEFT JOIN niveau2 as n2 USING(no_niveau2)
                                        LEFT JOIN niveau3 as n3 USING(no_niveau3)
                                        LEFT JOIN niveau4 as n4 USING(no_niveau4)
                                        LEFT JOIN libtaille as lt USING(no_libtaille)
                                        LEFT JOIN classification as rf ON(rf.no_classification = mo.no_classification)

                                        WHERE d.qt_vte > 0 and l.pvtttc > 0 and d.no_article is not null and m.no_membre is not null and ((date_trunc ('seconds', d.t_lastmodif) > '{0}' or (date_trunc ('seconds', d.t_lastmodif) >= '{0}') and l.no_ligvte >= {1}){2})
                                        
                                        ORDER BY  date_trunc ('seconds', d.t_lastmodif), l.no_ligvte{5}",
                                                StringSQL.FormatSQLDateTime(datevenre),
                                                ligvte,
                                                listclientventeAReposter.Count == 0 ? "" : string.Format(" or (m.no_membre IN({0}))", StringSQL.GenerationIN(listclientventeAReposter), StringSQL.FormatSQLDate(execute.AddYears(-3).AddMonths(-1))),
                                                _Configuration.carte_cado_web,
                                                _Configuration.chq_cad,
                                                (_Configuration.test ? " LIMIT 10000" : ""))
                                    , 12, 50, 50
                                    , delegate (SQLReaderResult data)
                                    {
                                        try
                                        {
                                            // Position is updated before any work, so a stop
                                            // signal saves the current line and the >= in the
                                            // query reprocesses it.
                                            execute = data.DataReader.GetDateTime(3);
                                            ligvte = data.DataReader.GetString(0);
                                            maxexecution();
                                            string ClientMembre = data.DataReader.GetString(4);

                                            long no_ligvte = data.DataReader.GetInt64(0);
                                            if (oldno_ligvte != no_ligvte)
                                            {
                                                // Dans on découpe les fichiers car le fichier final est trop gros
                                                cptfileOrders += 1;
                                                if (cptfileOrders > limitLine && fileOrders != null)
                                                {
                                                    cptfileOrders = 1;
                                                    fileOrders.Close();
                                                    listName.Add(GetNameFile("orders", ctx));
                                                    string pathtemp = ctx.Daemon.GetNewTmpFilename();
                                                    listTemp.Add(pathtemp);
                                                    fileOrders = new StreamWriter(pathtemp, false, new UTF8Encoding(false));
                                                    SplioUIAPI.Order.ToTitreCSV(fileOrders);
                                                }


                                                // Flushes the previous order before the new line
                                                // starts. On the first row order is still null, so
                                                // only the product list is cleared.
                                                SauveOrder(ctx, order, dicProduits, splioui, erreurclient, fileOrders, fileOrdersItems, new Dictionary<string, SplioUIAPI.fields>(), ref cptfileOrdersItems);


                                                // The items file is rolled here rather than per row,
                                                // because SauveOrder advances its counter as it
                                                // writes the items.
                                                if (cptfileOrdersItems > limitLine)
                                                {
                                                    cptfileOrdersItems = 1;
                                                    fileOrdersItems.Close();
                                                    listName.Add(GetNameFile("ordersitems", ctx));
                                                    string pathtemp = ctx.Daemon.GetNewTmpFilename();
                                                    listTemp.Add(pathtemp);
                                                    fileOrdersItems = new StreamWriter(pathtemp, false, new UTF8Encoding(false));
                                                    SplioUIAPI.Order.ToTitreCSV2(fileOrdersItems);
                                                }

                                                order = null;

                                                dicProduits = new List<SplioUIAPI.products>();

                                                // In API mode an order that already exists remotely
                                                // is not updated. Its lines are skipped until
                                                // no_ligvte changes; orders of reposted members were
                                                // deleted earlier so they are created again.
                                                if (_Configuration.JSONvsCSV == false)
                                                {
                                                    order = splioui.GetOrder(no_ligvte.ToString());
                                                }
                                                if (order == null)
                                                {

                                                    order = new SplioUIAPI.Order();

                                                    order.external_id = no_ligvte.ToString();
                                                    order.contact_id = ClientMembre;
                                                    order.store_external_id = data.DataReader.GetString(2);
                                                    // Pre-increment reads start at column 5: tax (TTC
                                                    // minus HT), total, discount, date, source, channel,
                                                    // postal code, two coupon sums and two payment sums.
                                                    index = 4;
                                                    order.tax_amount = data.DataReader.GetDecimal(++index);
                                                    order.total_price = data.DataReader.GetDecimal(++index);
                                                    order.shipping_amount = new decimal(0);
                                                    order.discount_amount = data.DataReader.GetDecimal(++index);
                                                    order.currency = "EUR";
                                                    order.completed = true;
                                                    order.ordered_at = StringSQL.FormatSQLDate(data.DataReader.GetDateTime(++index));
                                                    order.sales_person = "";
                                                    order.card_code = "";

                                                    List<SplioUIAPI.fields> srcchs = new List<SplioUIAPI.fields>();
                                                    // A NULL source software name is sent as "test". A
                                                    // channel value of "0" means offline.
                                                    srcchs.Add(new SplioUIAPI.fields(null, "source", data.DataReader.GetString(++index) ?? "test"));
                                                    srcchs.Add(new SplioUIAPI.fields(null, "category", data.DataReader.GetString(++index) == "0" ? "offline" : "online"));
                                                    string mailcp = data.DataReader.GetString(++index) ?? "";
                                                    // The department is filled only when the postal code
                                                    // has at least two characters, otherwise it is sent
                                                    // empty.
                                                    if (mailcp.Length >= 2)
                                                    {
                                                        srcchs.Add(new SplioUIAPI.fields(null, "Département", mailcp.Substring(0, 2)));
                                                    }
                                                    else
                                                    {
                                                        srcchs.Add(new SplioUIAPI.fields(null, "Département", ""));
                                                    }
                                                    srcchs.Add(new SplioUIAPI.fields(null, "coupon_2_3", GetMontant(data.DataReader.GetDecimal(++index))));
                                                    srcchs.Add(new SplioUIAPI.fields(null, "coupon_15_75", GetMontant(data.DataReader.GetDecimal(++index))));
                                                    srcchs.Add(new SplioUIAPI.fields(null, "paiement_client", GetMontant(order.total_price.GetValueOrDefault())));
                                                    srcchs.Add(new SplioUIAPI.fields(null, "carte_cado_web", GetMontant(data.DataReader.GetDecimal(++index))));
                                                    srcchs.Add(new SplioUIAPI.fields(null, "chq_cad", GetMontant(data.DataReader.GetDecimal(++index))));

                                                    order.custom_fields = srcchs.ToArray();
                                                }
                                                else
                                                {
                                                    order = null;
                                                    oldno_ligvte = no_ligvte;
                                                    dicProduits.Clear();
                                                }
                                                oldno_ligvte = no_ligvte;
                                            }
                                            if (order == null)
                                            {
                                                return;
                                            }


                                            SplioUIAPI.products prods = new SplioUIAPI.products();


                                            // Pre-increment reads start at column 16: barcode,
                                            // quantity, unit price, VAT, discount and line total.
                                            int indexdetvente = 15;
                                            string P1Code = data.DataReader.GetString(++indexdetvente);

                                            // Details without a type-14 code are not sent.
                                            // Whitespace and leading zeros are trimmed, so "
                                            // 000123" becomes "123".
                                            if (P1Code != null && P1Code != "")
                                            {
                                                P1Code = P1Code.Trim().TrimStart('0');
                                                prods.product_id = P1Code;
                                                prods.quantity = data.DataReader.GetInt32(++indexdetvente);
                                                prods.unit_price = data.DataReader.GetDecimal(++indexdetvente);
                                                prods.tax_amount = data.DataReader.GetDecimal(++indexdetvente);
                                                prods.discount_amount = data.DataReader.GetDecimal(++indexdetvente);
                                                prods.total_line_amount = data.DataReader.GetDecimal(++indexdetvente);




                                                dicProduits.Add(prods);

                                                if (codeexiste.Contains(P1Code) == false)
                                                {
                                                    codeexiste.Add(P1Code);
                                                    SplioUIAPI.Product product = null;
                                                    if (_Configuration.JSONvsCSV == false)
                                                    {
                                                        product = splioui.GetProduct(P1Code);
                                                    }
                                                    bool creer = false;

                                                    if (product == null)
                                                    {
                                                        creer = true;
                                                        product = new SplioUIAPI.Product();
                                                    }


                                                    product.external_id = P1Code;
                                                    product.sku = P1Code;


                                                    Dictionary<string, SplioUIAPI.fields> dicfds = new Dictionary<string, SplioUIAPI.fields>();


                                                    // Loads the product's catalogue data by the trimmed
                                                    // code, with prices, images and URLs for each
                                                    // configured store. If the code matches several
                                                    // rows, each row overwrites the product and its
                                                    // fields. The CSV line or API call happens once,
                                                    // after the query.
                                                    ctx.SQLReader(string.Format(
                                                        @"SELECT m.code_modele, coderef(m.coderef, c.coderef) as coderef, ma.nom, cl.t_coderef, cl.libelle as rfs, getsclassification(m.no_classification) as class, n1.libelle as n1, n2.libelle as n2, n3.libelle as n3, n4.libelle as n4, lt.libelle as taille, col.libelle as collection, 
COALESCE((select pa FROM article as a WHERE a.no_critmod = c.no_critmod and a.no_magasin = {1} limit 1), 0) as pa_ccv, 
COALESCE((select pva FROM article as a WHERE a.no_critmod = c.no_critmod and a.no_magasin = {1} limit 1), 0) as pva_ccv, 
COALESCE((select pva FROM article as a WHERE a.no_critmod = c.no_critmod and a.no_magasin = {2} limit 1), 0) as pva_mus,  
COALESCE((select pva FROM article as a WHERE a.no_critmod = c.no_critmod and a.no_magasin = {3} limit 1), 0) as pva_rkr,  
COALESCE((select pva FROM article as a WHERE a.no_critmod = c.no_critmod and a.no_magasin = {4} limit 1), 0) as pva_rdh,  
COALESCE((select pva FROM article as a WHERE a.no_critmod = c.no_critmod and a.no_magasin = {5} limit 1), 0) as pva_max,
COALESCE((select url FROM urlproduit as a WHERE a.no_critmod = c.no_critmod and a.no_magasin = {1} and typeurl = 1 and index = 0 limit 1), '') as photo_ccv, 
COALESCE((select url FROM urlproduit as a WHERE a.no_critmod = c.no_critmod and a.no_magasin = {2} and typeurl = 1 and index = 0 limit 1), '') as photo_mus,  
COALESCE((select url FROM urlproduit as a WHERE a.no_critmod = c.no_critmod and a.no_magasin = {3} and typeurl = 1 and index = 0 limit 1), '') as photo_rkr,  
COALESCE((select url FROM urlproduit as a WHERE a.no_critmod = c.no_critmod and a.no_magasin = {4} and typeurl = 1 and index = 0 limit 1), '') as photo_rdh,  
COALESCE((select url FROM urlproduit as a WHERE a.no_critmod = c.no_critmod and a.no_magasin = {5} and typeurl = 1 and index = 0 limit 1), '') as photo_max,
COALESCE((select url FROM urlproduit as a WHERE a.no_critmod = c.no_critmod and a.no_magasin = {1} and typeurl = 0 limit 1), '') as url_ccv, 
COALESCE((select url FROM urlproduit as a WHERE a.no_critmod = c.no_critmod and a.no_magasin = {2} and typeurl = 0 limit 1), '') as url_mus,  
COALESCE((select url FROM urlproduit as a WHERE a.no_critmod = c.no_critmod and a.no_magasin = {3} and typeurl = 0 limit 1), '') as url_rkr,  
COALESCE((select url FROM urlproduit as a WHERE a.no_critmod = c.no_critmod and a.no_magasin = {4} and typeurl = 0 limit 1), '') as url_rdh,  
COALESCE((select url FROM urlproduit as a WHERE a.no_critmod = c.no_critmod and a.no_magasin = {5} and typeurl = 0 limit 1), '') as url_max,
m.propriete1 as sizecut, m.propriete2 as arm_length, m.propriete8 as titre_ccv, m.propriete9 as titre_mus, m.propriete10 as titre_rkr, m.propriete11 as titre_rdh, m.propriete12 as titre_max
FROM modele as m
LEFT JOIN critmod as c USING(no_modele)
LEFT JOIN niveau1 as n1 USING(no_niveau1)
LEFT JOIN niveau2 as n2 USING(no_niveau2)
LEFT JOIN niveau3 as n3 USING(no_niveau3)
LEFT JOIN niveau4 as n4 USING(no_niveau4)
LEFT JOIN collection as col USING(no_collection)
LEFT JOIN marque as ma USING(no_marque)
LEFT JOIN classification as cl USING(no_classification)
LEFT JOIN critcode as cc USING(no_critmod)
LEFT JOIN libtaille as lt USING(no_libtaille)
LEFT JOIN code as co USING(no_code)
WHERE co.type = 14 and co.code = '{0}'", P1Code.Replace("'", "''"), _Configuration.no_magasin_ccv, _Configuration.no_magasin_mus, _Configuration.no_magasin_rkr, _Configuration.no_magasin_rdh, _Configuration.no_magasin_max)
                                                        , 12, 50, 50
                                                        , delegate (SQLReaderResult data2)
                                                        {
                                                            // The products counter advances once per query row,
                                                            // not per product written.
                                                            cptfilefileProduit += 1;
                                                            if (cptfilefileProduit > limitLine && fileProduit != null)
                                                            {
                                                                cptfilefileProduit = 1;
                                                                fileProduit.Close();
                                                                listName.Add(GetNameFile("products", ctx));
                                                                string pathtemp = ctx.Daemon.GetNewTmpFilename();
                                                                listTemp.Add(pathtemp);
                                                                fileProduit = new StreamWriter(pathtemp, false, new UTF8Encoding(false));
                                                                SplioUIAPI.Product.ToTitreCSV(fileProduit);
                                                            }


                                                            // The product price is taken from the pa_ccv column;
                                                            // the per-store pva values go into the front_price
                                                            // fields.
                                                            product.price = data2.DataReader.GetDecimal(data2.DataReader.GetOrdinal("pa_ccv"));
                                                            product.name = data2.DataReader.GetString(data2.DataReader.GetOrdinal("code_modele")).ToUpper();
                                                            product.brand = data2.DataReader.GetString(data2.DataReader.GetOrdinal("nom")).ToUpper().Replace("'", "");
                                                            product.category = data2.DataReader.GetString(data2.DataReader.GetOrdinal("t_coderef")).ToUpper() + " " + data2.DataReader.GetString(data2.DataReader.GetOrdinal("rfs")).ToUpper();
                                                            // Description is the first non-empty of the four
                                                            // styled level labels, falling back to the
                                                            // upper-cased size.
                                                            product.description = FormatString.PremiereChaineNonVide(FormatString.StylePrenom(data2.DataReader.GetString(data2.DataReader.GetOrdinal("n1"))), FormatString.StylePrenom(data2.DataReader.GetString(data2.DataReader.GetOrdinal("n2"))), FormatString.StylePrenom(data2.DataReader.GetString(data2.DataReader.GetOrdinal("n3"))), FormatString.StylePrenom(data2.DataReader.GetString(data2.DataReader.GetOrdinal("n4"))), data2.DataReader.GetString(data2.DataReader.GetOrdinal("taille")).ToUpper());

                                                            // Family and shape come from positions 3 and 7 of
                                                            // the classification array, when the array is long
                                                            // enough.
                                                            object[] fml = (object[])data2.DataReader.GetValue(data2.DataReader.GetOrdinal("class"));
                                                            AddFields(dicfds, "type", data2.DataReader.GetString(data2.DataReader.GetOrdinal("t_coderef")).ToUpper().Substring(0, 2));
                                                            AddFields(dicfds, "color", data2.DataReader.GetString(data2.DataReader.GetOrdinal("n2")));
                                                            AddFields(dicfds, "family", fml.Length > 3 ? fml[3].ToString().Trim().ToLower() : "");
                                                            AddFields(dicfds, "shape", fml.Length > 7 ? fml[7].ToString().Trim().ToLower() : "");
                                                            AddFields(dicfds, "reference_interne", data2.DataReader.GetString(data2.DataReader.GetOrdinal("coderef")));
                                                            AddFields(dicfds, "size", data2.DataReader.GetString(data2.DataReader.GetOrdinal("taille")).Trim());
                                                            AddFields(dicfds, "season", data2.DataReader.GetString(data2.DataReader.GetOrdinal("collection")).Trim());
                                                            AddFields(dicfds, "sizecut", data2.DataReader.GetString(data2.DataReader.GetOrdinal("sizecut"))?.Trim());
                                                            AddFields(dicfds, "arm_length", data2.DataReader.GetString(data2.DataReader.GetOrdinal("arm_length"))?.Trim());
                                                            AddFields(dicfds, "active", "true");

                                                            AddFields(dicfds, "product_url_ccv", data2.DataReader.GetString(data2.DataReader.GetOrdinal("url_ccv")));
                                                            AddFields(dicfds, "product_url_mus", data2.DataReader.GetString(data2.DataReader.GetOrdinal("url_mus")));
                                                            AddFields(dicfds, "product_url_rkr", data2.DataReader.GetString(data2.DataReader.GetOrdinal("url_rkr")));
                                                            AddFields(dicfds, "product_url_rdh", data2.DataReader.GetString(data2.DataReader.GetOrdinal("url_rdh")));
                                                            AddFields(dicfds, "product_url_max", data2.DataReader.GetString(data2.DataReader.GetOrdinal("url_max")));

                                                            AddFields(dicfds, "product_img_ccv", data2.DataReader.GetString(data2.DataReader.GetOrdinal("photo_ccv")));
                                                            AddFields(dicfds, "product_img_mus", data2.DataReader.GetString(data2.DataReader.GetOrdinal("photo_mus")));
                                                            AddFields(dicfds, "product_img_rkr", data2.DataReader.GetString(data2.DataReader.GetOrdinal("photo_rkr")));
                                                            AddFields(dicfds, "product_img_rdh", data2.DataReader.GetString(data2.DataReader.GetOrdinal("photo_rdh")));
                                                            AddFields(dicfds, "product_img_max", data2.DataReader.GetString(data2.DataReader.GetOrdinal("photo_max")));

                                                            AddFields(dicfds, "front_price_ccv", (data2.DataReader.GetString(data2.DataReader.GetOrdinal("pva_ccv")) ?? "0").Replace(",", "."));
                                                            AddFields(dicfds, "front_price_mus", (data2.DataReader.GetString(data2.DataReader.GetOrdinal("pva_mus")) ?? "0").Replace(",", "."));
                                                            AddFields(dicfds, "front_price_rkr", (data2.DataReader.GetString(data2.DataReader.GetOrdinal("pva_rkr")) ?? "0").Replace(",", "."));
                                                            AddFields(dicfds, "front_price_rdh", (data2.DataReader.GetString(data2.DataReader.GetOrdinal("pva_rdh")) ?? "0").Replace(",", "."));
                                                            AddFields(dicfds, "front_price_max", (data2.DataReader.GetString(data2.DataReader.GetOrdinal("pva_max")) ?? "0").Replace(",", "."));
                                                            AddFields(dicfds, "titre_ccv", data2.DataReader.GetString(data2.DataReader.GetOrdinal("titre_ccv")));
                                                            AddFields(dicfds, "titre_mus", data2.DataReader.GetString(data2.DataReader.GetOrdinal("titre_mus")));
                                                            AddFields(dicfds, "titre_rkr", data2.DataReader.GetString(data2.DataReader.GetOrdinal("titre_rkr")));
                                                            AddFields(dicfds, "titre_rdh", data2.DataReader.GetString(data2.DataReader.GetOrdinal("titre_rdh")));
                                                            AddFields(dicfds, "titre_max", data2.DataReader.GetString(data2.DataReader.GetOrdinal("titre_max")));

                                                            List<SplioUIAPI.fields> srcchs = new List<SplioUIAPI.fields>();
                                                            srcchs.AddRange(dicfds.Values);
                                                            product.custom_fields = srcchs.ToArray();


                                                        });

                                                        // Sent even when the catalogue query returned no
                                                        // rows. The product then has only its ids and empty
                                                        // custom fields.
                                                        if (_Configuration.JSONvsCSV)
                                                        {
                                                            product.ToCsv(fileProduit, dicfds);
                                                        }
                                                        else
                                                        {
                                                            if (creer)
                                                            {
                                                                splioui.SetProduct(product, null);
                                                            }
                                                            else
                                                            {
                                                                splioui.SetProduct(product, P1Code);
                                                            }
                                                        }
                                                    }
                                                }

                                            idex = 0;
                                        }
                                        catch (WebException ex)
                                        {
                                            idex++;     // erreur sur le client on passe au suivant

                                            if (idex < 10)
                                            {
                                                Thread.Sleep(3000);
                                                return;
                                            }
                                            ctx.Logs.Error(ex, " Exportation vente splio : trop d'erreur web");
                                            throw ex;
                                        }
                                        catch (finexec)
                                        {
                                            if (StringSQL.FormatSQLDateTime(execute) != datevente)
                                            {
                                                ligvte = "1";
                                            }
                                            ctx.AddLogWarning("Vente " + StringSQL.FormatSQLDateTime(execute));
                                            ctx.AddLogWarning("Vente " + datevente);
                                            ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_ligvte'", ligvte)), RepPriorities.medium, JobTypes.UPDATE, null, false);
                                            ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_datevente'", StringSQL.FormatSQLDateTime(execute))), RepPriorities.medium, JobTypes.UPDATE, null, false);
                                            throw new finexec();
                                        }
                                        catch (Exception ex)
                                        {
                                            string json = "";
                                            if (order != null)
                                            {
                                                json = SerializableJSON<SplioUIAPI.Order>.ToJSON(order);
                                            }

                                            ctx.Logs.Error(ex, ex.GetType().ToString() + " Exportation vente splio : " + json);
                                        }

                                    });

                                        // Flushes the last pending order. A failure here is logged
                                        // without affecting the watermark update that follows.
                                        try
                                        {
                                            SauveOrder(ctx, order, dicProduits, splioui, erreurclient, fileOrders, fileOrdersItems, new Dictionary<string, SplioUIAPI.fields>(), ref cptfileOrdersItems);
                                        }
                                        catch (Exception ex)
                                        {
                                            string json = "";
                                            if (order != null)
                                            {
                                                json = SerializableJSON<SplioUIAPI.Order>.ToJSON(order);
                                            }

                                            ctx.Logs.Error(ex, ex.GetType().ToString() + " Exportation vente splio : " + json);
                                        }



                                        // On normal completion the watermark becomes the last
                                        // row's change time, or the start time when there were no
                                        // rows, and the line cursor is reset to '0'.
                                        ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_datevente'", StringSQL.FormatSQLDateTime(execute))), RepPriorities.medium, JobTypes.UPDATE, null, false);
                                        ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '0' WHERE data_name = 'splio_ligvte'", ligvte)), RepPriorities.medium, JobTypes.UPDATE, null, false);

                                    }
                                }
                                finally
                                {
                                    // All three sales files are closed on every exit, so they are
                                    // complete before Postfile attaches them.
                                    if (fileOrders != null)
                                    {
                                        fileOrders.Close();
                                    }
                                    if (fileProduit != null)
                                    {
                                        fileProduit.Close();
                                    }
                                    if (fileOrdersItems != null)
                                    {
                                        fileOrdersItems.Close();
                                    }
                                }
                            }
                            catch (finexec)
                            {
                                throw new finexec();
                            }


                            ctx.Logs.Info("Fin de l'exportation des ventes");


                        }

                        // Mails the order, item and product files in CSV mode; in API mode the
                        // lists are empty and nothing is sent.
                        Postfile(ctx, listTemp, listName);

                        ctx.Logs.Info("Full Splio");
                    }
                    catch (finexec)
                    {
                        ctx.Logs.Info("Splio time 10mm");
                    }
                    catch (Exception ex)
                    {
                        // Walks the inner-exception chain looking for a wrapped stop signal, for
                        // example one thrown inside a reader callback. If one is found, the loop
                        // breaks while exf still has an inner exception and no error is flagged.
                        // If the chain ends without one, exf.InnerException is null and the run is
                        // marked failed.
                        Exception exf = ex;
                        while (exf.InnerException != null)
                        {
                            if (exf.InnerException is finexec)
                            {
                                ctx.Logs.Info("Splio time 10mm");
                                break;
                            }
                            exf = exf.InnerException;
                        }
                        if (exf.InnerException == null)
                        {
                            ctx.Logs.Error(ex); OutArgs.IsError = true;
                        }
                    }
                    finally
                    {
                        ctx.RestaureOptimisation();
                    }
                }
                finally
                { }
            }

        }

        /// <summary>
        /// Active only in CSV mode. Builds an HTML body from translated texts, uses a default
        /// subject when EmailSubject is empty, and hands the files to the inherited SendFiles. The
        /// certificate callback is process-wide, so it is swapped in for the send only and restored
        /// in finally; the lists are cleared even when the send throws.
        /// </summary>
        private void Postfile(ContexteReplicateur ctx, List<string> listTemp, List<string> listName)
        {
            if (_Configuration.JSONvsCSV)
            {
                StringBuilder st = new StringBuilder();
                st.AppendLine("<p class=\"hello\">");
                st.AppendLine(LoadResources.LoadPack.Translate("Bonjour,"));
                st.AppendLine("</p>");
                st.AppendLine("<p>");
                st.AppendLine(LoadResources.LoadPack.StringFormat("Vous recevez ce message car vous êtes marqué comme étant le destinataire d'une tâche automatisée {0} consistant à produire un export de données.", LoadResources.LoadPack.ProductName));
                st.AppendLine("</p>");
                st.AppendLine("<p>");
                st.AppendLine(LoadResources.LoadPack.Translate("Cette exportation étant terminée, vous en trouverez, jointe à ce message électronique, une copie au format CSV."));
                st.AppendLine("</p>");
                st.AppendLine("<p class=\"sign\">");
                st.AppendLine(LoadResources.LoadPack.Translate("Le robot de tâches automatisées."));
                st.AppendLine("</p>");

                string sujet = _Configuration.EmailSubject;

                if (sujet == string.Empty)
                {
                    sujet = LoadResources.LoadPack.Translate("Exportation de données Polaris terminée");
                }


                RemoteCertificateValidationCallback Sauv = ServicePointManager.ServerCertificateValidationCallback;
                try
                {
                    ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(OnValidateCertificate);
                    // Expect100Continue is process-wide and is left set after the send.
                    ServicePointManager.Expect100Continue = true;

                    base.SendFiles(ctx, _Configuration.URL, _Configuration.EmailAddress, NoProfil, "", sujet, st.ToString(), listTemp.ToArray(), listName.ToArray(), false, false);
                }
                finally
                {
                    listTemp.Clear();
                    listName.Clear();
                    ServicePointManager.ServerCertificateValidationCallback = Sauv;
                }
            }

        }


        /// <summary>
        /// Builds the attachment name from the type and execute formatted as yyyyMMdd and HHmmss.
        /// Two files of one type created while execute holds the same second get the same name.
        /// </summary>
        private string GetNameFile(string type, ContexteMetier ctx, bool zip = false)
        {
            string fichier = string.Format("ccv_polaris_{0}_default_{1:yyyyMMdd}_{1:HHmmss}.{2}", type, execute, "csv");
            ctx.Logs.Info("Traitement de  " + fichier);
            return fichier;
        }

        /// <summary>
        /// Quotes a CSV value: null becomes empty, the value is trimmed, and embedded quotes are
        /// doubled, so He said "hi" becomes "He said ""hi""".
        /// </summary>
        internal static string GetChaine(string chaine)
        {
            if (chaine == null) { chaine = ""; }
            return "\"" + chaine.Trim().Replace("\"", "\"\"") + "\"";
        }

        internal static string GetDate(DateTime date)
        {
            return string.Format("{0:dd-MM-yyyy}", date);
        }

        internal static string GetHeure(DateTime date)
        {
            return string.Format("{0:HH:mm:ss}", date);
        }

        /// <summary>
        /// Format used for the updated_at contact field, e.g. 2:05 pm gives "14:05:00" after the
        /// date.
        /// </summary>
        internal static string GetDateHeure(DateTime date)
        {
            return string.Format("{0:yyyy-MM-dd HH:mm:ss}", date);
        }
        /// <summary>
        /// Zero becomes "0". Other values get two decimals with a point and no grouping, so 1234.5
        /// gives "1234.50" and -3 gives "-3.00".
        /// </summary>
        internal static string GetMontant(decimal montant)
        {
            if (montant == 0)
            {
                return "0";
            }
            return string.Format(new CultureInfo("en-GB") { NumberFormat = { NumberGroupSeparator = "" } }, "{0:n2}", montant);
        }

        /// <summary>
        /// Same format with four decimals, so 0.2 gives "0.2000".
        /// </summary>
        private string GetMontantTVA(decimal montant)
        {
            return string.Format(new CultureInfo("en-GB") { NumberFormat = { NumberGroupSeparator = "" } }, "{0:n4}", montant);
        }

        /// <summary>
        /// A null flag is treated as false; otherwise the output is "true" or "false" in lower
        /// case.
        /// </summary>
        private string GetBoolean(bool? b)
        {
            if (b == null)
            {
                return "false";
            }
            return b.ToString().ToLower();
        }

        /// <summary>
        /// Accepts a server certificate only when the platform reports no policy error at all.
        /// </summary>
        private bool OnValidateCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }


        /// <summary>
        /// Acts only when an order is pending and has at least one product. The products are
        /// attached, then written to the two CSV files or sent with SetOrder. A WebException is
        /// logged with the order JSON and does not propagate; other exceptions go to the caller.
        /// The product list is cleared in every case.
        /// </summary>
        private void SauveOrder(ContexteMetier ctx, SplioUIAPI.Order order, List<SplioUIAPI.products> dicProduits, SplioUIAPI splioui, HashSet<string> erreurclient, StreamWriter fileOrders, StreamWriter fileOrdersItems, Dictionary<string, SplioUIAPI.fields> dic, ref int cptfileOrdersItems)
        {

            if (order != null && dicProduits.Count > 0)
            {
                order.products = dicProduits.ToArray();
                try
                {
                    if (_Configuration.JSONvsCSV == true)
                    {
                        order.ToCsv(fileOrders, fileOrdersItems, dic, ref cptfileOrdersItems);
                    }
                    else
                    {
                        splioui.SetOrder(order);
                    }
                }
                catch (WebException ex)
                {
                    string json = "";
                    if (order != null)
                    {
                        json = SerializableJSON<SplioUIAPI.Order>.ToJSON(order);
                    }

                    ctx.Logs.Error(ex, ex.GetType().ToString() + " Exportation vente splio : " + json);

                    if (json.IndexOf("customer unknown") >= 0 && erreurclient.Contains(order.contact_id) == false)
                    {
                        erreurclient.Add(order.contact_id);
                    }
                }
            }
            dicProduits.Clear();
        }




        /// <summary>
        /// Keys are compared in lower case. A field not yet present is added without raising modif;
        /// only a changed value of an existing field sets it. So adding a new custom field alone
        /// does not make an existing contact be sent.
        /// </summary>
        private void AddFields(Dictionary<string, SplioUIAPI.fields> dicfds, string Cle, string Valeur, ref bool modif)
        {
            if (dicfds.ContainsKey(Cle.ToLower()) == false)
            {
                SplioUIAPI.fields fld = new SplioUIAPI.fields();
                fld.name = Cle;
                fld.value = Valeur;
                dicfds.Add(Cle.ToLower(), fld);
            }
            else
            {
                if (dicfds[Cle.ToLower()].value != Valeur)
                {
                    dicfds[Cle.ToLower()].value = Valeur;
                    modif = true;
                }
            }
        }

        /// <summary>
        /// Keys are compared with their exact case and modif is never touched. On insert a null
        /// value becomes empty and apostrophes are removed. On update the value is stored exactly
        /// as given.
        /// </summary>
        private void AddFields(Dictionary<string, SplioUIAPI.fields> dicfds, string Cle, string Valeur)
        {
            if (dicfds.ContainsKey(Cle) == false)
            {
                SplioUIAPI.fields fld = new SplioUIAPI.fields();
                fld.name = Cle;
                fld.value = (Valeur ?? "").Replace("'", "");
                dicfds.Add(Cle, fld);
            }
            else
            {
                dicfds[Cle].value = Valeur;
            }
        }

        private void maxexecution()
        {
        }
    }
}
