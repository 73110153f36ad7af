namespace IOLicence
{
    /// <summary>
    /// REMPLAÇANT du service de licence (le serveur de licences n'est pas reconstruit) :
    /// il refuse toujours – aucune option, aucun spécifique, aucun magasin.
    /// </summary>
    public class Licence
    {
        /// <summary>
        /// Vrai si la licence contient tous les spécifiques demandés
        /// </summary>
        public bool ContainsAllSpecifics(string[] Specifiques)
        {
            return Specifiques == null || Specifiques.Length == 0;
        }

        /// <summary>
        /// Nombre de magasins de la licence
        /// </summary>
        public int Magasins { get { return 0; } }

        public bool HaveOption(IOLicenceOptions Option)
        {
            return false;
        }
    }
}
