/*
 * Updates the row whose no_ key column, compared as text, equals No, writing the values and the
 * key into the SQL text as literals.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using RepCommon;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Modification des colonnes de la ligne de Table dont la clé no_Table vaut No
    /// </summary>
    public class InstructionUpdate : Instruction
    {
        private readonly string _Table;
        private readonly Fields _Fields;
        private readonly string _No;

        public InstructionUpdate(string Table, IEnumerable<Field> Fields, string No)
        {
            _Table = Table;
            _Fields = new Fields(Fields);
            _No = No;
        }

        internal override void Executer(DbCommand Commande)
        {
            Commande.Parameters.Clear();
            // Example: table client, No "7" and field nom give "UPDATE client SET nom = … WHERE
            // no_client::text = " followed by the literal of "7".
            Commande.CommandText = string.Format("UPDATE {0} SET {1} WHERE no_{0}::text = {2}", _Table,
                string.Join(", ", _Fields.Select(f => f.Name + " = " + StringSQL.Litteral(f.Value))), StringSQL.Litteral(_No));
            Commande.ExecuteNonQuery();
        }
    }
}
