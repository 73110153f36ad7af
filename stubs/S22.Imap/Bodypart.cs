// Remplaçant de S22.Imap (bibliothèque IMAP non servie ici) : seuls les membres qu'appelle FtpClient,
// le travail IMAP étant fait par MailKit.
using System.Collections.Generic;

namespace S22.Imap
{
    /// <summary>
    /// Description d'une partie d'un message, passée au délégué qui choisit les parties à lire
    /// </summary>
    public class Bodypart
    {
        public ContentType Type;
        public string Id = "";
        public long Size;
        public ContentDisposition Disposition = new ContentDisposition();
        public Dictionary<string, string> Parameters = new Dictionary<string, string>();
    }

    /// <summary>
    /// Choisit si une partie du message est lue
    /// </summary>
    public delegate bool ExaminePartDelegate(Bodypart Part);
}
