/*
 * Builds one mail message from the subject, body, sender and recipients held on the instance, then
 * sends it through an SMTP client whose host and port come from the ServeurSMTP setting, written
 * as host:port. Callers first add recipients and attachments, then call Send. Attachment files are
 * opened only during Send and are closed when it ends, whether sending succeeds or throws. A
 * successful send is logged with the subject and the joined recipient list.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;
using NetworkLayer.Utilitaires;
using RepGestionBase;

namespace ralrifen_Systeme.IMail
{
    /// <summary>
    /// Courrier électronique envoyé par le serveur SMTP des paramètres (ServeurSMTP = hôte:port, ExpediteurMail)
    /// </summary>
    public class UMessage
    {
        #region Propriétés

        /// <summary>
        /// UTF8Encoding(false) writes no byte order mark; Send applies this encoding to both the
        /// subject and the body.
        /// </summary>
        public Encoding Encoding = new UTF8Encoding(false);

        public bool BigBodyIsHTML = true;

        /// <summary>
        /// Adresse de livraison de la tâche dont ce message rend compte
        /// </summary>
        public VNWURL FTP_URL;

        public string Subject = "";

        public string BigBody = "";

        /// <summary>
        /// Expéditeur ("" : ExpediteurMail des paramètres)
        /// </summary>
        internal string From = "";

        /// <summary>
        /// Trimmed, non-blank addresses in the order they were added; duplicates are kept and each
        /// one is passed to the message.
        /// </summary>
        private readonly List<string> _Destinataires = new List<string>();

        /// <summary>
        /// Key is the local file path and Value is the attachment name; nothing is opened until
        /// Send.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> _PiecesJointes = new List<KeyValuePair<string, string>>();

        #endregion

        #region Méthodes

        public void AddRecipient(string Adresse)
        {
            // Blank entries are dropped, so splitting "a; ;b" on ';' gives two recipients, "a" and
            // "b".
            if (!string.IsNullOrWhiteSpace(Adresse))
                _Destinataires.Add(Adresse.Trim());
        }

        /// <summary>
        /// Joint le fichier Chemin sous le nom Nom
        /// </summary>
        internal void AddAttachment(string Chemin, string Nom)
        {
            _PiecesJointes.Add(new KeyValuePair<string, string>(Chemin, Nom));
        }

        public void Send(ContexteReplicateur ctx)
        {
            // A value "host:587" gives port 587; without a colon the client falls back to port 25.
            string[] serveur = (ConfigurationManager.AppSettings["ServeurSMTP"] ?? "127.0.0.1:25").Split(':');
            string expediteur = ConfigurationManager.AppSettings["ExpediteurMail"] ?? "polaris@localhost";
            // Opened streams are kept here so the finally block can close every one of them, even
            // when a later file or the send itself fails.
            List<Stream> flux = new List<Stream>();
            using (MailMessage m = new MailMessage())
            using (SmtpClient smtp = new SmtpClient(serveur[0], serveur.Length > 1 ? int.Parse(serveur[1]) : 25))
            {
                try
                {
                    // An empty From falls back to the ExpediteurMail setting.
                    m.From = new MailAddress(From != "" ? From : expediteur);
                    foreach (string d in _Destinataires)
                        m.To.Add(d);
                    m.Subject = Subject;
                    m.SubjectEncoding = m.BodyEncoding = Encoding;
                    m.Body = BigBody;
                    m.IsBodyHtml = BigBodyIsHTML;
                    foreach (KeyValuePair<string, string> pj in _PiecesJointes)
                    {
                        Stream s = File.OpenRead(pj.Key);
                        flux.Add(s);
                        m.Attachments.Add(new Attachment(s, pj.Value));
                    }
                    smtp.Send(m);
                    ctx.Logs.Info("Courriel «{0}» envoyé à {1}", Subject, string.Join(", ", _Destinataires));
                }
                finally
                {
                    // Runs before the using blocks dispose the message and the SMTP client.
                    flux.ForEach(s => s.Dispose());
                }
            }
        }

        #endregion
    }
}
