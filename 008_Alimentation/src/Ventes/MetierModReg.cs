using System;
using System.Data;

namespace piu_Ventes
{
    /// <summary>
    /// Règlement d'une vente (table modreg) : son montant et le refus qu'a rendu le terminal de paiement
    /// </summary>
    public class MetierModReg
    {
        public readonly decimal Rg;
        private readonly string _Erreur;

        public MetierModReg(IDataRecord Ligne)
        {
            Rg = Convert.ToDecimal(Ligne["rg"]);
            // A DBNull erreur becomes an empty string, which stands for an accepted payment.
            _Erreur = Convert.ToString(Ligne["erreur"]);
        }

        /// <summary>
        /// Texte de l'erreur du règlement, vide s'il est accepté
        /// </summary>
        public string TextErreurReglement() { return _Erreur; }
    }
}
