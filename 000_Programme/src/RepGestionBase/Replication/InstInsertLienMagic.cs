using System.Linq;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Insertion d'une ligne de liaison de Table, sauf si la même liaison existe déjà
    /// </summary>
    public class InstInsertLienMagic : InsInsertMagic
    {
        public InstInsertLienMagic(string Table, Field[] Fields, bool Unique) : base(Table, Fields)
        {
        }

        protected override string Sql()
        {
            return string.Format("INSERT INTO {0} ({1}) SELECT {2} WHERE NOT EXISTS (SELECT 1 FROM {0} WHERE {3})", _Table,
                string.Join(", ", _Fields.Select(f => f.Name)), string.Join(", ", _Fields.Select((f, i) => "@p" + i)),
                string.Join(" AND ", _Fields.Select((f, i) => string.Format("{0} IS NOT DISTINCT FROM @p{1}", f.Name, i))));
        }
    }
}
