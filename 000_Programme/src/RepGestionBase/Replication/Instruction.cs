using System.Data.Common;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Instruction envoyée au réplicateur, exécutée sur sa base cible
    /// </summary>
    public abstract class Instruction
    {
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
