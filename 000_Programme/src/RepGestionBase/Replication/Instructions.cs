using System.Collections.Generic;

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
    }
}
