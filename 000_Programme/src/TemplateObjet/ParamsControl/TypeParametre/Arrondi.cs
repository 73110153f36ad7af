using System;

namespace TemplateObjet.ParamsControl.TypeParametre
{
    /// <summary>
    /// Règle d'arrondi d'un prix : au multiple de Pas le plus proche, supérieur ou inférieur (Pas 0 : pas d'arrondi)
    /// </summary>
    public class Arrondi : SerializableXml<Arrondi>
    {
        public enum TSens { Proche, Superieur, Inferieur }

        public decimal Pas;
        public TSens Sens;

        public static Arrondi Empty()
        {
            return new Arrondi();
        }

        public object Clone()
        {
            return new Arrondi { Pas = Pas, Sens = Sens };
        }

        public decimal Round(decimal Valeur)
        {
            if (Pas <= 0)
                return Valeur;
            decimal Nombre = Valeur / Pas;
            switch (Sens)
            {
                case TSens.Superieur: Nombre = Math.Ceiling(Nombre); break;
                case TSens.Inferieur: Nombre = Math.Floor(Nombre); break;
                default: Nombre = Math.Round(Nombre, MidpointRounding.AwayFromZero); break;
            }
            return Nombre * Pas;
        }
    }
}
