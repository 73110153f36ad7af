using System;
using System.Data.Common;
using RepGestionBase;
using TemplateObjet;
using TemplateObjet.API;

namespace mellaNia.Utilitaire
{
    /// <summary>
    /// Interface d'extraction côté tâche automatisée : journal de la tâche et écriture des exceptions
    /// </summary>
    public class IEReplicateur
    {
        private SUlog _Log;

        public IEReplicateur(ProgressTraitment Traitment, DbConnection SqlConnection, RepEnvironment RepEnvironment, string Nom)
        {
            _Log = Traitment.Logs;
        }

        /// <summary>
        /// Journal où écrire
        /// </summary>
        public void SetLog(SUlog Log)
        {
            _Log = Log;
        }

        /// <summary>
        /// Écrit l'exception au journal comme une erreur
        /// </summary>
        public void WriteException(Exception e)
        {
            _Log.Error("{0}", e);
        }
    }
}
