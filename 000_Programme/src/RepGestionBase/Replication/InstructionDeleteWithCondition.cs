/*
 * Deletes the rows matching a caller-written condition whose {0}, {1}… placeholders receive the
 * literal values of the fields in order; the fields' names are not used.
 */
using System.Data.Common;
using System.Linq;
using RepCommon;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Suppression des lignes de Table qui vérifient Condition ({0}, {1}… : les valeurs des champs)
    /// </summary>
    public class InstructionDeleteWithCondition : Instruction
    {
        private readonly string _Table;
        private readonly string _Condition;
        private readonly Field[] _Champs;

        public InstructionDeleteWithCondition(string Table, string Condition, params Field[] Champs)
        {
            _Table = Table;
            _Condition = Condition;
            _Champs = Champs;
        }

        internal override void Executer(DbCommand Commande)
        {
            // Example: Condition "no_a = {0} AND no_b = {1}" with two fields gives "DELETE FROM t
            // WHERE no_a = " followed by the first literal, then the second.
            Commande.CommandText = string.Format("DELETE FROM {0} WHERE ", _Table)
                + string.Format(_Condition, _Champs.Select(c => (object)StringSQL.Litteral(c.Value)).ToArray());
            Commande.Parameters.Clear();
            Commande.ExecuteNonQuery();
        }
    }
}
