/*
 * Runs an UPDATE that sets each field of Champs on the rows matching a caller-written condition,
 * whose {0}, {1}… placeholders take the literal values of ChampsCondition in order.
 */
using System.Data.Common;
using System.Linq;
using RepCommon;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Mise à jour des colonnes Champs des lignes de Table qui vérifient Condition ({0}, {1}… : les valeurs de
    /// ChampsCondition)
    /// </summary>
    public class InsUpdateConditionMagic : Instruction
    {
        private readonly string _Table;
        private readonly Field[] _Champs;
        private readonly string _Condition;
        private readonly Field[] _ChampsCondition;

        public InsUpdateConditionMagic(string Table, Field[] Champs, string Condition, Field[] ChampsCondition)
        {
            _Table = Table;
            _Champs = Champs;
            _Condition = Condition;
            _ChampsCondition = ChampsCondition;
        }

        internal override void Executer(DbCommand Commande)
        {
            // Example: Condition "no_client = {0}" with one condition field of value 12 gives
            // "UPDATE t SET … WHERE no_client = " followed by the literal text of 12.
            Commande.CommandText = string.Format("UPDATE {0} SET {1} WHERE ", _Table, string.Join(", ", _Champs.Select(c => c.Name + " = " + StringSQL.Litteral(c.Value))))
                + string.Format(_Condition, _ChampsCondition.Select(c => (object)StringSQL.Litteral(c.Value)).ToArray());
            Commande.Parameters.Clear();
            Commande.ExecuteNonQuery();
        }
    }
}
