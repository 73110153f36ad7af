using System.Collections.Generic;

namespace logger
{
    /// <summary>
    /// Journal d'un traitement tel qu'on le montre : ses lignes, ses erreurs et avertissements
    /// </summary>
    public class ULogInfo
    {
        public List<string> Lignes = new List<string>();
        public bool HasErrors;
        public bool HasWarning;
    }
}
