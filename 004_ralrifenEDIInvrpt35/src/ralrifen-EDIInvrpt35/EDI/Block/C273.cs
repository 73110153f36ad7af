namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Composite C273 : Description de l'article
    /// </summary>
    public class C273 : Composite
    {
        public string ItemDecritpion = "";

        internal override string[] Composants()
        {
            return new string[] { "", "", "", ItemDecritpion };
        }
    }
}
