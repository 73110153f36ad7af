using System.Collections.Generic;

namespace mellaNia.NextGenEDI.Structure
{
    /// <summary>
    /// Aide du répertoire : code, nom et description
    /// </summary>
    public class Aide
    {
        public string Code = "";
        public string Nom = "";
        public string Description = "";
    }

    public class AideBloqueSegment : Aide { }
    public class AideSegment : Aide { }
    public class AideSousSegment : Aide { }
    public class AideElement : Aide { }

    /// <summary>
    /// Liste des codes d'un élément codé (qualifiants, unités…)
    /// </summary>
    public class Options : Aide
    {
        public Dictionary<string, AideElement> DicElements = new Dictionary<string, AideElement>();
    }
}
