namespace mellaNia.NextGenEDI.Structure
{
    /// <summary>
    /// Donnée d'un segment : sous-segment (composite) ou élément
    /// </summary>
    public abstract class CodeUtilise
    {
        /// <summary>Code du répertoire (C507, 2380…)</summary>
        public string Code = "";
        /// <summary>Statut : M ou C</summary>
        public string Type = "C";
        /// <summary>Position dans le segment (3) ou dans le composite (3.1)</summary>
        public string Position = "";
        public Segment Segment;
    }
}
