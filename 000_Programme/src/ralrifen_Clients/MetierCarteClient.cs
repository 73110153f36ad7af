using System;
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;
using RepGestionBase;
using RepGestionBase.Replication;
using RepMetier;

namespace ralrifen_Clients
{
    /// <summary>
    /// Carte de fidélité d'un membre (tables carte et membre) ; une carte créée ou chargée pour être écrite tient sa
    /// ligne de carte (_Carte)
    /// </summary>
    public class MetierCarteClient
    {
        /// <summary>
        /// Cadeau qu'offre un type de carte à partir d'un nombre de points (table cadeautypecarte) :
        /// une remise en montant ou en pourcentage, immédiate ou en bon (cheque), sinon un article nommé
        /// </summary>
        public class InfoCadeaux
        {
            public string Libelle = "";
            /// <summary>Points demandés ; négatif : cadeau donné d'office</summary>
            public int Point;
            public decimal? Montant;
            /// <summary>Pourcentage en fraction (0,1 : 10 %)</summary>
            public decimal? Pourcentage;
            public bool cheque;

            public string ToJSON() { return JsonConvert.SerializeObject(this); }
        }

        public readonly long NoCarte;
        public readonly long NoMembre;
        public MetierTypeCarteClient MetierTypeCarteClient;
        public readonly int NPoint;
        private readonly DateTime? _DateValidite;
        private readonly string _Tel1, _Tel2;
        private readonly int[] _JJ = new int[3], _MM = new int[3];

        /// <summary>
        /// Autres cartes actives du membre : leur type et leur fin de validité
        /// </summary>
        public readonly List<KeyValuePair<long, DateTime?>> AutresCartes = new List<KeyValuePair<long, DateTime?>>();

        public MetierCarteClient(IDataRecord Ligne)
        {
            NoCarte = Convert.ToInt64(Ligne["no_carte"]);
            NoMembre = Convert.ToInt64(Ligne["no_membre"]);
            NPoint = Convert.ToInt32(Ligne["n_point"]);
            _DateValidite = Ligne["date_validite"] is DateTime d ? d : (DateTime?)null;
            _Tel1 = Convert.ToString(Ligne["tel1"]);
            _Tel2 = Convert.ToString(Ligne["tel2"]);
            for (int i = 0; i < 3; i++)
            {
                _JJ[i] = Convert.ToInt32(Ligne["jj" + (i + 1)]);
                _MM[i] = Convert.ToInt32(Ligne["mm" + (i + 1)]);
            }
        }

        #region Carte écrite (import des clients)
        private readonly TClassTable _Carte;

        /// <summary>
        /// Nouvelle carte, écrite avec son membre
        /// </summary>
        public MetierCarteClient(List<PluginMetier> Plugins)
        {
            _Carte = new TClassTable("carte", "no_carte") { Nouveau = true };
        }

        private MetierCarteClient(TClassTable Carte)
        {
            _Carte = Carte;
        }

        /// <summary>
        /// Cartes du membre (la plus ancienne d'abord), à écrire
        /// </summary>
        internal static List<MetierCarteClient> LoadFromMembre(ContexteMetier Contexte, long No_Membre, string Condition = "")
        {
            List<MetierCarteClient> cartes = new List<MetierCarteClient>();
            Contexte.SQLReader(string.Format("SELECT * FROM carte WHERE no_membre = {0}{1} ORDER BY no_carte", No_Membre, Condition),
                d => cartes.Add(new MetierCarteClient(TClassTable.Remplir(d, "carte", "no_carte"))));
            return cartes;
        }

        /// <summary>
        /// Carte du membre de ce type (null s'il n'en a pas)
        /// </summary>
        public static MetierCarteClient LoadFromCarteClient2(ContexteMetier Contexte, long No_Membre, long No_TypeCarte)
        {
            List<MetierCarteClient> cartes = LoadFromMembre(Contexte, No_Membre, " AND no_typecarte = " + No_TypeCarte);
            return cartes.Count > 0 ? cartes[0] : null;
        }

        public long? GetCarteClientNoCarte() { return _Carte != null ? _Carte.No : NoCarte; }
        public long GetCarteClientNoTypeCarte() { return Convert.ToInt64(_Carte["no_typecarte"] ?? 0L); }

        public void SetCarteClientNoTypeCarte(ContexteMetier Contexte, long No_TypeCarte) { _Carte["no_typecarte"] = No_TypeCarte; }
        public void SetCarteClientDateEmit(DateTime Date) { _Carte["date_emit"] = Date.Date; }
        public void SetCarteClientDateValidite(DateTime? Date) { _Carte["date_validite"] = Date?.Date; }
        /// <summary>Code barres de la carte</summary>
        public void SetCode(string Code) { _Carte["code"] = Code; }
        public void SetCarteClientNPoint(int N) { _Carte["n_point"] = N; }
        public void SetCarteClientNArticle(int N) { _Carte["n_article"] = N; }
        public void SetCarteClientVente(decimal Montant) { _Carte["vente"] = Montant; }
        public void SetCarteClientMontantCadeaux(decimal Montant) { _Carte["montant_cadeaux"] = Montant; }
        public void SetCarteClientNPassage(int N) { _Carte["n_passage"] = N; }
        public void SetCarteClientTotalArticle(int N) { _Carte["total_article"] = N; }
        public void SetCarteClientTotalPassage(int N) { _Carte["total_passage"] = N; }
        public void SetCarteClientTotalVente(decimal Montant) { _Carte["total_vente"] = Montant; }
        /// <summary>Remise de la carte en pourcentage</summary>
        public void SetCarteClientPRemise(decimal P) { _Carte["p_remise"] = P; }

        /// <summary>
        /// Ajoute l'écriture de la carte du membre No_Membre (numéro tiré pour une carte nouvelle)
        /// </summary>
        internal void Instructions(ContexteMetier Contexte, Instructions Instructions, long No_Membre)
        {
            if (_Carte.No == null)
                _Carte["no_carte"] = Contexte.SQLReader("SELECT nextval(pg_get_serial_sequence('carte', 'no_carte'))");
            _Carte["no_membre"] = No_Membre;
            Instruction i = _Carte.Instruction();
            if (i != null)
                Instructions.Add(i);
        }
        #endregion

        /// <summary>
        /// Vrai si le membre a, à cette date, une autre carte active d'un type différent
        /// </summary>
        public bool GetIsIndexChange(DateTime Date)
        {
            return AutresCartes.Exists(c => c.Key != MetierTypeCarteClient.NoTypeCarte && (c.Value == null || c.Value >= Date.Date));
        }

        public DateTime? GetMetaCarteDateValidite() { return _DateValidite; }

        public string GetMembreTel1() { return _Tel1; }
        public string GetMembreTel2() { return _Tel2; }

        /// <summary>Jour et mois de l'anniversaire (1) et des deux évènements du client (2, 3) ; 0 : non renseigné</summary>
        public int GetMembreJJ1() { return _JJ[0]; }
        public int GetMembreMM1() { return _MM[0]; }
        public int GetMembreJJ2() { return _JJ[1]; }
        public int GetMembreMM2() { return _MM[1]; }
        public int GetMembreJJ3() { return _JJ[2]; }
        public int GetMembreMM3() { return _MM[2]; }
    }
}
