using System.Data.Common;
using mellaNia.TacheCron;
using mellaNia.Utilitaire;
using RepGestionBase;
using TemplateObjet;

namespace mellaNia.ExportationEDI
{
    /// <summary>
    /// Ce dont un exportateur EDI a besoin : paramètres de la tâche, traitement, connexion
    /// </summary>
    public class ParamExportEdi
    {
        public CronArgsExportEDI CronArgsExportEDI;
        public ProgressTraitment CronTraitment;
        public RepEnvironment RepEnvironment;
        public DbConnection SqlConnection;
        public IEReplicateur IEReplicateur;
    }
}
