using System;
using RepGestionBase;

namespace ralrifen_Systeme.Utilitaire
{
    /// <summary>
    /// Tâche automatisée, lancée par le démon (--cron) ou depuis sa fenêtre
    /// </summary>
    public abstract class CronTache
    {
        /// <summary>
        /// Résultat d'une exécution
        /// </summary>
        public class CronTacheRunOutArgs
        {
            public bool IsError;
            public string Message = "";
        }

        /// <summary>
        /// Numéro de la tâche
        /// </summary>
        public long NoTache { get; internal set; }

        /// <summary>
        /// Profil de l'utilisateur pour qui la tâche s'exécute
        /// </summary>
        public string NoProfil { get; internal set; }

        /// <summary>
        /// Date de la dernière exécution sans erreur (DateTime.MinValue si jamais)
        /// </summary>
        public DateTime LastExecutionWithoutError { get; internal set; }

        /// <summary>
        /// Date de la dernière exécution sans erreur enregistrée en base
        /// </summary>
        public DateTime LastExecutionWithoutErrorBase { get { return LastExecutionWithoutError; } }

        protected abstract void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs);

        internal abstract void Configurer(string XML);

        internal CronTacheRunOutArgs Executer(ContexteReplicateur ctx)
        {
            CronTacheRunOutArgs OutArgs = new CronTacheRunOutArgs();
            try
            {
                Run(ctx, OutArgs);
            }
            catch (Exception e)
            {
                OutArgs.IsError = true;
                OutArgs.Message += e.Message;
                ctx.Logs.Error("{0}", e);
            }
            return OutArgs;
        }
    }
}
