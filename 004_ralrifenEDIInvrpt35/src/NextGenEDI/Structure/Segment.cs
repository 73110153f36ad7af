using System.Collections.Generic;

namespace mellaNia.NextGenEDI.Structure
{
    /// <summary>
    /// Segment EDIFACT (DTM, LIN…) : une occurrence du fichier, ou sa place vide du répertoire
    /// </summary>
    public class Segment : BloqueSegment
    {
        /// <summary>Numéro du segment dans le répertoire du message (0 : segment de service hors message)</summary>
        public int OrdreEDI;
        /// <summary>Le segment est présent dans le fichier</summary>
        public bool FileExist;
        /// <summary>Sous-segments (éléments composites) et éléments simples</summary>
        public List<CodeUtilise> SousSegments = new List<CodeUtilise>();
        /// <summary>Valeurs des qualifiants de l'occurrence (DTM 2005=137…)</summary>
        public List<Infos> Qualifiants = new List<Infos>();

        public override string GetKeyShort()
        {
            return Code + OrdreEDI;
        }

        public override string GetKeyLong()
        {
            return Parent == null ? GetKeyShort() : Parent.GetKeyLong() + "/" + GetKeyShort();
        }
    }
}
