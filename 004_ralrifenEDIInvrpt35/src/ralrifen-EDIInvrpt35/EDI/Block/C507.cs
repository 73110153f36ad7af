/*
 * Date, time or period composite for DTM; ExportateurEDI.NouveauDTM fills the qualifier and value
 * and sets the format qualifier to 102.
 */
namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Composite C507 : Date, heure ou période
    /// </summary>
    public class C507 : Composite
    {
        public string QualifiantDeLaDateOuHeureOuPeriode = "";
        public string DateOuHeureOuPeriode = "";
        public string QualifiantDuFormatDeLaDateOuHeureOuPeriode = "";

        internal override string[] Composants()
        {
            return new string[] { QualifiantDeLaDateOuHeureOuPeriode, DateOuHeureOuPeriode, QualifiantDuFormatDeLaDateOuHeureOuPeriode };
        }
    }
}
