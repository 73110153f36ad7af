using System;
using System.Windows.Forms;
using RepGestionBase.Replication;

namespace LienSGBDM
{
    /// <summary>
    /// Lien du programme avec la base de données et sa session
    /// </summary>
    public static class SGBDM
    {
        public static readonly Replicateur Replicateur = new Replicateur();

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
    }
}
