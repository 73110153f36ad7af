using System;

namespace TemplateObjet.API
{
    /// <summary>
    /// Dates et jours
    /// </summary>
    public static class FormatDate
    {
        /// <summary>
        /// Date écrite en texte (jour, mois, année dans l'ordre français)
        /// </summary>
        public static DateTime GetDate(string Texte)
        {
            return DateTime.Parse(Texte, System.Globalization.CultureInfo.GetCultureInfo("fr-FR"));
        }

        /// <summary>
        /// Jours de la semaine en drapeaux (jours d'ouverture d'un magasin, magasin.jourouverture : bit 1 dimanche,
        /// 2 lundi… comme le lisent les tâches Splio)
        /// </summary>
        [Flags]
        public enum JourBase
        {
            Dimanche = 1,
            Lundi = 2,
            Mardi = 4,
            Mercredi = 8,
            Jeudi = 16,
            Vendredi = 32,
            Samedi = 64,
        }
    }
}
