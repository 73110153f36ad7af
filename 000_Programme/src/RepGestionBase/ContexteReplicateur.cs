using System;
using System.Data.Common;
using RepCommon;
using static RepCommon.Constantes;
using RepGestionBase.Replication;
using TemplateObjet;
using TemplateObjet.API;

namespace RepGestionBase
{
    /// <summary>
    /// Contexte d'exécution d'une tâche : connexion à la base, traitement et son journal, dossier temporaire
    /// </summary>
    public class ContexteReplicateur
    {
        public readonly DbConnection SqlConnection;
        public readonly ProgressTraitment ProgressTraitment;
        public readonly string TmpExePath;
        public readonly RepEnvironment RepEnvironment = new RepEnvironment();

        public ContexteReplicateur(DbConnection SqlConnection, ProgressTraitment ProgressTraitment, string TmpExePath)
        {
            this.SqlConnection = SqlConnection;
            this.ProgressTraitment = ProgressTraitment;
            this.TmpExePath = TmpExePath;
        }

        public SUlog Logs { get { return ProgressTraitment.Logs; } }

        /// <summary>
        /// Section Titre du journal : son début, et sa fin quand on la libère
        /// </summary>
        public IDisposable UseLog(string Titre, bool Info, bool Attention, bool Erreur, bool Debug)
        {
            Logs.Info("Début : {0}", Titre);
            return new FinDeSection(() => Logs.Info("Fin : {0}", Titre));
        }

        private class FinDeSection : IDisposable
        {
            private readonly Action _Fin;
            public FinDeSection(Action Fin) { _Fin = Fin; }
            public void Dispose() { _Fin(); }
        }

        /// <summary>
        /// Envoie les instructions au réplicateur : sa cible est la base du programme, elles y sont exécutées aussitôt,
        /// ensemble dans une transaction (Magasins : magasins destinataires)
        /// </summary>
        public void SendToReplicateur(Instructions Instructions, RepPriorities Priorite, JobTypes Type, string[] Magasins, bool Attente, bool Trace)
        {
            using (DbTransaction t = SqlConnection.BeginTransaction())
            using (DbCommand cmd = SqlConnection.CreateCommand())
            {
                cmd.Transaction = t;
                foreach (Instruction i in Instructions)
                    i.Executer(cmd);
                t.Commit();
            }
        }
    }
}
