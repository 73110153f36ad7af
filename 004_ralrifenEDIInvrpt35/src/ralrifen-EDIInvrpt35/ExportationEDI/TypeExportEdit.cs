/*
 * Lists the EDI formats offered by the export task. ArgsExportEDI shows each Description text in
 * its format list through ReturnDescription and leaves API and FG out of that list; the chosen
 * value is saved in CronArgsExportEDI and passed to bMagasin.Check during validation.
 */
using System.ComponentModel;

namespace mellaNia.ExportationEDI
{
    /// <summary>
    /// Formats d'exportation EDI (EANCOM D96A) de la tâche « Exportation EDI »
    /// </summary>
    public enum TypeExportEdit
    {
        [Description("INVRPT 35 (stock à date)")]
        Invrpt_35,
        [Description("INVRPT 35 (stock actuel)")]
        Invrpt_35_Stock,
        [Description("INVRPT 35 VF Europe")]
        Invrpt_35VFEurope,
        [Description("INVRPT 35 Bestseller")]
        Invrpt_35Bestseller,
        [Description("INVRPT 35 Bestseller 2010")]
        Invrpt_35Bestseller2010,
        [Description("SLSRPT")]
        Slsrpt,
        [Description("SLSRPT Bestseller 2010")]
        Slsrpt_35Bestseller2010,
        [Description("SLSRPT Steetone")]
        Slsrpt_35Steetone,
        [Description("SLSRPT VF Europe")]
        SlsrptVFEurope,
        [Description("SLSRPT ZALTAZO")]
        SlsrptZALTAZO,
        [Description("RECADV ZALTAZO")]
        RecadvZALTAZO,
        [Description("SLSRPT Esprit")]
        SlsrptEsprit,
        [Description("INVRPT 35 Esprit")]
        Invrpt_35Esprit,
        [Description("API")]
        API,
        [Description("FG")]
        FG,
    }
}
