// Remplaçant de S22.Imap (bibliothèque IMAP non servie ici) : seuls les membres qu'appelle FtpClient,
// le travail IMAP étant fait par MailKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using MailKit;
using MailKit.Security;
using MimeKit;

namespace S22.Imap
{
    /// <summary>
    /// Client IMAP connecté et authentifié ; les boîtes sont désignées par leur nom (null : INBOX)
    /// </summary>
    public class ImapClient : IDisposable
    {
        private readonly MailKit.Net.Imap.ImapClient _Client = new MailKit.Net.Imap.ImapClient();

        public ImapClient(string Hote, int Port, string Utilisateur, string MotDePasse, AuthMethod Methode, bool SSL)
        {
            if (ServicePointManager.ServerCertificateValidationCallback != null)
                _Client.ServerCertificateValidationCallback = ServicePointManager.ServerCertificateValidationCallback;
            _Client.Connect(Hote, Port, SSL ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.None);
            // Methode is ignored in this stub: MailKit negotiates the mechanism itself, whereas
            // S22.Imap uses AuthMethod to choose how to log in.
            _Client.Authenticate(Utilisateur, MotDePasse);
        }

        public bool Authed { get { return _Client.IsConnected && _Client.IsAuthenticated; } }

        private IMailFolder Boite(string Nom, bool Ouvrir = true)
        {
            IMailFolder f = string.IsNullOrEmpty(Nom) ? _Client.Inbox : _Client.GetFolder(Nom);
            if (Ouvrir && f.Access != FolderAccess.ReadWrite)
                f.Open(FolderAccess.ReadWrite);
            return f;
        }

        public void CreateMailbox(string Nom)
        {
            _Client.GetFolder(_Client.PersonalNamespaces[0]).Create(Nom, true);
        }

        public void DeleteMailbox(string Nom)
        {
            IMailFolder f = Boite(Nom, false);
            if (f.IsOpen)
                f.Close();
            f.Delete();
        }

        public IEnumerable<string> ListMailboxes()
        {
            return _Client.GetFolders(_Client.PersonalNamespaces[0]).Select(f => f.FullName).ToList();
        }

        public IEnumerable<uint> Search(SearchCondition Critere, string Boite)
        {
            return this.Boite(Boite).Search(Critere.Requete).Select(u => u.Id).ToList();
        }

        /// <summary>
        /// Lit le message : les parties que Choix accepte deviennent le corps (texte) ou des pièces jointes
        /// </summary>
        public MailMessage GetMessage(uint UID, ExaminePartDelegate Choix, bool Lu, string Boite)
        {
            IMailFolder f = this.Boite(Boite);
            MimeMessage m = f.GetMessage(new UniqueId(UID));
            MailMessage retour = new MailMessage();
            retour.Subject = m.Subject ?? "";
            // This stub copies only the Subject, Date, From and To headers, and puts From and To
            // into Headers as raw strings. S22.Imap fills the MailMessage From and To properties
            // and its other headers from the message.
            foreach (KeyValuePair<string, string> e in new[] { "Date", "From", "To" }.Select(n => new KeyValuePair<string, string>(n, m.Headers[n])))
                if (e.Value != null)
                    retour.Headers[e.Key] = e.Value;
            foreach (MimePart p in m.BodyParts.OfType<MimePart>())
            {
                MemoryStream contenu = new MemoryStream();
                p.Content?.DecodeTo(contenu);
                contenu.Position = 0;
                Bodypart b = new Bodypart
                {
                    Id = p.ContentId ?? "",
                    Size = contenu.Length,
                    Type = Enum.TryParse(p.ContentType.MediaType, true, out ContentType t) ? t : ContentType.Other,
                };
                if (p.ContentDisposition != null)
                {
                    b.Disposition.Filename = p.ContentDisposition.FileName;
                    b.Disposition.Type = p.ContentDisposition.IsAttachment ? ContentDispositionType.Attachment : ContentDispositionType.Inline;
                }
                foreach (Parameter prm in p.ContentType.Parameters)
                    b.Parameters[prm.Name.ToLower()] = prm.Value;
                if (!Choix(b))
                    continue;
                if (p is TextPart && !p.IsAttachment && string.IsNullOrEmpty(retour.Body))
                    retour.Body = ((TextPart)p).Text ?? "";
                else
                    retour.Attachments.Add(new Attachment(contenu, p.FileName ?? "", p.ContentType.MimeType));
            }
            if (Lu)
                f.AddFlags(new UniqueId(UID), MessageFlags.Seen, true);
            return retour;
        }

        public IEnumerable<MessageFlag> GetMessageFlags(uint UID, string Boite)
        {
            MessageFlags drapeaux = this.Boite(Boite).Fetch(new[] { new UniqueId(UID) }, MessageSummaryItems.Flags)
                .Select(s => s.Flags ?? MessageFlags.None).FirstOrDefault();
            return Enum.GetValues(typeof(MessageFlag)).Cast<MessageFlag>()
                .Where(d => drapeaux.HasFlag((MessageFlags)Enum.Parse(typeof(MessageFlags), d.ToString()))).ToList();
        }

        public void DeleteMessage(uint UID, string Boite)
        {
            IMailFolder f = this.Boite(Boite);
            f.AddFlags(new UniqueId(UID), MessageFlags.Deleted, true);
            f.Expunge();
        }

        public void StoreMessage(MailMessage Message, bool Lu, string Boite)
        {
            this.Boite(Boite).Append(MimeMessage.CreateFromMailMessage(Message), Lu ? MessageFlags.Seen : MessageFlags.None);
        }

        public void Logout()
        {
            _Client.Disconnect(true);
        }

        public void Dispose()
        {
            _Client.Dispose();
        }
    }
}
