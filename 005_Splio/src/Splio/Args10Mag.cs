/*
 * Settings control that edits a full-resync date and a store list. ArgsSplioBase loads the XML
 * into _Options and calls Afficher to fill both inputs; on save it calls Lire, then serializes
 * _Options.
 */
using AvControl;
using lansaVex;

namespace Splio
{
    /// <summary>
    /// Paramétrage de la tâche « Magasin des 10 derniers achats » : synchronisation totale, magasins
    /// </summary>
    public class Args10Mag : ArgsSplioBase<CronArgs10Mag>
    {
        private readonly DateSynchroTotale vSynchroTotal = new DateSynchroTotale();
        private readonly AvMultiMag vMagasins = new AvMultiMag { Width = 300, Height = 150 };

        public Args10Mag()
        {
            Ajouter("Synchronisation totale", vSynchroTotal, "Magasins", vMagasins);
        }

        protected override void Afficher()
        {
            vSynchroTotal.Date = _Options.SynchroTotal;
            vMagasins.IncludeListMags(_Options.Magasins);
        }

        protected override void Lire()
        {
            _Options.SynchroTotal = vSynchroTotal.Date;
            _Options.Magasins = vMagasins.GetListMags();
        }
    }
}
