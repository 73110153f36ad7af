using System.Collections.Generic;
using System.Linq;

namespace mellaNia.NextGenEDI.Structure
{
    /// <summary>
    /// Élément simple d'un segment ou d'un composite, avec sa valeur dans le fichier
    /// </summary>
    public class Element : CodeUtilise, IBloque
    {
        /// <summary>Format du répertoire (an..35, n..15)</summary>
        public string Format = "";
        public string Valeur = "";
        /// <summary>Donnée exportable (faux pour un qualifiant, qui distingue les occurrences)</summary>
        public bool Donnee;
        internal Options _Options;

        /// <summary>
        /// Codes possibles de l'élément
        /// </summary>
        public IEnumerable<string> OptionDisponible()
        {
            return _Options == null ? Enumerable.Empty<string>() : _Options.DicElements.Keys;
        }

        public string GetKeyShort()
        {
            string Cle = Segment.GetKeyShort() + ":" + Position + ":" + Code;
            foreach (Infos q in Segment.Qualifiants)
                Cle += "|" + q.Code + "=" + q.Valeur;
            return Cle;
        }

        public string GetKeyLong()
        {
            return Segment.Parent == null ? GetKeyShort() : Segment.Parent.GetKeyLong() + "/" + GetKeyShort();
        }
    }
}
