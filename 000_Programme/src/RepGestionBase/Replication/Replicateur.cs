using IOLicence;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Session du programme : droits de l'utilisateur connecté et licence
    /// </summary>
    public class Replicateur
    {
        public CSTRights CurrentRights;
        public Licence CurrentLicence = new Licence();
    }
}
