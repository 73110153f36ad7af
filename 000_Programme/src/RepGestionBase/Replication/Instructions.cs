using System.Collections.Generic;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Instructions envoyées ensemble au réplicateur (exécutées dans une transaction)
    /// </summary>
    public class Instructions : List<Instruction>
    {
    }
}
