namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Segment EDIFACT : son étiquette et ses éléments (texte ou composite)
    /// </summary>
    public abstract class WriteEDI
    {
        protected readonly UNA _UNA;
        private readonly string _Etiquette;

        protected WriteEDI(UNA UNA, string Etiquette)
        {
            _UNA = UNA;
            _Etiquette = Etiquette;
        }

        protected abstract object[] Elements();

        /// <summary>
        /// Le segment écrit avec les séparateurs de l'UNA, terminateur compris
        /// </summary>
        public string Segment()
        {
            return _UNA.Segment(_Etiquette, Elements());
        }
    }
}
