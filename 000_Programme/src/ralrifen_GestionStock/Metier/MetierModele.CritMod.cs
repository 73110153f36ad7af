/*
 * A declension of a model wraps one critmod row and its article rows, one per store and size.
 * Level labels are held aside until the save. Setters write straight into the row, and AddArticle
 * loads or creates the article for a store and size pair. At the model's save, Instructions
 * numbers the row, turns level labels into numbers (creating missing levels), passes the row to
 * the model, then adds the article instructions carrying the critmod number.
 */
using System;
using System.Collections.Generic;
using RepCommon;
using static RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;

namespace ralrifen_GestionStock.Metier
{
    public partial class MetierModele
    {
        /// <summary>
        /// Une déclinaison du modèle (table critmod : niveaux 1 à 4, collection, saison…) et ses articles
        /// </summary>
        public class CritMod
        {
            private readonly MetierModele _Modele;
            internal readonly TClassTable Ligne;
            /// <summary>
            /// Indexed by level number 1 to 4, so slot 0 is unused. A label stays here until
            /// Instructions resolves it.
            /// </summary>
            private readonly string[] _LibellesNiveau = new string[5];
            /// <summary>
            /// Keyed as "store-size", for example "3-27" for store 3 and size 27, so repeated
            /// AddArticle calls for the same pair update one row.
            /// </summary>
            private readonly Dictionary<string, TClassTable> _Articles = new Dictionary<string, TClassTable>();

            internal CritMod(MetierModele Modele, TClassTable Ligne)
            {
                _Modele = Modele;
                this.Ligne = Ligne;
            }

            public long? No_CritMod { get { return Ligne.No; } }
            public string Zonage { get { return Convert.ToString(Ligne["zonage"]) ?? ""; } }
            /// <summary>
            /// A missing pm value reads as false.
            /// </summary>
            public bool Pm { get { return Ligne["pm"] != null && Convert.ToBoolean(Ligne["pm"]); } }

            /// <summary>
            /// coderef de la déclinaison (null : inchangé)
            /// </summary>
            public int? CodeRef
            {
                get { return Ligne["coderef"] == null ? (int?)null : Convert.ToInt32(Ligne["coderef"]); }
                // Setting null leaves the stored coderef unchanged.
                set { if (value.HasValue) Ligne["coderef"] = value; }
            }

            public void SetZonage(string Zonage) { Ligne["zonage"] = Zonage ?? ""; }
            public void SetLibelle(string Libelle) { Ligne["libelle"] = Libelle ?? ""; }
            public void SetTag(string Tag) { Ligne["tag"] = Tag ?? ""; }
            /// <summary>
            /// With no number given, the row gets the Aucun reference line; the label is not
            /// stored.
            /// </summary>
            public void SetCollection(long? No, string Libelle) { Ligne["no_collection"] = No ?? Aucun; }
            public void SetSaison(long? No, string Libelle) { Ligne["no_saison"] = No ?? Aucun; }
            public void SetPrixDif(bool Pm) { Ligne["pm"] = Pm; }
            public void SetVrac(bool Vrac) { Ligne["vrac"] = Vrac; }
            public void SetPropriete(byte Numero, string Valeur) { Ligne["propriete" + Numero] = Valeur; }
            public void SetNoColisGrille(long? No) { Ligne["no_colisgrille"] = No; }
            public void SetNoSequencePhoto(long? No) { Ligne["no_sequencephoto"] = No; }

            /// <summary>
            /// Niveau Numero (1 à 4) : le numéro donné, sinon celui du libellé (créé s'il n'existe pas), sinon « aucun »
            /// </summary>
            public void SetNiveau(int Numero, long? No, string Libelle)
            {
                // A label kept in _LibellesNiveau is resolved at save and overrides any number
                // written to the row for that level. For example, SetNiveau(2, 5, null) followed
                // by SetNiveau(2, null, "X") saves the number of level X.
                if (No.HasValue)
                    Ligne["no_niveau" + Numero] = No;
                else if (!string.IsNullOrWhiteSpace(Libelle))
                    _LibellesNiveau[Numero] = Libelle.Trim();
                else
                    Ligne["no_niveau" + Numero] = Aucun;
            }

            /// <summary>
            /// L'article du magasin et de la taille, créé ou mis à jour avec ses prix (achat catalogue, achat réel,
            /// vente TTC, vente HT) ; rendu pour compléter ses autres champs
            /// </summary>
            public TClassTable AddArticle(ContexteMetier Contexte, long No_Magasin, long No_LibTaille, decimal? Pa_hc, decimal? Pa, decimal? Pv, decimal? PvHT)
            {
                string cle = No_Magasin + "-" + No_LibTaille;
                TClassTable article;
                if (!_Articles.TryGetValue(cle, out article))
                {
                    // A new declension has no number yet, so its articles are created without a
                    // lookup.
                    if (No_CritMod.HasValue)
                        Contexte.SQLReader(string.Format("SELECT * FROM article WHERE no_critmod = {0} AND no_libtaille = {1} AND no_magasin = {2}", No_CritMod, No_LibTaille, No_Magasin),
                            delegate (SQLReaderResult d) { article = TClassTable.Remplir(d, "article", "no_article"); });
                    if (article == null)
                    {
                        article = TClassTable.Creer(Contexte, "article", "no_article");
                        article["no_magasin"] = No_Magasin;
                        article["no_libtaille"] = No_LibTaille;
                        // pamp is set only when the article is created, from the purchase price.
                        // The prices below are overwritten on every call, with null becoming 0.
                        article["pamp"] = Pa ?? 0m;
                    }
                    _Articles.Add(cle, article);
                }
                article["pa_hc"] = Pa_hc ?? 0m;
                article["pa"] = Pa ?? 0m;
                article["pva"] = Pv ?? 0m;
                article["pvaht"] = PvHT ?? 0m;
                return article;
            }

            /// <summary>
            /// Les instructions de la déclinaison (numéro tiré si elle est nouvelle, niveaux donnés par libellé
            /// trouvés ou créés) puis de ses articles
            /// </summary>
            internal void Instructions(ContexteMetier Contexte, Instructions Instructions, long No_Modele, bool NonModification)
            {
                bool nouveau = Ligne.Nouveau;
                // A new declension is numbered from the sequence here, so its articles can carry
                // no_critmod in the same batch.
                if (Ligne.No == null)
                    Ligne["no_critmod"] = Contexte.SQLReader("SELECT nextval(pg_get_serial_sequence('critmod', 'no_critmod'))");
                Ligne["no_modele"] = No_Modele;
                for (int n = 1; n <= 4; n++)
                    if (_LibellesNiveau[n] != null)
                        Ligne["no_niveau" + n] = _Niveau(Contexte, Instructions, n, _LibellesNiveau[n]);
                // _Ajoute leaves the row out of the batch when the model is in non-modification
                // mode and the row already existed.
                _Modele._Ajoute(Instructions, Ligne, nouveau);
                foreach (TClassTable article in _Articles.Values)
                {
                    // Set on every article so that articles of a new declension get the number
                    // drawn above.
                    article["no_critmod"] = No_CritMod;
                    Instruction i = article.Instruction();
                    if (i != null)
                        Instructions.Add(i);
                }
            }

            private static long _Niveau(ContexteMetier Contexte, Instructions Instructions, int Numero, string Libelle)
            {
                string table = "niveau" + Numero;
                // Matches the label ignoring case, with quotes doubled, and takes the lowest
                // number when several rows match.
                object no = Contexte.SQLReader(string.Format("SELECT no_{0} FROM {0} WHERE lower(libelle) = lower('{1}') ORDER BY no_{0} LIMIT 1", table, Libelle.Replace("'", "''")));
                if (no != null)
                    return Convert.ToInt64(no);
                TClassTable niveau = TClassTable.Creer(Contexte, table, "no_" + table);
                niveau["libelle"] = Libelle;
                Contexte.SendToReplicateur(niveau.Instruction(), RepPriorities.HigestWaitGUI, JobTypes.Data, null, false);
                return niveau.No.Value;
            }
        }
    }
}
