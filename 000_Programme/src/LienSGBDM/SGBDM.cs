using System;
using System.Windows.Forms;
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

        /// <summary>
        /// Exécute un travail sur la base pour une fenêtre, puis sa suite dans la fenêtre (Fin) s'il a réussi ;
        /// une erreur du travail est montrée à l'utilisateur
        /// </summary>
        public static void Action(Form Fenetre, Action<ContexteFrontEnd> Travail, Action<ContexteFrontEnd> Fin = null)
        {
            Cursor curseur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                using (ContexteFrontEnd c = new ContexteFrontEnd(null))
                {
                    Travail(c);
                    Cursor.Current = curseur;
                    Fin?.Invoke(c);
                }
            }
            catch (Exception e)
            {
                Cursor.Current = curseur;
                MessageBox.Show(Fenetre, e.Message, "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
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
