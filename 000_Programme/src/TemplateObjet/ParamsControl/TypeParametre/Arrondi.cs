using System;

namespace TemplateObjet.ParamsControl.TypeParametre
{
    /// <summary>
    /// Règle d'arrondi d'un montant : au multiple de Pas le plus proche, inférieur ou supérieur (Pas 0 : pas d'arrondi)
    /// </summary>
    public class Arrondi : SerializableXml<Arrondi>
    {
        public enum TypeArrondi { Proche, Inferieur, Superieur }

        public decimal Pas;
        public TypeArrondi Type;

        /// <summary>
        /// Règle qui n'arrondit pas
        /// </summary>
        public static Arrondi Empty()
        {
            return new Arrondi();
        }

        public Arrondi Clone()
        {
            return (Arrondi)MemberwiseClone();
        }

        public decimal Round(decimal Montant)
        {
            if (Pas <= 0)
                return Montant;
            decimal n = Montant / Pas;
            n = Type == TypeArrondi.Inferieur ? Math.Floor(n) : Type == TypeArrondi.Superieur ? Math.Ceiling(n) : Math.Round(n, MidpointRounding.AwayFromZero);
            return n * Pas;
        }
    }
}
