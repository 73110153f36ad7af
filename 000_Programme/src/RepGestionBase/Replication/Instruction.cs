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
            // un texte peut remplir une colonne numérique : son type est laissé au serveur
            if (Valeur is string && p is Npgsql.NpgsqlParameter np)
                np.NpgsqlDbType = NpgsqlTypes.NpgsqlDbType.Unknown;
            Commande.Parameters.Add(p);
        }
    }
}
