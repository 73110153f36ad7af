using System.Data.Common;
using System.Linq;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Mise à jour des champs des lignes de Table choisies par Condition ({0}, {1}… : les champs de condition)
    /// </summary>
    public class InstructionUpdateWithCondition : Instruction
    {
        private readonly string _Table;
        private readonly Field[] _Fields;
        private readonly string _Condition;
        private readonly Field[] _Conditions;

        public InstructionUpdateWithCondition(string Table, Field[] Fields, string Condition, Field[] Conditions)
        {
            _Table = Table;
            _Fields = Fields;
            _Condition = Condition;
            _Conditions = Conditions;
        }

        internal override void Executer(DbCommand Commande)
        {
            Commande.CommandText = string.Format("UPDATE {0} SET {1} WHERE {2}", _Table,
                string.Join(", ", _Fields.Select((f, i) => string.Format("{0} = @v{1}", f.Name, i))),
                string.Format(_Condition, _Conditions.Select((f, i) => (object)("@c" + i)).ToArray()));
            Commande.Parameters.Clear();
            for (int i = 0; i < _Fields.Length; i++)
                Parametre(Commande, "v" + i, _Fields[i].Value);
            for (int i = 0; i < _Conditions.Length; i++)
                Parametre(Commande, "c" + i, _Conditions[i].Value);
            Commande.ExecuteNonQuery();
        }
    }
}
