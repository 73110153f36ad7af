using System.Collections.Generic;
using System.Data.Common;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Instructions envoyées ensemble au réplicateur (exécutées dans une transaction)
    /// </summary>
    public class Instructions : List<Instruction>
    {
        /// <summary>
        /// Ajoute les instructions d'un autre envoi
        /// </summary>
        public void Add(Instructions Autres)
        {
            AddRange(Autres);
        }

        /// <summary>
        /// Exécute les instructions dans une transaction sur la connexion ; rend les numéros des lignes créées
        /// </summary>
        internal NoReturns Executer(DbConnection Connexion)
        {
            NoReturns nos = new NoReturns();
            using (DbTransaction t = Connexion.BeginTransaction())
            using (DbCommand cmd = Connexion.CreateCommand())
            {
                cmd.Transaction = t;
                foreach (Instruction i in this)
                {
                    i.Executer(cmd);
                    if (i is InstructionInsert insert)
                        nos.Nos.Add(new NoReturns.NoReturn { Table = insert.Table, No_Interne = insert.No_Interne });
                }
                t.Commit();
            }
            return nos;
        }
    }
}
