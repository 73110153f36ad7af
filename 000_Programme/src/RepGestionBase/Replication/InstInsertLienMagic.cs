/*
 * Inserts a row only when no row already holds the same values in all the given columns, in one
 * INSERT … SELECT … WHERE NOT EXISTS statement.
 */
using System.Data.Common;
using System.Linq;
using RepCommon;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Insertion d'une ligne de liaison de Table, sauf si la même liaison existe déjà
    /// </summary>
    public class InstInsertLienMagic : Instruction
    {
        private readonly string _Table;
        private readonly Field[] _Champs;

        public InstInsertLienMagic(string Table, Field[] Champs, bool Unique)
        {
            _Table = Table;
            _Champs = Champs;
        }

        internal override void Executer(DbCommand Commande)
        {
            // IS NOT DISTINCT FROM treats two NULLs as equal, so a null value still matches an
            // existing NULL, which = would not.
            Commande.CommandText = string.Format("INSERT INTO {0} ({1}) SELECT {2} WHERE NOT EXISTS (SELECT 1 FROM {0} WHERE {3})", _Table,
                string.Join(", ", _Champs.Select(c => c.Name)), string.Join(", ", _Champs.Select(c => StringSQL.Litteral(c.Value))),
                string.Join(" AND ", _Champs.Select(c => c.Name + " IS NOT DISTINCT FROM " + StringSQL.Litteral(c.Value))));
            Commande.Parameters.Clear();
            Commande.ExecuteNonQuery();
        }
    }
}
