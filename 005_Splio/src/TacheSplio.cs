/*
 * Pushes store, member and sale data from the local database to a Splio client (SplioUI) in three
 * sections, one after another: stores, then members as contacts, then sales as orders. Each
 * section reads a resume point from the internaldatas table and selects only rows changed since
 * then. Each section writes its new resume point back through ctx.SendToReplicateur when it
 * finishes. The run is limited to about ten minutes: maxexecution throws the private finexec
 * exception. Each section catches it, saves a resume point at the row where it stopped, and
 * rethrows it, so the later sections are skipped and the next run continues from there. The
 * _Datedeb field, set at the start of Run, is the state maxexecution reads.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using TemplateObjet;
using TemplateObjet.API;
using ralrifen_Systeme;
using ralrifen_Systeme.Utilitaire;
using RepClient;

using RepGestionBase;
using RepCommon;
using RepGestionBase.Replication;
using TemplateObjet.Logs;

using RepGestionSQL;
using static TemplateObjet.ProgressTraitment;
using RalrifenSystemInterface;
using System.Web.UI.WebControls;
using RepGestionBase.Replication.Schema;

namespace lansaVex
{
    /// <summary>
    /// Scheduled task whose Run performs the whole export. AddFields and maxexecution are helpers
    /// it calls from inside the per-row reader callbacks.
    /// </summary>
    public class TacheSplio : CronTacheWithArgs<CronArgsSplio>
    {
        /// <summary>
        /// UTC start time of the current Run, set on entry. maxexecution measures the elapsed time
        /// from it, so it must be set before any reader callback calls maxexecution.
        /// </summary>
        DateTime _Datedeb;
        public TacheSplio() : base()
        {
        }

        /// <summary>
        /// Runs the three export sections in order, all inside one log scope. Local variables
        /// (datemagasin, datemembre, membre, datevente, ligvte, timeex) are shared with the reader
        /// delegates, which update them row by row so the catch blocks can persist them.
        /// </summary>
        protected override void Run(ContexteReplicateur ctx, CronTache.CronTacheRunOutArgs OutArgs)
        {
            // Must be reset on every run, or the ten-minute limit would be counted from an earlier
            // run.
            _Datedeb = DateTime.UtcNow;
            // Stays false unless a non-time-limit exception reaches the outermost handler.
            OutArgs.IsError = false;

            // The log switch is disposed when Run ends, whether or not an exception was caught.
            using (LogSwitch Suivi = ctx.UseLog("Splio"))
            {
                ctx.Logs.Info("Splio");

                // Collects the inserts for any missing resume keys, so they are sent in one batch
                // rather than one call per key.
                Instructions Inslastmodiff = new Instructions();
                //derniere modification magasin pour splio
                string datemagasin = (string)ctx.SQLReader("SELECT data_value FROM internaldatas WHERE data_name = 'splio_datemagasin'");
                // A missing key is created with a 1900 date so the first run selects every store;
                // the local variable gets the same default so this run does not have to wait for
                // the insert.
                if (datemagasin == null)
                {
                    Inslastmodiff.Add(new InstSQL("INSERT INTO internaldatas (data_name, data_value) values ('splio_datemagasin', '1900-01-01')"));
                    datemagasin = "1900-01-01";
                }

                //derniere modification client pour splio
                string datemembre = (string)ctx.SQLReader("SELECT data_value FROM internaldatas WHERE data_name = 'splio_datemembre'");
                // Same pattern for the member timestamp: missing means export all members since
                // 1900.
                if (datemembre == null)
                {
                    Inslastmodiff.Add(new InstSQL("INSERT INTO internaldatas (data_name, data_value) values ('splio_datemembre', '1900-01-01')"));
                    datemembre = "1900-01-01";
                }
                //no_membre client pour splio
                string membre = (string)ctx.SQLReader("SELECT data_value FROM internaldatas WHERE data_name = 'splio_membre'");
                // Member number tie-breaker for rows sharing the saved timestamp; "0" means no row
                // at that second has been handled yet.
                if (membre == null)
                {
                    Inslastmodiff.Add(new InstSQL("INSERT INTO internaldatas (data_name, data_value) values ('splio_membre', '0')"));
                    membre = "0";
                }
                //derniere modification vente pour splio
                string datevente = (string)ctx.SQLReader("SELECT data_value FROM internaldatas WHERE data_name = 'splio_datevente'");
                // Sale timestamp resume point, defaulting to 1900 so the first run sends every
                // sale.
                if (datevente == null)
                {
                    Inslastmodiff.Add(new InstSQL("INSERT INTO internaldatas (data_name, data_value) values ('splio_datevente', '1900-01-01')"));
                    datevente = "1900-01-01";
                }
                //no_ligvte vente pour splio
                string ligvte = (string)ctx.SQLReader("SELECT data_value FROM internaldatas WHERE data_name = 'splio_ligvte'");
                // Sale line number tie-breaker, paired with splio_datevente the same way
                // splio_membre pairs with splio_datemembre.
                if (ligvte == null)
                {
                    Inslastmodiff.Add(new InstSQL("INSERT INTO internaldatas (data_name, data_value) values ('splio_ligvte', '0')"));
                    ligvte = "0";
                }

                // Only sends a batch when at least one key was missing; the list is cleared so it
                // cannot be resent.
                if (Inslastmodiff.Count > 0)
                {
                    ctx.SendToReplicateur(Inslastmodiff, Constantes.RepPriorities.SECOND_LEVEL_TASK, Constantes.JobTypes.InternalReadWrite);
                    Inslastmodiff.Clear();
                }

                try
                {
                    // Copies Univers, CleAPI and DSN from _Configuration into a fresh args object
                    // used only to build the client below.
                    CronArgsSplio args = new CronArgsSplio();
                    args.Univers = _Configuration.Univers;
                    args.CleAPI = _Configuration.CleAPI;
                    args.DSN = _Configuration.DSN;

                    SplioUI splioUI = new SplioUI(args);
                    // Captured before the store query runs, so stores modified while the query is
                    // being read have a later stamp than this and are picked up by the next run.
                    var timeex = DateTime.UtcNow;
                    // One minute is taken off the saved stamp so stores changed just before the
                    // previous capture are re-sent; resending a store only overwrites it.
                    DateTime dt = StringSQL.FromSQLDateTime(datemagasin).AddMinutes(-1);
                    try
                    {
                        // Selects the configured stores changed since dt, either in magasin or in
                        // their societe row. Column order: 0 code, 1 nom, 2 ville, 3–5 address
                        // lines, 6 postcode, 7 ville, 8 pays, 9 siret, 10 code_naf, 11 opening-day
                        // mask, 12 horaires. The callback reads them strictly in that order
                        // through ind.
                        ctx.SQLReader(string.Format("SELECT m.code_magasin, m.nom, m.ville, m.adresse1, m.adresse2, m.adresse3, m.code_postal, m.ville, p.pays, s.siret, s.code_naf, m.jourouverture, m.horaires "
                                                    + " FROM magasin as m"
                                                    + " LEFT JOIN pays as p USING(no_pays)"
                                                    + " LEFT JOIN societe as s USING(no_societe)"
                                                    + " WHERE no_magasin in({0}) and (m.t_lastmodif >= '{1}' or s.t_lastmodif >= '{1}')", StringSQL.GenerationIN(_Configuration.ListMagasin), StringSQL.FormatSQLDateTime(dt))
                                      , delegate (SQLReaderResult data)
                                      {
                                          // Running column index; every GetString(ind++) below
                                          // consumes exactly one column, so adding or removing a
                                          // read shifts all later fields.
                                          int ind = 0;
                                          string magasin = data.DataReader.GetString(ind++);

                                          // Looks the store up by its code; a null result means
                                          // the service does not have it yet and it will be
                                          // created instead of updated.
                                          SplioUI.Store store = splioUI.GetStore(magasin);
                                          bool newstore = false;
                                          if (store == null)
                                          {
                                              store = new SplioUI.Store();
                                              newstore = true;
                                          }
                                          store.extid = magasin;
                                          // Only argument {1} (nom) is used in the name, but all
                                          // three reads still run so ind moves past code, nom and
                                          // ville; after this line ind is 3.
                                          store.name = string.Format("{1}", magasin, data.DataReader.GetString(ind++), data.DataReader.GetString(ind++));//code_magasin, nom, ville, adresse1, adresse2, adresse3, code_postal, ville, pays, siret, code_naf,jourouverture,horaires

                                          // Existing fields are indexed by lower-case name so
                                          // AddFields can update them in place; fields the query
                                          // does not set are kept. On duplicate names only the
                                          // first is kept.
                                          Dictionary<string, SplioUI.fields> dicfds = new Dictionary<string, SplioUI.fields>();
                                          if (store.fields != null)
                                          {
                                              foreach (var fds in store.fields)
                                              {
                                                  if (!dicfds.ContainsKey(fds.name.ToLower()))
                                                      dicfds.Add(fds.name.ToLower(), fds);
                                              }
                                          }
                                          // Joins columns 3–5 with spaces; empty address lines
                                          // leave extra spaces in the value.
                                          AddFields(dicfds, "Adresse postale", string.Format("{0} {1} {2}", data.DataReader.GetString(ind++), data.DataReader.GetString(ind++), data.DataReader.GetString(ind++)));

                                          string codepostal = data.DataReader.GetString(ind++).Trim();
                                          string departement = "";
                                          // The département is the first two characters of the
                                          // trimmed postcode, e.g. "75011" gives "75"; a code of
                                          // two characters or fewer gives an empty value.
                                          if (codepostal.Length > 2)
                                              departement = codepostal.Substring(0, 2);//CodePostal x 2 d'avant

                                          AddFields(dicfds, "Code postal", codepostal);
                                          AddFields(dicfds, "Ville", data.DataReader.GetString(ind++));
                                          AddFields(dicfds, "Pays", data.DataReader.GetString(ind++));
                                          AddFields(dicfds, "Département", departement);
                                          AddFields(dicfds, "SIREN", data.DataReader.GetString(ind++));
                                          AddFields(dicfds, "CODE APE", data.DataReader.GetString(ind++));

                                          // Opening days are a bit mask tested against every
                                          // FormatDate.JourBase value; each value whose bits are
                                          // set adds its name followed by ", ".
                                          int joursouvert = data.DataReader.GetInt32(ind++);
                                          string sJourOuvert = "";
                                          foreach (var valeurJour in Enum.GetValues(typeof(FormatDate.JourBase)))
                                          {
                                              if ((joursouvert & (int)valeurJour) != 0)
                                                  sJourOuvert += valeurJour.ToString() + ", ";
                                          }
                                          // Drops the final ", ". A mask of 0 leaves the string
                                          // empty, and the guard avoids a Substring on an empty
                                          // string.
                                          if (sJourOuvert.Length > 0)
                                              sJourOuvert = sJourOuvert.Substring(0, sJourOuvert.Length - 2);
                                          AddFields(dicfds, "Jours d'ouverture", sJourOuvert);

                                          AddFields(dicfds, "Horaires", data.DataReader.GetString(ind++));

                                          // Rebuilds the field array from the dictionary, so the
                                          // service receives the merged old and new fields.
                                          List<SplioUI.fields> newlistfds = new List<SplioUI.fields>();
                                          newlistfds.AddRange(dicfds.Values);
                                          store.fields = newlistfds.ToArray();
                                          // A new store is sent with a null key; an existing one
                                          // is sent with its code as the key.
                                          if (newstore)
                                              splioUI.SetStore(store, null);
                                          else
                                              splioUI.SetStore(store, magasin);
                                      });
                        // Store resume stamp becomes the time captured before the query, not the
                        // time the loop finished.
                        ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_datemagasin'", StringSQL.FormatSQLDateTime(timeex))), Constantes.RepPriorities.SECOND_LEVEL_TASK, Constantes.JobTypes.InternalReadWrite);


                    }
                    catch (finexec)
                    {
                        ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_datemagasin'", StringSQL.FormatSQLDateTime(timeex))), Constantes.RepPriorities.SECOND_LEVEL_TASK, Constantes.JobTypes.InternalReadWrite);
                        throw new finexec();
                    }

                    try
                    {
                        // Reset so that, when the query returns no rows, the saved stamp becomes
                        // the time this section started.
                        timeex = DateTime.UtcNow;
                        // No minute overlap here; resume relies on the (timestamp, member number)
                        // pair instead.
                        dt = StringSQL.FromSQLDateTime(datemembre);

                        // The member reader uses its own connection, disposed at the end of the
                        // block; writes still go through ctx.SendToReplicateur.
                        using (ContexteMetier tctx = ctx.GetNewConnexion())
                        {
                            int errorcount = 0; // erreurs web consécutives, toutes lignes confondues
                            // Selects members with a mail and a store, keyset-paginated on (last
                            // change truncated to the second, no_membre). A row qualifies if its
                            // stamp is after the saved one, or equal to it with no_membre at least
                            // the saved number. Column 1 is the array of keys cached for this
                            // member under prefix 'splio', column 5 the stamp, column 6 the member
                            // number, and columns 7–29 are read in order by indicecon below.
                            tctx.SQLReader(string.Format(@"SELECT m.mail, (SELECT ARRAY_ACCUM(cle) FROM cachemembre as cm WHERE cm.no_membre = m.no_membre and cm.prefix = 'splio'), p.no_pays, m.tel1, m.tel2, date_trunc ('seconds', GREATEST(m.t_lastmaj, ad.t_lastmaj, fc.t_lastmaj, m.t_lastmodif)), m.no_membre 
                                , m.nom, m.prenom, p.codeiso, ma.code_magasin, ma.nom, ma.ville, COALESCE((SELECT SUM(montant) FROM bon as b WHERE b.no_membre = m.no_membre and b.date_retour is null and b.quarantaine = 0 and (b.date_validite is null or date_validite >= '{0}')), 0), m.aa1, m.mm1, m.jj1, CASE WHEN m.chef THEN '' ELSE (SELECT m1.nom || ' ' || m1.prenom FROM membre as m1 WHERE m1.no_familleclient =  m.no_familleclient and m1.chef) END, ca.vente, fc.date_create, ad.adresse1, ad.adresse2, ad.adresse3, p.codeiso, ad.code_postal, ad.ville, p.pays, (SELECT dateentrer FROM clidiffusionlien as df WHERE df.no_membre = m.no_membre and no_clidiffusion = {2}), m.ident, fc.date_create, GREATEST(m.t_lastmaj, ad.t_lastmaj, fc.t_lastmaj, m.t_lastmodif)
                                FROM membre as m
                                LEFT JOIN familleclient as fc USING(no_familleclient) 
                                LEFT JOIN carte AS ca USING(no_membre)
								LEFT JOIN adresses as ad USING(no_adresses)
								LEFT JOIN pays as p USING(no_pays)
                                LEFT JOIN magasin as ma USING(no_magasin)
                                WHERE code_magasin != 0 and m.mail != '' and (date_trunc ('seconds', GREATEST(m.t_lastmaj, ad.t_lastmaj, fc.t_lastmaj, m.t_lastmodif)) > '{0}' or (date_trunc ('seconds', GREATEST(m.t_lastmaj, ad.t_lastmaj, fc.t_lastmaj, m.t_lastmodif)) >= '{0}' and m.no_membre >= {1}))
                                ORDER BY date_trunc ('seconds', GREATEST(m.t_lastmaj, ad.t_lastmaj, fc.t_lastmaj, m.t_lastmodif)), m.no_membre", StringSQL.FormatSQLDateTime(dt), membre, 32768L)
                                          , delegate (SQLReaderResult data)
                                          {
                                              SplioUI.Contact contact = null;
                                              try
                                              {
                                                  // The resume point is moved to the current row
                                                  // before the time check. If maxexecution throws
                                                  // here, timeex and membre point at this unprocessed
                                                  // row, and the next run starts with it.
                                                  timeex = data.DataReader.GetDateTime(5);
                                                  membre = data.DataReader.GetString(6);
                                                  maxexecution();


                                                  string email = data.DataReader.GetString(0) ?? "";
                                                  // Cached mail keys from a previous export of this
                                                  // member, used to find the contact even if the
                                                  // member's mail has changed since.
                                                  string[] sarray = (string[])data.DataReader.GetValue(1);

                                                  // An invalid mail is logged and only this row is
                                                  // skipped; returning from the delegate moves on to
                                                  // the next member.
                                                  if (!email.IsMailForce())
                                                  {
                                                      ctx.Logs.Error("Client Email invalide " + email);
                                                      return;
                                                  }

                                                  long noPays = data.DataReader.GetInt64(2);
                                                  string tel = data.DataReader.GetString(3);
                                                  // Phone selection: tel1 is kept when it is empty or
                                                  // valid. Otherwise tel2 is tried and kept only if
                                                  // valid, else the phone is blanked. For example, an
                                                  // invalid tel1 with a valid tel2 gives tel2, and an
                                                  // empty tel1 gives "" without looking at tel2.
                                                  if (tel != "" && !tel.IsPhone(ctx.UserParams, noPays, true))
                                                  {
                                                      tel = data.DataReader.GetString(4);
                                                      if (!tel.IsPhone(ctx.UserParams, noPays, true))
                                                          tel = "";
                                                  }


                                                  // Removes duplicate cached keys before looking each
                                                  // one up in the service.
                                                  HashSet<string> lstemails = new HashSet<string>();
                                                  if (sarray.Length > 0)
                                                  {
                                                      foreach (var email1 in sarray)
                                                      {
                                                          if (!lstemails.Contains(email1))
                                                              lstemails.Add(email1);
                                                      }
                                                  }


                                                  // contact ends up as the lookup result for the last
                                                  // cached key. If one key has already resolved and a
                                                  // later key also resolves, the member is logged as
                                                  // merged and skipped without any update.
                                                  foreach (var addr in lstemails)
                                                  {
                                                      var cli = splioUI.GetContact(addr);
                                                      if (contact != null && cli != null)
                                                      {
                                                          ctx.Logs.Warning(string.Format("Erreur client fusioné sur les adresse e-mail : {0}", lstemails.GenerationIN()));
                                                          return;
                                                      }
                                                      contact = cli;
                                                  }

                                                  // Falls back to the current mail when no cached key
                                                  // resolved, then to a new contact when the service
                                                  // does not know that mail either.
                                                  if (contact == null)
                                                      contact = splioUI.GetContact(email);
                                                  if (contact == null)
                                                      contact = new SplioUI.Contact();
                                                  else if (contact.date != null)
                                                  {
                                                      // The result is discarded; a date that cannot be
                                                      // parsed throws here, and the generic catch below
                                                      // logs it and skips this member.
                                                      DateTime.Parse(contact.date);
                                                  }

                                                  contact.cellphone = tel;


                                                  contact.email = email;
                                                  // Starts at column 6 (no_membre); the following
                                                  // reads walk columns 7 onward in the order the
                                                  // SELECT lists them.
                                                  int indicecon = 6;
                                                  var sno_mem = data.DataReader.GetInt64(indicecon++); //6
                                                  contact.lastname = data.DataReader.GetString(indicecon++);
                                                  contact.firstname = data.DataReader.GetString(indicecon++);
                                                  contact.lang = data.DataReader.GetString(indicecon++);

                                                  Dictionary<string, SplioUI.fields> dicfds = new Dictionary<string, SplioUI.fields>();
                                                  if (contact.fields != null)
                                                  {
                                                      foreach (var fds in contact.fields)
                                                      {
                                                          // Existing fields whose name contains "avoirs" are
                                                          // dropped, so only the freshly computed "Avoirs
                                                          // (polaris)" value below is sent.
                                                          if (!dicfds.ContainsKey(fds.name.ToLower()) && fds.name.ToLower().IndexOf("avoirs") < 0)
                                                              dicfds.Add(fds.name.ToLower(), fds);
                                                      }
                                                  }

                                                  // Reads columns 10–12 (store code, name, town) but
                                                  // uses only the store name ({1}); the extra reads
                                                  // keep indicecon aligned.
                                                  AddFields(dicfds, "Boutique rattachée", string.Format("{1}", data.DataReader.GetString(indicecon++), data.DataReader.GetString(indicecon++), data.DataReader.GetString(indicecon++)));
                                                  AddFields(dicfds, "Avoirs (polaris)", data.DataReader.GetString(indicecon++));
                                                  int annee = data.DataReader.GetInt32(indicecon++);
                                                  // Year is clamped to at least 1900, e.g. 0 becomes
                                                  // 1900, so a missing year still gives a valid
                                                  // DateTime.
                                                  if (annee < 1900)
                                                      annee = 1900;
                                                  int mois = data.DataReader.GetInt32(indicecon++);
                                                  int jour = data.DataReader.GetInt32(indicecon++);
                                                  string datenaissance = "1900-01-01";
                                                  // The full birth date is built only when both month
                                                  // and day are positive. An impossible combination
                                                  // such as month 13 throws in the DateTime
                                                  // constructor, is swallowed, and leaves
                                                  // "1900-01-01".
                                                  if (mois > 0 && jour > 0)
                                                      try
                                                      {
                                                          datenaissance = StringSQL.FormatSQLDate(new DateTime(annee, mois, jour));
                                                      }
                                                      catch { }
                                                  AddFields(dicfds, "Année naissance", annee.ToString());
                                                  AddFields(dicfds, "Mois naissance", mois.ToString());
                                                  AddFields(dicfds, "Jour naissance", jour.ToString());

                                                  AddFields(dicfds, "Membre de", data.DataReader.GetString(indicecon++));
                                                  // Decimal points are truncated, not rounded, e.g.
                                                  // 12.9 gives "12". The same value is written under
                                                  // two field names.
                                                  string sfidelite = Convert.ToInt64(Math.Truncate(data.DataReader.GetDecimal(indicecon++))).ToString();
                                                  AddFields(dicfds, "Points de fidélité", sfidelite);
                                                  AddFields(dicfds, "Point de fidélité", sfidelite);

                                                  AddFields(dicfds, "Date de création", data.DataReader.GetString(indicecon++));

                                                  AddFields(dicfds, "Rue", data.DataReader.GetString(indicecon++));

                                                  AddFields(dicfds, "Adresse postale", string.Format("{0} {1}", data.DataReader.GetString(indicecon++), data.DataReader.GetString(indicecon++)));

                                                  AddFields(dicfds, "Langue", data.DataReader.GetString(indicecon++));

                                                  string codepostal = data.DataReader.GetString(indicecon++).Trim();
                                                  string departement = "";
                                                  if (codepostal.Length > 2)
                                                      departement = codepostal.Substring(0, 2);//CodePostal x 2 d'avant

                                                  AddFields(dicfds, "Code postal", codepostal);
                                                  AddFields(dicfds, "Ville", data.DataReader.GetString(indicecon++));
                                                  AddFields(dicfds, "Pays", data.DataReader.GetString(indicecon++));
                                                  AddFields(dicfds, "Departement", departement);

                                                  // Column 27 holds the subscription date for this
                                                  // member's clidiffusion link; null means not
                                                  // subscribed. indicecon is already incremented, so
                                                  // the date is read at indicecon - 1.
                                                  if (data.DataReader.IsDBNull(indicecon++))
                                                  {
                                                      AddFields(dicfds, "Abonné à la newsletter", "non");
                                                      AddFields(dicfds, "Date d'abonnement à la newsletter", "");
                                                  }
                                                  else
                                                  {
                                                      AddFields(dicfds, "Abonné à la newsletter", "oui");
                                                      AddFields(dicfds, "Date d'abonnement à la newsletter", StringSQL.FormatSQLDate(data.DataReader.GetDateTime(indicecon - 1)));
                                                  }

                                                  AddFields(dicfds, "Civilité", data.DataReader.GetString(indicecon++));

                                                  AddFields(dicfds, "Date de naissance", datenaissance);
                                                  AddFields(dicfds, "Date de creation du compte", data.DataReader.GetString(indicecon++));


                                                  List<SplioUI.fields> newlistfds = new List<SplioUI.fields>();
                                                  newlistfds.AddRange(dicfds.Values);
                                                  contact.fields = newlistfds.ToArray();
                                                  // Every exported contact is put in the single list
                                                  // "0".
                                                  contact.lists = new SplioUI.lists[] { new SplioUI.lists("0") };

                                                  // Keeps whatever contact object SetContact returns
                                                  // in place of the one sent.
                                                  contact = splioUI.SetContact(contact);

                                                  // The mail cache is rewritten when the current mail
                                                  // is not among the cached keys or more than one key
                                                  // is cached. The member's 'splio' rows are deleted
                                                  // and one row with the current mail is inserted, so
                                                  // later lookups find the contact by that mail.
                                                  if (!lstemails.Contains(email) || sarray.Length > 1)
                                                  {
                                                      Instructions Ins = new Instructions();
                                                      Ins.Add(new InstructionDeleteWithCondition("cachemembre", "no_membre = {0} and prefix = 'splio'", new Field("no_membre", sno_mem)));
                                                      Ins.Add(new InsInsertMagic("cachemembre", new Field("no_membre", sno_mem), new Field("prefix", "splio"), new Field("cle", email)));
                                                      ctx.SendToReplicateur(Ins, Constantes.RepPriorities.SECOND_LEVEL_TASK, Constantes.JobTypes.ReadWrite);
                                                  }

                                                  // Reached only on success, so errorcount counts
                                                  // failures in a row: a success between failures
                                                  // starts the count again.
                                                  errorcount = 0;
                                              }
                                              catch (WebException we)
                                              {
                                                  string serror = "";
                                                  if (contact != null)
                                                  {
                                                      serror = SerializableJSON<SplioUI.Contact>.ToJSON(contact);
                                                  }
                                                  ctx.Logs.Error(we, "Exportation client splio : " + serror);
                                                  errorcount++;
                                                  if (errorcount < 10)
                                                  {
                                                      Thread.Sleep(3000);
                                                      return;
                                                  }
                                                  ctx.Logs.Error(we, " Exportation client splio : trop d'erreur web");
                                                  throw we;
                                              }
                                              catch (finexec)
                                              {
                                                  // Saving the resume point at the time limit. If the
                                                  // interrupted row's stamp differs from the stamp
                                                  // this run started from, membre becomes "1". The
                                                  // next run then re-reads every member at that
                                                  // second, so rows at that second handled earlier in
                                                  // this run are sent again. If the stamp did not
                                                  // change, membre stays the interrupted member's
                                                  // number and the next run starts exactly there.
                                                  if (StringSQL.FormatSQLDateTime(timeex) != datemembre)
                                                      membre = "1";


                                                  ctx.AddLogWarning("client " + StringSQL.FormatSQLDateTime(timeex));
                                                  ctx.AddLogWarning("client " + datemembre);
                                                  ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_datemembre'", StringSQL.FormatSQLDateTime(timeex))), Constantes.RepPriorities.SECOND_LEVEL_TASK, Constantes.JobTypes.InternalReadWrite);
                                                  ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_membre'", membre)), Constantes.RepPriorities.SECOND_LEVEL_TASK, Constantes.JobTypes.InternalReadWrite);
                                                  throw new finexec();
                                              }
                                              catch (Exception e)
                                              {
                                                  string serror = "";
                                                  if (contact != null)
                                                  {
                                                      serror = SerializableJSON<SplioUI.Contact>.ToJSON(contact);
                                                  }
                                                  ctx.Logs.Error(e, e.GetType().ToString() + " Exportation client splio : " + serror);
                                              }
                                          });
                        }

                        // Normal completion: the stamp becomes the last row's stamp (or the
                        // section start time when there were no rows), and the member number goes
                        // back to "0". The next run re-reads rows at that second, which only
                        // re-sends them.
                        ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_datemembre'", StringSQL.FormatSQLDateTime(timeex))), Constantes.RepPriorities.SECOND_LEVEL_TASK, Constantes.JobTypes.InternalReadWrite);
                        ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_membre'", "0")), Constantes.RepPriorities.SECOND_LEVEL_TASK, Constantes.JobTypes.InternalReadWrite);


                    }
                    catch (finexec)
                    {
                        throw new finexec();
                    }



                    // Product codes already checked or created in this run, so each code is looked
                    // up at most once.
                    HashSet<string> codeexiste = new HashSet<string>();
                    try
                    {
                        // Mails to skip for the rest of this run: invalid ones, and customers the
                        // service rejected with "customer unknown".
                        HashSet<string> erreurclient = new HashSet<string>();
                        timeex = DateTime.UtcNow;

                        dt = StringSQL.FromSQLDateTime(datevente);
                        using (ContexteMetier tctx = ctx.GetNewConnexion())
                        {
                            // Starts at 0 so the first row always opens a new order.
                            long oldno_ligvte = 0;

                            // order, id, ind and dicProduit live outside the callback because one
                            // sale spans several rows: the header comes from the first row of a
                            // sale, and product lines accumulate until the sale number changes.
                            SplioUI.Order order = null;
                            string id = null;
                            // ind is set to 4 when a new order's header is read and ends at 9, the
                            // first product column; rows of a skipped sale return before ind is
                            // used.
                            int ind = 2;


                            List<SplioUI.products> dicProduit = new List<SplioUI.products>();

                            // Resume point is the pair (detail-line stamp, no_ligvte) in
                            // splio_datevente and splio_ligvte; the existing comment covers
                            // errorcount.
                            int errorcount = 0; // erreurs web consécutives, toutes lignes confondues
                            // One row per sale detail line with quantity and total above zero, an
                            // article and a customer mail. Column 4 is the sale total minus
                            // payments whose reglement type is 'ea' or 'ra'. Columns 5–7 are
                            // per-sale sums of tva, pvt and remise, column 8 the sale date, column
                            // 9 the smallest matching article code, and columns 10–14 the line
                            // values.
                            tctx.SQLReader(string.Format(@"SELECT l.no_ligvte, m.mail, ma.code_magasin, date_trunc ('seconds', d.t_lastmodif), 
                                                         l.pvtttc - COALESCE((SELECT SUM(mr.rg) FROM modreg as mr LEFT JOIN reglement as r USING(no_reglement) WHERE mr.no_ligvte = l.no_ligvte and r.type_reg IN('ea', 'ra' )), 0),
                                                         COALESCE((SELECT SUM(tva) FROM detvte as d2 WHERE d2.no_ligvte = l.no_ligvte and d2.tva > 0), 0),
                                                         COALESCE((SELECT SUM(pvt) FROM detvte as d2 WHERE d2.no_ligvte = l.no_ligvte and d2.pvt > 0), 0), 
                                                         COALESCE((SELECT SUM(remise) FROM detvte as d2 WHERE d2.no_ligvte = l.no_ligvte and d2.remise > 0), 0), 
                                                         e.date_vte,
                                                         (SELECT min(code) FROM code LEFT JOIN critcode as cc USING(no_code) LEFT JOIN article as a ON(a.no_critmod = cc.no_critmod and a.no_libtaille = cc.no_libtaille) WHERE a.no_article = d.no_article and type = 1), d.qt_vte, d.pv, d.tva, d.pvt, d.remise
                                FROM ligvte as l
                                LEFT JOIN detvte as d USING(no_ligvte)
                                LEFT JOIN entvte AS e USING(no_entvte)
                                LEFT JOIN magasin as ma USING(no_magasin)
                                LEFT JOIN carte As ca USING(no_carte)
                                LEFT JOIN membre as m  USING(no_membre)
                                WHERE m.mail != '' and d.qt_vte > 0 and l.pvtttc > 0 and d.no_article is not null and (date_trunc ('seconds', d.t_lastmodif) > '{0}' or (date_trunc ('seconds', d.t_lastmodif) >= '{0}') and l.no_ligvte >= {1}) ORDER BY  date_trunc ('seconds', d.t_lastmodif), l.no_ligvte", StringSQL.FormatSQLDateTime(dt), ligvte), delegate (SQLReaderResult data)
                            {
                                try
                                {
                                    // The resume point moves before the skip checks, so skipped
                                    // rows also advance it.
                                    timeex = data.DataReader.GetDateTime(3);
                                    ligvte = data.DataReader.GetString(0);
                                    if (erreurclient.Contains(data.DataReader.GetString(1)))
                                        return;

                                    string email = data.DataReader.GetString(1) ?? "";
                                    if (!email.IsMailForce())
                                    {
                                        ctx.Logs.Error("Vente Email invadide " + email);
                                        if (!erreurclient.Contains(email))
                                            erreurclient.Add(email);

                                        return;
                                    }



                                    long noLigvte = data.DataReader.GetInt64(0);
                                    // A change of no_ligvte closes the previous sale. Its
                                    // accumulated lines are sent before the new sale's header is
                                    // read; rows are grouped only while consecutive rows share the
                                    // same number.
                                    if (oldno_ligvte != noLigvte)
                                    {
                                        if (order != null)
                                        {
                                            // An order with no product lines is dropped without
                                            // being sent.
                                            if (dicProduit.Count > 0)
                                            {
                                                order.products = dicProduit.ToArray();
                                                foreach (SplioUI.products elem in dicProduit)
                                                {

                                                    // Each product must exist in the service before an
                                                    // order references it. An unknown code is created
                                                    // with only its extid.
                                                    if (!codeexiste.Contains(elem.extid))
                                                    {
                                                        SplioUI.Product prd = splioUI.GetProduct(elem.extid);
                                                        if (prd == null)
                                                        {
                                                            prd = new SplioUI.Product();
                                                            prd.extid = elem.extid;
                                                            splioUI.SetProduct(prd);
                                                        }
                                                        codeexiste.Add(elem.extid);
                                                    }
                                                }

                                                try
                                                {
                                                    // A failure to send an order is logged and does not
                                                    // stop the run. A "customer unknown" reply adds the
                                                    // order's customer mail to erreurclient, so that
                                                    // customer's later sales are skipped.
                                                    splioUI.SetOrder(order, id);
                                                }
                                                catch (WebException we)
                                                {
                                                    string serror = "";
                                                    if (order != null)
                                                    {
                                                        serror = SerializableJSON<SplioUI.Order>.ToJSON(order);
                                                    }
                                                    ctx.Logs.Error(we, we.GetType().ToString() + " Exportation vente splio : " + serror);
                                                    if (we.Message.IndexOf("customer unknown") >= 0)
                                                    {
                                                        if (!erreurclient.Contains(order.customer))
                                                            erreurclient.Add(order.customer);
                                                    }
                                                }

                                            }
                                            order = null;
                                        }
                                        // limite de temps vérifiée une fois la vente précédente envoyée : la reprise part de cette vente
                                        maxexecution();



                                        // Sales the service already has are not sent again: order
                                        // is left null, and every row of that sale returns early
                                        // below.
                                        SplioUI.Order itrderex = splioUI.GetOrder(noLigvte.ToString());
                                        if (itrderex == null)
                                        {
                                            order = new SplioUI.Order();
                                            order.extid = noLigvte.ToString();
                                            order.customer = data.DataReader.GetString(1);
                                            order.id_store = data.DataReader.GetString(2);
                                            id = null;
                                        }
                                        else
                                        {
                                            order = itrderex;
                                            id = order.extid;
                                            order = null;

                                        }

                                        if (order != null)
                                        {

                                            // Header columns 4–8: paid amount, tax, total,
                                            // discount and sale date. Column 5 is read twice, as
                                            // the tax decimal and as the "Taxe" text, which is why
                                            // ind is not incremented at the first read.
                                            ind = 4;


                                            Dictionary<string, SplioUI.fields> dicfds = new Dictionary<string, SplioUI.fields>();


                                            // Decimal commas are replaced with points in the text
                                            // fields, e.g. "12,50" becomes "12.50".
                                            AddFields(dicfds, "Montant Payé", data.DataReader.GetString(ind++).Replace(',', '.'));
                                            order.tax_amount = data.DataReader.GetDecimal(ind);
                                            AddFields(dicfds, "Taxe", data.DataReader.GetString(ind++).Replace(',', '.'));
                                            AddFields(dicfds, "Devise", "Euros");
                                            order.total_price = data.DataReader.GetDecimal(ind++);
                                            order.shipping_amount = 0;
                                            order.discount_amount = data.DataReader.GetDecimal(ind++);
                                            order.currency = "EUR";
                                            order.order_completed = "1";
                                            order.date_order = StringSQL.FormatSQLDate(data.DataReader.GetDateTime(ind++));

                                            List<SplioUI.fields> newlistfds = new List<SplioUI.fields>();
                                            newlistfds.AddRange(dicfds.Values);
                                            order.fields = newlistfds.ToArray();

                                        }

                                        // Remembering the number here makes the following rows
                                        // with the same no_ligvte go straight to the product
                                        // lines.
                                        oldno_ligvte = noLigvte;

                                        dicProduit.Clear();
                                    }

                                    // Rows of a sale that already exists, or whose header failed,
                                    // contribute nothing.
                                    if (order == null)
                                        return;

                                    SplioUI.products product = new SplioUI.products();

                                    // Product columns start at 9 for every row of the sale,
                                    // because ind stays at the value left by the header reads.
                                    int ind2 = ind;

                                    string code = data.DataReader.GetString(ind2++);
                                    // A line with no code is not added to the order.
                                    if (code != null)
                                    {
                                        code = code.Trim();

                                        product.extid = code;

                                        product.quantity = data.DataReader.GetInt32(ind2++);
                                        product.unit_price = data.DataReader.GetDecimal(ind2++);
                                        product.tax_amount = data.DataReader.GetDecimal(ind2++);
                                        product.total_line_amount = data.DataReader.GetDecimal(ind2++);
                                        product.discount_amount = data.DataReader.GetDecimal(ind2++);
                                        product.currency = "EUR";

                                        dicProduit.Add(product);
                                    }
                                    // Reset after every handled row, including rows that only
                                    // added a product line.
                                    errorcount = 0;

                                }
                                catch (WebException we)
                                {

                                    string serror = "";
                                    if (order != null)
                                    {
                                        serror = SerializableJSON<SplioUI.Order>.ToJSON(order);
                                    }
                                    errorcount++;
                                    if (errorcount < 10)
                                    {
                                        Thread.Sleep(3000);
                                        return;
                                    }
                                    ctx.Logs.Error(we, " Exportation vente splio : trop d'erreur web");
                                    throw we;
                                }
                                catch (finexec)
                                {
                                    // Same resume rule as for members: a changed stamp resets
                                    // ligvte to "1" so every sale at that second is read again;
                                    // otherwise the interrupted sale's number is kept.
                                    if (StringSQL.FormatSQLDateTime(timeex) != datevente)
                                        ligvte = "1";

                                    ctx.AddLogWarning("Vente " + StringSQL.FormatSQLDateTime(timeex));
                                    ctx.AddLogWarning("Vente " + datevente);
                                    ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_ligvte'", ligvte)), Constantes.RepPriorities.SECOND_LEVEL_TASK, Constantes.JobTypes.InternalReadWrite);
                                    ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_datevente'", StringSQL.FormatSQLDateTime(timeex))), Constantes.RepPriorities.SECOND_LEVEL_TASK, Constantes.JobTypes.InternalReadWrite);
                                    throw new finexec();
                                }
                                catch (Exception e)
                                {
                                    string serror = "";
                                    if (order != null)
                                    {
                                        serror = SerializableJSON<SplioUI.Order>.ToJSON(order);
                                    }
                                    ctx.Logs.Error(e, e.GetType().ToString() + " Exportation vente splio : " + serror);
                                }


                            });

                            // After the last row, the sale still being built has not been flushed
                            // by a number change, so it is sent here. Unlike the in-loop flush,
                            // this does not check that products exist.
                            try
                            {
                                if (order != null)
                                {
                                    order.products = dicProduit.ToArray();
                                    splioUI.SetOrder(order, id);
                                }
                            }
                            catch (Exception e)
                            {
                                string serror = "";
                                if (order != null)
                                {
                                    serror = SerializableJSON<SplioUI.Order>.ToJSON(order);
                                }
                                ctx.Logs.Error(e, e.GetType().ToString() + " Exportation vente splio : " + serror);
                            }

                            // Completion stamps: datevente becomes the last row's detail stamp,
                            // and ligvte is written as the literal '0', because the format string
                            // has no placeholder for the argument.
                            ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_datevente'", StringSQL.FormatSQLDateTime(timeex))), Constantes.RepPriorities.SECOND_LEVEL_TASK, Constantes.JobTypes.InternalReadWrite);
                            ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '0' WHERE data_name = 'splio_ligvte'", ligvte)), Constantes.RepPriorities.SECOND_LEVEL_TASK, Constantes.JobTypes.InternalReadWrite);
                        }

                    }
                    catch (finexec)
                    {
                        throw new finexec();
                    }

                    // Logged only when all three sections finished without reaching the time
                    // limit.
                    ctx.Logs.Info("Full splio");

                }
                catch (finexec)
                {
                    // A time-limit stop is logged as information and leaves OutArgs.IsError false.
                    ctx.Logs.Info("Spilo time 10mm");
                }
                catch (Exception e)
                {
                    // A finexec may arrive wrapped inside another exception, so the
                    // inner-exception chain is searched for it before the run is treated as
                    // failed.
                    Exception exc = e;
                    while (exc.InnerException != null)
                    {
                        if (exc.InnerException is finexec)
                        {
                            ctx.Logs.Info("Spilo time 10mm");
                            break;

                        }
                        exc = exc.InnerException;
                    }

                    // After a break on finexec, exc.InnerException is that finexec, so no error is
                    // recorded. When the chain ends without one, or e has no inner exception at
                    // all, the error is logged and the run is flagged as failed.
                    if (exc.InnerException == null)
                    { ctx.Logs.Error(e); OutArgs.IsError = true; }
                }
            }
        }

        /// <summary>
        /// Upserts a field by case-insensitive name. A new key stores the name as given; an
        /// existing key only has its value replaced and keeps its original spelling, e.g. a stored
        /// "ville" updated with "Ville" stays named "ville".
        /// </summary>
        private void AddFields(Dictionary<string, SplioUI.fields> dicfds, string Cle, string Valeur)
        {
            if (!dicfds.ContainsKey(Cle.ToLower()))
            {
                SplioUI.fields fds = new SplioUI.fields();
                fds.name = Cle;
                fds.value = Valeur;
                dicfds.Add(Cle.ToLower(), fds);
            }
            else
                dicfds[Cle.ToLower()].value = Valeur;

        }

        /// <summary>
        /// Signal exception used only to stop the run at the time limit; see the catch blocks in
        /// Run for how each section saves its resume point before rethrowing it.
        /// </summary>
        private class finexec : Exception
        {
        }

        /// <summary>
        /// Throws finexec when the Minutes component of the time since _Datedeb is 10 or more, e.g.
        /// 10 min 30 s gives 10 and throws, 9 min 59 s gives 9 and does not. Callers place it after
        /// the resume point has been set to the row not yet processed.
        /// </summary>
        private void maxexecution()
        {
            if ((DateTime.UtcNow - _Datedeb).Minutes >= 10)
                throw new finexec();

        }
    }
}
