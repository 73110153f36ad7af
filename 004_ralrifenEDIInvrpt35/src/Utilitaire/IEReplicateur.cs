/*
 * Host for automated runs. Every instruction is executed directly on the task's own connection.
 * Because Graphique is false, Extracteur checks controlefichier and saves by itself.
 */
using System.Data.Common;
using LienSGBDM;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using TemplateObjet;
using static RepCommon.Constantes;

namespace mellaNia.Utilitaire
{
    /// <summary>
    /// Interface d'extraction côté tâche automatisée : les instructions sont exécutées sur la connexion de la tâche,
    /// les messages vont au journal de la tâche
    /// </summary>
    public class IEReplicateur : IExtracteur
    {
        private readonly RepEnvironment _RepEnvironment;

        public IEReplicateur(ProgressTraitment Traitment, DbConnection SqlConnection, RepEnvironment RepEnvironment, string Nom)
            : base(Traitment, SqlConnection)
        {
            _RepEnvironment = RepEnvironment;
            NomImportation = Nom;
        }

        /// <summary>
        /// Instructions run directly with Executer on SqlConnection; this host has no replication
        /// queue.
        /// </summary>
        public override NoReturns SendToReplicateur(ProgressTraitment Source, Instructions Instructions)
        {
            return Instructions.Executer(SqlConnection);
        }

        /// <summary>
        /// RepPriorities has no effect on this host: both priority overloads behave like the plain
        /// ones.
        /// </summary>
        public override NoReturns SendToReplicateur(ProgressTraitment Source, Instructions Instructions, RepPriorities RepPriorities)
        {
            return Instructions.Executer(SqlConnection);
        }

        public override NoReturns SendToReplicateur(ProgressTraitment Source, Instruction Instruction)
        {
            // A single instruction is wrapped in a one-item Instructions list so it runs the same
            // way as a batch.
            return new Instructions { Instruction }.Executer(SqlConnection);
        }

        public override NoReturns SendToReplicateur(ProgressTraitment Source, Instruction Instruction, RepPriorities RepPriorities)
        {
            return new Instructions { Instruction }.Executer(SqlConnection);
        }

        public override bool Graphique { get { return false; } }

        public override InfoTables InfoTables { get { return SGBDM.ListeConnexions.BaseSchema; } }

        public override int ID { get { return 0; } }

        public override string No_Profil { get { return global::Programme.Programme.NoProfil; } }

        public override ContexteMetier CreateContexteMetier()
        {
            // Uses the traitment given to the constructor.
            return new ContexteMetier(SqlConnection, _CronTraitment);
        }

        public override ContexteMetier CreateContexteMetier(ProgressTraitment CronTraitment)
        {
            return new ContexteMetier(SqlConnection, CronTraitment);
        }

        public override string TmpPath { get { return global::Programme.Programme.DossierTemp; } }
    }
}
