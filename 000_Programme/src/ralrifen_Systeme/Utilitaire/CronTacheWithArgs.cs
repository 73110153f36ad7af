using System.IO;
using NetworkLayer.Utilitaires;
using RepGestionBase;
using ralrifen_Systeme.IMail;
using TemplateObjet;

namespace ralrifen_Systeme.Utilitaire
{
    /// <summary>
    /// Tâche automatisée avec ses paramètres (XML édité par son contrôle de paramétrage)
    /// </summary>
    public abstract class CronTacheWithArgs<T> : CronTache where T : SerializableXml<T>, new()
    {
        protected T _Configuration = new T();

        /// <summary>
        /// Envoi FTP directement sous le nom final, sans fichier tampon
        /// </summary>
        public bool SansBuffer { get; set; }

        internal override void Configurer(string XML)
        {
            _Configuration = string.IsNullOrEmpty(XML) ? new T() : SerializableXml<T>.LoadFromXML(XML);
        }

        /// <summary>
        /// Livre les fichiers résultats : dans le dossier (protocole file ou sans hôte) ou sur le serveur (FTP, FTPS,
        /// SFTP, IMAP) de URL, et/ou par courriel aux adresses Emails (séparées par ;) avec les fichiers joints
        /// </summary>
        /// <param name="Expediteur">adresse d'expédition du courriel ("" : celle des paramètres)</param>
        /// <param name="Paths">fichiers locaux</param>
        /// <param name="Names">nom de chaque fichier à la livraison</param>
        /// <param name="BodyIsHTML">le corps du courriel est en HTML</param>
        /// <param name="SupprimerFichiers">supprime les fichiers locaux une fois livrés</param>
        protected void SendFiles(ContexteReplicateur ctx, VNWURL URL, string Emails, string NoProfil, string Expediteur,
            string Subject, string Body, string[] Paths, string[] Names, bool BodyIsHTML, bool SupprimerFichiers)
        {
            if (URL != null && !URL.Protocol.StartsWith("email"))
            {
                if (URL.Protocol == "file" || (URL.Protocol == "" && URL.Host == "" && URL.Path != ""))
                {
                    Directory.CreateDirectory(URL.Path);
                    for (int i = 0; i < Paths.Length; i++)
                        File.Copy(Paths[i], Path.Combine(URL.Path, Names[i]), true);
                    ctx.Logs.Info("{0} fichier(s) déposé(s) dans {1}", Paths.Length, URL.Path);
                }
                else if (URL.Host != "")
                {
                    FtpClient f = new FtpClient(null) { URL = URL, SansBuffer = SansBuffer };
                    f.Login(ctx.ProgressTraitment);
                    try
                    {
                        for (int i = 0; i < Paths.Length; i++)
                            f.Upload(ctx.ProgressTraitment, Paths[i], Names[i]);
                    }
                    finally
                    {
                        f.Close();
                    }
                    ctx.Logs.Info("{0} fichier(s) envoyé(s) sur {1}://{2}/{3}", Paths.Length, URL.Protocol, URL.Host, URL.Path);
                }
            }
            if (!string.IsNullOrWhiteSpace(Emails))
            {
                UMessage mail = new UMessage { Subject = Subject, BigBody = Body, BigBodyIsHTML = BodyIsHTML, FTP_URL = URL, From = Expediteur ?? "" };
                foreach (string a in Emails.Split(';'))
                    mail.AddRecipient(a);
                for (int i = 0; i < Paths.Length; i++)
                    mail.AddAttachment(Paths[i], Names[i]);
                mail.Send(ctx);
            }
            if (SupprimerFichiers)
                foreach (string p in Paths)
                    File.Delete(p);
        }
    }
}
