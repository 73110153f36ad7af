using IOLicence;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Session du programme : droits de l'utilisateur connecté et licence, poste et utilisateur
    /// </summary>
    public class Replicateur
    {
        public CSTRights CurrentRights;
        public Licence CurrentLicence = new Licence();
        public readonly Service CurrentService = new Service();
        public readonly Utilisateur CurrentUser = new Utilisateur();

        /// <summary>
        /// Poste du programme : son identifiant unique (NUR)
        /// </summary>
        public class Service
        {
            public int NUR;
        }

        /// <summary>
        /// Utilisateur connecté : son profil (paramètre NoProfil)
        /// </summary>
        public class Utilisateur
        {
            public string No_Profil { get { return global::Programme.Programme.NoProfil; } }
        }
    }
}
