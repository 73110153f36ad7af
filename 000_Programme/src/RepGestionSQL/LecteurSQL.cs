using System;
using System.Data.Common;
using System.Globalization;

namespace RepGestionSQL
{
    /// <summary>
    /// Lecteur de ligne souple comme l'attendent les appelants : GetString d'un nombre donne son texte (d'un NULL : ""),
    /// les nombres sont convertis d'un type entier ou décimal à l'autre
    /// </summary>
    public class LecteurSQL
    {
        private readonly DbDataReader _Lecteur;

        public LecteurSQL(DbDataReader Lecteur)
        {
            _Lecteur = Lecteur;
        }

        public int FieldCount { get { return _Lecteur.FieldCount; } }

        public string GetName(int i) { return _Lecteur.GetName(i); }

        public bool IsDBNull(int i) { return _Lecteur.IsDBNull(i); }

        public object GetValue(int i) { return _Lecteur.GetValue(i); }

        public string GetString(int i)
        {
            return _Lecteur.IsDBNull(i) ? "" : Convert.ToString(_Lecteur.GetValue(i), CultureInfo.InvariantCulture);
        }

        public long GetInt64(int i) { return Convert.ToInt64(_Lecteur.GetValue(i), CultureInfo.InvariantCulture); }

        public int GetInt32(int i) { return Convert.ToInt32(_Lecteur.GetValue(i), CultureInfo.InvariantCulture); }

        public decimal GetDecimal(int i) { return Convert.ToDecimal(_Lecteur.GetValue(i), CultureInfo.InvariantCulture); }

        public bool GetBoolean(int i) { return Convert.ToBoolean(_Lecteur.GetValue(i), CultureInfo.InvariantCulture); }

        public DateTime GetDateTime(int i) { return Convert.ToDateTime(_Lecteur.GetValue(i), CultureInfo.InvariantCulture); }
    }
}
