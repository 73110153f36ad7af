using System.Data.Common;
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
    }
}
