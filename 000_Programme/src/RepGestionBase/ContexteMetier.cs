using System;
using System.Collections.Generic;
using System.Data.Common;
using RepCommon;
using static RepCommon.Constantes;
using RepGestionBase.Replication;
using RepGestionSQL;
using TemplateObjet;
using TemplateObjet.API;
using TemplateObjet.ParamsControl;

namespace RepGestionBase
{
    /// <summary>
    /// Contexte des objets métier : connexion à la base, paramètres de l'utilisateur, transaction en cours
    /// et envoi au réplicateur (sa cible est cette même base : les instructions y sont exécutées)
    /// </summary>
    public class ContexteMetier
    {
        public readonly DbConnection SqlConnection;
        public readonly ProgressTraitment ProgressTraitment;
        public readonly IParamsValues UserParams;
        private TransactionMetier _Transaction;

        public ContexteMetier(DbConnection SqlConnection, ProgressTraitment ProgressTraitment, IParamsValues UserParams)
        {
            this.SqlConnection = SqlConnection;
            this.ProgressTraitment = ProgressTraitment ?? new ProgressTraitment();
            this.UserParams = UserParams;
        }

        public SUlog Logs { get { return ProgressTraitment.Logs; } }

        #region Lecture

        private DbCommand _Commande(string Sql)
        {
            DbCommand cmd = SqlConnection.CreateCommand();
            cmd.CommandText = Sql;
            if (_Transaction != null)
                cmd.Transaction = _Transaction.Transaction;
            return cmd;
        }

        /// <summary>
        /// Lit chaque ligne de la requête
        /// </summary>
        public void SQLReader(string Sql, Action<SQLReaderResult> Ligne)
        {
            using (DbCommand cmd = _Commande(Sql))
            using (DbDataReader r = cmd.ExecuteReader())
            {
                SQLReaderResult resultat = new SQLReaderResult(new LecteurSQL(r));
                while (r.Read())
                    Ligne(resultat);
            }
        }

        /// <summary>
        /// Première colonne de la première ligne (null sans ligne ou pour NULL)
        /// </summary>
        public object SQLReader(string Sql)
        {
            using (DbCommand cmd = _Commande(Sql))
            {
                object o = cmd.ExecuteScalar();
                return o is DBNull ? null : o;
            }
        }

        /// <summary>
        /// Première colonne de chaque ligne (Sql : format de string.Format avec Args)
        /// </summary>
        public List<T> SqlList<T>(string Sql, params object[] Args)
        {
            List<T> liste = new List<T>();
            SQLReader(Args == null || Args.Length == 0 ? Sql : string.Format(Sql, Args), delegate (SQLReaderResult d)
            {
                if (!d.DataReader.IsDBNull(0))
                    liste.Add((T)Convert.ChangeType(d.DataReader.GetValue(0), typeof(T)));
            });
            return liste;
        }

        #endregion

        #region Transaction

        /// <summary>
        /// Événement de fin d'une transaction validée
        /// </summary>
        public class ContextEventCommitArgs : EventArgs
        {
        }

        /// <summary>
        /// Transaction du contexte ; EvCloture est levé après sa validation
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

        /// <summary>
        /// La transaction en cours ; Creer : l'ouvrir s'il n'y en a pas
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

        #endregion

        #region Réplication

        public void SendToReplicateur(Instruction Instruction, RepPriorities Priorite, JobTypes Type, string[] Magasins, bool Attente)
        {
            SendToReplicateur(new Instructions { Instruction }, Priorite, Type, Magasins, Attente);
        }

        /// <summary>
        /// Exécute les instructions : dans la transaction en cours, sinon dans une transaction à elles
        /// </summary>
        public void SendToReplicateur(Instructions Instructions, RepPriorities Priorite, JobTypes Type, string[] Magasins, bool Attente)
        {
            if (Instructions.Count == 0)
                return;
            bool propre = _Transaction == null;
            DbTransaction t = propre ? SqlConnection.BeginTransaction() : _Transaction.Transaction;
            try
            {
                using (DbCommand cmd = SqlConnection.CreateCommand())
                {
                    cmd.Transaction = t;
                    foreach (Instruction i in Instructions)
                        i.Executer(cmd);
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
        }

        /// <summary>
        /// Envoi par paquets de Taille instructions
        /// </summary>
        public void SendToReplicateur(int Taille, Instructions Instructions, RepPriorities Priorite, JobTypes Type, string[] Magasins, bool Attente)
        {
            for (int i = 0; i < Instructions.Count; i += Taille)
            {
                Instructions paquet = new Instructions();
                paquet.AddRange(Instructions.GetRange(i, Math.Min(Taille, Instructions.Count - i)));
                SendToReplicateur(paquet, Priorite, Type, Magasins, Attente);
            }
        }

        #endregion
    }
}
