// Remplaçant de S22.Imap (bibliothèque IMAP non servie ici) : seuls les membres qu'appelle FtpClient,
// le travail IMAP étant fait par MailKit.
using MailKit.Search;

namespace S22.Imap
{
    /// <summary>
    /// Critère de recherche de messages
    /// </summary>
    public class SearchCondition
    {
        internal readonly SearchQuery Requete;

        private SearchCondition(SearchQuery Requete) { this.Requete = Requete; }

        public static SearchCondition All() { return new SearchCondition(SearchQuery.All); }

        public static SearchCondition Unseen() { return new SearchCondition(SearchQuery.NotSeen); }
    }
}
