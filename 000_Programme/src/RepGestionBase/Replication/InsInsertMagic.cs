using System.Data.Common;
using System.Linq;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Insertion d'une ligne de Table (son numéro est l'un des champs, déjà tiré de la séquence de la table)
    /// </summary>
    public class InsInsertMagic : Instruction
    {
        protected readonly string _Table;
        protected readonly Field[] _Fields;

        public InsInsertMagic(string Table, params Field[] Fields)
        {
            _Table = Table;
            _Fields = Fields;
        }

        protected virtual string Sql()
        {
            return string.Format("INSERT INTO {0} ({1}) VALUES ({2})", _Table,
                string.Join(", ", _Fields.Select(f => f.Name)), string.Join(", ", _Fields.Select((f, i) => "@p" + i)));
        }

        internal override void Executer(DbCommand Commande)
        {
            Commande.CommandText = Sql();
            Commande.Parameters.Clear();
            for (int i = 0; i < _Fields.Length; i++)
                Parametre(Commande, "p" + i, _Fields[i].Value);
            Commande.ExecuteNonQuery();
        }
    }
}
