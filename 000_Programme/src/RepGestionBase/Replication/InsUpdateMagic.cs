using System.Data.Common;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Mise à jour d'une colonne de la ligne de Table dont la clé no_Table vaut No
    /// </summary>
    public class InsUpdateMagic : Instruction
    {
        private readonly string _Table;
        private readonly Field _Field;
        private readonly string _No;

        public InsUpdateMagic(string Table, Field Field, string No)
        {
            _Table = Table;
            _Field = Field;
            _No = No;
        }

        internal override void Executer(DbCommand Commande)
        {
            Commande.CommandText = string.Format("UPDATE {0} SET {1} = @valeur WHERE no_{0}::text = @no", _Table, _Field.Name);
            Commande.Parameters.Clear();
            Parametre(Commande, "valeur", _Field.Value);
            Parametre(Commande, "no", _No);
            Commande.ExecuteNonQuery();
        }
    }
}
