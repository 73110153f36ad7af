using System.Collections.Generic;

namespace mellaNia.NextGenEDI.Structure
{
    /// <summary>
    /// Bloc de segments (groupe SGn ou message) tel que trouvé dans le fichier : une occurrence par objet
    /// </summary>
    public class BloqueSegment : IBloque
    {
        #region Propriétés
        /// <summary>Code du bloc (SG25) ou du message (ORDERS)</summary>
        public string Code = "";
        /// <summary>Statut du répertoire : M (obligatoire) ou C (conditionnel)</summary>
        public string Type = "C";
        /// <summary>Nombre d'occurrences trouvées à cette place</summary>
        public int Cpt;
        /// <summary>Nombre de répétitions permises</summary>
        public int CptMax;
        public bool Erreur;
        public string MessageErreur = "";
        /// <summary>Segments et blocs contenus, dans l'ordre du fichier</summary>
        public List<BloqueSegment> Segments = new List<BloqueSegment>();
        /// <summary>Bloc qui contient celui-ci (null au premier niveau)</summary>
        public BloqueSegment Parent;
        #endregion

        #region Clés
        public virtual string GetKeyShort()
        {
            return Code;
        }

        public virtual string GetKeyLong()
        {
            return Parent == null ? Code : Parent.GetKeyLong() + "/" + Code;
        }
        #endregion
    }
}
