using System;
using System.Data.Common;
using System.Linq;
using NetworkLayer.Comm;
using Parametre;
using RepCommon;
using static RepCommon.Constantes;
using RepGestionBase.Replication;
using TemplateObjet;
using TemplateObjet.API;

namespace RepGestionBase
{
    /// <summary>
    /// Contexte d'exécution d'une tâche : connexion à la base, traitement et son journal, dossier temporaire, démon
    /// </summary>
    public class ContexteReplicateur : ContexteMetier
    {
        public readonly string TmpExePath;
        public readonly RepEnvironment RepEnvironment = new RepEnvironment();
        public readonly VNWDaemon Daemon;
        public readonly ParamsUtilisateur UserParams = new ParamsUtilisateur();

        public ContexteReplicateur(DbConnection SqlConnection, ProgressTraitment ProgressTraitment, string TmpExePath)
            : base(SqlConnection, ProgressTraitment)
        {
            this.TmpExePath = TmpExePath;
            Daemon = new VNWDaemon(TmpExePath, "");
        }

        /// <summary>
        /// Vrai sur le serveur central (TLR), d'après le paramètre TLR du programme
        /// </summary>
        public bool IsTLR { get { return global::Programme.Programme.TLR; } }

        /// <summary>
        /// Section Titre du journal : son début, et sa fin quand on la libère
        /// </summary>
        public LogSwitch UseLog(string Titre, bool Info = true, bool Attention = true, bool Erreur = true, bool Debug = false)
        {
            Logs.Info("Début : {0}", Titre);
            return new LogSwitch(() => Logs.Info("Fin : {0}", Titre));
        }

        public void AddLogWarning(string Message)
        {
            Logs.Warning(Message);
        }

        /// <summary>
        /// Écritures de la session sans attente du disque, le temps d'un long traitement
        /// </summary>
        public void SetOptimisation()
        {
            new InstSQL("SET synchronous_commit = off").Executer(SqlConnection.CreateCommand());
        }

        public void RestaureOptimisation()
        {
            new InstSQL("RESET synchronous_commit").Executer(SqlConnection.CreateCommand());
        }

        /// <summary>
        /// Envoie les instructions au réplicateur : sa cible est la base du programme, elles y sont exécutées aussitôt,
        /// ensemble dans une transaction (Magasins : magasins destinataires). Une instruction dont Erreur ou ErreurStop
        /// est faux est passée si elle échoue.
        /// </summary>
        public void SendToReplicateur(Instructions Instructions, RepPriorities Priorite, JobTypes Type, string[] Magasins = null, bool Attente = false, bool Trace = false)
        {
            using (DbTransaction t = SqlConnection.BeginTransaction())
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
                t.Commit();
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
    }
}
