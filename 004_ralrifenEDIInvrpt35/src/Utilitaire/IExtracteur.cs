/*
 * Base for the host of an import. Derived hosts decide how instructions are executed and whether
 * the run is graphical, and they supply the tables, profile number and temporary folder. This
 * class keeps the connection and the log. Messages go to the log set with SetLog, or else to the
 * log of the traitment given to the constructor. DonneeMoiLeNoDe reads single values for checks
 * such as controlefichier.
 */
using System;
using System.Data.Common;
using logger;
using RepCommon;
using static RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.Replication;
using TemplateObjet;
using TemplateObjet.API;

namespace mellaNia.Utilitaire
{
    /// <summary>
    /// Interface d'extraction : ce que l'hôte d'une importation (fenêtre ou tâche) donne aux extracteurs
    /// </summary>
    public abstract class IExtracteur
    {
        /// <summary>
        /// Fallback log source, and the default traitment for business contexts.
        /// </summary>
        protected ProgressTraitment _CronTraitment;
        /// <summary>
        /// Null until SetLog is called; Extracteur tests this with IsLog to decide whether to open
        /// its own log.
        /// </summary>
        private SUlog _Log;

        /// <summary>
        /// Connexion à la base pendant le traitement
        /// </summary>
        public DbConnection SqlConnection { get; set; }

        /// <summary>
        /// Nom de l'importation (titre du journal)
        /// </summary>
        public string NomImportation = "";

        protected IExtracteur(ProgressTraitment CronTraitment, DbConnection SqlConnection)
        {
            _CronTraitment = CronTraitment;
            this.SqlConnection = SqlConnection;
        }

        #region Hôte
        public abstract NoReturns SendToReplicateur(ProgressTraitment Source, Instructions Instructions);
        public abstract NoReturns SendToReplicateur(ProgressTraitment Source, Instructions Instructions, RepPriorities RepPriorities);
        public abstract NoReturns SendToReplicateur(ProgressTraitment Source, Instruction Instruction);
        public abstract NoReturns SendToReplicateur(ProgressTraitment Source, Instruction Instruction, RepPriorities RepPriorities);
        public abstract bool Graphique { get; }
        public abstract InfoTables InfoTables { get; }
        public abstract int ID { get; }
        public abstract string No_Profil { get; }
        public abstract ContexteMetier CreateContexteMetier();
        public abstract ContexteMetier CreateContexteMetier(ProgressTraitment CronTraitment);
        public abstract string TmpPath { get; }
        #endregion

        #region Journal
        /// <summary>
        /// Journal où écrivent les messages de l'importation
        /// </summary>
        public void SetLog(SUlog Log)
        {
            _Log = Log;
        }

        public SUlog GetLog()
        {
            // Without a log set, the log of the traitment given to the constructor is used.
            return _Log ?? _CronTraitment.Logs;
        }

        public bool IsLog()
        {
            // True only after SetLog has been given a non-null log.
            return _Log != null;
        }

        public void Message(string Texte)
        {
            GetLog().Info("{0}", Texte);
        }

        public void Warning(string Texte)
        {
            GetLog().Warning("{0}", Texte);
        }

        public void Erreur(string Texte)
        {
            GetLog().Error("{0}", Texte);
        }

        public void WriteException(Exception e)
        {
            GetLog().Error("{0}", e);
        }

        /// <summary>
        /// Le journal tel qu'on le montre à la fin du traitement
        /// </summary>
        public ULogInfo GetULogInfo()
        {
            SUlog log = GetLog();
            // The lines are copied while their list is locked, so the result is a snapshot that
            // later writes do not change.
            lock (log.Lignes)
                return new ULogInfo { Lignes = new System.Collections.Generic.List<string>(log.Lignes), HasErrors = log.HasErrors, HasWarning = log.HasWarning };
        }
        #endregion

        /// <summary>
        /// Première valeur de la requête, en texte ("" sans ligne)
        /// </summary>
        public string DonneeMoiLeNoDe(ProgressTraitment Source, string Sql)
        {
            using (DbCommand cmd = SqlConnection.CreateCommand())
            {
                cmd.CommandText = Sql;
                // ExecuteScalar gives the first column of the first row; no row or NULL gives "".
                // Numbers are written with the invariant culture, so 2.5 becomes "2.5".
                object o = cmd.ExecuteScalar();
                return o == null || o is DBNull ? "" : Convert.ToString(o, System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}
