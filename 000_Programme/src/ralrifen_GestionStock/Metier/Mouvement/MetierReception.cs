/*
 * Builds a validated supplier receipt for the replicator. The constructor reserves the receipt
 * number. Each AddLigne call reserves a line number, queues the line and detail inserts, and adds
 * the quantity to the shared MetierStock. MetierStock only writes that stock change through its
 * own Instructions method. Instructions puts the header ahead of the queued lines.
 */
using System;
using RepGestionBase;
using RepGestionBase.Replication;

namespace ralrifen_GestionStock.Metier.Mouvement
{
    /// <summary>
    /// Réception fournisseur validée (entmvt, maj = 2), sur commande ou non, ses lignes (ligmvt/detmvt) ; le stock des
    /// articles reçus augmente
    /// </summary>
    public class MetierReception
    {
        public readonly long No_EntMvt;
        public long? No_EntCde;
        public long No_Magasin;
        public long? No_Fournisseur;
        public DateTime Date;
        public decimal Coef_Pa = 1;
        public decimal Frais;
        public long? No_Monnaies;
        private readonly ContexteMetier _Contexte;
        private readonly Instructions _Lignes = new Instructions();
        private int _CodeLigne;

        public MetierReception(ContexteMetier Contexte)
        {
            _Contexte = Contexte;
            No_EntMvt = MetierStock.Numero(Contexte, "entmvt");
        }

        /// <summary>
        /// Ligne reçue : Qte de l'article au prix d'achat PA
        /// </summary>
        public void AddLigne(MetierStock Stock, long No_Article, int Qte, decimal PA)
        {
            long no_ligmvt = MetierStock.Numero(_Contexte, "ligmvt");
            // The pre-increment numbers code_ligne 1, 2, 3 and so on, in call order.
            _Lignes.Add(new InsInsertMagic("ligmvt", new Field("no_ligmvt", no_ligmvt), new Field("no_entmvt", No_EntMvt), new Field("code_ligne", ++_CodeLigne)));
            _Lignes.Add(new InsInsertMagic("detmvt", new Field("no_ligmvt", no_ligmvt), new Field("no_article", No_Article), new Field("qt_liv", Qte), new Field("pa", PA)));
            // A positive quantity raises stock, and a negative one lowers it.
            Stock.Mouvement(No_Article, Qte);
        }

        public void Instructions(Instructions Instructions)
        {
            // The header is written with maj set to 2 and the date reduced to its day part. It
            // goes first so its lines follow their parent.
            Instructions.Add(new InsInsertMagic("entmvt", new Field("no_entmvt", No_EntMvt), new Field("no_entcde", No_EntCde), new Field("no_magasin", No_Magasin),
                new Field("no_fournisseur", No_Fournisseur), new Field("date_ent", Date.Date), new Field("maj", 2), new Field("coef_pa", Coef_Pa), new Field("frais", Frais),
                new Field("no_monnaies", No_Monnaies)));
            Instructions.AddRange(_Lignes);
        }
    }
}
