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
        /// Contexte qui ouvre sa propre connexion à la première requête (fermée quand on le libère)
        /// </summary>
        protected ContexteReplicateur(Func<DbConnection> Ouvrir, ProgressTraitment ProgressTraitment, string TmpExePath)
            : base(Ouvrir, ProgressTraitment)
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
    }
}
