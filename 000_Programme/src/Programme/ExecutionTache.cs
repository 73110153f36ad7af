/*
 * Runs automated tasks taken from the loaded modules' menu entries, and keeps each task's
 * parameters and the start time of its last error-free run in the tachecron table. Ligne makes
 * sure a row exists for a title before reading it, so both reading parameters and running work for
 * a title that has never been stored. Executer builds the task by reflection, configures it from
 * XML, runs it on one connection and writes the start time only on success. Cron is the
 * command-line path: it checks its arguments, reads the XML file, prints the result and log lines,
 * and turns the outcome into an exit code.
 */
using System;
using System.IO;
using System.Linq;
using Npgsql;
using PlugIns;
using ralrifen_Systeme.Utilitaire;
using RepGestionBase;
using TemplateObjet;

namespace Programme
{
    /// <summary>
    /// Exécution des tâches automatisées : paramètres et dernière exécution sans erreur dans la table tachecron
    /// </summary>
    internal static class ExecutionTache
    {
        /// <summary>
        /// Matches the exact title among cron entries only; if titles repeat, the first one wins,
        /// and an unknown title gives null.
        /// </summary>
        internal static PluginCronTache Trouver(string Titre)
        {
            return Programme.Entrees.OfType<PluginCronTache>().FirstOrDefault(e => e.Titre == Titre);
        }

        /// <summary>
        /// Ligne de la tâche dans tachecron, créée au besoin
        /// </summary>
        private static object[] Ligne(NpgsqlConnection c, string Titre)
        {
            // The insert does nothing when the title already exists, so the select that follows
            // finds the row either way, which is why the result of Read is not checked.
            using (NpgsqlCommand cmd = new NpgsqlCommand("insert into tachecron(titre) values(@t) on conflict (titre) do nothing;" +
                "select no_tache, parametres, derniere_sans_erreur from tachecron where titre = @t", c))
            {
                cmd.Parameters.AddWithValue("t", Titre);
                using (NpgsqlDataReader r = cmd.ExecuteReader())
                {
                    r.Read();
                    // The row comes back as id, parameters, and last error-free run; a NULL date
                    // becomes DateTime.MinValue, which is what the task then receives.
                    return new object[] { r.GetInt64(0), r.GetString(1), r.IsDBNull(2) ? DateTime.MinValue : r.GetDateTime(2) };
                }
            }
        }

        internal static string LireParametres(string Titre)
        {
            using (NpgsqlConnection c = Programme.NouvelleConnexion())
                return (string)Ligne(c, Titre)[1];
        }

        internal static void EnregistrerParametres(string Titre, string XML)
        {
            using (NpgsqlConnection c = Programme.NouvelleConnexion())
            {
                // Creates the row for a new title, or replaces only its parameters, so
                // derniere_sans_erreur is left as it was.
                using (NpgsqlCommand cmd = new NpgsqlCommand("insert into tachecron(titre, parametres) values(@t, @p) " +
                    "on conflict (titre) do update set parametres = excluded.parametres", c))
                {
                    cmd.Parameters.AddWithValue("t", Titre);
                    cmd.Parameters.AddWithValue("p", XML);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Exécute la tâche avec ces paramètres ; une exécution sans erreur est notée en base
        /// </summary>
        internal static CronTache.CronTacheRunOutArgs Executer(PluginCronTache Entree, string XML, ProgressTraitment Traitment)
        {
            using (NpgsqlConnection c = Programme.NouvelleConnexion())
            {
                object[] ligne = Ligne(c, Entree.Titre);
                // Taken before the run, so the recorded date is when this run started, not when it
                // ended.
                DateTime debut = DateTime.Now;
                // The task type needs a parameterless constructor; its id and last error-free date
                // are set before Configurer reads the XML.
                CronTache tache = (CronTache)Activator.CreateInstance(Entree.TypeTache);
                tache.NoTache = (long)ligne[0];
                tache.NoProfil = Programme.NoProfil;
                tache.LastExecutionWithoutError = (DateTime)ligne[2];
                // Only InvalidOperationException counts as unreadable parameters: the inner
                // message is logged when there is one, the task does not run and no date is
                // written; other exceptions propagate.
                try
                {
                    tache.Configurer(XML);
                }
                catch (InvalidOperationException e)
                {
                    Traitment.Logs.Error("Paramètres illisibles : {0}", e.InnerException?.Message ?? e.Message);
                    return new CronTache.CronTacheRunOutArgs { IsError = true, Message = "Paramètres illisibles" };
                }
                // The task works on this same connection, with the caller's progress and log, and
                // with the programme's temporary folder.
                CronTache.CronTacheRunOutArgs resultat = tache.Executer(new ContexteReplicateur(c, Traitment, Programme.DossierTemp));
                // A failed run leaves the stored date unchanged, so the next run still sees the
                // older successful start time.
                if (!resultat.IsError)
                {
                    using (NpgsqlCommand cmd = new NpgsqlCommand("update tachecron set derniere_sans_erreur = @d where no_tache = @n", c))
                    {
                        cmd.Parameters.AddWithValue("d", debut);
                        cmd.Parameters.AddWithValue("n", tache.NoTache);
                        cmd.ExecuteNonQuery();
                    }
                }
                return resultat;
            }
        }

        /// <summary>
        /// --cron "titre" parametres.xml : exécute la tâche sans fenêtre et affiche son résultat
        /// </summary>
        internal static int Cron(string[] Args)
        {
            // Args no longer holds --cron: Args[0] is the title and Args[1] is the file path, and
            // any further arguments are ignored. Every argument problem returns 2.
            if (Args.Length < 2)
            {
                Console.Error.WriteLine("Usage : --cron \"<titre de la tâche>\" <parametres.xml>");
                return 2;
            }
            PluginCronTache entree = Trouver(Args[0]);
            if (entree == null)
            {
                Console.Error.WriteLine("Tâche inconnue : " + Args[0]);
                return 2;
            }
            if (!File.Exists(Args[1]))
            {
                Console.Error.WriteLine("Fichier de paramètres introuvable : " + Args[1]);
                return 2;
            }
            ProgressTraitment traitment = new ProgressTraitment();
            // The parameters come from the file, not from tachecron, and they are not saved back.
            CronTache.CronTacheRunOutArgs resultat = Executer(entree, File.ReadAllText(Args[1]), traitment);
            Console.WriteLine("IsError : " + resultat.IsError);
            Console.WriteLine("Message : " + resultat.Message);
            foreach (string l in traitment.Logs.Lignes)
                Console.WriteLine(l);
            // Returns 1 when the task reports an error and 0 otherwise.
            return resultat.IsError ? 1 : 0;
        }
    }
}
