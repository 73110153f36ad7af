using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NetworkLayer.Utilitaires;
using TemplateObjet;

namespace mellaNia.TacheCron
{
    /// <summary>
    /// Fichiers à importer d'une tâche : ceux d'un dossier (protocole file ou sans hôte) ou d'un serveur FTP, FTPS,
    /// SFTP ou IMAP (FtpClient), listés par masque (* et ?), téléchargés dans un dossier local, supprimés à la source
    /// </summary>
    public class SourceFichiers : IDisposable
    {
        private readonly VNWURL _URL;
        private readonly ProgressTraitment _Source;
        private FtpClient _Client;

        public SourceFichiers(VNWURL URL, ProgressTraitment Source)
        {
            _URL = URL ?? new VNWURL();
            _Source = Source;
            if (!Dossier)
            {
                _Client = new FtpClient(null) { URL = _URL };
                _Client.Login(Source);
            }
        }

        private bool Dossier
        {
            get { return _URL.Protocol == "file" || (_URL.Protocol == "" && _URL.Host == ""); }
        }

        /// <summary>
        /// Noms des fichiers qui répondent à l'un des masques (séparés par des points-virgules)
        /// </summary>
        public List<string> Liste(string Masques)
        {
            IEnumerable<string> noms = new List<string>();
            foreach (string masque in (string.IsNullOrEmpty(Masques) ? "*" : Masques).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                if (!Dossier)
                    noms = noms.Concat(_Client.GetFileList(_Source, masque.Trim()));
                else if (Directory.Exists(_URL.Path))
                    noms = noms.Concat(Directory.GetFiles(_URL.Path, masque.Trim()).Select(Path.GetFileName));
            return noms.Distinct().OrderBy(n => n).ToList();
        }

        /// <summary>
        /// Copie locale du fichier Nom dans le dossier DossierLocal ; rend son chemin
        /// </summary>
        public string Telecharger(string Nom, string DossierLocal)
        {
            Directory.CreateDirectory(DossierLocal);
            string local = Path.Combine(DossierLocal, Nom);
            if (Dossier)
                File.Copy(Path.Combine(_URL.Path, Nom), local, true);
            else
                _Client.Download(_Source, Nom, local);
            return local;
        }

        /// <summary>
        /// Supprime le fichier Nom à la source
        /// </summary>
        public void Supprimer(string Nom)
        {
            if (Dossier)
                File.Delete(Path.Combine(_URL.Path, Nom));
            else
                _Client.DeleteRemoteFile(_Source, Nom);
        }

        public void Dispose()
        {
            _Client?.Close();
            _Client = null;
        }
    }
}
