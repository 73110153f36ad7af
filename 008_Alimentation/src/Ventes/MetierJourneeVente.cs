using System;
using System.Data;
using System.Globalization;

namespace piu_Ventes
{
    /// <summary>
    /// Journée de vente d'une caisse (table entvte) : son magasin, sa date, son mode école
    /// </summary>
    public class MetierJourneeVente
    {
        private readonly long _NoMagasin;
        private readonly DateTime _DateVte;

        /// <summary>Mode école (formation) : les ventes ne comptent pas</summary>
        public bool? ModeEcole;

        /// <summary>Le magasin est un magasin extérieur (table magasin)</summary>
        public readonly bool Exterieur;

        public MetierJourneeVente(IDataRecord Ligne)
        {
            _NoMagasin = Convert.ToInt64(Ligne["no_magasin"]);
            _DateVte = Convert.ToDateTime(Ligne["date_vte"]);
            // A DBNull modeecole throws InvalidCastException, so ModeEcole is never null here.
            ModeEcole = Convert.ToBoolean(Ligne["modeecole"]);
            // Null when the left join found no magasin row, which reads as not exterior.
            Exterieur = Ligne["exterieur"] is bool e && e;
        }

        public DateTime GetEntVteDateVte() { return _DateVte; }

        public long GetEntVteNoMagasin() { return _NoMagasin; }

        /// <summary>
        /// Format des nombres et de la monnaie de la journée (euro, en français)
        /// </summary>
        public NumberFormatInfo GetNumberFormatInfo()
        {
            // Always fr-FR, whatever the current culture. The instance is cached and read-only.
            return CultureInfo.GetCultureInfo("fr-FR").NumberFormat;
        }
    }
}
