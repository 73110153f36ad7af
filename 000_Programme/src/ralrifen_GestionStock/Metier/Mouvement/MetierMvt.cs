using System;
using System.ComponentModel;
using RepGestionBase;
using RepGestionBase.Replication;

namespace ralrifen_GestionStock.Metier.Mouvement
{
    /// <summary>
    /// Mouvement de stock entre magasins (mvtmagasin, ses lignes mvtlig/mvtdet) : chaque détail porte son sens,
    /// t_sens = 1 pour une sortie du magasin de l'article, -1 pour une entrée (le stock d'avant le mouvement est le stock
    /// plus qt_mvt × t_sens, comme le relisent les exportations)
    /// </summary>
    public class MetierMvt
    {
        /// <summary>
        /// Type de mouvement
        /// </summary>
        public enum TypeUniversalMvt
        {
            [Description("Déplacement de stock")] MoveFilesStock,
            [Description("Inventaire")] Inventaire,
            [Description("Inventaire (prix d'origine)")] Inventaire_PrixOrigine,
            [Description("Mutation")] MutationPlus,
            [Description("Mutation (prix d'origine)")] MutationPlus_PrixOrigine,
            [Description("Mutation avec changement de condition")] MutationPlusChangementCondition,
            [Description("Mutation avec changement de condition (prix d'origine)")] MutationPlusChangementCondition_PrixOrigine,
            [Description("Porté")] Porte,
            [Description("Transfert réel sur commande")] TRANSFERT_REEL_COMMANDE,
            [Description("Transfert réel sur commande web")] TRANSFERT_REEL_COMMANDE_WEB,
            [Description("Transfert réel : sortie")] TRANSFERT_REEL_SORTI,
            [Description("Transfert réel : sortie web")] TRANSFERT_REEL_SORTI_WEB,
            [Description("Transfert réel : entrée")] TRANSFERT_REEL_ENTREE,
            [Description("Transfert réel : entrée web")] TRANSFERT_REEL_ENTREE_WEB,
            [Description("Transfert réel : entrée et sortie")] TRANSFERT_REEL_ENTREE_ET_SORTI,
        }

        public readonly long No_MvtMagasin;
        public long? No_MagasinE;
        public long? No_MagasinR;
        public DateTime DateValeur;
        public TypeUniversalMvt Type;
        public decimal Coef_Pa = 1;
        private readonly ContexteMetier _Contexte;
        private readonly Instructions _Lignes = new Instructions();

        public MetierMvt(ContexteMetier Contexte)
        {
            _Contexte = Contexte;
            No_MvtMagasin = MetierStock.Numero(Contexte, "mvtmagasin");
        }

        /// <summary>
        /// Ligne : Qte de l'article sortie (Sens = 1) ou entrée (Sens = -1) de son magasin, au prix d'achat PA
        /// </summary>
        public void AddLigne(MetierStock Stock, long No_Article, int Qte, int Sens, decimal PA)
        {
            long no_mvtlig = MetierStock.Numero(_Contexte, "mvtlig");
            _Lignes.Add(new InsInsertMagic("mvtlig", new Field("no_mvtlig", no_mvtlig), new Field("no_mvtmagasin", No_MvtMagasin)));
            _Lignes.Add(new InsInsertMagic("mvtdet", new Field("no_mvtlig", no_mvtlig), new Field("no_article", No_Article), new Field("qt_mvt", Qte), new Field("t_sens", Sens), new Field("pa", PA)));
            Stock.Mouvement(No_Article, -Sens * Qte);
        }

        public void Instructions(Instructions Instructions)
        {
            Instructions.Add(new InsInsertMagic("mvtmagasin", new Field("no_mvtmagasin", No_MvtMagasin), new Field("datevaleur", DateValeur.Date), new Field("no_magasin_e", No_MagasinE),
                new Field("no_magasin_r", No_MagasinR), new Field("typemvt", (int)Type), new Field("coef_pa", Coef_Pa)));
            Instructions.AddRange(_Lignes);
        }
    }
}
