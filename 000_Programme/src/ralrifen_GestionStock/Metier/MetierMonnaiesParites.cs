using System;
using RepGestionBase;

namespace ralrifen_GestionStock.Metier
{
    /// <summary>
    /// Une monnaie et sa parité (valeur d'une unité dans la monnaie de référence, table monnaies)
    /// </summary>
    public class MetierMonnaiesParites
    {
        public long No_Monnaies;
        public decimal Parite = 1m;

        public static MetierMonnaiesParites LoadFromMonnaies(ContexteMetier Contexte, long No_Monnaies)
        {
            object parite = Contexte.SQLReader(string.Format("SELECT parite FROM monnaies WHERE no_monnaies = {0}", No_Monnaies));
            return new MetierMonnaiesParites { No_Monnaies = No_Monnaies, Parite = parite == null ? 1m : Convert.ToDecimal(parite) };
        }

        /// <summary>
        /// Un montant de cette monnaie dans la monnaie Vers, arrondi à Decimales
        /// </summary>
        public decimal ToConvert(decimal Montant, MetierMonnaiesParites Vers, int Decimales)
        {
            return Math.Round(Montant * Parite / Vers.Parite, Decimales);
        }
    }
}
