/*
 * Reads and writes the mailing table for one MetierMailing, builds the SMS sending job for the
 * targeted members and checks the voucher settings. Every query goes through Commande, which binds
 * values by position as @p0, @p1 and so on, on the context connection. SendSMS exists only when
 * the PlateformeSMS setting is non-empty, and SupportEnvoie reports exactly that. Sauvegarde
 * inserts a row or updates one, depending on whether NoMailing is still 0.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using LienSGBDM;
using piu_Systeme.Utilitaire;
using RepGestionBase;
using RepMetier;

namespace piu_GestionStock.Metier.Client
{
    /// <summary>
    /// Un mailing et les clients qu'il vise : les membres qui ont un téléphone portable (tel1) valide, hors quarantaine
    /// </summary>
    public class MetierFiltreMailing : IMetierFiltreMailing
    {
        private readonly MetierMailing _Mailing;

        public MetierFiltreMailing(MetierMailing Mailing)
        {
            _Mailing = Mailing;
            // The setting is read only here, at construction.
            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["PlateformeSMS"]))
                SendSMS = new SendSMS();
        }

        public SendSMS SendSMS { get; }

        public bool SupportEnvoie { get { return SendSMS != null; } }

        public MetierMailing GetMailingParams()
        {
            return _Mailing;
        }

        #region Base

        private static DbCommand Commande(ContexteReplicateur Contexte, string Sql, params object[] Valeurs)
        {
            DbCommand cmd = Contexte.SqlConnection.CreateCommand();
            cmd.CommandText = Sql;
            for (int i = 0; i < Valeurs.Length; i++)
            {
                DbParameter p = cmd.CreateParameter();
                p.ParameterName = "p" + i;
                p.Value = Valeurs[i] ?? DBNull.Value;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        /// <summary>
        /// Les mailings enregistrés
        /// </summary>
        public static List<MetierMailing> Liste(ContexteReplicateur Contexte)
        {
            List<MetierMailing> liste = new List<MetierMailing>();
            // Rows come back in no_mailing order; an empty bons column gives Bons = null.
            using (DbCommand cmd = Commande(Contexte, "select no_mailing, libelle, sms_message, bons from mailing order by no_mailing"))
            using (DbDataReader r = cmd.ExecuteReader())
                while (r.Read())
                    liste.Add(new MetierMailing
                    {
                        NoMailing = r.GetInt64(0),
                        Libelle = r.GetString(1),
                        SmsMessage = r.GetString(2),
                        Bons = r.GetString(3) == "" ? null : MetierMailing.InfoBon.LoadFromXML(r.GetString(3))
                    });
            return liste;
        }

        public void Sauvegarde(ContexteFrontEnd Contexte)
        {
            // A null Bons is stored as an empty string, which Liste reads back as null.
            string bons = _Mailing.Bons == null ? "" : _Mailing.Bons.ToXml();
            // On insert, the returned no_mailing is written into _Mailing, so the next Sauvegarde
            // updates that row instead of inserting a second one. A null SmsMessage is stored as
            // "".
            if (_Mailing.NoMailing == 0)
                using (DbCommand cmd = Commande(Contexte, "insert into mailing (libelle, sms_message, bons) values (@p0, @p1, @p2) returning no_mailing", _Mailing.Libelle, _Mailing.SmsMessage ?? "", bons))
                    _Mailing.NoMailing = (long)cmd.ExecuteScalar();
            else
                using (DbCommand cmd = Commande(Contexte, "update mailing set libelle = @p0, sms_message = @p1, bons = @p2 where no_mailing = @p3", _Mailing.Libelle, _Mailing.SmsMessage ?? "", bons, _Mailing.NoMailing))
                    cmd.ExecuteNonQuery();
        }

        public void InitSMS(ContexteFrontEnd Contexte)
        {
            // An unsaved mailing has no row, so it keeps its current text.
            if (_Mailing.NoMailing == 0)
                return;
            using (DbCommand cmd = Commande(Contexte, "select sms_message from mailing where no_mailing = @p0", _Mailing.NoMailing))
                _Mailing.SmsMessage = (string)cmd.ExecuteScalar() ?? "";
        }

        #endregion

        public SendSMS.Travail SetEnvoiPublicPostage(ContexteFrontEnd Contexte, string Contenu)
        {
            List<SendSMS.Destinataire> destinataires = new List<SendSMS.Destinataire>();
            int points = 0;
            // Targets members whose tel1 is non-empty and does not contain '?!', and whose
            // quarantaine is 0, in no_membre order.
            using (DbCommand cmd = Commande(Contexte, "select * from membre where tel1 <> '' and position('?!' in tel1) = 0 and quarantaine = 0 order by no_membre"))
            using (DbDataReader r = cmd.ExecuteReader())
                while (r.Read())
                {
                    string message = Contenu;
                    // Each #Tag# is replaced by the member column with the lowercased tag name;
                    // for example, #Prenom# takes the prenom column, and a null column gives "".
                    foreach (MetierMailing.ChampSMS champ in Enum.GetValues(typeof(MetierMailing.ChampSMS)))
                        message = message.Replace("#" + champ + "#", Convert.ToString(r[champ.ToString().ToLower()]));
                    // Points are counted on the personalised text with the STOP mention, so a long
                    // name can push one recipient into a second SMS.
                    points += MetierMailing.PointParSMS(message, true);
                    destinataires.Add(new SendSMS.Destinataire { numero = (string)r["tel1"], message = message });
                }
            // The unpersonalised Contenu is passed along with the recipients and the total points.
            return SendSMS.SetNouvelEnvoi(Contexte, Contenu, destinataires, points);
        }

        public bool CheckData(ContexteFrontEnd Contexte, EventHandler<CMetier.CheckDataEventArgs> Erreur)
        {
            MetierMailing.InfoBon bons = _Mailing.Bons;
            bool ok = true;
            // Without vouchers, or with generation turned off, the result is true and no check
            // runs.
            if (bons == null || !bons.GenerationBon)
                return ok;
            // Each error is raised through Erreur, and the check counts as passed only if the
            // handler sets ForceValidation.
            Func<int, bool> signaler = code =>
            {
                CMetier.CheckDataEventArgs e = new CMetier.CheckDataEventArgs(code);
                Erreur?.Invoke(this, e);
                return e.ForceValidation;
            };
            // Code 3 when no monnaies row matches; a null NoMonnaies matches none, because "=
            // null" is never true in SQL.
            using (DbCommand cmd = Commande(Contexte, "select count(*) from monnaies where no_monnaies = @p0", bons.NoMonnaies))
                if ((long)cmd.ExecuteScalar() == 0)
                    ok &= signaler(3);
            // Code 4 for a zero or negative amount. Both checks always run, so both errors can be
            // reported.
            if (bons.Montant <= 0)
                ok &= signaler(4);
            return ok;
        }
    }
}
