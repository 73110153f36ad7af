// Remplaçant de S22.Imap (bibliothèque IMAP non servie ici) : seuls les membres qu'appelle FtpClient,
// le travail IMAP étant fait par MailKit.
namespace S22.Imap
{
    /// <summary>
    /// Type MIME principal d'une partie de message
    /// </summary>
    public enum ContentType
    {
        Text, Image, Audio, Video, Application, Multipart, Message, Other
    }
}
