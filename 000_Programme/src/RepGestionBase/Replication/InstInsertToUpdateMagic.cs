/*
 * Upserts one row: fields named in Cles form the matching condition and the others are the values
 * to set. It first tries an UPDATE and, only if no row matched, runs an INSERT with every field.
 * Fields is public so callers can add fields before execution.
 */
using System.Data.Common;
using System.Linq;
using RepCommon;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Mise à jour de la ligne de Table dont les champs Cles ont ces valeurs, ou insertion si elle n'existe pas ;
    /// ses champs (Fields) peuvent être complétés avant l'envoi
    /// </summary>
    public class InstInsertToUpdateMagic : Instruction
    {
        private readonly string _Table;
        private readonly string[] _Cles;
        public readonly Fields Fields;

        public InstInsertToUpdateMagic(string Table, string[] Cles, params Field[] Champs)
        {
            _Table = Table;
            _Cles = Cles;
            Fields = new Fields(Champs);
        }

        internal override void Executer(DbCommand Commande)
        {
            string condition = string.Join(" AND ", Fields.Where(f => _Cles.Contains(f.Name)).Select(f => f.Name + " = " + StringSQL.Litteral(f.Value)));
            Field[] valeurs = Fields.Where(f => !_Cles.Contains(f.Name)).ToArray();
            Commande.Parameters.Clear();
            // With only key fields there is nothing to set, so a count of matching rows stands in
            // for the update; otherwise the WITH query returns how many rows the UPDATE touched.
            Commande.CommandText = valeurs.Length == 0
                ? string.Format("SELECT count(*) FROM {0} WHERE {1}", _Table, condition)
                : string.Format("WITH m AS (UPDATE {0} SET {1} WHERE {2} RETURNING 1) SELECT count(*) FROM m", _Table,
                    string.Join(", ", valeurs.Select(f => f.Name + " = " + StringSQL.Litteral(f.Value))), condition);
            // A count above 0 ends the work; 0 falls through to the insert on the same command.
            if (System.Convert.ToInt64(Commande.ExecuteScalar()) > 0)
                return;
            Commande.CommandText = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", _Table, string.Join(", ", Fields.Select(f => f.Name)),
                string.Join(", ", Fields.Select(f => StringSQL.Litteral(f.Value))));
            Commande.ExecuteNonQuery();
        }
    }
}
