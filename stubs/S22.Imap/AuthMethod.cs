// Remplaçant de S22.Imap (bibliothèque IMAP non servie ici) : seuls les membres qu'appelle FtpClient,
// le travail IMAP étant fait par MailKit.
namespace S22.Imap
{
    /// <summary>
    /// Méthode d'authentification : Auto laisse le serveur et le client choisir
    /// </summary>
    public enum AuthMethod
    {
        Auto
    }
}
