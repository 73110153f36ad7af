/*
 * Builds and runs a one-row INSERT whose values are written into the SQL text as literals instead
 * of being bound as parameters.
 */
using System.Data.Common;
using System.Linq;
using RepCommon;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Insertion d'une ligne dans Table
    /// </summary>
    public class InsInsertMagic : Instruction
    {
        private readonly string _Table;
        private readonly Field[] _Champs;

        public InsInsertMagic(string Table, params Field[] Champs)
        {
            _Table = Table;
            _Champs = Champs;
        }

        internal override void Executer(DbCommand Commande)
        {
            Commande.CommandText = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", _Table, string.Join(", ", _Champs.Select(c => c.Name)),
                string.Join(", ", _Champs.Select(c => StringSQL.Litteral(c.Value))));
            // The command is shared by the instructions of a batch, so parameters left by an
            // earlier one are cleared.
            Commande.Parameters.Clear();
            Commande.ExecuteNonQuery();
        }
    }
}
