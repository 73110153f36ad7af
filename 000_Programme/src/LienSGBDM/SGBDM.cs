using RepGestionBase.Replication;

namespace LienSGBDM
{
    /// <summary>
    /// Lien du programme avec la base de données et sa session
    /// </summary>
    public static class SGBDM
    {
        public static readonly Replicateur Replicateur = new Replicateur();
        public static readonly ListeConnexions ListeConnexions = new ListeConnexions();
    }
}
