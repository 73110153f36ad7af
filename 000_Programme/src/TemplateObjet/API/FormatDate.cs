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
        /// Jours de la semaine en drapeaux (jours d'ouverture d'un magasin)
        /// </summary>
        [Flags]
        public enum JourBase
        {
            Lundi = 1,
            Mardi = 2,
            Mercredi = 4,
            Jeudi = 8,
            Vendredi = 16,
            Samedi = 32,
            Dimanche = 64,
        }
    }
}
