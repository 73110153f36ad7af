using System.Collections.Generic;
using RepCommon;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Table de la base et ses colonnes
    /// </summary>
    public class InfoTable
    {
        public class DescriptionChamps : Dictionary<string, DescriptionChamp>
        {
            /// <summary>
            /// La colonne (null si la table ne l'a pas)
            /// </summary>
            public DescriptionChamp ReturnObject(string Nom)
            {
                DescriptionChamp d;
                return TryGetValue(Nom.ToLower(), out d) ? d : null;
            }
        }

        public readonly string Nom;
        public readonly DescriptionChamps Champs = new DescriptionChamps();

        public InfoTable(string Nom)
        {
            this.Nom = Nom;
        }
    }
}
