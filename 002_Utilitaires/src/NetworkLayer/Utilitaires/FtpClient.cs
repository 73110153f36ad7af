/*
 * Gives one object a common set of file operations (login, list, size, upload, download, delete,
 * rename, and make or remove directories) over FTP, FTPS, SFTP and IMAP, chosen by TypeServer. FTP
 * goes through FtpWebRequest in active or passive mode, SFTP through an SSH.NET SftpClient, and
 * IMAP through an S22 ImapClient, where files are the attachments of messages in one mailbox. Most
 * public operations switch on TypeServer, open the SFTP or IMAP client they need on demand, and
 * build remote paths from _ConnectURL through GetUri. File uploads normally write to a temporary
 * remote name that is renamed once complete, and both file uploads and downloads can resume from
 * bytes already transferred. IMAP lookups go through a name-keyed cache of attachments, which is
 * filled by searching the mailbox.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.IO;
using System.Net.Sockets;
using System.Net.Cache;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using TemplateObjet;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Text;
using System.Net.Mail;
using Renci.SshNet.Common;
using System.Linq;
using S22.Imap;
using Renci.SshNet;
using System.Security.Authentication;
using Renci.SshNet.Sftp;
using MelleZa.TALDABEX.Log;
using System.Globalization;
using MelleZa.TALDABEX.Log.MetierExtantion;
using LoadResources;


namespace NetworkLayer.Utilitaires
{
    /// <summary>
    /// Instances hold the open SFTP and IMAP clients and one shared FtpWebRequest field, and
    /// connection changes are made under lock(this); Close releases the SFTP and IMAP clients.
    /// </summary>
    public class FtpClient
    {
        /// <summary>
        /// Transport selector; FTPPassif and FTPActif differ only in the UsePassive value given to
        /// each FtpWebRequest, and the Description attributes give display texts.
        /// </summary>
        public enum TypeServeur
        {
            [Description("FTP Passif")]
            FTPPassif,
            [Description("FTP Actif")]
            FTPActif,
            [Description("SFTP")]
            SFTP,
            [Description("IMAP")]
            IMAP
        }
        #region " Interface "
        /// <summary>
        /// IMAP connection, created by ConnectIMAP, replaced when it is found unauthenticated or
        /// after a failed message fetch, and released by Close; the IMAP helpers return empty
        /// results while it is null.
        /// </summary>
        private ImapClient _ClientIMAP = null;
        /// <summary>
        /// Mailbox name derived once from the URL path; calculMailingBox records that the
        /// derivation has run, so a later path change is not seen.
        /// </summary>
        private string _MailingBox = null;
        private bool calculMailingBox = false;

        /// <summary>
        /// SFTP connection, created and connected by ConnectSSH and disposed by Close; the SSH
        /// helpers do nothing or return empty results while it is null.
        /// </summary>
        private SftpClient _SftpClient;

        /// <summary>
        /// Default port for a transport when the URL carries port 0: FTP in either mode gives 21
        /// whatever SSL is, SFTP gives 22, and IMAP gives 143, or 993 with SSL. For example (IMAP,
        /// true) returns 993 and (FTPActif, true) still returns 21.
        /// </summary>
        public static ushort PortDefaut(TypeServeur TypeServeur, bool SSL)
        {
            ushort port = 21;
            switch (TypeServeur)
            {
                case TypeServeur.SFTP:
                    port = 22;
                    break;
                case TypeServeur.IMAP:
                    port = 143;
                    if (SSL)
                    {
                        port = 993;
                    }
                    break;
            }
            return port;
        }

        /// <summary>
        /// Builds the protocol label stored in the URL: a leading p marks passive FTP and a
        /// trailing s marks SSL, except for SFTP, which is always sftp. (FTPPassif, true) gives
        /// pftps. LibelleToProtocole reverses this, and GetUri and MoveFile strip the p and s again
        /// to form the ftp scheme.
        /// </summary>
        public static string ProtocoleToLibelle(TypeServeur TypeServeur, bool SSL)
        {
            string retour = "";
            switch (TypeServeur)
            {
                case TypeServeur.FTPActif:
                    retour = "ftp";
                    if (SSL)
                    {
                        retour += "s";
                    }
                    break;
                case TypeServeur.FTPPassif:
                    retour = "pftp";
                    if (SSL)
                    {
                        retour += "s";
                    }
                    break;
                case TypeServeur.SFTP:
                    retour = "sftp";
                    break;
                case TypeServeur.IMAP:
                    retour = "imap";
                    if (SSL)
                    {
                        retour += "s";
                    }
                    break;
            }

            return retour;
            
        }

        /// <summary>
        /// Parses a label made by ProtocoleToLibelle, ignoring case, and writes the SSL flag
        /// through the ref parameter. A label not in the list, such as http, falls back to
        /// FTPPassif while still setting SSL from its last letter; an empty label leaves SSL
        /// untouched and also returns FTPPassif.
        /// </summary>
        public static TypeServeur LibelleToProtocole(string libelle, ref bool SSL)
        {
            if (libelle.Length>0)
            {
                // SSL is true exactly when the label ends in s, so imaps and pftps give true while
                // sftp, ending in p, gives false.
                SSL = (libelle.ToLower()[libelle.Length-1] == 's');
            }

            switch (libelle.ToLower())
            {
                case "ftp":
                case "ftps":
                    return TypeServeur.FTPActif;
                case "pftp":
                case "pftps":
                    return TypeServeur.FTPPassif;
                case "sftp":
                    return TypeServeur.SFTP;
                case "imap":
                case "imaps":
                    return TypeServeur.IMAP;
            }
            return TypeServeur.FTPPassif;
        }

        /// <summary>
        /// When set and SansBuffer is off, uploads of names ending in csv use a .tmp temporary name
        /// instead of .uploading; see Upload.
        /// </summary>
        private bool _TmpCSV;

        #endregion

        #region " Chache fichier "

        /// <summary>
        /// Cache of IMAP attachments keyed by lowercase file name, filled by GetFileMessage and
        /// read by the listing, size, open and remove helpers. Nothing in this class removes
        /// entries, so a name seen once stays, and a later attachment with the same name replaces
        /// the entry.
        /// </summary>
        private Dictionary<string, DonneesFile> _DicCache { get; } = new Dictionary<string, DonneesFile>();

        /// <summary>
        /// Per-file IMAP record: the UID of the message that holds the attachment, the lowercase
        /// name, the message date, the size in bytes and whether the message counts as read.
        /// </summary>
        private class DonneesFile
        {
            public uint UID;
            public string Name;
            public DateTime? Date;
            public long Size;
            /// <summary>
            /// True once the message is flagged Seen or Deleted, or after RemoveMessage; the
            /// listings only return entries where this is false.
            /// </summary>
            public bool Reading;
            public string OriginaleName;
            public DonneesFile()
            {
            }

            public DonneesFile(uint UID, string Name, DateTime? Date, long Size, bool Reading, string originaleName)
            {
                this.UID = UID;
                // Lowercased so that names match the lowercase keys built by GetNameFile;
                // OriginaleName keeps the name untouched.
                this.Name = Name.ToLower();
                this.Date = Date;
                this.Size = Size;
                this.Reading = Reading;
                this.OriginaleName = originaleName;
            }
        }

        /// <summary>
        /// Création de connexion IMAP
        /// </summary>
        private void ConnectIMAP()
        {
            // Locks the instance so that two callers cannot both replace the client; ConnectSSH
            // and Close use the same lock.
            lock (this)
            {
                // A client that exists but is no longer authenticated is logged out, with any
                // error ignored, then disposed and dropped, so the block below opens a fresh one.
                if (_ClientIMAP != null && !_ClientIMAP.Authed)
                {
                    try
                    {
                        _ClientIMAP.Logout();
                    }
                    catch
                    {
                    }
                        
                    _ClientIMAP.Dispose();
                    _ClientIMAP = null;
                }

                if (_ClientIMAP == null)
                {
                    // Port 0 in the URL means the transport default, for example 993 for IMAP with
                    // SSL.
                    ushort port = _ConnectURL.Port;
                    if (_ConnectURL.Port == 0)
                    {
                        port = FtpClient.PortDefaut(this.TypeServer, this.SSL);
                    }

                    // Creates the client from the URL host and credentials, lets the library
                    // choose the authentication method, and takes SSL from the SSL property.
                    _ClientIMAP = new ImapClient(_ConnectURL.Host, port, _ConnectURL.User, _ConnectURL.Password, AuthMethod.Auto, this.SSL);
                }
            }
        }

        /// <summary>
        /// Suppression de boite Mail
        /// </summary>
        /// <param name="mailbox"></param>
        private void DeleteMailbox(string mailbox)
        {
            if (_ClientIMAP == null)
            {
                return;
            }

            _ClientIMAP.DeleteMailbox(mailbox);
        }

        /// <summary>
        /// création d'une boite Mail
        /// </summary>
        /// <param name="mailbox"></param>
        private void CreateMailbox(string mailbox)
        {
            if (_ClientIMAP == null)
            {
                return;
            }

            _ClientIMAP.CreateMailbox(mailbox);
        }

        /// <summary>
        /// récupération des messages
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        private DonneesFile GetFileMessage(string FileName, bool All=false)
        {
            // Returns the cached record for FileName, or searches the mailbox, caches every
            // attachment found and looks again; it returns null when there is no client, the name
            // is empty or nothing matches. All searches every message and reads flags to mark read
            // ones; otherwise only unseen messages are searched and every result counts as unread.
            // The listing helpers pass the name * only to run the search and fill the cache.
            if (_ClientIMAP == null)
            {
                return null;
            }

            if (FileName == null || FileName == "")
            {
                return null;
            }

            // A cached name is answered without any server round trip, so the entry returned is
            // whatever the last scan stored for that name.
            if (_DicCache.ContainsKey(FileName))
            {
                return _DicCache[FileName];
            }

            IEnumerable<uint> messagesUID;
            // With All, every message in MailingBox is searched so that read ones can be flagged;
            // otherwise only unseen messages are searched, which keeps the list to unread files.
            if (All)
            {
                messagesUID = _ClientIMAP.Search(SearchCondition.All(),MailingBox);
            }
            else
            {
                messagesUID = _ClientIMAP.Search(SearchCondition.Unseen(), MailingBox);
            }

            foreach (uint UID in messagesUID)
            {
                try
                {
                    DonneesFile bodyfile=null;
                    // The callback is asked about each body part before it is fetched. It returns
                    // true on every path, so all parts are downloaded, and it only records a named
                    // application part in bodyfile.
                    using (MailMessage mess = _ClientIMAP.GetMessage(UID, (b) =>
                    {
                        try
                        {
                            // Only parts whose MIME type is application are candidates; text and
                            // other types are fetched but not recorded.
                            if (b.Type.ToString().ToLower() == "application")
                            {
                                string id = b.Id.ToUpper();
                                long fileSize = 0;
                                try
                                {
                                    fileSize = b.Size;
                                }
                                catch
                                {
                                }
                                string bodyPartName = "";
                                try
                                {
                                    // The name comes from the Content-Disposition filename and is
                                    // then replaced by the Content-Type name parameter when that
                                    // is present; either lookup may throw, and the error is
                                    // ignored.
                                    if (b.Disposition.Filename != "" && b.Disposition.Filename != null)
                                    {
                                        bodyPartName = b.Disposition.Filename;
                                    }
                                    // Inline application parts are fetched without being recorded,
                                    // because they return before bodyfile is set.
                                    if (b.Disposition.Type == S22.Imap.ContentDispositionType.Inline)
                                    {
                                        return true;
                                    }
                                }
                                catch
                                {
                                }
                                try
                                {
                                    if (b.Parameters["name"] != "" && b.Parameters["name"] != null)
                                    {
                                        bodyPartName = b.Parameters["name"];
                                    }
                                }
                                catch
                                {

                                }
                                if (bodyPartName != "")
                                {
                                    // The part becomes a provisional record with a MinValue date,
                                    // marked unread, with the raw name as both Name (lowercased by
                                    // the constructor) and OriginaleName; the date and the read
                                    // flag are set after the fetch.
                                    bodyfile = new DonneesFile(UID
                                                              , bodyPartName
                                                              , DateTime.MinValue
                                                              , fileSize
                                                              , false
                                                              ,bodyPartName
                                                              );
                                    return true;
                                }
                            }
                        }
                        catch
                        {

                        }
                        return true;
                    }, false,MailingBox))
                    {
                        // lu stays false for the unseen search, because every message that search
                        // returns is unread.
                        bool lu = false;
                        if (All)
                        {
                            // Seen and Deleted both count as read, so a message flagged Deleted
                            // also drops out of the listings.
                            foreach (MessageFlag mf in _ClientIMAP.GetMessageFlags(UID, MailingBox))
                            {
                                if (mf == MessageFlag.Seen || mf == MessageFlag.Deleted)
                                {
                                    lu = true;
                                }
                            }
                        }

                        // The recorded body part is added only when its name is new, so an entry
                        // of the same name cached earlier is kept; the attachment loop below
                        // overwrites instead.
                        if (bodyfile != null)
                        {
                            bodyfile.Reading = lu;
                            bodyfile.Date = mess.Date();
                            if (!_DicCache.ContainsKey(bodyfile.Name))
                            {
                                _DicCache.Add(bodyfile.Name, bodyfile);
                            }
                        }

                        // Every attachment of the parsed message is cached under its decoded
                        // lowercase name; the size is the length of the attachment stream, or 0
                        // when the stream cannot report it.
                        foreach (Attachment pj in mess.Attachments)
                        {
                            string id = pj.ContentId.ToUpper();
                            long fileSize = 0;
                            try
                            {
                                fileSize = pj.ContentStream.Length;
                            }
                            catch
                            {
                            }
                            string bodyPartName = GetNameFile(pj.Name);
                            if (!_DicCache.ContainsKey(bodyPartName))
                            {
                                _DicCache.Add(bodyPartName,new DonneesFile(UID
                                                                          ,bodyPartName
                                                                          ,mess.Date()
                                                                          ,fileSize
                                                                          ,lu
                                                                          ,pj.Name
                                                                          ));
                            }
                            else
                            {
                                // The same name seen again replaces the entry, so the message
                                // found last in the search order wins; with All, a read message
                                // found later can overwrite an unread entry and hide it from the
                                // listings.
                                _DicCache[bodyPartName]=new DonneesFile(UID
                                                                          , bodyPartName
                                                                          , mess.Date()
                                                                          , fileSize
                                                                          , lu
                                                                          , pj.Name
                                                                          );
                            }
                        }
                    }
                }
                catch
                {
                    // A failure on one message drops and reopens the connection and moves on to
                    // the next UID, so one bad message does not stop the scan; that message's
                    // attachments are simply not cached.
                    _ClientIMAP.Dispose();
                    _ClientIMAP = null;
                    ConnectIMAP();
                }
            }

            // Keys are lowercase, so this second lookup only matches a FileName that is already in
            // lowercase.
            if (_DicCache.ContainsKey(FileName))
            {
                return _DicCache[FileName];
            }
            return null;
        }

        /// <summary>
        /// Decodes a name written as a Base64 UTF-8 encoded word, as found in mail headers, and
        /// lowercases the result; any other name is only lowercased. The prefix test is
        /// case-sensitive, so a name starting with =?UTF-8?B? is lowercased without decoding. Each
        /// encoded word is split off, trimmed at the end, stripped of its two-character ?=
        /// terminator and decoded, and the decoded parts are joined with no separator.
        /// </summary>
        public static string GetNameFile(string name)
        {
            if (name.StartsWith("=?utf-8?B?"))
            {
                string[] parts = name.Split(new string[] { "=?utf-8?B?" }, StringSplitOptions.RemoveEmptyEntries);
                string retour = "";
                foreach (string p in parts)
                {
                    string part = p.TrimEnd();
                    // Drops the trailing ?= of each encoded word; a word shorter than two
                    // characters after trimming makes Substring throw.
                    part=part.Substring(0,part.Length-2);
                    retour += System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(part));
                }
                name=retour;
                return name.ToLower();
            }
            return name.ToLower();
        }

        /// <summary>
        /// Mailbox passed to every IMAP call, computed on first read from the URL path: surrounding
        /// spaces, slashes and backslashes are trimmed, so /in/ gives in, and an empty result
        /// becomes null. The value is then fixed by calculMailingBox, so a later change to
        /// RemotePath does not move the IMAP calls to another mailbox.
        /// </summary>
        public string MailingBox
        {
            get
            {
                if (!calculMailingBox)
                {
                    // A path that contains a colon leaves the mailbox null.
                    if (_ConnectURL.Path.IndexOf(":") < 0)
                    {
                        _MailingBox = _ConnectURL.Path.Trim().Trim(new char[] { '/' }).Trim(new char[] { '\\' });
                        if (_MailingBox == "")
                        {
                            _MailingBox = null;
                        }
                    }
                    calculMailingBox = true;
                }
                return _MailingBox;
            }
        }

        /// <summary>
        /// Suppression d'un message d'un fichier non lus
        /// </summary>
        /// <param name="FileName"></param>
        private void RemoveMessage(string FileName)
        {
            // Deletes the whole message that carries FileName, searching read messages too, then
            // marks the cached record as read so the listings stop returning it; any other
            // attachment in that message is deleted with it.
            if (_ClientIMAP == null)
            {
                return;
            }

            DonneesFile info = GetFileMessage(FileName,true);
            if (info != null)
            {
                _ClientIMAP.DeleteMessage(info.UID, MailingBox);
                info.Reading = true;
            }
        }

        /// <summary>
        /// Récupération d'un fichier dans un mail non lu
        /// </summary>
        /// <param name="FileName"></param>
        private Stream OpenFileNonReadMessage(string FileName)
        {
            // Returns a readable stream for an unread attachment or a named application body part.
            // It returns null when there is no client, when the name is not found among unseen
            // messages, or when anything fails. The message is fetched a second time, this time
            // keeping only the parts the callback approves.
            if (_ClientIMAP == null)
            {
                return null;
            }
            DonneesFile info = GetFileMessage(FileName);
            if (info != null)
            {
                try
                {
                    DonneesFile bodyfile=null;
                    // Unlike the scan in GetFileMessage, this callback returns false for every
                    // part other than a named application part, so only those are downloaded; it
                    // also passes true for the argument that the scan left false.
                    MailMessage mess = _ClientIMAP.GetMessage(info.UID, (b) =>
                    {
                        try
                        {
                            if (b.Type.ToString().ToLower() == "application")
                            {
                                string id = b.Id.ToUpper();
                                long fileSize = 0;
                                try
                                {
                                    fileSize = b.Size;
                                }
                                catch
                                {
                                }
                                string bodyPartName = "";
                                try
                                {
                                    if (b.Disposition.Filename != "" && b.Disposition.Filename != null)
                                    {
                                        bodyPartName = b.Disposition.Filename;
                                    }
                                    if (b.Disposition.Type == S22.Imap.ContentDispositionType.Inline)
                                    {
                                        return true;
                                    }
                                }
                                catch
                                {
                                }
                                try
                                {
                                    if (b.Parameters["name"] != "" && b.Parameters["name"] != null)
                                    {
                                        bodyPartName = b.Parameters["name"];
                                    }
                                }
                                catch
                                {

                                }
                                if (bodyPartName != "")
                                {
                                    bodyfile=new DonneesFile(info.UID
                                                          , bodyPartName
                                                          , DateTime.MinValue
                                                          , fileSize
                                                          , false
                                                          ,bodyPartName
                                                          );
                                    return true;
                                }
                            }
                        }
                        catch
                        {
                            // A failure while examining a part reopens the connection; that part
                            // is then skipped.
                            _ClientIMAP.Dispose();
                            _ClientIMAP = null;
                            ConnectIMAP();
                        }
                        return false;
                    }, true, MailingBox);

                    // A message with no attachments but a matching body part is returned as its
                    // body text, encoded as UTF-8, in a memory stream positioned at 0.
                    if (bodyfile!=null && bodyfile.Name==FileName.ToLower() && mess.Attachments.Count == 0)
                    {
                        MemoryStream mem = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(mess.Body));
                        mem.Seek(0, SeekOrigin.Begin);
                        return mem;
                    }
                    // Otherwise the first attachment whose decoded name equals the lowercased
                    // FileName is returned; its stream stays readable because the MailMessage is
                    // left undisposed.
                    foreach (Attachment pj in mess.Attachments)
                    {
                        if (GetNameFile(pj.Name) == FileName.ToLower())
                        {
                            return pj.ContentStream;
                        }
                    }
                }
                catch
                {
                }
            }
            return null;
        }

        /// <summary>
        /// récupération de taille d'un message
        /// </summary>
        /// <param name="FileName"></param>
        private long GetNonReadMessageSize(string FileName)
        {
            // Size taken from the cache of unread attachments, or 0 when there is no client or the
            // name is unknown; GetFileSize returns this value for IMAP.
            if (_ClientIMAP == null)
            {
                return 0;
            }
            DonneesFile info = GetFileMessage(FileName);
            if (info != null)
            {
                return info.Size;
            }
            return 0;
        }

        /// <summary>
        /// Liste des boites mail
        /// </summary>
        /// <returns></returns>
        private string[] GetListMailboxes()
        {
            // Names of all mailboxes on the server, used as the directory list for IMAP.
            if (_ClientIMAP == null)
            {
                return new string[] { };
            }
            List<string> lstFiles = new List<string>();
            foreach (string mailbox in _ClientIMAP.ListMailboxes())
            {
                lstFiles.Add(mailbox);
            }

            return lstFiles.ToArray();
        }

        /// <summary>
        /// Liste des fichier non Lus en supprimant les mails lus
        /// </summary>
        /// <returns></returns>
        private string[] GetFileNonRead()
        {
            // Looking up * runs the unseen search to refresh the cache; then every cached record
            // not marked read is listed, including records cached by earlier calls.
            if (_ClientIMAP == null)
            {
                return new string[] { };
            }
            List<string> lstFiles = new List<string>();
            GetFileMessage("*");
            foreach (DonneesFile info in _DicCache.Values)
            {
                if (!info.Reading)
                {
                    lstFiles.Add(info.Name);
                }
            }

            return lstFiles.ToArray();
        }

        /// <summary>
        /// Liste des fichier non Lus avec leur taille
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, long> GetFileNonReadSize()
        {
            // Same refresh and unread filter as GetFileNonRead, returned as a map from name to
            // byte size.
            if (_ClientIMAP == null)
            {
                return new Dictionary<string, long>();
            }
            Dictionary<string,long> lstFiles = new Dictionary<string, long>();
            GetFileMessage("*");
            foreach (DonneesFile info in _DicCache.Values)
            {
                if (!info.Reading && !lstFiles.ContainsKey(info.Name))
                {
                    lstFiles.Add(info.Name,info.Size);
                }
            }

            return lstFiles;
        }

        /// <summary>
        /// Read-only name, size and date of one remote file, shared by the FTP, SFTP and IMAP
        /// listings.
        /// </summary>
        public class InfoFileFTP
        {
            public readonly string Name;
            public readonly long Size;
            public readonly DateTime Date;
            public InfoFileFTP(string Name,long Size,DateTime Date)
            {
                this.Name = Name;
                this.Size = Size;
                this.Date = Date;
            }
            /// <summary>
            /// Builds an entry from the text fields of a Unix-style FTP listing. The size must
            /// parse as a 64-bit integer, otherwise Convert throws out of the constructor. A date
            /// that fails to parse is swallowed and leaves Date at DateTime.MinValue.
            /// </summary>
            public InfoFileFTP(string Name, string Size,string Date)
            {
                this.Name = Name;
                this.Size=Convert.ToInt64(Size);
                //Oct 22 11:35
                //May 10 13:59
                try
                {
                    // A date that holds a colon has a time instead of a year. Its last five
                    // characters are taken as the time, the current year is inserted before them,
                    // and the text is parsed with the invariant culture. A result later than now
                    // must belong to the previous year, so one year is subtracted.
                    if (Date.Contains(":"))
                    {
                        this.Date = DateTime.Parse(Date.Substring(0, Date.Length-5) + DateTime.Now.Year.ToString() +" "+ Date.Substring(Date.Length-5,5) , System.Globalization.CultureInfo.InvariantCulture);
                        if (this.Date > DateTime.Now)
                        {
                            this.Date = this.Date.AddYears(-1);
                        }
                    }
                    else
                    {
                        // Otherwise the date is taken to carry its own year and is parsed as it
                        // stands.
                        this.Date = DateTime.Parse(Date, System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Liste des fichier non Lus avec les info Taille/Date
        /// </summary>
        /// <returns></returns>
        private InfoFileFTP[] GetFileNonReadInfoFileFTP()
        {
            // Same refresh and unread filter as GetFileNonRead, with a null date replaced by the
            // current time.
            if (_ClientIMAP == null)
            {
                return new InfoFileFTP[] { };
            }
            List<InfoFileFTP> lstFiles = new List<InfoFileFTP>();
            GetFileMessage("*");
            foreach (DonneesFile info in _DicCache.Values)
            {
                if (!info.Reading)
                {
                    lstFiles.Add(new InfoFileFTP(info.Name, info.Size, info.Date==null?DateTime.Now:info.Date.Value));
                }
            }

            return lstFiles.ToArray();
        }

        /// <summary>
        /// Création d'un mail non lus
        /// </summary>
        /// <param name="Email"></param>
        /// <param name="FileName"></param>
        /// <param name="Attachment"></param>
        private void CreateFileNonReadMessage(string Email,string FileName,Attachment Attachment)
        {
            // Stores a message sent from and to Email, with FileName as subject and the
            // attachment, flagged as not seen so that the unread listings pick it up.
            if (_ClientIMAP == null)
            {
                return;
            }
            MailMessage m = new MailMessage(Email, Email);
            m.Attachments.Add(Attachment);
            m.Subject = FileName;
            _ClientIMAP.StoreMessage(m, false,MailingBox);
        }

        /// <summary>
        /// Création d'une pièce attachée
        /// </summary>
        /// <param name="Stream"></param>
        /// <param name="FileName"></param>
        private Attachment CreateAttachment(Stream Stream, string FileName)
        {
            // The attachment wraps Stream directly, so the stream must stay open until the message
            // has been stored.
            Attachment retour=new Attachment(Stream, FileName);

            return retour;
        }
        #endregion

        #region " Interface SSH "

        /// <summary>
        /// Création de la connexion SSH
        /// </summary>
        private void ConnectSSH()
        {
            // Under the instance lock, creates the client once from the URL, using the library's
            // default port when the URL port is 0, and connects it whenever it is not connected,
            // so every SFTP operation can call this first.
            lock (this)
            {
                if (_SftpClient == null)
                {
                    if (_ConnectURL.Port == 0)
                    {
                        _SftpClient = new SftpClient(_ConnectURL.Host, _ConnectURL.User, _ConnectURL.Password);
                    }
                    else
                    {
                        _SftpClient = new SftpClient(_ConnectURL.Host, _ConnectURL.Port, _ConnectURL.User, _ConnectURL.Password);
                    }
                }
                if (!_SftpClient.IsConnected)
                {
                    _SftpClient.Connect();
                    // Buffer of 32 * 1024 = 32768 bytes, set again after each reconnect.
                    _SftpClient.BufferSize = 32*1024;
                }
            }
        }

        /// <summary>
        /// Envoi d'un fichier sur le serveur SFTP
        /// </summary>
        /// <param name="LocalFile"></param>
        /// <param name="remotePath"></param>
        private void PutSSHFile(string LocalFile, string remotePath)
        {
            // Uploads a whole local file under remotePath; nothing happens when there is no
            // client.
            if (_SftpClient == null)
            {
                return;
            }
            using (Stream st = new FileStream(LocalFile, FileMode.Open))
            {
                _SftpClient.UploadFile(st, remotePath);
            }
        }

        /// <summary>
        /// Recupèration d'un fichier depuis un serveur SFTP
        /// </summary>
        /// <param name="remotePath"></param>
        /// <param name="LocalFile"></param>
        private void GetSSHFile(string remotePath, string LocalFile)
        {
            if (_SftpClient == null)
            {
                return;
            }
            // FileMode.CreateNew makes this throw when LocalFile already exists, so an existing
            // local file is never overwritten.
            using (Stream st = new FileStream(LocalFile, FileMode.CreateNew))
            {
                _SftpClient.DownloadFile(remotePath, st);
            }
        }

        /// <summary>
        /// Suppression d'un fichier SSH
        /// </summary>
        /// <param name="remotePath"></param>
        private void DeleteFileSSH(string remotePath)
        {
            if (_SftpClient == null)
            {
                return;
            }
            _SftpClient.DeleteFile(remotePath);
        }

        /// <summary>
        /// Création d'un dossier SSH
        /// </summary>
        /// <param name="DirectoryName"></param>
        private void MakeDirectorySSH(string DirectoryName)
        {
            if (_SftpClient == null)
            {
                return;
            }
            _SftpClient.CreateDirectory(DirectoryName);
        }

        /// <summary>
        /// On déplace le fichier sur le serveur SFTP
        /// </summary>
        /// <param name="tempFile"></param>
        /// <param name="remotePath"></param>
        private void MoveFileSSH(string tempFile, string remotePath)
        {
            if (_SftpClient == null)
            {
                return;
            }

            // Rename on the server; the uploads use it to move a finished temporary file to its
            // final name.
            _SftpClient.RenameFile(tempFile, remotePath);
        }

        private long GetFileSizeSSH(string File)
        {
            if (_SftpClient == null)
            {
                return 0;
            }

            // Size in bytes, read from the remote file's attributes.
            return _SftpClient.Get(File).Length;
        }

        private DateTime GetFileLastModifSSH(string File)
        {
            if (_SftpClient == null)
            {
                return DateTime.MinValue;
            }

            // Last write time in UTC, the same time the SFTP listings report.
            return _SftpClient.GetLastWriteTimeUtc(File);
        }

        private string[] GetListFilesSSH(string Path, string Filtre)
        {
            List<string> liste = new List<string>();
            if (_SftpClient == null)
            {
                return liste.ToArray();
            }
            // Names only, taken from the filtered listing.
            foreach (InfoFileFTP fich in GetFileListAllSSH(Path,Filtre))
            {
                liste.Add(fich.Name);
            }
            return liste.ToArray();
        }

        private Dictionary<string, long> GetListFilesSizeSSH(string Path, string Filtre)
        {
            var liste = new Dictionary<string, long>();
            if (_SftpClient == null)
            {
                return liste;
            }
            foreach (InfoFileFTP fich in GetFileListAllSSH(Path, Filtre))
            {
                // Add would throw on a repeated name; the names within one directory listing are
                // distinct.
                liste.Add(fich.Name, fich.Size);
            }
            return liste;
        }

        public InfoFileFTP[] GetFileListAllSSH(string Path, string Filtre = "*")
        {
            var liste = new List<InfoFileFTP>();
            if (_SftpClient == null)
            {
                return liste.ToArray();
            }
            try
            {
                // For the filter *.csv the pattern is ^(.*).csv$; any other regex characters in
                // the filter keep their regex meaning.
                var format = new Regex("^" + Filtre.Replace("?", "(.)").Replace("*", "(.*)") + "$");
                foreach (SftpFile item in _SftpClient.ListDirectory("./" + Path.TrimStart(new char[] { '.', '/' }).TrimEnd(new char[] { '*', '/' })))
                {
                    if (!item.IsDirectory)
                    {
                        if (format.IsMatch(item.Name))
                        {
                            liste.Add(new InfoFileFTP(item.Name, item.Length, item.LastWriteTimeUtc));
                        }
                    }
                }
            }
            catch
            {
            }
            return liste.ToArray();
        }

        public string[] ListDirectoriesSSH(string Path)
        {
            // Names of the subdirectories of Path, skipping . and ..; the path is normalised as in
            // GetFileListAllSSH, and errors are not caught.
            List<string> Liste = new List<string>();
            if (_SftpClient == null)
            {
                return Liste.ToArray();
            }

            // obtenir les repertoires
            List<string> ListSftp = new List<string>();
            foreach (SftpFile l in _SftpClient.ListDirectory("./" + Path.TrimStart(new char[] { '.', '/' }).TrimEnd(new char[] { '*', '/' })))
            {
                if (l.IsDirectory && l.Name != "." && l.Name != "..") Liste.Add(l.Name);
            }

            // analyser la liste des repertoires
            foreach (string StrDir in ListSftp)
            {
                if (StrDir.StartsWith("d")) 
                {
                    string dirname = StrDir.Substring(StrDir.LastIndexOf(" ") + 1);
                    if (dirname != "." && dirname != "..")
                    {
                        Liste.Add(dirname);
                    }
                }
            }
            return Liste.ToArray();
        }

        #endregion

        #region " Attributs "

        /// <summary>
        /// Timeout in seconds, multiplied by 1000 for the FtpWebRequest timeouts and the download
        /// read timeout.
        /// </summary>
        private int _Timeout = 60;
        /// <summary>
        /// Connection target (protocol label, host, port, user, password and remote path), read by
        /// every transport.
        /// </summary>
        private VNWURL _ConnectURL = new VNWURL();

        /// <summary>
        /// Constructeur en masqué
        /// </summary>
        private FtpClient()
        {
            // Binary transfers by default; every FTP request copies this value into UseBinary.
            BinaryMode = true;
        }

        public FtpClient(VNWURL WebProxyURL) : this() //le second constructeur doit appeller le premier
        {
            // With a proxy URL, every FTP request goes through the proxy built from it; the SFTP
            // and IMAP paths do not use it.
            if (WebProxyURL != null)
            {
                this.WebProxy = WebProxyURL.CreateProxyFromURL();
            }
        }

        #endregion

        #region " Events "

        /// <summary>
        /// DownloadProgress fires on each change of the whole percentage and once at 100 after
        /// every attempt.
        /// </summary>
        public delegate void DownloadProgressEventHandler(FtpClient Client, DownloadProgressEventArgs Args);
        /// <summary>
        /// Event for monitoring the progress of a file download.
        /// </summary>
        public event DownloadProgressEventHandler DownloadProgress;

        /// <summary>
        /// UploadProgress fires only when the whole percentage changes, while UploadPreciseProgress
        /// fires after every block with a percentage derived from the byte totals.
        /// </summary>
        public delegate void UploadProgressEventHandler(FtpClient Client, UploadProgressEventArgs Args);
        /// <summary>
        /// Event for monitoring the progress of a file upload.
        /// </summary>
        public event UploadProgressEventHandler UploadProgress;
        /// <summary>
        /// Event for monitoring the progress of a file upload.
        /// </summary>
        public event UploadProgressEventHandler UploadPreciseProgress;

        /// <summary>
        /// A GetTmpFileEvent handler may fill TmpFilename with the local path to download into; if
        /// it is left empty, a system temporary file is used.
        /// </summary>
        public class GetTmpFileEventArgs
        {
            public string TmpFilename = "";
            public GetTmpFileEventArgs()
            {
            }
        }
        public delegate void GetTmpFileEventHandler(object Source, GetTmpFileEventArgs Args);
        public event GetTmpFileEventHandler GetTmpFileEvent;


        /// <summary>
        /// Class for passing data in the DownloadProgress event.
        /// </summary>
        public class DownloadProgressEventArgs
        {
            public int PercentProgress;
            public string RemoteFileName = "";
            public DownloadProgressEventArgs(string RemoteFile, int Progress)
            {
                PercentProgress = Progress;
                RemoteFileName = RemoteFile;
            }
        }

        /// <summary>
        /// Class for passing data in the UploadProgress event.
        /// </summary>
        public class UploadProgressEventArgs
        {
            public int PercentProgress;
            public long TotalFilesSize;
            public long TotalFilesDone;
            public long LastBlockSize;
            public string RemoteFileName = "";
            public UploadProgressEventArgs(string RemoteFile, int Percent, long TotalFilesSize, long TotalFilesDone, long LastBlockSize)
            {
                // A negative Percent asks for the value to be derived from the totals: 512 bytes
                // done of 2048 gives 512 * 100 / 2048 = 25, and a total of 0 gives 100.
                if (Percent < 0)
                {
                    if (TotalFilesSize == 0)
                    {
                        PercentProgress = 100;
                    }
                    else
                    {
                        PercentProgress = (int)(TotalFilesDone * 100 / TotalFilesSize);
                    }
                }
                else
                {
                    PercentProgress = Percent;
                }
                this.TotalFilesSize = TotalFilesSize;
                this.TotalFilesDone = TotalFilesDone;
                this.LastBlockSize = LastBlockSize;
                RemoteFileName = RemoteFile;
            }
        }
        /// <summary>
        /// Raised by GetResponse when an FTP server refuses the login because it is full; the
        /// message is a translated text.
        /// </summary>
        [Serializable()]
        public class ServiceFullException : System.Exception
        {
            public ServiceFullException() : base(LoadResources.LoadPack.Translate("Service FTP distant complet, connexion refusée !"))
            {
            }
        }
        #endregion

        #region " Propriétés "

        /// <summary>
        /// Free slot for the caller; nothing in this class reads it.
        /// </summary>
        public object Tag;

        public WebProxy WebProxy = null;

        /// <summary>
        /// When set, downloads register their temporary file per remote name, so that an
        /// interrupted download continues from that file on the next call; see Download.
        /// </summary>
        public ResumeTransfertCapability ResumePoint = null;

        /// <summary>
        /// Speed of the last file download (in Bytes/second)
        /// </summary>
        private double _DownloadSpeed;
        /// <summary>
        /// Speed of the last file download (in Bytes/second)
        /// </summary>
        public double DownloadSpeed
        {
            get
            {
                return _DownloadSpeed;
            }
        }

        /// <summary>
        /// Enlapsed time of the last file download
        /// </summary>
        private TimeSpan _DownloadTime;
        /// <summary>
        /// Enlapsed time of the last file download
        /// </summary>
        public TimeSpan DownloadTime
        {
            get
            {
                return _DownloadTime;
            }
        }


        /// <summary>
        /// Timeout between 2 operations (in seconds)
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public int TimeOut
        {
            get { return _Timeout; }
            set { _Timeout = value; }
        }

        public VNWURL URL
        {
            get
            {
                // Returns a copy whose protocol label is rebuilt from TypeServer and SSL, so
                // changes made through those properties show in the returned URL.
                VNWURL retour = _ConnectURL.Clone();
                retour.Protocol = FtpClient.ProtocoleToLibelle(this.TypeServer, this.SSL);
                return retour;
            }
            set
            {
                // Copies the value, sets TypeServer and SSL from its protocol label, and fills a
                // port of 0 with the default; for imaps with port 0 the stored port becomes 993.
                _ConnectURL=value.Clone();
                bool ssl=false;
                this.TypeServer=FtpClient.LibelleToProtocole(_ConnectURL.Protocol, ref ssl);
                this.SSL = ssl;
                if (_ConnectURL.Port == 0)
                {
                    _ConnectURL.Port = PortDefaut(this.TypeServer, this.SSL);
                }
            }
        }

        public string RemotePath
        {
            get
            {
                return _ConnectURL.Path;
            }
            set
            {
                // Backslashes become slashes and one trailing slash is removed, so a\b\ is stored
                // as a/b.
                string tmp = value.Replace("\\", "/");
                if (tmp.Length > 0 && tmp.EndsWith("/"))
                {
                    tmp = tmp.Substring(0, tmp.Length - 1);
                }
                _ConnectURL.Path = tmp;
            }
        }

        public bool TmpCSV
        {
            get { return _TmpCSV; }
            set { _TmpCSV = value; }
        }

        /// <summary>
        /// Permet d'envoyer directement dans le fichier sans utiliser le fichier buffer
        /// </summary>
        public bool SansBuffer
        {
            // When set, uploads write straight to the final name in uppercase and skip the rename,
            // and GetExtentionTmp returns an empty extension.
            get;
            set;
        }

        private string _ConnectionGroupName;
        public string ConnectionGroupName
        {
            get { return _ConnectionGroupName; }
            set { _ConnectionGroupName = value; }
        }

        public bool Passive
        {
            get
            {
                // Passive mode is derived from TypeServer and is used only by FTP requests.
                return (TypeServer==TypeServeur.FTPPassif);
            }
        }

        public bool SSL { get; set; }

        public TypeServeur TypeServer { get; set; }

        public bool BinaryMode { get; set; }

        #endregion

        /// <summary>
        /// Request most recently built by CreateRequest. Upload and MoveFile rely on it staying the
        /// same request between CreateRequest and GetRequestStream or GetResponse, so FTP calls on
        /// one instance must not overlap.
        /// </summary>
        FtpWebRequest _Request;

        /// <summary>
        /// Login to the ftp server with provided credentials when object is instanciated
        /// </summary>
        /// <returns></returns>
        public void Login(ProgressTraitment Source)
        {
            // Opens the SFTP or IMAP connection; for FTP it sends a print-working-directory
            // request and closes the response, which checks the host and credentials without
            // transferring data. A cancellation requested meanwhile then throws through
            // CancelCheck.
            switch (TypeServer)
            {
                case TypeServeur.SFTP:
                    ConnectSSH();
                    break;

                case TypeServeur.IMAP:
                    ConnectIMAP();
                    break;

                default:
                    FtpWebResponse responseFTP = GetResponse(Source, GetUri(), WebRequestMethods.Ftp.PrintWorkingDirectory);
                    responseFTP.Close();
                    break;
            }
            Source.CancelCheck();
        }

        public void Close()
        {
            // Disconnects and disposes the SFTP client and logs out and disposes the IMAP client,
            // ignoring logout errors; FTP needs nothing here because its requests are not kept
            // alive. Later operations reconnect on demand.
            lock (this)
            {
                if (_SftpClient != null)
                {
                    if (_SftpClient.IsConnected)
                    {
                        _SftpClient.Disconnect();
                    }
                    _SftpClient.Dispose();
                    _SftpClient = null;
                }
                if (_ClientIMAP != null)
                {
                    try
                    {
                        _ClientIMAP.Logout();
                    }
                    catch
                    {
                    }
                    _ClientIMAP.Dispose();
                    _ClientIMAP = null;
                }
            }
        }

        /// <summary>
        /// Delete remote file
        /// </summary>
        /// <param name="FTPFileName">Remote file name</param>
        /// <returns></returns>
        public void DeleteRemoteFile(ProgressTraitment Source, string FTPFileName)
        {
            // The name is relative to the remote path for FTP and SFTP; for IMAP it is an
            // attachment name, and the whole message that carries it is deleted.
            switch (TypeServer)
            {
                case TypeServeur.SFTP:
                    ConnectSSH();
                    DeleteFileSSH(GetUri() + FTPFileName);
                    break;

                case TypeServeur.IMAP:
                    ConnectIMAP();
                    RemoveMessage(FTPFileName);
                    break;

                default:
                    FtpWebResponse responseFTP = GetResponse(Source, GetUri() + FTPFileName, WebRequestMethods.Ftp.DeleteFile);
                    responseFTP.Close();
                    break;
            }
        }

        /// <summary>
        /// Delete remote directory
        /// </summary>
        /// <param name="FTPFDir">Remote directory</param>
        /// <returns></returns>
        public void DeleteRemoteDir(ProgressTraitment Source, string FTPFDir)
        {
            // The instance lock spans both the connection and the delete; the lock is reentrant,
            // so ConnectSSH taking it again does not block. For IMAP the directory is a mailbox
            // name.
            switch (TypeServer)
            {
                case TypeServeur.SFTP:
                    {
                        lock (this)
                        {
                            ConnectSSH();
                            _SftpClient.DeleteDirectory(GetUri() + FTPFDir);
                        }
                        break;
                    }
                case TypeServeur.IMAP:
                    {
                        lock (this)
                        {
                            ConnectIMAP();
                            DeleteMailbox(FTPFDir);
                        }
                        break;
                    }
                default:
                    {
                        FtpWebResponse responseFTP = GetResponse(Source, GetUri() + FTPFDir, WebRequestMethods.Ftp.RemoveDirectory);
                        responseFTP.Close();
                        break;
                    }
            }
        }

        /// <summary>
        /// Returns URI with trailing slash or com separator at the end
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        private string GetUri()
        {
            switch (TypeServer)
            {
                case TypeServeur.SFTP:
                    if (_ConnectURL.Path.Trim('/').Length > 0)
                    {
                        return _ConnectURL.Path.Trim('/') + "/";
                    }
                    return "";

                case TypeServeur.IMAP:

                    return "";

                default:
                    if (_ConnectURL.Path == "" || _ConnectURL.Path == Path.AltDirectorySeparatorChar.ToString() || _ConnectURL.Path == Path.DirectorySeparatorChar.ToString())
                    {
                        return _ConnectURL.Protocol.TrimStart(new char[] { 'p' }).TrimEnd(new char[] { 's' }) + "://" + _ConnectURL.Host + ":" + _ConnectURL.Port.ToString() + "/";
                    }
                    if (_ConnectURL.Path.EndsWith("/"))
                    {
                        return _ConnectURL.Protocol.TrimStart(new char[] { 'p' }).TrimEnd(new char[] { 's' }) + "://" + _ConnectURL.Host + ":" + _ConnectURL.Port.ToString() + "/" + _ConnectURL.Path;
                    }
                    return _ConnectURL.Protocol.TrimStart(new char[] { 'p' }).TrimEnd(new char[] { 's' }) + "://" + _ConnectURL.Host + ":" + _ConnectURL.Port.ToString() + "/" + _ConnectURL.Path + "/";
            }
        }

        /// <summary>
        /// Create a directory on the server
        /// </summary>
        /// <param name="DirectoryName">name of the directory to create</param>
        /// <remarks></remarks>
        public void MakeDirectory(ProgressTraitment Source, string DirectoryName)
        {
            // SFTP and FTP create the directory under the remote path; IMAP creates a mailbox with
            // that name.
            switch (TypeServer)
            {
                case TypeServeur.SFTP:
                    {
                        lock (this)
                        {
                            ConnectSSH();
                            MakeDirectorySSH(GetUri() + DirectoryName);
                        }
                        break;
                    }
                case TypeServeur.IMAP:
                    {
                        lock (this)
                        {
                            ConnectIMAP();
                            CreateMailbox(DirectoryName);
                        }
                        break;
                    }
                default:
                    {

                        FtpWebResponse responseFTP = GetResponse(Source, GetUri() + DirectoryName, WebRequestMethods.Ftp.MakeDirectory);
                        responseFTP.Close();
                        break;
                    }
            }
        }

        /// <summary>
        /// uploads a file from a local path and filename to the remote file on the Ftp server with the same local file name
        /// </summary>
        /// <param name="LocalFileName"></param>
        public void Upload(ProgressTraitment Source, string LocalFileName)
        {
            // The remote name is the local file name without its directory.
            this.Upload(Source, LocalFileName, Path.GetFileName(LocalFileName));
        }

        public string GetExtentionTmp()
        {
            // Extension that Upload adds for its temporary name: uploading by default, tmp when
            // TmpCSV is set, and empty when SansBuffer is set, which takes precedence.
            string ExtTmp = "uploading";
            if (_TmpCSV)
            {
                ExtTmp = "tmp";
            }
            if(SansBuffer)
            {
                ExtTmp = "";
            }

            return ExtTmp;
        }

        /// <summary>
        /// Uploads a file from a local path and filename to a remote file with a specified name on the Ftp server
        /// </summary>
        /// <param name="LocalFileName"></param>
        /// <param name="FTPFileName"></param>
        public void Upload(ProgressTraitment Source, string LocalFileName, string FTPFileName)
        {
            // Sends a local file through a temporary remote name and renames it at the end,
            // resuming from the size of a temporary file left by an earlier attempt. Progress
            // events fire per block and once at 100 in every case, and the local file is always
            // closed. A missing local file throws before any connection is made.
            if (!File.Exists(LocalFileName))
            {
                throw new Exception(LoadPack.StringFormat("Erreur lors de l'envoi du fichier «{0}» : Fichier inexistant.", LocalFileName));
            }
            // Temporary name: data.csv becomes data.csv.uploading. With SansBuffer it becomes
            // DATA.CSV, the final name in uppercase. With TmpCSV it becomes DATA.TMP, while a name
            // that does not end in csv, such as a.txt, becomes A.TXT.UPLOADING.
            string TmpFileName = FTPFileName + ".uploading";
            if (SansBuffer)
            {
                TmpFileName = TmpFileName.ToLower().Replace(".uploading", "").ToUpper();
            }
            else if (_TmpCSV)
            {
                TmpFileName = TmpFileName.ToLower().Replace("csv.uploading", "tmp").ToUpper();
            }
            long reprendre =0;
            try
            {
                // Bytes already present in the temporary file; any error, such as the file not
                // existing, leaves 0, so the upload starts from the beginning.
                reprendre = GetFileSize(Source, TmpFileName);
            }
            catch
            {
            }
            FileStream fs = File.OpenRead(LocalFileName);
            try
            {
                long FileSize = fs.Length;
                int prc = 0;
                int prcOld = 0;
                try
                {
                    Stream strm = null;
                    switch (TypeServer)
                    {
                        case TypeServeur.SFTP:
                            {
                                ConnectSSH();
                                // SFTP writes into the temporary file and seeks to the resume
                                // point, so the bytes already on the server are kept.
                                strm = _SftpClient.OpenWrite(GetUri() + TmpFileName);
                                strm.Seek(reprendre, SeekOrigin.Begin);
                                break;
                            }
                        case TypeServeur.IMAP:
                            {
                                // IMAP stores the whole file as a new unread message and returns;
                                // the finally blocks below still fire the 100% events and close
                                // the file.
                                ConnectIMAP();
                                Attachment attach = CreateAttachment(fs,FTPFileName);
                                CreateFileNonReadMessage("PolarisBot@" + _ConnectURL.Host, FTPFileName, attach);
                                return;
                            }

                        default:
                            // FTP passes the resume offset to CreateRequest, which sets
                            // ContentOffset when the offset is above 0, and then writes through
                            // the request stream.
                            CreateRequest(GetUri() + TmpFileName, WebRequestMethods.Ftp.UploadFile,reprendre);
                            strm = _Request.GetRequestStream();                   
                            break;
                    }
                    try
                    {
                        byte[] buff = new byte[8192];
                        long total_bytes = 0;
                        int bytes = 0;

                        // The local file is read from the same offset, so the local and remote
                        // sides stay aligned.
                        fs.Seek(reprendre, SeekOrigin.Begin);
                        total_bytes = reprendre;

                        do
                        {
                            Source.CancelCheck();
                            bytes = fs.Read(buff, 0, buff.Length);
                            if (bytes > 0)
                            {
                                strm.Write(buff, 0, bytes);
                                strm.Flush();
                                total_bytes += bytes;
                                // Integer percentage: 8192 bytes of 20000 gives 819200 / 20000 =
                                // 40.
                                prc = Convert.ToInt32((total_bytes * 100) / FileSize);
                                if (prc != prcOld)
                                {
                                    prcOld = prc;
                                    UploadProgress?.Invoke(this, new UploadProgressEventArgs(FTPFileName, prc, FileSize, total_bytes, bytes));
                                }
                                UploadPreciseProgress?.Invoke(this, new UploadProgressEventArgs(FTPFileName, -1, FileSize, total_bytes, bytes));

                            }
                        } while (bytes > 0);
                    }
                    finally
                    {
                        if (strm != null)
                        {
                            strm.Close();
                        }
                    }

                    // Unless the data went straight to the final name, the temporary file is
                    // renamed to FTPFileName.
                    if (!SansBuffer)
                    {
                        switch (TypeServer)
                        {
                            case TypeServeur.IMAP:
                                break;
                            case TypeServeur.SFTP:
                                try
                                {
                                    MoveFileSSH(GetUri() + TmpFileName, GetUri() + FTPFileName);
                                }
                                catch (Exception ex)
                                {
                                    throw ex;
                                }
                                break;

                            default:
                                try
                                {
                                    // The upload response is read first to finish the transfer; a
                                    // separate request then renames the temporary file.
                                    _Request.GetResponse().Close();
                                    CreateRequest(GetUri() + TmpFileName, WebRequestMethods.Ftp.Rename, 0);
                                    _Request.RenameTo = FTPFileName;
                                    _Request.GetResponse().Close();
                                }
                                catch (Exception ex)
                                {
                                    throw ex;
                                }
                                break;
                        }
                    }
                }
                finally
                {
                    // Runs on success, on failure and on the IMAP return alike, so listeners
                    // always see 100.
                    UploadProgress?.Invoke(this, new UploadProgressEventArgs(FTPFileName, 100, FileSize, FileSize, 0));
                    UploadPreciseProgress?.Invoke(this, new UploadProgressEventArgs(FTPFileName, 100, FileSize, FileSize, 0));
                }
            }
            finally
            {
                fs.Close();
            }
        }

        public void UploadFolder(ProgressTraitment Source, string LocalFolderPath)
        {
            // Uploads the files directly inside a folder, not its subfolders, into a remote
            // directory with the folder's leaf name. Files already present under their final name
            // are skipped, and temporary files are resumed from their remote size. Progress is
            // measured against the summed size of all local files. An absent or empty folder
            // throws.
            if (!Directory.Exists(LocalFolderPath))
            {
                throw new Exception(LoadPack.StringFormat("Erreur lors de l'envoi du répertoire «{0}» : Répertoire inexistant.", LocalFolderPath));
            }
            string[] LocalFiles = Directory.GetFiles(LocalFolderPath);
            if (LocalFiles.Length == 0)
            {
                throw new Exception(LoadPack.StringFormat("Erreur lors de l'envoi du répertoire «{0}» : Le répertoire est vide.", LocalFolderPath));
            }
            long folderSize = 0;
            foreach (string LocalFileName in LocalFiles)
            {
                FileInfo file = new FileInfo(LocalFileName);
                folderSize += file.Length;
            }

            long total_bytes = 0;
            int prc = 0;
            int prcOld = 0;
            string folderName = Path.GetFileName(LocalFolderPath);
            // Creates the remote folder, then moves RemotePath into it; RemotePath still points
            // there after the method returns, so later calls on this instance work inside the new
            // folder.
            this.MakeDirectory(Source, folderName);
            this.RemotePath = (this.RemotePath == "" ? "" : this.RemotePath + "/") + folderName;
            // One listing of the new folder supplies both the skip test and the resume sizes.
            Dictionary<string, long> lstFiles = GetFilesWithSize(Source);
            foreach (string LocalFileName in LocalFiles)
            {
                string TmpFTPFileName = Path.GetFileName(LocalFileName) + ".uploading";
                if (SansBuffer)
                {
                    TmpFTPFileName = TmpFTPFileName.ToLower().Replace(".uploading", "").ToUpper();
                }
                else if (_TmpCSV)
                {
                    TmpFTPFileName = TmpFTPFileName.ToLower().Replace("csv.uploading", "tmp").ToUpper();
                }
                long reprendre = 0;
                // Matching uses the exact name, so a remote file that differs only in case is not
                // treated as present.
                if (lstFiles.ContainsKey(Path.GetFileName(LocalFileName)))
                {
                    continue;
                }
                // A leftover temporary file gives the resume offset.
                if (lstFiles.ContainsKey(TmpFTPFileName))
                {
                    reprendre = lstFiles[TmpFTPFileName];
                }

                FileStream fs = File.OpenRead(LocalFileName);
                try
                {
                    long fileSize = fs.Length;
                    try
                    {
                        Stream strm = null;
                        switch (TypeServer)
                        {
                            case TypeServeur.SFTP:
                                {
                                    ConnectSSH();
                                    strm = _SftpClient.OpenWrite(GetUri() + TmpFTPFileName);
                                    strm.Seek(reprendre, SeekOrigin.Begin);
                                    break;
                                }
                            case TypeServeur.IMAP:
                                {
                                    ConnectIMAP();
                                    Attachment attach = CreateAttachment(fs,LocalFileName);
                                    CreateFileNonReadMessage("PolarisBot@" + _ConnectURL.Host, LocalFileName, attach);
                                    // continue still runs the finally blocks, so 100% is reported
                                    // and the file is closed before the next file starts.
                                    continue;
                                }

                            default:
                                CreateRequest(GetUri() + TmpFTPFileName, WebRequestMethods.Ftp.UploadFile, reprendre);
                                strm = _Request.GetRequestStream();
                                break;
                        }
                        try
                        {
                            byte[] buff = new byte[8192];
                            int bytes = 0;

                            fs.Seek(reprendre, SeekOrigin.Begin);
                            // Resumed bytes count as done towards the folder total.
                            total_bytes += reprendre;

                            do
                            {
                                Source.CancelCheck();
                                bytes = fs.Read(buff, 0, buff.Length);
                                if (bytes > 0)
                                {
                                    strm.Write(buff, 0, bytes);
                                    strm.Flush();
                                    total_bytes += bytes;
                                    // Percentage of the whole folder: after 30000 bytes of a
                                    // 120000-byte folder it reports 25.
                                    prc = Convert.ToInt32((total_bytes * 100) / folderSize);
                                    if (prc != prcOld)
                                    {
                                        prcOld = prc;
                                        // The events here name the temporary file rather than the
                                        // final one.
                                        UploadProgress?.Invoke(this, new UploadProgressEventArgs(TmpFTPFileName, prc, folderSize, total_bytes, bytes));
                                    }
                                    UploadPreciseProgress?.Invoke(this, new UploadProgressEventArgs(TmpFTPFileName, -1, folderSize, total_bytes, bytes));
                                }
                            } while (bytes > 0);
                        }
                        finally
                        {
                            if (strm != null)
                            {
                                strm.Close();
                            }
                        }

                        if (!SansBuffer)
                        {
                            switch (TypeServer)
                            {
                                case TypeServeur.IMAP:
                                    break;
                                case TypeServeur.SFTP:
                                    try
                                    {
                                        MoveFileSSH(GetUri() + TmpFTPFileName, GetUri() + Path.GetFileName(LocalFileName));
                                    }
                                    catch (Exception ex)
                                    {
                                        throw ex;
                                    }
                                    break;
                                default:
                                    try
                                    {
                                        _Request.GetResponse().Close();
                                        CreateRequest(GetUri() + TmpFTPFileName, WebRequestMethods.Ftp.Rename, 0);
                                        _Request.RenameTo = Path.GetFileName(LocalFileName);
                                        _Request.GetResponse().Close();
                                    }
                                    catch (Exception ex)
                                    {
                                        throw ex;
                                    }
                                    break;
                            }
                        }
                    }
                    finally
                    {
                        // 100 is reported for the folder after each file, not only at the end.
                        UploadProgress?.Invoke(this, new UploadProgressEventArgs(TmpFTPFileName, 100, folderSize, folderSize, 0));
                        UploadPreciseProgress?.Invoke(this, new UploadProgressEventArgs(TmpFTPFileName, 100, folderSize, folderSize, 0));
                    }
                }
                finally
                {
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Uploads the content of a stream to a remote file with a specified name
        /// </summary>
        /// <param name="Data"></param>
        /// <param name="FTPFileName"></param>
        public void Upload(ProgressTraitment Source, Stream Data, string FTPFileName)
        {
            // Sends a stream straight to FTPFileName with no temporary name, no rename and no
            // resume. Reading starts at the stream's current position, while percentages use its
            // full Length, so the stream must report a length. prcOld starts at -1, so the first
            // block always raises UploadProgress.
            int prc = 0;
            int prcOld = -1;
            long FileSize = Data.Length;
            try
            {
                Stream strm = null;
                switch (TypeServer)
                {
                    case TypeServeur.SFTP:
                        {
                            ConnectSSH();
                            strm = _SftpClient.OpenWrite(GetUri() + FTPFileName);
                            break;
                        }
                    case TypeServeur.IMAP:
                        {
                            ConnectIMAP();
                            Attachment attach = CreateAttachment(Data, FTPFileName);
                            CreateFileNonReadMessage("PolarisBot@" + _ConnectURL.Host, FTPFileName, attach);
                            return;
                        }

                    default:
                        CreateRequest(GetUri() + FTPFileName, WebRequestMethods.Ftp.UploadFile, 0);
                        strm = _Request.GetRequestStream();
                        break;
                }
                try
                {
                    byte[] buff = new byte[8192];
                    long total_bytes = 0;
                    int bytes = 0;

                    do
                    {
                        Source.CancelCheck();
                        bytes = Data.Read(buff, 0, buff.Length);
                        if (bytes > 0)
                        {
                            strm.Write(buff, 0, bytes);
                            strm.Flush();
                            total_bytes += bytes;
                            prc = Convert.ToInt32((total_bytes * 100) / FileSize);
                            if (prc != prcOld)
                            {
                                prcOld = prc;
                                UploadProgress?.Invoke(this, new UploadProgressEventArgs(FTPFileName, prc, FileSize, total_bytes, bytes));
                            }
                            UploadPreciseProgress?.Invoke(this, new UploadProgressEventArgs(FTPFileName, -1, FileSize, total_bytes, bytes));
                        }
                    } while (bytes > 0);
                }
                finally
                {
                    if (strm != null)
                    {
                        strm.Close();
                    }
                }

                // FTP only: reading the response completes the upload; for SFTP, closing the
                // stream above ends the write.
                if (TypeServer != TypeServeur.SFTP && TypeServer != TypeServeur.IMAP)
                {
                    _Request.GetResponse().Close();
                }
            }
            finally
            {
                UploadProgress?.Invoke(this, new UploadProgressEventArgs(FTPFileName, 100, FileSize, FileSize, 0));
                UploadPreciseProgress?.Invoke(this, new UploadProgressEventArgs(FTPFileName, 100, FileSize, FileSize, 0));
            }
        }

        /// <summary>
        /// Returns the size of the remote file
        /// </summary>
        /// <param name="RemoteFilename">name of the remote file to measure</param>
        /// <returns></returns>
        public long GetFileSize(ProgressTraitment Source, string RemoteFilename)
        {
            // SFTP reads the file attributes, IMAP the cached attachment size (0 when unknown),
            // and FTP the length returned by a size request; errors on close are ignored because
            // the value has already been read.
            switch (TypeServer)
            {
                case TypeServeur.SFTP:
                    ConnectSSH();
                    return GetFileSizeSSH(GetUri() + RemoteFilename);

                case TypeServeur.IMAP:
                    ConnectIMAP();
                    return GetNonReadMessageSize(RemoteFilename);

                default:
                    FtpWebResponse responseFTP = GetResponse(Source, GetUri() + RemoteFilename, WebRequestMethods.Ftp.GetFileSize);
                    long retour = responseFTP.ContentLength;
                    try
                    {
                        responseFTP.Close();
                    }
                    catch
                    {
                    }
                    return retour;
            }
        }



        /// <summary>
        /// Downloads the Ftp file in the local path specified by 'LocalFileName' 
        /// </summary>
        /// <param name="FTPFileName"></param>
        /// <param name="LocalFileName"></param>
        public void Download(ProgressTraitment Source, string FTPFileName, string LocalFileName)
        {
            // Copies a remote file to LocalFileName through a local temporary file, retrying
            // interrupted transfers from the bytes already received, then replaces LocalFileName
            // with the temporary file. The remote size is read first so that progress and speed
            // can be computed.
            TALDABEXChrono time = new TALDABEXChrono();

            long FileSize = GetFileSize(Source, FTPFileName);
            int prc = 0;
            int prcOld = -1;

            time.Start();


            string tmpFilename="";
            FileStream stream = null;
            long streamlength = 0;
            // With ResumePoint, a temporary file registered for this remote name is reopened for
            // appending, and the transfer resumes after its length; without ResumePoint a new
            // temporary file is always created.
            if (ResumePoint != null)
            {
                tmpFilename = ResumePoint.GetCurrentJob(FTPFileName);
                if (tmpFilename != "")
                {
                    stream = File.Open(tmpFilename, FileMode.Append);
                    streamlength = stream.Length;
                    // Resume ratio: 3000 bytes kept of a 12000-byte file logs a quarter as already
                    // done.
                    Source.Logs.Debug("Reprise du téléchargement, {0:p0} déjà fait !", streamlength / (double)FileSize);

                }
            }
            else
            {
                tmpFilename= CreateTmpFile();
                stream = new FileStream(tmpFilename, FileMode.Create);
            }
            // No stream at this point means ResumePoint is set but has no job for this name, so a
            // new temporary file is created and registered so that a later call can resume it.
            if (stream == null)
            {
                tmpFilename = CreateTmpFile();
                stream = File.Open(tmpFilename, FileMode.Create);
                streamlength = 0;
                if (ResumePoint != null)
                {
                    ResumePoint.RegisterJob(FTPFileName, tmpFilename);
                }
            }

            try
            {
                long localstreamlength = streamlength;
                int ii = 0;
                // Up to five consecutive failed attempts. ii is reset to 0 whenever bytes arrive,
                // so a transfer is retried for as long as each attempt receives some data.
                int max = 5;
                while (ii < max)
                {
                    try
                    {
                        FtpWebResponse responsed=null;
                        //On démarre la connexion
                        try
                        {
                            Stream strm = null;
                            switch (TypeServer)
                            {
                                case TypeServeur.SFTP:
                                    ConnectSSH();
                                    strm = _SftpClient.OpenRead(GetUri() + FTPFileName);
                                    // Each attempt asks only for the bytes after
                                    // localstreamlength: SFTP and IMAP seek, and FTP passes it as
                                    // the request offset.
                                    strm.Seek(localstreamlength, SeekOrigin.Begin);
                                    break;
                                case TypeServeur.IMAP:
                                    ConnectIMAP();
                                    strm = OpenFileNonReadMessage(FTPFileName);
                                    if (strm == null)
                                    {
                                        // An IMAP file that is not found ends the download without
                                        // creating LocalFileName; the finally deletes the
                                        // temporary file when there is no ResumePoint.
                                        return;
                                    }
                                    strm.Seek(localstreamlength, SeekOrigin.Begin);
                                    break;
                                default:
                                    responsed = GetResponse(Source, GetUri() + FTPFileName, WebRequestMethods.Ftp.DownloadFile, localstreamlength);
                                    strm = responsed.GetResponseStream();
                                    break;
                            }
                            try
                            {
                                // Read timeout taken from TimeOut in milliseconds; streams that do
                                // not support timeouts throw, and they are left as they are.
                                strm.ReadTimeout = this._Timeout * 1000;
                            }
                            catch
                            {
                            }

                            try
                            {
                                try
                                {
                                    byte[] buff = new byte[16384];
                                    int bytes = 0;

                                    do
                                    {
                                        bytes = strm.Read(buff, 0, buff.Length);
                                        if (bytes > 0)
                                        {
                                            stream.Write(buff, 0, bytes);
                                            ii = 0;
                                            localstreamlength += bytes;
                                            prc = Convert.ToInt32((localstreamlength * 100) / FileSize);
                                            if (prc != prcOld)
                                            {
                                                prcOld = prc;
                                                DownloadProgress?.Invoke(this, new DownloadProgressEventArgs(FTPFileName, prc));
                                            }
                                        }
                                    }
                                    while (bytes > 0);
                                    // The local file is closed and set to null before leaving the
                                    // loop, so it can be moved below and the finally does not
                                    // close it again.
                                    stream.Close();
                                    stream = null;
                                    break;
                                }
                                finally
                                {
                                    // Runs after every attempt, including failed ones.
                                    DownloadProgress?.Invoke(this, new DownloadProgressEventArgs(FTPFileName, 100));
                                }
                            }
                            finally
                            {
                                try
                                {
                                    strm.Close();
                                }
                                catch
                                {
                                }
                            }
                        }
                        finally
                        {
                            try
                            {
                                if (responsed != null)
                                {
                                    responsed.Close();
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed attempt waits one second, which can be cancelled, before
                        // retrying; the fifth consecutive failure is rethrown.
                        ii++;
                        if (ii < max)
                        {
                            Source.Logs.Warning(ex, "Erreur durant le transfert FTP, tentative de reprise dans quelques secondes...");
                            Source.CancelableSleep(1000);
                        }
                        else
                        {
                            throw ex;
                        }
                    }

                }

                // An existing target is deleted first because File.Move does not overwrite;
                // clearing tmpFilename afterwards stops the finally from deleting the moved file.
                if (File.Exists(LocalFileName))
                {
                    File.Delete(LocalFileName);
                }

                File.Move(tmpFilename, LocalFileName);
                tmpFilename = "";

                // Success removes the resume record.
                if (ResumePoint != null)
                {
                    ResumePoint.UnregisterJob(FTPFileName);
                }
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
                // Without ResumePoint a leftover temporary file is deleted; with ResumePoint the
                // partial file is kept for the next call.
                if (ResumePoint == null && tmpFilename != "")
                {
                    try
                    {
                        File.Delete(tmpFilename);
                    }
                    catch
                    {
                    }
                }
                time.Stop();
                _DownloadTime = time.ElapsedTime;
                // Speed is the full remote size divided by the elapsed seconds.
                _DownloadSpeed = FileSize / time.ElapsedTime.TotalSeconds;
            }
        }

        /// <summary>
        /// Returns an array of Filenames in the present Ftp directory 
        /// </summary>
        /// <returns></returns>
        public string[] GetFileList(ProgressTraitment Source, string filter)
        {
            string[] DATA = null;

            // SFTP filters on the server names case-sensitively in GetListFilesSSH. FTP and IMAP
            // names are filtered here with both the filter and the name lowercased, so *.CSV also
            // matches data.csv, and the original names are returned.
            switch (TypeServer)
            {
                case TypeServeur.SFTP:
                    ConnectSSH();
                    return GetListFilesSSH(GetUri(), filter);

                case TypeServeur.IMAP:
                    {
                        ConnectIMAP();
                        DATA = GetFileNonRead();
                        break;
                    }
                default:
                    DATA = GetFileList(Source);
                    break;
            }

            List<string> retour = new List<string>();
            if (DATA != null)
            {
                Regex filterR = GetRegex(filter);
                foreach (string s in DATA)
                {
                    if (filterR.IsMatch(s.ToLower()))
                    {
                        retour.Add(s);
                    }
                }
            }

            return retour.ToArray();
        }

        public Dictionary<string,long> GetFilesWithSize(ProgressTraitment Source)
        {
            // Map from name to size for the current remote directory; for FTP, a name repeated in
            // the listing would make Add throw.
            switch (TypeServer)
            {
                case TypeServeur.SFTP:
                    ConnectSSH();
                    return GetListFilesSizeSSH(GetUri(), "*");

                case TypeServeur.IMAP:
                    {
                        ConnectIMAP();
                        return GetFileNonReadSize();
                    }
                default:
                    Dictionary<string, long> res = new Dictionary<string, long>();
                    foreach (InfoFileFTP f in GetFileListAll(Source))
                    {
                        res.Add(f.Name, f.Size);
                    }
                    return res;
            }
        }

        private Regex GetRegex(string filter)
        {
            // Lowercase wildcard pattern: ? becomes (.), * becomes (.*), and the pattern is
            // anchored at both ends, so *.csv gives ^(.*).csv$, which callers match against
            // lowercased names.
            return new Regex("^" + filter.ToLower().Replace("?", "(.)").Replace("*", "(.*)") + "$");
        }

        public InfoFileFTP[] GetFileListAll(ProgressTraitment Source, string filter)
        {
            InfoFileFTP[] DATA = null;

            // Same split as GetFileList(Source, filter): SFTP filters case-sensitively on the
            // server, and IMAP and FTP entries are filtered here on their lowercased names.
            switch (TypeServer)
            {
                case TypeServeur.SFTP:
                    ConnectSSH();
                    return GetFileListAllSSH(GetUri(), filter);

                case TypeServeur.IMAP:
                    {
                        ConnectIMAP();
                        DATA = GetFileNonReadInfoFileFTP();
                        break;
                    }
                default:
                    DATA = GetFileListAll(Source);
                    break;
            }

            List<InfoFileFTP> retour = new List<InfoFileFTP>();
            if (DATA != null)
            {
                Regex filterR = GetRegex(filter);
                foreach (InfoFileFTP s in DATA)
                {
                    if (filterR.IsMatch(s.Name.ToLower()))
                    {
                        retour.Add(s);
                    }
                }
            }

            return retour.ToArray();
        }

        public InfoFileFTP[] GetFileListAll(ProgressTraitment Source)
        {
            // SFTP and IMAP entries come from their helpers; FTP parses a detailed directory
            // listing.
            switch (TypeServer)
            {
                case TypeServeur.SFTP:
                    ConnectSSH();
                    return GetFileListAllSSH(GetUri(),"*");

                case TypeServeur.IMAP:
                    {
                        ConnectIMAP();
                        return GetFileNonReadInfoFileFTP();
                    }

                default:
                    FtpWebResponse responseFTP = GetResponse(Source, GetUri(), WebRequestMethods.Ftp.ListDirectoryDetails);

                    // The listing is read whole with the system default encoding, then split on
                    // CRLF with empty lines dropped.
                    String str = new StreamReader(responseFTP.GetResponseStream(), Encoding.Default).ReadToEnd();

                    String[] lst = str.Split(new string[]{"\r\n"},StringSplitOptions.RemoveEmptyEntries);
                    
                    List<InfoFileFTP> retour = new List<InfoFileFTP>();

                    string espaces = "([ ]+)";

                    string typeDateEtc = "([^ ]+)";
                    string NumberOfLinks = "([^ ]+)";
                    string owner = "([^ ]+)";
                    string group = "([^ ]+)";
                    string size = "(?<size>[0-9]+)";
                    string dateModif = "(?<date>" + NumberOfLinks + espaces + NumberOfLinks + espaces + NumberOfLinks + ")";
                    string NomFile = "(?<filename>.*)";
                    // Matches a Unix-style line made of permissions, link count, owner, group,
                    // numeric size and three date tokens, with the rest as the name, so names with
                    // spaces stay whole. For a line of -rw-r--r-- 1 u g 1024, three date tokens
                    // and a b.txt, the size is 1024 and the name is a b.txt.
                    Regex regex = new Regex("^"+ typeDateEtc + espaces + NumberOfLinks + espaces + owner + espaces + group + espaces + size + espaces + dateModif + espaces + NomFile+"$", 
                                            RegexOptions.IgnoreCase | RegexOptions.Compiled);


                    if (lst != null)
                    {
                        foreach (string m in lst)
                        {
                            Source.CancelCheck();
                            // Lines starting with d are directories and are skipped; any other
                            // line that does not match aborts the listing with an exception
                            // quoting that line.
                            if (!m.StartsWith("d"))
                            {
                                bool trouve = false;
                                foreach (System.Text.RegularExpressions.Match match in regex.Matches(m))
                                {
                                    trouve = true;
                                    retour.Add(new InfoFileFTP(match.Groups["filename"].Value, match.Groups["size"].Value, match.Groups["date"].Value));
                                }
                                if (!trouve)
                                {
                                    throw new Exception(LoadPack.StringFormat("Le serveur a répondu de manière inattendue: {0}", m));
                                }
                            }
                        }
                    }
                    responseFTP.Close();

                    return retour.ToArray();
            }
        }

        /// <summary>
        /// Returns an array of Filenames in the present Ftp directory 
        /// </summary>
        /// <returns></returns>
        public string[] GetFileList(ProgressTraitment Source)
        {
            // Same listing and parsing as GetFileListAll, but only the names are kept.
            switch (TypeServer)
            {
                case TypeServeur.SFTP:
                    ConnectSSH();
                    return GetListFilesSSH(GetUri(),"*");

                case TypeServeur.IMAP:
                    ConnectIMAP();
                    return GetFileNonRead();

                default:
                    FtpWebResponse responseFTP = GetResponse(Source, GetUri(), WebRequestMethods.Ftp.ListDirectoryDetails);

                    String str = new StreamReader(responseFTP.GetResponseStream(), Encoding.Default).ReadToEnd();

                    String[] lst = str.Split(new string[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries);
                    List<string> retour = new List<string>();

                    string espaces = "([ ]+)";

                    string typeDateEtc = "([^ ]+)";
                    string NumberOfLinks = "([^ ]+)";
                    string owner = "([^ ]+)";
                    string group = "([^ ]+)";
                    string size = "(?<size>[0-9]+)";
                    string dateModif = "(?<date>" + NumberOfLinks + espaces + NumberOfLinks + espaces + NumberOfLinks + ")";
                    string NomFile = "(?<filename>.*)";
                    Regex regex = new Regex("^" + typeDateEtc + espaces + NumberOfLinks + espaces + owner + espaces + group + espaces + size + espaces + dateModif + espaces + NomFile + "$",
                                            RegexOptions.IgnoreCase | RegexOptions.Compiled);



                    if (lst != null)
                    {
                        foreach (string m in lst)
                        {
                            Source.CancelCheck();
                            if (!m.StartsWith("d"))
                            {
                                bool trouve = false;
                                foreach (System.Text.RegularExpressions.Match match in regex.Matches(m))
                                {
                                    trouve = true;
                                    retour.Add(match.Groups["filename"].Value);
                                }
                                if (!trouve)
                                {
                                    throw new Exception(LoadPack.StringFormat("Le serveur a répondu de manière inattendue: {0}", m));
                                }
                            }
                        }
                    }
                    responseFTP.Close();
                    return retour.ToArray();
            }
        }

        /// <summary>
        /// Returns an array of directory in the present Ftp directory 
        /// </summary>
        /// <returns></returns>
        public string[] ListDirectories(ProgressTraitment Source)
        {
            // SFTP appends *, which ListDirectoriesSSH trims again; IMAP lists mailboxes; FTP
            // keeps lines starting with d and takes the text after the last space as the name.
            switch (TypeServer)
            {
                case TypeServeur.SFTP:
                    ConnectSSH();
                    return ListDirectoriesSSH(GetUri()+"*");

                case TypeServeur.IMAP:
                    {
                        ConnectIMAP();
                        return GetListMailboxes();
                    }
                default:
                    FtpWebResponse responseFTP = GetResponse(Source, GetUri(), WebRequestMethods.Ftp.ListDirectoryDetails);

                    String str = new StreamReader(responseFTP.GetResponseStream(), Encoding.Default).ReadToEnd();

                    String[] lst = str.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    List<string> retour = new List<string>();
                    if (lst != null)
                    {
                        foreach (string m in lst)
                        {
                            Source.CancelCheck();
                            if (m.StartsWith("d"))
                            {
                                retour.Add(m.Substring(m.LastIndexOf(" ") + 1));
                            }
                        }
                    }
                    responseFTP.Close();
                    return retour.ToArray();
            }
        }

        public void MoveFile(string SourceFile, string DestinationFile)
        {
            // Paths are used as given, not joined to the remote path. SFTP passes them to the
            // rename unchanged and needs the connection to be opened beforehand, FTP builds the
            // source URI from the server root, and IMAP does nothing.
            switch (TypeServer)
            {
                case TypeServeur.SFTP:
                    MoveFileSSH(SourceFile, DestinationFile);
                    break;

                case TypeServeur.IMAP:
                    break;

                default:
                    string URI = _ConnectURL.Protocol.TrimStart(new char[] { 'p' }).TrimEnd(new char[] { 's' }) + "://" + _ConnectURL.Host + ":" + _ConnectURL.Port.ToString() + "/" + SourceFile;

                    CreateRequest(URI, WebRequestMethods.Ftp.Rename, 0);
                    _Request.RenameTo = DestinationFile;
                    _Request.GetResponse().Close();
                    break;
            }
        }

        #region " Private methods "

        /// <summary>
        /// Returns the name of a new temporary file, supplied by GetTmpFileEvent when handled
        /// </summary>
        /// <returns></returns>
        private string CreateTmpFile()
        {
            // Asks a GetTmpFileEvent handler for a path, and falls back to Path.GetTempFileName,
            // which creates an empty file, when no handler is attached or the handler leaves the
            // name empty.
            string retour = "";
            if (GetTmpFileEvent != null)
            {
                GetTmpFileEventArgs args = new GetTmpFileEventArgs();
                GetTmpFileEvent(this, args);
                retour = args.TmpFilename;
            }
            if (retour == "")
            {
                retour = Path.GetTempFileName();
            }
            return retour;
        }

        /// <summary>
        /// Returns a bytearry representation of the file specified as 'LocalFile'
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private byte[] ReadFully(ProgressTraitment Source, Stream stream, int initialLength)
        {
            // If we've been passed an unhelpful initial length, just
            // use 32K.
            if (initialLength < 1)
            {
                initialLength = 32768;
            }
            // Reads the whole stream into an array that doubles when it is full. With an initial
            // length of 4 and 6 bytes, 4 bytes fill the array, the probe reads the 5th, the array
            // grows to 8 with 5 used, one more byte gives 6, the next read returns 0, and the
            // result is trimmed to 6.
            byte[] buffer = new byte[initialLength];
            int read = 0;

            int chunk;
            while ((chunk = stream.Read(buffer, read, buffer.Length - read)) > 0)
            {
                // Cancellation is checked after each chunk.
                Source.CancelCheck();
                read += chunk;
                // If we've reached the end of our buffer, check to see if there's
                // any more information
                if (read == buffer.Length)
                {
                    int nextByte = stream.ReadByte();
                    // End of stream? If so, we're done
                    if (nextByte == -1)
                    {
                        return buffer;
                    }
                    // Nope. Resize the buffer, put in the byte we've just
                    // read, and continue
                    byte[] ReDim = new byte[buffer.Length * 2];
                    Array.Copy(buffer, ReDim, buffer.Length);
                    ReDim[read] = (byte)nextByte;
                    buffer = ReDim;
                    read++;
                }
            }
            // Buffer is now too big. Shrink it.
            byte[] ret = new byte[read];
            Array.Copy(buffer, ret, read);
            return ret;
        }

        /// <summary>
        /// Returns the list of files and directories in the current remote directory 
        /// </summary>
        /// <param name="method"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private FtpWebResponse GetResponse(ProgressTraitment Source, string Uri, string method)
        {
            return GetResponse(Source, Uri, method, 0);
        }
        private FtpWebResponse GetResponse(ProgressTraitment Source, string Uri, string method, long Resume)
        {
            // Runs one request with cancellation wired to Abort: while the response is pending, a
            // cancel on Source aborts the request. After the response arrives, the handler is
            // removed, and a cancel noticed at that point closes the response and throws.
            CreateRequest(Uri, method, Resume);

            //Création du cancel
            ProgressTraitment.CancellingHandler annulation = (x) => _Request.Abort();
            Source.Canceling += annulation;

            try
            {
                //On execute la réponse
                FtpWebResponse retour= (FtpWebResponse)_Request.GetResponse();

                //Suppresion du cancel
                Source.Canceling -= annulation;

                //Bien que tous les moyens soit bon, on vérifie si on a demandé à annuler avant la mofdicaiton du critère de retour
                try
                {
                    Source.CancelCheck();
                }
                catch (Exception ex)
                {
                    retour.Close();
                    throw ex;
                }
                //on retourne
                return retour;
            }
            catch (WebException ex)
            {
                // A 530 not-logged-in reply whose text mentions maximum or full becomes
                // ServiceFullException, so callers can tell a full server from bad credentials;
                // every other error is rethrown.
                if (ex.Response is FtpWebResponse)
                {
                    FtpWebResponse retour = (FtpWebResponse)ex.Response;
                    if (retour.StatusCode == FtpStatusCode.NotLoggedIn)
                    {
                        if(retour.StatusDescription.ToLower().Contains("maximum") || retour.StatusDescription.ToLower().Contains("full"))
                        {
                            throw new ServiceFullException();
                        }
                    }
                }
                throw ex;
            }
        }

        /// <summary>
        /// Create FTP request - sets various connection parameters
        /// </summary>
        /// <param name="Uri"></param>
        /// <param name="method"></param>
        /// <remarks></remarks>
        private void CreateRequest(string Uri, string method, long Resume)
        {
            // Builds a fresh FtpWebRequest into _Request for each operation and applies the
            // instance settings; callers then set extra fields, such as RenameTo, on _Request.
            _Request = (FtpWebRequest)WebRequest.Create(Uri);
            try
            {
                // The cache bypass is attempted, and ignored if the request rejects it.
                _Request.CachePolicy = new RequestCachePolicy(RequestCacheLevel.BypassCache);
            }
            catch
            {
            }
            
            // An offset above 0 becomes ContentOffset, which resumed transfers use.
            if (Resume>0)
            {
                _Request.ContentOffset = Resume;
            }

            if (WebProxy != null)
            {
                _Request.Proxy =(IWebProxy) WebProxy;
            }
            // Both timeouts are in milliseconds: the default of 60 gives 60000.
            _Request.Timeout = this._Timeout * 1000;
            _Request.ReadWriteTimeout = _Timeout * 1000;

            // Passive only for FTPPassif; the SSL property switches on EnableSsl.
            _Request.UsePassive = this.Passive;
            _Request.EnableSsl = this.SSL;
            _Request.UseBinary = BinaryMode;

            // Connections are not kept alive, so each request opens its own control connection and
            // Close has nothing to release for FTP.
            _Request.KeepAlive = false;
            _Request.Credentials = new NetworkCredential(_ConnectURL.User, _ConnectURL.Password); //Set the login credentials                
            _Request.Method = method; //Set the method of data tranfer to FTP      
        }

        #endregion
    }
}
