using System;
using System.Collections.Generic;
using System.Linq;

namespace RepCommon
{
    /// <summary>
    /// Morceaux de requêtes SQL : listes IN, dates
    /// </summary>
    public static class StringSQL
    {
        /// <summary>
        /// Contenu d'un IN(...) : les valeurs entre apostrophes ; NULL pour une liste vide (aucune ligne)
        /// </summary>
        public static string GenerationIN(IEnumerable<string> Valeurs)
        {
            string liste = string.Join(",", Valeurs.Select(v => "'" + v.Replace("'", "''") + "'"));
            return liste == "" ? "NULL" : liste;
        }

        public static string GenerationIN(IEnumerable<long> Valeurs)
        {
            return GenerationIN(Valeurs.Select(v => v.ToString()));
        }

        /// <summary>
        /// Contenu d'un IN(...) de textes (même forme que GenerationIN)
        /// </summary>
        public static string GenerationINCote(IEnumerable<string> Valeurs)
        {
            return GenerationIN(Valeurs);
        }

        /// <summary>
        /// Texte à placer entre apostrophes dans une requête
        /// </summary>
        public static string AddSlash(string Texte)
        {
            return (Texte ?? "").Replace("'", "''");
        }

        public static string FormatSQLDate(DateTime Date)
        {
            return Date.ToString("yyyy-MM-dd");
        }

        public static string FormatSQLDateTime(DateTime Date)
        {
            return Date.ToString("yyyy-MM-dd HH:mm:ss.fff");
        }
    }
}
