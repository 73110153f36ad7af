using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace mellaNia.Utilitaire
{
    /// <summary>
    /// Importateur de fichiers
    /// </summary>
    public abstract class Extracteur
    {
        /// <summary>
        /// Décompresse dans le dossier Dossier les archives (.zip, .gz) parmi ses fichiers Fichiers (noms) ; l'archive
        /// est remplacée par son contenu. Messages reçoit pour chaque archive son nom, ou son nom et l'erreur
        /// </summary>
        public static void DecompressionLocal(string Dossier, Dictionary<string, string> Fichiers, List<string> Messages)
        {
            foreach (string nom in Fichiers.Keys)
            {
                string chemin = Path.Combine(Dossier, nom);
                string extension = Path.GetExtension(nom).ToLower();
                if (!File.Exists(chemin) || (extension != ".zip" && extension != ".gz"))
                    continue;
                try
                {
                    if (extension == ".zip")
                    {
                        using (ZipArchive archive = ZipFile.OpenRead(chemin))
                            foreach (ZipArchiveEntry entree in archive.Entries)
                                if (entree.Name != "")
                                    entree.ExtractToFile(Path.Combine(Dossier, entree.Name), true);
                    }
                    else
                    {
                        using (GZipStream gz = new GZipStream(File.OpenRead(chemin), CompressionMode.Decompress))
                        using (FileStream sortie = File.Create(Path.Combine(Dossier, Path.GetFileNameWithoutExtension(nom))))
                            gz.CopyTo(sortie);
                    }
                    File.Delete(chemin);
                    Messages.Add(nom);
                }
                catch (Exception ex)
                {
                    Messages.Add(nom + " : " + ex.Message);
                }
            }
        }
    }
}
