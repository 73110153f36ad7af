using System.Data.Common;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Instruction envoyée au réplicateur, exécutée sur sa base cible
    /// </summary>
    public abstract class Instruction
    {
        /// <summary>
        /// Faux : une erreur de cette instruction est ignorée, les autres instructions de l'envoi s'exécutent
        /// </summary>
        public bool Erreur = true;

        /// <summary>
        /// Faux : une erreur de cette instruction n'arrête pas l'envoi
        /// </summary>
        public bool ErreurStop = true;

        internal abstract void Executer(DbCommand Commande);

        internal static void Parametre(DbCommand Commande, string Nom, object Valeur)
        {
            DbParameter p = Commande.CreateParameter();
            p.ParameterName = Nom;
            p.Value = Valeur ?? System.DBNull.Value;
            Commande.Parameters.Add(p);
        }
    }
}
