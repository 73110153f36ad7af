using System;
using RepCommon;
using RepGestionBase;

namespace ralrifen_GestionStock.Metier
{
    /// <summary>
    /// Grille de colisage (table colisgrille)
    /// </summary>
    public class MetierColis
    {
        private long? _No_ColisGrille;

        /// <summary>
        /// La grille de colisage de ce libellé (sans numéro si aucune ne le porte ou sans libellé)
        /// </summary>
        public static MetierColis LoadFromColisGrilleLibelle(ContexteMetier Contexte, string Libelle)
        {
            if (string.IsNullOrWhiteSpace(Libelle))
                return new MetierColis();
            object no = Contexte.SQLReader(string.Format("SELECT no_colisgrille FROM colisgrille WHERE lower(libelle) = lower('{0}') ORDER BY no_colisgrille LIMIT 1", StringSQL.AddSlash(Libelle.Trim())));
            return new MetierColis { _No_ColisGrille = no == null ? (long?)null : Convert.ToInt64(no) };
        }

        public long? GetColisGrilleNoColisGrille() { return _No_ColisGrille; }
    }
}
