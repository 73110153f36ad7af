/*
 * Runs the given SQL text unchanged without reading a result, after clearing parameters left on
 * the shared command.
 */
using System.Data.Common;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Requête SQL envoyée telle quelle au réplicateur
    /// </summary>
    public class InstSQL : Instruction
    {
        private readonly string _SQL;

        public InstSQL(string SQL)
        {
            _SQL = SQL;
        }

        internal override void Executer(DbCommand Commande)
        {
            Commande.CommandText = _SQL;
            Commande.Parameters.Clear();
            Commande.ExecuteNonQuery();
        }
    }
}
