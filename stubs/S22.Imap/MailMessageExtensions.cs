// Remplaçant de S22.Imap (bibliothèque IMAP non servie ici) : seuls les membres qu'appelle FtpClient,
// le travail IMAP étant fait par MailKit.
using System;
using System.Net.Mail;
using MimeKit.Utils;

namespace S22.Imap
{
    public static class MailMessageExtensions
    {
        /// <summary>
        /// Date du message (en-tête Date), null si absente ou illisible
        /// </summary>
        public static DateTime? Date(this MailMessage Message)
        {
            DateTimeOffset d;
            string s = Message.Headers["Date"];
            return s != null && DateUtils.TryParse(s, out d) ? d.LocalDateTime : (DateTime?)null;
        }
    }
}
