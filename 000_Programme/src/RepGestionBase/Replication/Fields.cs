using System.Collections.Generic;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Colonnes et valeurs d'une instruction
    /// </summary>
    public class Fields : List<Field>
    {
        public Fields() { }

        public Fields(IEnumerable<Field> Champs) : base(Champs) { }
    }
}
