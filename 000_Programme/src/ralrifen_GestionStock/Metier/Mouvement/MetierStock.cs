using System;
using System.Collections.Generic;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;

namespace ralrifen_GestionStock.Metier.Mouvement
{
    /// <summary>
    /// Articles d'un magasin désignés par leur gencod (code de type 1, table critcode) et variations de leur stock
    /// (article.stock) : l'article d'un magasin qui n'en a pas encore est créé
    /// </summary>
    public class MetierStock
    {
        private readonly ContexteMetier _Contexte;
        private readonly Dictionary<string, long> _Articles = new Dictionary<string, long>();
        private readonly Dictionary<long, int> _Variations = new Dictionary<long, int>();
        private readonly Instructions _Creations = new Instructions();

        public MetierStock(ContexteMetier Contexte)
        {
            _Contexte = Contexte;
        }

        /// <summary>
        /// Déclinaison et taille (no_critmod, no_libtaille) du gencod ; null s'il est inconnu
        /// </summary>
        public long[] RetourCode(string Ean)
        {
            long[] code = null;
            _Contexte.SQLReader(string.Format("SELECT cc.no_critmod, cc.no_libtaille FROM code AS c JOIN critcode AS cc ON(cc.no_code = c.no_code) WHERE c.code = {0} AND c.type = 1 LIMIT 1",
                StringSQL.Litteral(Ean.Trim())), d => code = new[] { Convert.ToInt64(d.DataReader.GetValue(0)), Convert.ToInt64(d.DataReader.GetValue(1)) });
            return code;
        }

        /// <summary>
        /// Numéro de l'article (déclinaison, taille) du magasin, créé s'il manque
        /// </summary>
        public long No_Article(long[] Code, long No_Magasin)
        {
            string cle = Code[0] + "-" + Code[1] + "-" + No_Magasin;
            long no;
            if (_Articles.TryGetValue(cle, out no))
                return no;
            object lu = _Contexte.SQLReader(string.Format("SELECT no_article FROM article WHERE no_critmod = {0} AND no_libtaille = {1} AND no_magasin = {2} LIMIT 1", Code[0], Code[1], No_Magasin));
            if (lu == null)
            {
                lu = Numero(_Contexte, "article");
                _Creations.Add(new InsInsertMagic("article", new Field("no_article", lu), new Field("no_critmod", Code[0]), new Field("no_libtaille", Code[1]), new Field("no_magasin", No_Magasin)));
            }
            no = Convert.ToInt64(lu);
            _Articles.Add(cle, no);
            return no;
        }

        /// <summary>
        /// Prochain numéro (no_Table) de la table
        /// </summary>
        internal static long Numero(ContexteMetier Contexte, string Table)
        {
            return Convert.ToInt64(Contexte.SQLReader(string.Format("SELECT nextval(pg_get_serial_sequence('{0}', 'no_{0}'))", Table)));
        }

        /// <summary>
        /// Ajoute Qte (négative : retire) au stock de l'article
        /// </summary>
        public void Mouvement(long No_Article, int Qte)
        {
            int v;
            _Variations.TryGetValue(No_Article, out v);
            _Variations[No_Article] = v + Qte;
        }

        /// <summary>
        /// Les articles créés puis les stocks modifiés
        /// </summary>
        public void Instructions(Instructions Instructions)
        {
            Instructions.AddRange(_Creations);
            foreach (KeyValuePair<long, int> v in _Variations)
                if (v.Value != 0)
                    Instructions.Add(new InstSQL(string.Format("UPDATE article SET stock = stock + {0} WHERE no_article = {1}", v.Value, v.Key)));
        }
    }
}
