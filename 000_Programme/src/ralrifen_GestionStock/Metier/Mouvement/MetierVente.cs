using System;
using RepGestionBase;
using RepGestionBase.Replication;

namespace ralrifen_GestionStock.Metier.Mouvement
{
    /// <summary>
    /// Ventes d'un magasin à une date (entvte) : une ligne (ligvte) et son détail (detvte) par article vendu ; le stock des
    /// articles vendus baisse sauf si les ventes ne le modifient pas
    /// </summary>
    public class MetierVente
    {
        public readonly long No_EntVte;
        public long No_Magasin;
        public DateTime Date;
        public long? No_Vendeur;
        private readonly ContexteMetier _Contexte;
        private readonly Instructions _Lignes = new Instructions();

        public MetierVente(ContexteMetier Contexte)
        {
            _Contexte = Contexte;
            No_EntVte = MetierStock.Numero(Contexte, "entvte");
        }

        /// <summary>
        /// Vente de Qte (négative : retour) de l'article au prix unitaire PV, avec la remise Remise (montant)
        /// </summary>
        public void AddLigne(MetierStock Stock, long No_Article, long No_CritMod, int Qte, decimal PV, decimal Remise, bool ModifStock)
        {
            long no_ligvte = MetierStock.Numero(_Contexte, "ligvte");
            _Lignes.Add(new InsInsertMagic("ligvte", new Field("no_ligvte", no_ligvte), new Field("no_entvte", No_EntVte)));
            _Lignes.Add(new InsInsertMagic("detvte", new Field("no_ligvte", no_ligvte), new Field("no_article", No_Article), new Field("no_critmod", No_CritMod),
                new Field("date_vte", Date.Date), new Field("qt_vte", Qte), new Field("pv", PV), new Field("remise", Remise), new Field("pvt", PV * Qte - Remise)));
            if (ModifStock)
                Stock.Mouvement(No_Article, -Qte);
        }

        public void Instructions(Instructions Instructions)
        {
            Instructions.Add(new InsInsertMagic("entvte", new Field("no_entvte", No_EntVte), new Field("no_magasin", No_Magasin), new Field("date_vte", Date.Date),
                new Field("cloture", true), new Field("no_vendeur", No_Vendeur)));
            Instructions.AddRange(_Lignes);
        }
    }
}
