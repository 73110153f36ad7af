/*
 * Exposes the path text as Repertoire and gives the base class's "..." button a folder-browser
 * dialog.
 */
using System.Windows.Forms;

namespace AvTextBox
{
    /// <summary>
    /// Chemin d'un dossier, tapé ou choisi (bouton « ... »)
    /// </summary>
    public class AvRepertoire : AvChemin
    {
        public string Repertoire
        {
            get { return _Chemin.Text; }
            // Null becomes "", so Repertoire never returns null.
            set { _Chemin.Text = value ?? ""; }
        }

        protected override string Choisir(string Actuel)
        {
            // The dialog opens on the typed path; cancelling returns null, which keeps the text
            // unchanged.
            using (FolderBrowserDialog d = new FolderBrowserDialog { SelectedPath = Actuel })
                return d.ShowDialog(FindForm()) == DialogResult.OK ? d.SelectedPath : null;
        }
    }
}
