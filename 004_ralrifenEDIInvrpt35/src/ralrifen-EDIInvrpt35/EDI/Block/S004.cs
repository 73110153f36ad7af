namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Composite S004 : Date et heure de préparation
    /// </summary>
    public class S004 : Composite
    {
        public string DateDePreparation = "";
        public string HeureDePreparation = "";

        internal override string[] Composants()
        {
            return new string[] { DateDePreparation, HeureDePreparation };
        }
    }
}
