using System;
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;

namespace ralrifen_Clients
{
    /// <summary>
    /// Carte de fidélité d'un membre (tables carte et membre)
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
