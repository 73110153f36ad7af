using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using RepCommon;
using static RepCommon.Constantes;
using RepGestionBase.Replication;
using TemplateObjet.ParamsControl;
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
        public readonly ProgressTraitment ProgressTraitment;
        private readonly bool _ConnexionPropre;
        private readonly Func<DbConnection> _Ouvrir;
        private DbConnection _SqlConnection;

        /// <summary>
        /// Connexion à la base, ouverte à la première demande quand le contexte l'ouvre lui-même
        /// </summary>
        public DbConnection SqlConnection { get { return _SqlConnection ?? (_SqlConnection = _Ouvrir()); } }

        public ContexteMetier(DbConnection SqlConnection, ProgressTraitment ProgressTraitment) : this(SqlConnection, ProgressTraitment, false)
        {
        }

        protected ContexteMetier(DbConnection SqlConnection, ProgressTraitment ProgressTraitment, bool ConnexionPropre)
        {
            _SqlConnection = SqlConnection;
            this.ProgressTraitment = ProgressTraitment;
            _ConnexionPropre = ConnexionPropre;
        }

        /// <summary>
        /// Contexte qui ouvre sa propre connexion à la première requête et la ferme quand on le libère
        /// </summary>
        protected ContexteMetier(Func<DbConnection> Ouvrir, ProgressTraitment ProgressTraitment)
        {
            _Ouvrir = Ouvrir;
            this.ProgressTraitment = ProgressTraitment;
            _ConnexionPropre = true;
        }

        public SUlog Logs { get { return ProgressTraitment.Logs; } }

        /// <summary>
        /// Paramètres de l'utilisateur pour les objets métier
        /// </summary>
        public IParamsValues UserParams = Parametre.CurrentUser.Params;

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
                cmd.Transaction = _Transaction?.Transaction;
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
        /// Première colonne de chaque ligne de la requête SQL où {0}, {1}… sont remplacés par Args
        /// </summary>
        public List<T> SqlList<T>(string SQL, params object[] Args)
        {
            return SqlList<T>(Args.Length == 0 ? SQL : string.Format(SQL, Args));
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

        #region Transaction et réplication

        /// <summary>
        /// Fin d'une transaction validée
        /// </summary>
        public class ContextEventCommitArgs : EventArgs
        {
        }

        /// <summary>
        /// Transaction ouverte du contexte ; EvCloture est levé après sa validation
        /// </summary>
        public class TransactionMetier
        {
            internal DbTransaction Transaction;
            public event EventHandler<ContextEventCommitArgs> EvCloture;

            internal void Cloture(object Source)
            {
                EvCloture?.Invoke(Source, new ContextEventCommitArgs());
            }
        }

        private TransactionMetier _Transaction;

        /// <summary>
        /// La transaction ouverte du contexte (Creer : ouverte s'il n'y en a pas) ; lectures et envois s'y font jusqu'à
        /// Commit ou RollBack
        /// </summary>
        public TransactionMetier Transaction(bool Creer)
        {
            if (_Transaction == null && Creer)
                _Transaction = new TransactionMetier { Transaction = SqlConnection.BeginTransaction() };
            return _Transaction;
        }

        public void Commit()
        {
            TransactionMetier t = _Transaction;
            if (t == null)
                return;
            _Transaction = null;
            t.Transaction.Commit();
            t.Cloture(this);
        }

        public void RollBack()
        {
            TransactionMetier t = _Transaction;
            if (t == null)
                return;
            _Transaction = null;
            t.Transaction.Rollback();
        }

        /// <summary>
        /// Envoie les instructions au réplicateur : sa cible est la base du programme, elles y sont exécutées aussitôt,
        /// ensemble dans la transaction du contexte s'il en a une ouverte, sinon dans une transaction à elles (Magasins : magasins destinataires). Une instruction dont Erreur ou ErreurStop
        /// est faux est passée si elle échoue.
        /// </summary>
        public void SendToReplicateur(Instructions Instructions, RepPriorities Priorite, JobTypes Type, string[] Magasins = null, bool Attente = false, bool Trace = false)
        {
            bool propre = _Transaction == null;
            DbTransaction t = propre ? SqlConnection.BeginTransaction() : _Transaction.Transaction;
            try
            {
                using (DbCommand cmd = SqlConnection.CreateCommand())
                {
                cmd.Transaction = t;
                foreach (Instruction i in Instructions)
                {
                    if (i.Erreur && i.ErreurStop)
                    {
                        i.Executer(cmd);
                        continue;
                    }
                    new InstSQL("SAVEPOINT instruction").Executer(cmd);
                    try
                    {
                        i.Executer(cmd);
                    }
                    catch (DbException e)
                    {
                        new InstSQL("ROLLBACK TO SAVEPOINT instruction").Executer(cmd);
                        Logs.Warning("Instruction passée : {0}", e.Message);
                    }
                }
                }
                if (propre)
                    t.Commit();
            }
            catch
            {
                if (propre)
                    t.Rollback();
                throw;
            }
            finally
            {
                if (propre)
                    t.Dispose();
            }
        }

        public void SendToReplicateur(Instruction Instruction, RepPriorities Priorite, JobTypes Type, string[] Magasins = null, bool Attente = false, bool Trace = false)
        {
            SendToReplicateur(new Instructions { Instruction }, Priorite, Type, Magasins, Attente, Trace);
        }

        /// <summary>
        /// Envoie les instructions par lots de Lot instructions
        /// </summary>
        public void SendToReplicateur(int Lot, Instructions Instructions, RepPriorities Priorite, JobTypes Type, string[] Magasins = null, bool Attente = false, bool Trace = false)
        {
            for (int n = 0; n < Instructions.Count; n += Lot)
            {
                Instructions lot = new Instructions();
                lot.AddRange(Instructions.Skip(n).Take(Lot));
                SendToReplicateur(lot, Priorite, Type, Magasins, Attente, Trace);
            }
        }

        #endregion

        public void Dispose()
        {
            if (_ConnexionPropre)
                _SqlConnection?.Dispose();
        }
    }
}
