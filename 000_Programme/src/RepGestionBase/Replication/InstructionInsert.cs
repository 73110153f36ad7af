using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using RepCommon;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Création d'une ligne de Table ; son numéro no_Table est gardé après l'exécution
    /// </summary>
    public class InstructionInsert : Instruction
    {
        public readonly string Table;
        private readonly Fields _Fields;

        /// <summary>
        /// Numéro de la ligne créée
        /// </summary>
        public string No_Interne;

        public InstructionInsert(string Table, IEnumerable<Field> Fields)
        {
            this.Table = Table;
            _Fields = new Fields(Fields);
        }

        internal override void Executer(DbCommand Commande)
        {
            Commande.Parameters.Clear();
            Commande.CommandText = string.Format("INSERT INTO {0} ({1}) VALUES ({2}) RETURNING no_{0}", Table,
                string.Join(", ", _Fields.Select(f => f.Name)), string.Join(", ", _Fields.Select(f => StringSQL.Litteral(f.Value))));
            No_Interne = System.Convert.ToString(Commande.ExecuteScalar());
        }
    }
}
