using System;
using System.Collections.Generic;
using System.Globalization;

namespace RepGestionSQL
{
    /// <summary>
    /// Ligne lue d'une requête, lue avec indulgence : GetString donne le texte d'un nombre ou d'une date (null pour
    /// NULL), les Get numériques convertissent, GetBoolean lit aussi un entier (différent de 0)
    /// </summary>
    public class DataVega
    {
        private object[] _Valeurs;
        private readonly IEnumerator<object[]> _Lignes;
        private readonly string[] _Noms;

        internal DataVega(object[] Valeurs, string[] Noms)
        {
            _Valeurs = Valeurs;
            _Noms = Noms;
        }

        /// <summary>
        /// Lecture de plusieurs lignes (SQLDirectReader) : Read passe à la suivante
        /// </summary>
        internal DataVega(IEnumerable<object[]> Lignes, string[] Noms)
        {
            _Lignes = Lignes.GetEnumerator();
            _Noms = Noms;
        }

        /// <summary>
        /// Passe à la ligne suivante ; false après la dernière
        /// </summary>
        public bool Read()
        {
            if (_Lignes == null || !_Lignes.MoveNext())
                return false;
            _Valeurs = _Lignes.Current;
            return true;
        }

        public int FieldCount { get { return _Valeurs.Length; } }

        public bool IsDBNull(int i) { return _Valeurs[i] == null || _Valeurs[i] is DBNull; }

        public object GetValue(int i) { return _Valeurs[i]; }

        public string GetName(int i) { return _Noms[i]; }

        public int GetOrdinal(string Nom) { return Array.IndexOf(_Noms, Nom); }

        public string GetString(int i)
        {
            object v = _Valeurs[i];
            if (v == null || v is DBNull)
                return null;
            if (v is DateTime)
                return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture);
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        public int GetInt32(int i) { return IsDBNull(i) ? 0 : Convert.ToInt32(_Valeurs[i], CultureInfo.InvariantCulture); }

        public long GetInt64(int i) { return IsDBNull(i) ? 0 : Convert.ToInt64(_Valeurs[i], CultureInfo.InvariantCulture); }

        public decimal GetDecimal(int i) { return IsDBNull(i) ? 0 : Convert.ToDecimal(_Valeurs[i], CultureInfo.InvariantCulture); }

        public DateTime GetDateTime(int i) { return IsDBNull(i) ? DateTime.MinValue : Convert.ToDateTime(_Valeurs[i], CultureInfo.InvariantCulture); }

        public bool GetBoolean(int i)
        {
            object v = _Valeurs[i];
            if (v == null || v is DBNull)
                return false;
            return v is bool ? (bool)v : Convert.ToInt64(v, CultureInfo.InvariantCulture) != 0;
        }
    }
}
