namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Composite C056 : Service ou collaborateur
    /// </summary>
    public class C056 : Composite
    {
        public string IdentificationDuDerviceOuDuDollaborateur = "";

        internal override string[] Composants()
        {
            return new string[] { IdentificationDuDerviceOuDuDollaborateur };
        }
    }
}
