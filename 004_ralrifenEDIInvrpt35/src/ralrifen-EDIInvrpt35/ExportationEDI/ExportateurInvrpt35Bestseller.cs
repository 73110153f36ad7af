using System;

namespace mellaNia.ExportationEDI
{
    /// <summary> Standard D96A État des stocks (INVRPT 35) </summary>
    /// <remarks> Bestseller : jeu de caractères UNOC avec en-tête UNA, stock actuel, fichier INV_ </remarks>
    class ExportateurInvrpt35Bestseller : ExportateurInvrpt35_stock
    {
        public ExportateurInvrpt35Bestseller(ParamExportEdi ParamExportEdi, DateTime? DateTache)
            : base(ParamExportEdi, DateTache)
        {
            EvUNB += new EventHandler<UNBEventArgs>(ExportateurInvrpt_EvUNB);
        }

        private void ExportateurInvrpt_EvUNB(object sender, UNBEventArgs e)
        {
            e.UNB.UNA.ForceWrite();
            e.UNB.IdentifiantDeSyntaxe = "UNOC";
        }

        public override string NameFile(params object[] infos)
        {
            return string.Format("INV_{0:ddMMyyyy}{0:HHmmss}_{1}.edi", DateTime.UtcNow, _ParamExportEdi.CronArgsExportEDI.IdentificationDeLEmetteur);
        }
    }
}
