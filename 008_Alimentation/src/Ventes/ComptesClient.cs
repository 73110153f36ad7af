using System.Collections.Generic;
using System.Linq;

namespace piu_Ventes
{
    /// <summary>
    /// Comptes en cours d'un membre (table compteclient) : crédits et chèques différés, avec leur reste dû
    /// </summary>
    public class ComptesClient : List<ComptesClient.Compte>
    {
        public const int Credit = 0;
        public const int ChequeDiffere = 1;

        public class Compte
        {
            public int Type;
            public decimal Restant;
        }

        /// <summary>
        /// Both totals add Restant over every account of the type, including zero or negative ones.
        /// NBChequeDif counts only deferred cheques with Restant &gt; 0: cheques of 50 and 0 give a
        /// total of 50 and a count of 1.
        /// </summary>
        public decimal TotalCredit { get { return this.Where(c => c.Type == Credit).Sum(c => c.Restant); } }

        public decimal TotalCheDifRestant { get { return this.Where(c => c.Type == ChequeDiffere).Sum(c => c.Restant); } }

        public int NBChequeDif { get { return this.Count(c => c.Type == ChequeDiffere && c.Restant > 0); } }
    }
}
