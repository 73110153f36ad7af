/*
 * Updates the row whose key column, no_ followed by the table name, equals a number, with the new
 * values and the number bound as parameters.
 */
using System.Data.Common;
using System.Linq;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Mise à jour de colonnes de la ligne de Table dont la clé no_Table vaut No
    /// </summary>
    public class InsUpdateMagic : Instruction
    {
        private readonly string _Table;
        private readonly Field[] _Fields;
        private readonly string _No;

        public InsUpdateMagic(string Table, Field Field, string No)
        {
            _Table = Table;
            _Fields = new Field[] { Field };
            _No = No;
        }

        public InsUpdateMagic(string Table, Field[] Fields, long No)
        {
            _Table = Table;
            _Fields = Fields;
            // The long is stored as text so both constructors share one key form.
            _No = No.ToString();
        }

        internal override void Executer(DbCommand Commande)
        {
            // For table client and two fields this gives "UPDATE client SET a = @valeur0, b =
            // @valeur1 WHERE no_client::text = @no"; ::text lets the string key match.
            Commande.CommandText = string.Format("UPDATE {0} SET {1} WHERE no_{0}::text = @no", _Table, string.Join(", ", _Fields.Select((f, i) => f.Name + " = @valeur" + i)));
            Commande.Parameters.Clear();
            for (int i = 0; i < _Fields.Length; i++)
                Parametre(Commande, "valeur" + i, _Fields[i].Value);
            Parametre(Commande, "no", _No);
            Commande.ExecuteNonQuery();
        }
    }
}
