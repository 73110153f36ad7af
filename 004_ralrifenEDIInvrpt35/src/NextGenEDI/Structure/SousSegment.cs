using System.Collections.Generic;

namespace mellaNia.NextGenEDI.Structure
{
    /// <summary>
    /// Élément composite d'un segment (C507…)
    /// </summary>
    public class SousSegment : CodeUtilise
    {
        public List<Element> Elements = new List<Element>();
    }
}
