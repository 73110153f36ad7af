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

        /// <summary>
        /// Le champ de ce nom (null s'il n'y est pas)
        /// </summary>
        public Field ReturnObject(string Nom)
        {
            return Find(f => f.Name == Nom);
        }
    }
}
