using System.IO;

namespace TemplateObjet
{
    /// <summary>
    /// Fichiers et dossiers
    /// </summary>
    public static class IOPlus
    {
        /// <summary>
        /// Supprime le dossier et son contenu (s'il existe)
        /// </summary>
        public static void DeleteDossier(string Dossier)
        {
            if (Directory.Exists(Dossier))
                Directory.Delete(Dossier, true);
        }

        public static void DeleteDossier(DirectoryInfo Dossier)
        {
            DeleteDossier(Dossier.FullName);
        }
    }
}
