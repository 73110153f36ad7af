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
        /// Vrai si la licence contient l'option
        /// </summary>
        public bool ContainsOption(string Option)
        {
            return false;
        }

        /// <summary>
        /// Vrai si la licence contient l'option
        /// </summary>
        public bool HaveOption(IOLicenceOptions Option)
        {
            return ContainsOption(Option.ToString());
        }

        /// <summary>
        /// Nombre de magasins de la licence
        /// </summary>
        public int Magasins { get { return 0; } }
    }
}
