using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace RepCommon
{
    /// <summary>
    /// Morceaux de requêtes SQL : listes IN, dates
    /// </summary>
    public static class StringSQL
    {
        /// <summary>
        /// Contenu d'un IN(...) : les valeurs en littéraux SQL (textes entre apostrophes) ; NULL pour une liste vide (aucune ligne)
        /// </summary>
        public static string GenerationIN<T>(this IEnumerable<T> Valeurs)
        {
            string liste = string.Join(",", Valeurs.Select(v => Litteral(v)));
            return liste == "" ? "NULL" : liste;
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
            return Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        public static string FormatSQLDateTime(DateTime Date)
        {
            return Date.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Date lue d'un texte écrit par FormatSQLDateTime ou FormatSQLDate
        /// </summary>
        public static DateTime FromSQLDateTime(string Date)
        {
            return DateTime.Parse(Date, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Valeur écrite en littéral SQL : texte et date entre apostrophes, nombre à la culture invariante, NULL
        /// </summary>
        public static string Litteral(object Valeur)
        {
            if (Valeur == null || Valeur is DBNull)
                return "NULL";
            if (Valeur is bool)
                return (bool)Valeur ? "true" : "false";
            if (Valeur is DateTime)
                return "'" + FormatSQLDateTime((DateTime)Valeur) + "'";
            if (Valeur is string)
                return "'" + ((string)Valeur).Replace("'", "''") + "'";
            if (Valeur is byte[])
                return "'\\x" + BitConverter.ToString((byte[])Valeur).Replace("-", "") + "'::bytea";
            if (Valeur is int[])
                return "ARRAY[" + string.Join(",", (int[])Valeur) + "]::int[]";
            return Convert.ToString(Valeur, CultureInfo.InvariantCulture);
        }
    }
}
