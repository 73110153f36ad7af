using System.Collections.Generic;
using TemplateObjet;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Numéros des lignes créées par un envoi au réplicateur, par table
    /// </summary>
    public class NoReturns : SerializableXml<NoReturns>
    {
        public class NoReturn
        {
            public string Table;
            public string No_Interne;
        }

        public List<NoReturn> Nos = new List<NoReturn>();

        /// <summary>
        /// Numéro de la dernière ligne créée dans Table ("" sans création)
        /// </summary>
        public string ReturnNo_Interne(string Table)
        {
            for (int i = Nos.Count - 1; i >= 0; i--)
                if (Nos[i].Table == Table)
                    return Nos[i].No_Interne;
            return "";
        }
    }
}
