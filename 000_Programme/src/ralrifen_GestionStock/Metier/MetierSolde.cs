/*
 * Loads or creates a sale or promotion plan, then collects its shops and its discounted prices in
 * memory until Sauvegarde writes them in one batch to the replicator. LoadFromSoldeEntete or
 * CreateSolde comes first. LoadCritMod must run before any price is set, because each new price
 * line copies the variant number when it is created. Sauvegarde takes missing keys from the
 * database sequences before it builds the instructions, so shops and lines can point to the
 * header.
 */
using System;
using System.Collections.Generic;
using RepGestionBase;
using RepGestionBase.Replication;
using TemplateObjet.ParamsControl.TypeParametre;
using static RepCommon.Constantes;

namespace ralrifen_GestionStock.Metier
{
    /// <summary>
    /// Plan de solde ou de promotion : son entête (soldeentete : dates, promotion, web, magasin, code, arrondi), ses
    /// magasins (soldemagasin) et ses prix soldés par article et démarque (soldeligne : prix PVS ou pourcentage P)
    /// </summary>
    public class MetierSolde
    {
        private readonly TClassTable _Entete;
        /// <summary>
        /// Maps each shop number to its active flag. AddMagasin adds a shop unchecked, and
        /// Sauvegarde rewrites the whole set.
        /// </summary>
        private readonly Dictionary<long, bool> _Magasins = new Dictionary<long, bool>();
        /// <summary>
        /// Each key is "no_article-demarque", so article 42 at markdown 2 gives "42-2". It holds
        /// only the lines of the current variant.
        /// </summary>
        private readonly Dictionary<string, TClassTable> _Lignes = new Dictionary<string, TClassTable>();
        /// <summary>
        /// Copied into every line that _Ligne creates. It stays null if LoadCritMod was never
        /// called.
        /// </summary>
        private long? _No_CritMod;

        private MetierSolde(TClassTable Entete)
        {
            _Entete = Entete;
        }

        #region Chargement
        /// <summary>
        /// Le plan de ces dates, genre (promotion, magasin, web) et code, avec ses magasins ; nouveau s'il n'existe pas
        /// </summary>
        public static MetierSolde LoadFromSoldeEntete(ContexteMetier Contexte, DateTime DateDebut, DateTime DateFin, bool Promo, bool TypeMagasin, bool TypeInternet, string Code)
        {
            TClassTable entete = null;
            // The code is escaped with AddSlash. If several plans match exactly, the ORDER BY with
            // LIMIT 1 takes the lowest number, and the callback sets entete only when a row is
            // read.
            Contexte.SQLReader(string.Format("SELECT * FROM soldeentete WHERE datedebut = '{0}' AND datefin = '{1}' AND promotion = {2} AND magasin = {3} AND internet = {4} AND code = '{5}' ORDER BY no_soldeentete LIMIT 1",
                RepCommon.StringSQL.FormatSQLDateTime(DateDebut), RepCommon.StringSQL.FormatSQLDateTime(DateFin), Promo, TypeMagasin, TypeInternet, RepCommon.StringSQL.AddSlash(Code)),
                d => entete = TClassTable.Remplir(d, "soldeentete", "no_soldeentete"));
            // With no match, the plan is new and blank: the search values are not copied into it,
            // so the caller sets them through the setters.
            if (entete == null)
                return CreateSolde(Contexte);
            MetierSolde solde = new MetierSolde(entete);
            // If a shop appears in more than one row, its last row's flag wins.
            Contexte.SQLReader("SELECT no_magasin, actif FROM soldemagasin WHERE no_soldeentete = " + entete.No,
                d => solde._Magasins[Convert.ToInt64(d.DataReader.GetValue(0))] = d.DataReader.GetBoolean(1));
            return solde;
        }

        public static MetierSolde CreateSolde(ContexteMetier Contexte)
        {
            return new MetierSolde(new TClassTable("soldeentete", "no_soldeentete") { Nouveau = true });
        }

        public bool IsCreation() { return _Entete.Nouveau; }

        /// <summary>
        /// Déclinaison dont les prix suivent (ses prix déjà soldés dans ce plan sont relus)
        /// </summary>
        public void LoadCritMod(ContexteMetier Contexte, string No_CritMod)
        {
            _No_CritMod = Convert.ToInt64(No_CritMod);
            // A plan not yet saved has no number and so no stored lines to reread, but the variant
            // is still kept for new lines.
            if (_Entete.No == null)
                return;
            Contexte.SQLReader(string.Format("SELECT * FROM soldeligne WHERE no_soldeentete = {0} AND no_critmod = {1}", _Entete.No, _No_CritMod), d =>
            {
                TClassTable ligne = TClassTable.Remplir(d, "soldeligne", "no_soldeligne");
                // Same key format as _Ligne, so a reread line is updated in place rather than
                // duplicated.
                _Lignes[ligne["no_article"] + "-" + ligne["demarque"]] = ligne;
            });
        }
        #endregion

        #region Entête et magasins
        public void SetEnteteSoldeDateDebut(DateTime Date) { _Entete["datedebut"] = Date; }
        public void SetEnteteSoldeDateFin(DateTime Date) { _Entete["datefin"] = Date; }
        /// <summary>Nombre de démarques du plan</summary>
        public void SetSoldeEnteteNDemarque(int N) { _Entete["ndemarque"] = N; }
        public void SetSoldeEntetePromotion(bool Promotion) { _Entete["promotion"] = Promotion; }
        public void SetSoldeEnteteInternet(bool Internet) { _Entete["internet"] = Internet; }
        public void SetSoldeEnteteMagasin(bool Magasin) { _Entete["magasin"] = Magasin; }
        public void SetSoldeEnteteCode(string Code) { _Entete["code"] = Code; }
        public void SetSoldeEnteteLibelle(string Libelle) { _Entete["libelle"] = Libelle; }
        public string GetSoldeEnteteLibelle() { return Convert.ToString(_Entete["libelle"]); }
        /// <summary>Arrondi des prix calculés par pourcentage (en XML)</summary>
        public void SetSoldeEnteteTypeArrondi(Arrondi Arrondi) { _Entete["arrondi"] = Arrondi.ToXml(); }

        public void RemouveAllMagaisin() { _Magasins.Clear(); }
        public void AddMagasin(long No_Magasin)
        {
            if (!_Magasins.ContainsKey(No_Magasin))
                _Magasins.Add(No_Magasin, false);
        }
        /// <summary>Magasin du plan actif (coché) ou non</summary>
        public void SetMagasinCheck(long No_Magasin, bool Actif) { _Magasins[No_Magasin] = Actif; }
        #endregion

        #region Prix soldés
        /// <summary>Prix de vente soldé de l'article à la démarque</summary>
        public void SetSoldePrixPVSX(long No_Article, int Demarque, decimal PVS, bool Arrondir)
        {
            TClassTable ligne = _Ligne(No_Article, Demarque);
            // The rounding rule is read from the header's XML on each call, so
            // SetSoldeEnteteTypeArrondi should come first. Clearing p leaves the line with a
            // single kind of price.
            ligne["pvs"] = Arrondir ? Arrondi.LoadFromXML(Convert.ToString(_Entete["arrondi"])).Round(PVS) : PVS;
            ligne["p"] = null;
        }

        /// <summary>Pourcentage de remise (0,3 : 30 %) de l'article à la démarque</summary>
        public void SetSoldePrixPX(long No_Article, int Demarque, decimal P, bool Arrondir)
        {
            TClassTable ligne = _Ligne(No_Article, Demarque);
            // This is a rate, not an amount: 0.3 means 30 % off. Clearing pvs keeps the two kinds
            // of price exclusive.
            ligne["p"] = P;
            ligne["pvs"] = null;
        }

        private TClassTable _Ligne(long No_Article, int Demarque)
        {
            TClassTable ligne;
            // Repeated calls for the same article and markdown reuse one line, so the last price
            // set wins.
            if (!_Lignes.TryGetValue(No_Article + "-" + Demarque, out ligne))
            {
                ligne = new TClassTable("soldeligne", "no_soldeligne") { Nouveau = true };
                ligne["no_article"] = No_Article;
                ligne["no_critmod"] = _No_CritMod;
                ligne["demarque"] = Demarque;
                _Lignes.Add(No_Article + "-" + Demarque, ligne);
            }
            return ligne;
        }
        #endregion

        /// <summary>
        /// Écrit l'entête, ses magasins (ceux du plan, remplacés) et ses prix changés
        /// </summary>
        public void Sauvegarde(ContexteMetier Contexte, bool Replication)
        {
            Instructions instructions = new Instructions();
            // The number is reserved before Instruction is built, so the shop rows and line rows
            // below can refer to it.
            if (_Entete.No == null)
                _Entete["no_soldeentete"] = Contexte.SQLReader("SELECT nextval(pg_get_serial_sequence('soldeentete', 'no_soldeentete'))");
            Instruction i = _Entete.Instruction();
            if (i != null)
                instructions.Add(i);
            long no = _Entete.No.Value;
            // Shops are replaced, not merged. Every stored row is deleted and the map is
            // reinserted, so an empty map leaves the plan with no shops.
            instructions.Add(new InstSQL("DELETE FROM soldemagasin WHERE no_soldeentete = " + no));
            foreach (KeyValuePair<long, bool> m in _Magasins)
                instructions.Add(new InsInsertMagic("soldemagasin", new Field("no_soldeentete", no), new Field("no_magasin", m.Key), new Field("actif", m.Value)));
            foreach (TClassTable ligne in _Lignes.Values)
            {
                // Lines created before the header had a number receive it here.
                ligne["no_soldeentete"] = no;
                if (ligne.No == null)
                    ligne["no_soldeligne"] = Contexte.SQLReader("SELECT nextval(pg_get_serial_sequence('soldeligne', 'no_soldeligne'))");
                Instruction l = ligne.Instruction();
                if (l != null)
                    instructions.Add(l);
            }
            // The batch goes in this order: header, shops, then lines.
            Contexte.SendToReplicateur(instructions, RepPriorities.HigestWaitGUI, JobTypes.Data, null, false);
        }
    }
}
