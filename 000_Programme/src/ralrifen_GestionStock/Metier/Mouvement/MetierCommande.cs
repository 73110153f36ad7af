using System;
using System.Collections.Generic;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;

namespace ralrifen_GestionStock.Metier.Mouvement
{
    /// <summary>
    /// Commande fournisseur ou client (entcde) et ses lignes (detcde)
    /// </summary>
    public class MetierCommande
    {
        public long No_EntCde;
        public bool Nouvelle = true;
        public string Tag = "";
        public long? No_Magasin;
        public long? No_Fournisseur;
        public DateTime DateCde;
        public DateTime DateLiv;
        public decimal Coef_Pa = 1;
        public TypeCde TypeCde;
        public long? No_Monnaies;
        private readonly List<Field[]> _Lignes = new List<Field[]>();

        /// <summary>
        /// Nouvelle commande (numéro pris dans la séquence)
        /// </summary>
        public MetierCommande(ContexteMetier Contexte)
        {
            No_EntCde = MetierStock.Numero(Contexte, "entcde");
        }

        private MetierCommande() { }

        /// <summary>
        /// La commande non annulée de ce tag ; null s'il n'y en a pas
        /// </summary>
        public static MetierCommande LoadTag(ContexteMetier Contexte, string Tag)
        {
            object no = Contexte.SQLReader(string.Format("SELECT no_entcde FROM entcde WHERE NOT annulation AND lower(tag) = lower({0}) ORDER BY no_entcde DESC LIMIT 1", StringSQL.Litteral(Tag)));
            return no == null ? null : new MetierCommande { No_EntCde = Convert.ToInt64(no), Nouvelle = false, Tag = Tag };
        }

        public void AddLigne(long No_Article, int Qte, decimal PA, decimal PV)
        {
            _Lignes.Add(new[] { new Field("no_entcde", No_EntCde), new Field("no_article", No_Article), new Field("qt_cde", Qte), new Field("pa", PA), new Field("pv", PV) });
        }

        /// <summary>
        /// Quantité livrée de l'article sur la commande (réception sur commande)
        /// </summary>
        public void AddLivraison(long No_Article, int Qte, Instructions Instructions)
        {
            Instructions.Add(new InstSQL(string.Format("UPDATE detcde SET qt_liv = qt_liv + {0} WHERE no_detcde = (SELECT min(no_detcde) FROM detcde WHERE no_entcde = {1} AND no_article = {2})", Qte, No_EntCde, No_Article)));
        }

        /// <summary>
        /// L'en-tête d'une nouvelle commande puis ses lignes
        /// </summary>
        public void Instructions(Instructions Instructions)
        {
            if (Nouvelle)
                Instructions.Add(new InsInsertMagic("entcde", new Field("no_entcde", No_EntCde), new Field("tag", Tag), new Field("no_magasin", No_Magasin),
                    new Field("no_fournisseur", No_Fournisseur), new Field("date_cde", DateCde.Date), new Field("date_liv", DateLiv.Date), new Field("coef_pa", Coef_Pa),
                    new Field("typecde", (int)TypeCde), new Field("no_monnaies", No_Monnaies)));
            foreach (Field[] ligne in _Lignes)
                Instructions.Add(new InsInsertMagic("detcde", ligne));
        }
    }
}
