// Remplaçant de S22.Imap (bibliothèque IMAP non servie ici) : seuls les membres qu'appelle FtpClient,
// le travail IMAP étant fait par MailKit.
namespace S22.Imap
{
    /// <summary>
    /// Disposition d'une partie : en ligne ou jointe, et son nom de fichier
    /// </summary>
    public class ContentDisposition
    {
        public ContentDispositionType Type;
        public string Filename;
    }
}
