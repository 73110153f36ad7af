using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using RepCommon;
using RepGestionSQL;
using TemplateObjet;
using TemplateObjet.API;

namespace RepGestionBase
{
    /// <summary>
    /// Accès aux données d'un traitement : sa connexion à la base et son journal. Les lectures chargent leurs lignes
    /// avant de les rendre, une autre requête peut donc s'exécuter sur la même connexion pendant la lecture.
    /// </summary>
    public class ContexteMetier : IDisposable
    {
        public readonly DbConnection SqlConnection;
        public readonly ProgressTraitment ProgressTraitment;
        private readonly bool _ConnexionPropre;

        public ContexteMetier(DbConnection SqlConnection, ProgressTraitment ProgressTraitment) : this(SqlConnection, ProgressTraitment, false)
        {
        }

        protected ContexteMetier(DbConnection SqlConnection, ProgressTraitment ProgressTraitment, bool ConnexionPropre)
        {
            this.SqlConnection = SqlConnection;
            this.ProgressTraitment = ProgressTraitment;
            _ConnexionPropre = ConnexionPropre;
        }

        public SUlog Logs { get { return ProgressTraitment.Logs; } }

        /// <summary>
        /// Nouveau contexte sur une nouvelle connexion à la même base, fermée quand on le libère
        /// </summary>
        public ContexteMetier GetNewConnexion()
        {
            DbConnection c = (DbConnection)((ICloneable)SqlConnection).Clone();
            c.Open();
            return new ContexteMetier(c, ProgressTraitment, true);
        }

        #region Lectures

        /// <summary>
        /// Lignes de la requête
        /// </summary>
        private List<DataVega> Lire(string SQL)
        {
            List<DataVega> lignes = new List<DataVega>();
            using (DbCommand cmd = SqlConnection.CreateCommand())
            {
                cmd.CommandText = SQL;
                using (DbDataReader r = cmd.ExecuteReader())
                {
                    string[] noms = Enumerable.Range(0, r.FieldCount).Select(r.GetName).ToArray();
                    while (r.Read())
                    {
                        object[] valeurs = new object[r.FieldCount];
                        r.GetValues(valeurs);
                        lignes.Add(new DataVega(valeurs, noms));
                    }
                }
            }
            return lignes;
        }

        /// <summary>
        /// Première valeur de la requête (null si aucune ligne ou NULL)
        /// </summary>
        public object SQLReader(string SQL)
        {
            DataVega l = Lire(SQL).FirstOrDefault();
            return l == null || l.IsDBNull(0) ? null : l.GetValue(0);
        }

        /// <summary>
        /// Appelle Ligne pour chaque ligne de la requête
        /// </summary>
        public void SQLReader(string SQL, Action<SQLReaderResult> Ligne)
        {
            foreach (DataVega l in Lire(SQL))
                Ligne(new SQLReaderResult(l));
        }

        /// <summary>
        /// Appelle Ligne pour chaque ligne de la requête ; Delai, Lot et Attente règlent la lecture par le serveur du
        /// programme d'origine, la lecture étant chargée entière ici ils n'ont pas d'effet
        /// </summary>
        public void SQLReader(string SQL, int Delai, int Lot, int Attente, Action<SQLReaderResult> Ligne)
        {
            SQLReader(SQL, Ligne);
        }

        /// <summary>
        /// Première colonne de chaque ligne de la requête
        /// </summary>
        public List<T> SqlList<T>(string SQL)
        {
            return Lire(SQL).Select(l => Convertir<T>(l.GetValue(0))).ToList();
        }

        /// <summary>
        /// Première valeur de la requête Format dont {0}, {1}… sont les Args écrits en littéraux SQL (default si aucune)
        /// </summary>
        public T SqlGet<T>(string Format, params object[] Args)
        {
            DataVega l = Lire(Formater(Format, Args)).FirstOrDefault();
            return l == null ? default(T) : Convertir<T>(l.GetValue(0));
        }

        /// <summary>
        /// Appelle Ligne pour chaque ligne de la requête Format dont {0}, {1}… sont les Args écrits en littéraux SQL
        /// </summary>
        public void SqlForEach(string Format, Action<DataVega> Ligne, params object[] Args)
        {
            foreach (DataVega l in Lire(Formater(Format, Args)))
                Ligne(l);
        }

        private static string Formater(string Format, object[] Args)
        {
            return string.Format(Format, Args.Select(a => (object)StringSQL.Litteral(a)).ToArray());
        }

        private static T Convertir<T>(object Valeur)
        {
            if (Valeur == null || Valeur is DBNull)
                return default(T);
            if (Valeur is T)
                return (T)Valeur;
            Type t = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (t == typeof(string))
                return (T)(object)new DataVega(new object[] { Valeur }, null).GetString(0);
            return (T)Convert.ChangeType(Valeur, t, CultureInfo.InvariantCulture);
        }

        #endregion

        public void Dispose()
        {
            if (_ConnexionPropre)
                SqlConnection.Dispose();
        }
    }
}
