using System;
using NetworkLayer.Comm;
using Npgsql;
using RepGestionBase.Replication;
using TemplateObjet;
using static RepCommon.Constantes;

namespace LienSGBDM
{
    /// <summary>
    /// Lien du programme avec la base de données et sa session
    /// </summary>
    public static class SGBDM
    {
        public static readonly RepGestionBase.Replication.Replicateur Replicateur = new RepGestionBase.Replication.Replicateur();
        public static readonly ListeConnexions ListeConnexions = new ListeConnexions();

        #region Envoi au réplicateur
        /// <summary>
        /// Envoie les instructions au réplicateur (sa cible est la base du programme : elles y sont exécutées,
        /// ensemble) ; la réponse porte les numéros créés (NoReturns en XML) ou l'erreur
        /// </summary>
        public static RepMessage SendToReplicateur(ProgressTraitment Source, RepPriorities Priorite, Instructions Instructions)
        {
            try
            {
                using (NpgsqlConnection c = global::Programme.Programme.NouvelleConnexion())
                    return new RepMessage { AnswerCode = RepErrors.NoExecuted, StrErr = Instructions.Executer(c).ToXml() };
            }
            catch (Exception e)
            {
                return new RepMessage { AnswerCode = RepErrors.ExecutionError, StrErr = e.Message };
            }
        }

        public static RepMessage SendToReplicateur(ProgressTraitment Source, RepPriorities Priorite, Instruction Instruction)
        {
            return SendToReplicateur(Source, Priorite, new Instructions { Instruction });
        }
        #endregion
    }
}
