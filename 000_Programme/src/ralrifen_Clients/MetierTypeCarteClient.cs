using System;
using System.Collections.Generic;
using System.Data;

namespace ralrifen_Clients
{
    /// <summary>
    /// Type de carte de fidélité (table typecarte) : ses options et les magasins où elle vaut
    /// </summary>
    public class MetierTypeCarteClient
    {
        /// <summary>
        /// Options du type de carte
        /// </summary>
        public class OptionsTypeCarte
        {
            /// <summary>Points à atteindre pour disposer d'un avantage</summary>
            public int MinPoint;
            /// <summary>L'avantage est un cadeau à choisir</summary>
            public bool Cadeau;
            public TypeCarte ActionCarte;
        }

        public readonly long NoTypeCarte;
        private readonly bool _Point;
        private readonly bool _Fidelite;
        private readonly OptionsTypeCarte _Options = new OptionsTypeCarte();

        /// <summary>
        /// Magasins où la carte vaut (table typecartemagasin) ; aucun : tous
        /// </summary>
        public readonly List<long> Magasins = new List<long>();

        public MetierTypeCarteClient(IDataRecord Ligne)
        {
            NoTypeCarte = Convert.ToInt64(Ligne["no_typecarte"]);
            _Point = Convert.ToBoolean(Ligne["point"]);
            _Fidelite = Convert.ToBoolean(Ligne["fidelite"]);
            _Options.MinPoint = Convert.ToInt32(Ligne["minpoint"]);
            _Options.Cadeau = Convert.ToBoolean(Ligne["cadeau"]);
            _Options.ActionCarte = (TypeCarte)Convert.ToInt32(Ligne["actioncarte"]);
        }

        public bool IsMagasin(long NoMagasin)
        {
            return Magasins.Count == 0 || Magasins.Contains(NoMagasin);
        }

        /// <summary>
        /// Options de la fidélisation par points, null si le type ne compte pas de points
        /// </summary>
        public OptionsTypeCarte GetOptionPoint() { return _Point ? _Options : null; }

        /// <summary>
        /// Options de la fidélisation par cumul d'achats, null si le type n'en a pas
        /// </summary>
        public OptionsTypeCarte GetOptionFidelite() { return _Fidelite ? _Options : null; }

        public OptionsTypeCarte GetOptionCarte() { return _Options; }
    }
}
