/*
 * Builds semicolon-separated CSV exports from the SQL database (customers, consents, products,
 * orders, order lines and stores) and passes them to SendFiles with an HTML message. Run fixes the
 * time window first, then calls the six export methods in a fixed order. Each export writes a
 * UTF-8 temp file, streams query rows into it through ctx.SQLReader, and appends the temp path and
 * the attachment name to two parallel lists. The helper methods turn reader values into quoted
 * strings, dot-decimal amounts and date strings, so columns stay consistent across files. The
 * process-wide certificate validation callback is replaced only for the send and is restored
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Text;
using System.Web;
using LoadResources;
using RepCommon;
using RepGestionSQL;
using TemplateObjet.API;
using TemplateObjet.Res;

namespace lansaVex
{
    /// <summary>
    /// Scheduled task whose settings (URL, email address, subject, store list, colour level and
    /// full-sync date) are read through _Configuration.
    /// </summary>
    public class TacheSplio2023 : ralrifen_Systeme.Utilitaire.CronTacheWithArgs<CronArgsSplio2023>
    {
        /// <summary>
        /// Run timestamp set at the start of Run; it supplies the day in every attachment name.
        /// Inside the row callbacks, the lambda parameter is also named date and hides this field.
        /// </summary>
        DateTime date;
        /// <summary>
        /// Lower bound on l.t_lastmodif and d.t_lastmodif in the orders and order-line exports.
        /// </summary>
        DateTime RefDate = DateTime.MinValue;
        /// <summary>
        /// Lower bound on the last-change timestamps for contacts, consents and products. It is
        /// left untouched when a full sync is forced, so it keeps its current value (MinValue on a
        /// new instance) and those three exports then take every row.
        /// </summary>
        DateTime RefDateFull = DateTime.MinValue;



        
        /// <summary>
        /// Oldest sale date kept in the two order exports, recomputed on each run as three years
        /// before now.
        /// </summary>
        DateTime RefDateMax = DateTime.MinValue;
        public TacheSplio2023()
        {
        }
        /// <summary>
        /// Derives the time window, runs the six exports into temp files, then sends them. The
        /// exports must run before SendFiles because they are what fill listTemp and listName.
        /// </summary>
        protected override void Run(RepGestionBase.ContexteReplicateur ctx, ralrifen_Systeme.Utilitaire.CronTache.CronTacheRunOutArgs OutArgs)
        {
            // Captured once, so all six file names share the same day even if the run crosses
            // midnight.
            date = DateTime.Now;
            //determiner la date de la premiere execution
            RefDate = LastExecutionWithoutErrorBase;

            RefDateMax = DateTime.Now.AddYears(-3);
            // When the configured full-sync date is later than the last clean run, a full export
            // is forced: RefDate goes back three years and RefDateFull is not changed.
            if (_Configuration.SynchroTotal > RefDate)
                RefDate = DateTime.Now.AddYears(-3);
            else 
            {
                // Incremental run: the window starts 15 minutes before the last clean run, so rows
                // modified while that run was working are exported again rather than missed. For
                // example, a last clean run at 10:00 gives a window starting at 09:45.
                RefDate = RefDate.AddMinutes(-15);
                RefDateFull = RefDate;
            }
            
            OutArgs.IsError = false;

            // Only values 1 to 4 are kept; anything else becomes 0, which produits turns into
            // level 2 when it builds the niveau table name.
            if (_Configuration.Couleur < 0 || _Configuration.Couleur > 4)
                _Configuration.Couleur = 0;

            // The two lists are parallel: each export adds its temp path and its attachment name
            // at the same index, so the two must stay in step.
            List<string> listTemp = new List<string>();
            List<string> listName = new List<string>();

            // This call order fixes the attachment order: contacts, consents, products, orders,
            // order lines, stores.
            contacts(ctx, listTemp, listName);
            consents(ctx, listTemp, listName);
            produits(ctx, listTemp, listName);
            orders(ctx, listTemp, listName);
            ordersitems(ctx, listTemp, listName);
            stores(ctx, listTemp, listName);
            
            // HTML body of the message. Each sentence goes through LoadPack for translation, and
            // the p classes hello and sign mark the greeting and the signature.
            StringBuilder msg = new StringBuilder();
            msg.AppendLine("<p class=\"hello\">");
            msg.AppendLine(LoadPack.Translate("Bonjour,"));
            msg.AppendLine("</p>");

            msg.AppendLine("<p>");
            msg.AppendLine(LoadPack.StringFormat("Vous recevez ce message car vous êtes marqué comme étant le destinataire d'une tâche automatisée {0} consistant à produire un export de données.",LoadPack.ProductName));
            msg.AppendLine("</p>");
            msg.AppendLine("<p>");
            msg.AppendLine(LoadPack.Translate("Cette exportation étant terminée, vous en trouverez, jointe à ce message électronique, une copie au format CSV."));
            msg.AppendLine("</p>");


            msg.AppendLine("<p class=\"sign\">");
            msg.AppendLine(LoadPack.Translate("Le robot de tâches automatisées."));
            msg.AppendLine("</p>");


            // Only an empty subject is replaced with the translated default.
            string subject = _Configuration.EmailSubject;
            if (subject == string.Empty)
                subject = LoadPack.Translate("Exportation de données Polaris terminée");

            // The callback is a process-wide ServicePointManager setting, so the previous one is
            // saved here and put back in the finally block.
            var normCertifValidationCallback = ServicePointManager.ServerCertificateValidationCallback;
            try
            {
                
                // While sending, a server certificate is accepted only when there are no SSL
                // policy errors.
                ServicePointManager.ServerCertificateValidationCallback =
                new RemoteCertificateValidationCallback(OnValidateCertificate);
                // Expect100Continue is set for the whole process and is not restored afterwards.
                ServicePointManager.Expect100Continue = true;


                // Temp paths and display names are passed as two arrays, in the order the export
                // methods built them.
                SendFiles(ctx, _Configuration.URL, _Configuration.EmailAddress, NoProfil, "", subject, msg.ToString(), listTemp.ToArray(), listName.ToArray(), false, false);
            }
            finally
            {
                // Runs even when SendFiles throws, so other HTTPS callers in the process get their
                // earlier validation callback back.
                ServicePointManager.ServerCertificateValidationCallback = normCertifValidationCallback;
            }
        }


        /// <summary>
        /// Certificate check used during SendFiles. It returns true only for SslPolicyErrors.None,
        /// so a name mismatch, a missing certificate or a chain error rejects the connection.
        /// </summary>
        bool OnValidateCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// Attachment name built from the export type, a fixed middle part and the run day in
        /// yyyyMMdd form. The extension is always csv, whatever zip is.
        /// </summary>
        string GetNameFile(string type, bool zip = false)
        {
            return string.Format("{0}_polaris_{1:yyyyMMdd}.{2}", type, date, "csv");
        }
        /// <summary>
        /// Quotes a text field for CSV: null becomes empty, surrounding spaces are trimmed and
        /// inner quotes are doubled. For example, the input  ab"c  gives "ab""c".
        /// </summary>
        string GetChaine(string chaine)
        {
            if (chaine == null)
                chaine = "";
            return "\"" + chaine.Trim().Replace("\"", "\"\"") + "\"";
        }
        string GetDate(DateTime date)
        {
            return string.Format("{0:dd-MM-yyyy}", date);
        }
        string GetHeure(DateTime date)
        {
            return string.Format("{0:HH:mm:ss}", date);
        }
        /// <summary>
        /// Sortable timestamp format, used for every created_at and updated_at column.
        /// </summary>
        string GetDateHeure(DateTime date)
        {
            return string.Format("{0:yyyy-MM-dd HH:mm:ss}", date);
        }
        /// <summary>
        /// Two decimals with a dot and no thousands separator (en-GB with the group separator
        /// cleared), so an amount never contains a comma or a semicolon; 1234.5 gives 1234.50.
        /// </summary>
        string GetMontant(decimal montant)
        {
            return string.Format(new CultureInfo("en-GB") { NumberFormat = { NumberGroupSeparator = "" } }, "{0:n2}", montant);

        }
        /// <summary>
        /// Same as GetMontant but with four decimals: 0.2 gives 0.2000.
        /// </summary>
        string GetMontantTVA(decimal montant)
        {
            return string.Format(new CultureInfo("en-GB") { NumberFormat = { NumberGroupSeparator = "" } }, "{0:n4}", montant);

        }
        /// <summary>
        /// Lowercase true or false; a missing value counts as false.
        /// </summary>
        string GetBoolean(bool? b)
        {
            if (!b.HasValue)
                return "false";
            return b.ToString().ToLower();
        }
        /// <summary>
        /// Maps sexe 1 to m and 2 to f; any other value gives an empty column.
        /// </summary>
        string GetGenre(int sexe)
        {
            switch (sexe)
            {
                case 1: return "m";
                case 2: return "f";
                default: return "";
            }
        }
        /// <summary>
        /// Builds a yyyy-MM-dd birth date from a separate day, month and year. If any part is zero
        /// or negative, the result is an empty string.
        /// </summary>
        string GetAnn(int jj, int mm, int annee)
        {
            try
            {
                if (jj > 0 && mm > 0 && annee > 0)
                {
                    // Years below 100 are read as 19xx: day 5, month 7, year 85 gives 1985-07-05.
                    return string.Format("{0:yyyy-MM-dd}", new DateTime(annee < 100 ? annee + 1900 : annee, mm, jj));
                }
            }
            catch { 

            }
            // Reached when a part is not positive, or when the DateTime constructor rejects the
            // values (for example day 31 in month 2), which lands in the empty catch.
            return "";

        }
        /// <summary>
        /// Contacts export: one row per member whose member, address or family record changed since
        /// RefDateFull and whose mail is not empty, ordered by mail.
        /// </summary>
        void contacts(RepGestionBase.ContexteReplicateur ctx, List<string> listTemp, List<string> listName)
        {
            listName.Add(GetNameFile("contacts", false));
            string tempname = ((NetworkLayer.Comm.VNWDaemon)ctx.Daemon).GetNewTmpFilename();
            listTemp.Add(tempname);
            // Overwrites the temp file as UTF-8; the using block closes it once the query callback
            // finishes, before Run moves on to the next export.
            using (StreamWriter file = new StreamWriter(tempname, false, Encoding.UTF8))
            {
                //customer_id;firstname;lastname;birthdate;gender;civility;address;postal_code;city;country_name;country_code;email;phone_mobile;phone_landline;created_at;updated_at;point de fidélité;avoirs (polaris);boutique ratachée;Interet
                file.WriteLine("customer_id;firstname;lastname;birthdate;gender;civility;address;postal_code;city;country_name;country_code;email;phone_mobile;phone_landline;created_at;updated_at;point_de_fidélité;avoirs_(polaris);boutique_ratachée;Interet".ToLower().Replace(" ", "_"));
                // Columns are read by position, so the SELECT list must keep the order the
                // callback consumes them. greatest takes the latest of the three last-change
                // timestamps. The voucher sum covers only rows issued in the last five years, with
                // type_bon of 2 or more and n_retour equal to 0.
                ctx.SQLReader(string.Format(
                @"SELECT m.mail, m.prenom, m.nom, m.jj1, m.mm1, m.aa1, m.sexe, m.ident, ad.adresse1, ad.adresse2, ad.adresse3, ad.code_postal, ad.ville, p.pays, p.iso_3166a2, m.mail, m.tel1, m.tel2, fc.date_create, greatest(ad.t_lastmaj, m.t_lastmaj, fc.t_lastmaj), (SELECT sum(n_point) FROM carte as c WHERE c.no_membre = m.no_membre), (SELECT sum(CASE WHEN type_bon = 2 THEN montant ELSE montant END) FROM bon as b WHERE b.no_membre = m.no_membre and b.date_emis > now() - interval '5 year' and type_bon >= 2  and n_retour = 0),ma.code_magasin,(SELECT array_agg(cd.libelle) FROM clidiffusionlien as cl LEFT JOIN clidiffusion as cd USING(no_clidiffusion) WHERE cl.no_membre = m.no_membre) FROM membre as m LEFT JOIN familleclient as fc USING(no_familleclient) LEFT JOIN adresses as ad USING(no_adresses) LEFT JOIN pays as p USING(no_pays) LEFT JOIN magasin as ma USING(no_magasin) WHERE greatest(ad.t_lastmaj, m.t_lastmaj, fc.t_lastmaj) >= '{0}' and m.mail != '' order by m.mail"
                , StringSQL.FormatSQLDateTime(RefDateFull)),
                (date) =>
                {
                    int idx = 0;
                    // Leading ? and ! are stripped before the check. Rows whose mail is empty or
                    // fails IsMail are skipped, and this cleaned mail becomes customer_id.
                    string mail = date.DataReader.GetString(idx++).TrimStart('?', '!');
                    if (mail == "" || !FormatString.IsMail(mail))
                        return;
                    file.Write(GetChaine(mail));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    // Arguments are evaluated left to right, so the three idx++ read day, month
                    // and year in that order.
                    file.Write(GetAnn(date.DataReader.GetInt32(idx++), date.DataReader.GetInt32(idx++), date.DataReader.GetInt32(idx++)));
                    file.Write(";");
                    file.Write(GetGenre(date.DataReader.GetInt32(idx++)));
                    file.Write(";");
                    // ident fills the civility column.
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    // The three address lines go through SansChaineVide to form the single address
                    // field.
                    file.Write(GetChaine(FormatString.SansChaineVide(date.DataReader.GetString(idx++), date.DataReader.GetString(idx++), date.DataReader.GetString(idx++))));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    // This is the second m.mail column; unlike customer_id, it is written without
                    // stripping ? and !.
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    // created_at comes from familleclient.date_create; updated_at, below it, is
                    // the greatest of the three last-change timestamps.
                    file.Write(GetDateHeure(date.DataReader.GetDateTime(idx++)));
                    file.Write(";");
                    file.Write(GetDateHeure(date.DataReader.GetDateTime(idx++)));
                    file.Write(";");
                    // Points total, written unquoted.
                    file.Write(date.DataReader.GetInt32(idx++));
                    file.Write(";");
                    // Voucher total, formatted as an amount.
                    file.Write(GetMontant(date.DataReader.GetDecimal(idx++)));
                    file.Write(";");
                    // Store code, written unquoted.
                    file.Write(date.DataReader.GetInt32(idx++));
                    file.Write(";");
                    // array_agg yields null when a member has no links. The empty array covers
                    // that case before the labels are joined by GenerationIN and quoted.
                    string[] tab = new string[0];
                    if (!date.DataReader.IsDBNull(idx++))
                        tab = (string[])date.DataReader.GetValue(idx - 1);
                    file.Write(GetChaine(StringSQL.GenerationIN(tab)));
                    file.WriteLine();
                });
            }
        }
        /// <summary>
        /// Consents export: one row per member whose links with diffusion 32768 or 49152 changed
        /// since RefDateFull. updated_at is the latest of those changes, and each opt-in column is
        /// true when a link to its diffusion exists.
        /// </summary>
        void consents(RepGestionBase.ContexteReplicateur ctx, List<string> listTemp, List<string> listName)
        {
            listName.Add(GetNameFile("consents", false));
            string tempname = ((NetworkLayer.Comm.VNWDaemon)ctx.Daemon).GetNewTmpFilename();
            listTemp.Add(tempname);
            using (StreamWriter file = new StreamWriter(tempname, false, Encoding.UTF8))
            {
                file.WriteLine("updated_at;customer_id;email;optin email;phone;optin_sms".ToLower().Replace(" ", "_"));
                ctx.SQLReader(string.Format(
                @"SELECT m.mail,(SELECT max(t_lastmodif) FROM clidiffusionlien as cl WHERE cl.no_membre = m.no_membre and no_clidiffusion IN(32768,49152)),(SELECT no_clidiffusionlien  FROM clidiffusionlien as cl WHERE cl.no_membre = m.no_membre and no_clidiffusion IN(32768)) is not null,m.tel1,(SELECT no_clidiffusionlien  FROM clidiffusionlien as cl WHERE cl.no_membre = m.no_membre and no_clidiffusion IN(49152)) is not null FROM membre as m LEFT JOIN familleclient as fc USING(no_familleclient) LEFT JOIN adresses as ad USING(no_adresses) WHERE (SELECT max(t_lastmodif) FROM clidiffusionlien as cl WHERE cl.no_membre = m.no_membre and no_clidiffusion IN(32768,49152)) >= '{0}'  order by m.mail"
                , StringSQL.FormatSQLDateTime(RefDateFull)),
                (date) =>
                {
                    int idx = 0;
                    // Same mail cleanup and skip as in the contacts export.
                    string mail = date.DataReader.GetString(idx++).TrimStart('?', '!');
                    if (mail == "" || !FormatString.IsMail(mail))
                        return;
                    file.Write(GetDateHeure(date.DataReader.GetDateTime(idx++)));
                    file.Write(";");
                    // The mail fills both the customer_id and the email columns.
                    file.Write(GetChaine(mail));
                    file.Write(";");
                    file.Write(GetChaine(mail));
                    file.Write(";");
                    // The flag from the 32768 link goes into optin_email, tel1 into phone, and the
                    // 49152 flag into optin_sms.
                    file.Write(GetBoolean(date.DataReader.GetBoolean(idx++)));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    file.Write(GetBoolean(date.DataReader.GetBoolean(idx++)));
                    file.WriteLine();
                });
            }
        }
        /// <summary>
        /// Products export for the configured stores. An article row is kept when its model or
        /// critmod changed since RefDateFull, or when any article sharing its critmod changed; rows
        /// are ordered by article change time.
        /// </summary>
        void produits(RepGestionBase.ContexteReplicateur ctx, List<string> listTemp, List<string> listName)
        {
            listName.Add(GetNameFile("products", false));
            string tempname = ((NetworkLayer.Comm.VNWDaemon)ctx.Daemon).GetNewTmpFilename();
            listTemp.Add(tempname);

            using (StreamWriter file = new StreamWriter(tempname, false, Encoding.UTF8))
            {
                //product_id;name_fr;created_at;updated_at;brand;description_fr;price_fr;img_url;sku;Category_fr;Sous-categorie_fr;Rayon_fr;Size;Color;Collection;Stock
                file.WriteLine("product_id;name_fr;created_at;updated_at;brand;description_fr;price_fr;img_url;sku;Category_fr;Sous-categorie_fr;Rayon_fr;Size;Color;Collection;Stock".ToLower().Replace(" ", "_"));
                // The colour table is niveau{n}, with n taken from Couleur and 0 meaning 2:
                // Couleur 3 joins niveau3 on no_niveau3. The sku is the smallest type 1 code of
                // the size grid followed by the store code padded to four digits, so code ABC and
                // store 12 give ABC0012. Stock below zero is written as 0.
                ctx.SQLReader(string.Format(
@"select 
(SELECT min(code) FROM code as c LEFT JOIN critcode as cc USING(no_code) WHERE cc.no_dispotaille = a.no_dispotaille and c.type = 1),
m.code_modele,
a.t_dateinsert,
a.t_lastmodif,
ma.nom,
m.libelle,c.libelle,
a.pva,
(SELECT no_photo FROM listesequencephoto as s WHERE s.no_sequencephoto = c.no_sequencephoto ORDER BY index LIMIT 1),
(SELECT min(code) FROM code as c LEFT JOIN critcode as cc USING(no_code) WHERE cc.no_dispotaille = a.no_dispotaille and c.type = 1) || to_char(mag.code_magasin, 'FM0000'),
c2.libelle,
c1.libelle,
c3.libelle,
lt.libelle,
nc.libelle,
co.libelle,
greatest(0, a.stock)
FROM article as a 
LEFT JOIN libtaille as lt USING(no_libtaille)
LEFT JOIN critmod as c USING(no_critmod)
LEFT JOIN magasin as mag USING(no_magasin)
LEFT JOIN modele as m USING(no_modele)
LEFT JOIN marque as ma USING(no_marque)
LEFT JOIN collection as co USING(no_collection)
LEFT JOIN niveau{0} as nc USING(no_niveau{0})
LEFT JOIN classification as c1 USING(no_classification)
LEFT JOIN classification as c2 ON(c1.no_classificationlien = c2.no_classification)
LEFT JOIN classification as c3 ON(c2.no_classificationlien = c3.no_classification)
WHERE (GREATEST(m.t_lastmaj, c.t_lastmaj) >= '{2}' or c.no_critmod IN(select distinct a.no_critmod
FROM article as a
LEFT JOIN critmod as c USING(no_critmod)
LEFT JOIN modele as m USING(no_modele)
 WHERE a.t_lastmodif >= '{2}')) and a.no_magasin In({1}) order by a.t_lastmodif"
                , _Configuration.Couleur == 0 ? 2 : _Configuration.Couleur,StringSQL.GenerationIN( _Configuration.Magasins),StringSQL.FormatSQLDateTime(RefDateFull)),
                (date) =>
                {
                    int idx = 0;
                    string code = date.DataReader.GetString(idx++);
                    // Rows without a code are skipped, since product_id would otherwise be empty.
                    if (code == "" || code == null)
                        return;
                    file.Write(GetChaine(code.Trim()));
                    file.Write(";");
                    // code_modele fills name_fr.
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    file.Write(GetDateHeure(date.DataReader.GetDateTime(idx++)));
                    file.Write(";");
                    file.Write(GetDateHeure(date.DataReader.GetDateTime(idx++)));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    // The model and critmod labels, joined by a space and trimmed, form
                    // description_fr.
                    file.Write(GetChaine( (date.DataReader.GetString(idx++) + " " + date.DataReader.GetString(idx++)).Trim()));
                    file.Write(";");
                    file.Write(GetMontant(date.DataReader.GetDecimal(idx++)));
                    file.Write(";");
                    // When there is no photo the cell stays empty, but the separator below is
                    // still written so the columns stay aligned.
                    if (!date.DataReader.IsDBNull(idx++))
                        file.Write(GetChaine("/api/Files/Media/Photo?noPhoto=" + date.DataReader.GetString(idx-1))); 
                    file.Write(";");
                    // sku, followed by category from c2, sub-category from c1 and rayon from c3,
                    // walking up the parent chain of the article's classification.
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    // Stock, written unquoted.
                    file.Write(date.DataReader.GetInt32(idx++));
                    file.WriteLine();
                }
                );
            }
        }
        
        /// <summary>
        /// Orders export: one row per sale line (ligvte) changed since RefDate, sold on or after
        /// RefDateMax in a configured store, whose member has a non-empty mail.
        /// </summary>
        void orders(RepGestionBase.ContexteReplicateur ctx, List<string> listTemp, List<string> listName)
        {
            listName.Add(GetNameFile("orders", false));
            string tempname = ((NetworkLayer.Comm.VNWDaemon)ctx.Daemon).GetNewTmpFilename();
            listTemp.Add(tempname);
            using (StreamWriter file = new StreamWriter(tempname, false, Encoding.UTF8))
            {
                //order_id; created_at;customer_id;total_amount;tax_amount;discount_amount;currency;store_id;salesperson
                file.WriteLine("order_id;created_at;customer_id;total_amount;tax_amount;discount_amount;currency;store_id;salesperson".ToLower().Replace(" ", "_"));
                // Two date filters: t_lastmodif picks up incremental changes, while date_vte >=
                // RefDateMax keeps old sales out even on a full run. Tax is pvtttc minus pvtht.
                ctx.SQLReader(string.Format(
                @"SELECT me.mail, l.no_ligvte, l.heureutc, me.mail, l.pvtttc , l.pvtttc - l.pvtht, l.remisettc, ma.code_magasin, rv.nom || ' ' || rv.prenom
FROM ligvte as l 
LEFT JOIN entvte as e USING(no_entvte)
LEFT JOIN carte as ca USING(no_carte)
LEFT JOIN membre as me USING(no_membre)
LEFT JOIN magasin as ma USING(no_magasin)
LEFT JOIN rev_user as rv USING(no_rev_user)
WHERE l.t_lastmodif >= '{0}' and e.date_vte >= '{2}' and e.no_magasin IN({1}) and me.mail != '' order by l.t_lastmodif"
                , StringSQL.FormatSQLDateTime(RefDate), StringSQL.GenerationIN(_Configuration.Magasins),StringSQL.FormatSQLDateTime(RefDateMax)),
                (date) =>
                {
                    int idx = 0;
                    // The first mail column is used only for the check; the second copy becomes
                    // customer_id.
                    string mail = date.DataReader.GetString(idx++).TrimStart('?', '!');
                    if (mail == "" || !FormatString.IsMail(mail))
                        return;
                    // no_ligvte is read as Int64 and written as a quoted string.
                    file.Write(GetChaine(date.DataReader.GetInt64(idx++).ToString()));
                    file.Write(";");
                    file.Write(GetDateHeure(date.DataReader.GetDateTime(idx++)));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++).TrimStart('?', '!')));
                    file.Write(";");
                    file.Write(GetMontant(date.DataReader.GetDecimal(idx++)));
                    file.Write(";");
                    file.Write(GetMontant(date.DataReader.GetDecimal(idx++)));
                    file.Write(";");
                    file.Write(GetMontant(date.DataReader.GetDecimal(idx++)));
                    // Currency is always EUR.
                    file.Write(";\"EUR\";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    // Salesperson is last name then first name; WriteLine ends the row after it.
                    file.WriteLine(GetChaine(date.DataReader.GetString(idx++)));

                }
                );
            }
        }
        /// <summary>
        /// Order-line export: one row per detvte changed since RefDate, with the same sale date,
        /// store and mail filters as orders, so each line can be matched to its order through
        /// no_ligvte.
        /// </summary>
        void ordersitems(RepGestionBase.ContexteReplicateur ctx, List<string> listTemp, List<string> listName)
        {
            listName.Add(GetNameFile("ordersitems", false));
            string tempname = ((NetworkLayer.Comm.VNWDaemon)ctx.Daemon).GetNewTmpFilename();
            listTemp.Add(tempname);
            using (StreamWriter file = new StreamWriter(tempname, false, Encoding.UTF8))
            {
                //record_id;order_id;created_at;customer_id;product_id;unit_price;quantity;total_amount;tax_amount;discount_amount;currency;order_completed;type (N,R)
                file.WriteLine("record_id;order_id;created_at;customer_id;product_id;unit_price;quantity;total_amount;tax_amount;discount_amount;currency;order_completed;type(N,R)".ToLower().Replace(" ", "_"));
                // product_id is the smallest type 1 code of the article's size grid, the same as
                // the first column of the products export. The discount is remise plus
                // remiseartttc.
                ctx.SQLReader(string.Format(
@"SELECT  me.mail,d.no_detvte, d.no_ligvte, d.heure, me.mail, (SELECT min(code) FROM code LEFT JOIN critcode as cc USING(no_code) WHERE type = 1 and cc.no_dispotaille = a.no_dispotaille), d.pv, d.qt_vte, d.pvtttc, d.tva,  d.remise + d.remiseartttc
FROM detvte as d
LEFT JOIN ligvte as l USING(no_ligvte)
LEFT JOIN entvte as e USING(no_entvte)
LEFT JOIN carte as ca USING(no_carte)
LEFT JOIN membre as me USING(no_membre)
LEFT JOIN article as a USING(no_article) WHERE d.t_lastmodif >= '{0}' and e.date_vte >= '{2}' and e.no_magasin IN({1}) and me.mail != '' order by d.t_lastmodif"
                , StringSQL.FormatSQLDateTime(RefDate), StringSQL.GenerationIN(_Configuration.Magasins),StringSQL.FormatSQLDateTime(RefDateMax)),
                (date) =>
                {
                    int idx = 0;
                    string mail = date.DataReader.GetString(idx++).TrimStart('?', '!');
                    if (mail == "" || !FormatString.IsMail(mail))
                        return;
                    file.Write(GetChaine(date.DataReader.GetInt64(idx++).ToString()));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetInt64(idx++).ToString()));
                    file.Write(";");
                    file.Write(GetDateHeure(date.DataReader.GetDateTime(idx++)));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++).TrimStart('?', '!')));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    file.Write(GetMontant(date.DataReader.GetDecimal(idx++)));
                    file.Write(";");
                    // The quantity is kept so the row type can be decided at the end.
                    int qty = date.DataReader.GetInt32(idx++);
                    file.Write(qty);
                    file.Write(";");
                    file.Write(GetMontant(date.DataReader.GetDecimal(idx++)));
                    file.Write(";");
                    file.Write(GetMontant(date.DataReader.GetDecimal(idx++)));
                    file.Write(";");
                    file.Write(GetMontant(date.DataReader.GetDecimal(idx++)));
                    // Currency EUR and order_completed true are fixed values.
                    file.Write(";\"EUR\";\"true\";");
                    // A negative quantity marks a return: -1 gives R, and 2 gives N.
                    file.WriteLine(qty < 0?"R":"N");
                }
                );
            }
        }
        /// <summary>
        /// Stores export: every store, with no date or store filter, so each run sends the full
        /// list.
        /// </summary>
        void stores(RepGestionBase.ContexteReplicateur ctx, List<string> listTemp, List<string> listName)
        {
            listName.Add(GetNameFile("stores", false));
            string tempname = ((NetworkLayer.Comm.VNWDaemon)ctx.Daemon).GetNewTmpFilename();
            listTemp.Add(tempname);
            using (StreamWriter file = new StreamWriter(tempname, false, Encoding.UTF8))
            {              
                file.WriteLine("store_id;updated_at;name;Phone_number;city;postal_code;country;address;Days".ToLower().Replace(" ", "_"));
                // The last column turns jourouverture bits 0 to 6 into a seven-character string of
                // 0s and 1s, bit 0 first; for example, 62 gives 0111110.
                ctx.SQLReader(string.Format(
@"SELECT ma.code_magasin, ma.t_lastmodif, ma.nom, ma.tel1,
ma.ville, ma.code_postal, p.iso_3166a2, ma.adresse1, ma.adresse2, ma.adresse3, 
(jourouverture & 1)::varchar || ((jourouverture & 2)>>1) ::varchar || ((jourouverture & 4)>>2)::varchar || ((jourouverture & 8)>>3)::varchar || 
((jourouverture & 16)>>4)::varchar || ((jourouverture & 32)>>5)::varchar || ((jourouverture & 64)>>6)::varchar
FROM magasin as ma
LEFT JOIN pays as p USING(no_pays)"),
                (date) =>
                {
                    int idx = 0;
                    // store_id is written unquoted.
                    file.Write(date.DataReader.GetString(idx++));
                    file.Write(";");
                    file.Write(GetDateHeure(date.DataReader.GetDateTime(idx++)));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    file.Write(GetChaine(date.DataReader.GetString(idx++)));
                    file.Write(";");
                    // The three address lines are joined with spaces and trimmed.
                    file.Write(GetChaine((date.DataReader.GetString(idx++) + " " + date.DataReader.GetString(idx++) + " " + date.DataReader.GetString(idx++)).Trim()));
                    file.Write(";");
                    List<string> tab = new List<string>();
                    string days = date.DataReader.GetString(idx++);
                    // Position i of the string is bit i, with position 0 mapped to dimanche and 6
                    // to samedi. With 0111110, the list is lundi through vendredi.
                    for(int i = 0; i < 7; i++)
                    {
                        if(days[i] == '1')
                        {
                            switch(i)
                            {
                                case 0: tab.Add("dimanche");break;
                                case 1: tab.Add("lundi");break;
                                case 2: tab.Add("mardi");break;
                                case 3: tab.Add("mercredi");break;
                                case 4: tab.Add("jeudi");break;
                                case 5: tab.Add("vendredi");break;
                                case 6: tab.Add("samedi");break;
                            }
                        }
                    }
                    // The open day names are joined by GenerationIN and quoted as one field.
                    file.Write(GetChaine(StringSQL.GenerationIN(tab)));
                    file.WriteLine();
                }
                );
            }
        }
    }
}
