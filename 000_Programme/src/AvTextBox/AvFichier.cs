/*
 * Exposes the path text as Fichier and gives the base class's "..." button an open-file dialog.
 */
using System.Windows.Forms;

namespace AvTextBox
{
    /// <summary>
    /// Chemin d'un fichier, tapé ou choisi (bouton « ... »)
    /// </summary>
    public class AvFichier : AvChemin
    {
        public string Fichier
        {
            get { return _Chemin.Text; }
            // Null becomes "", so Fichier never returns null.
            set { _Chemin.Text = value ?? ""; }
        }

        protected override string Choisir(string Actuel)
        {
            // Only an existing file is accepted; cancelling returns null, which leaves the text
            // unchanged.
            using (OpenFileDialog d = new OpenFileDialog { FileName = Actuel, CheckFileExists = true })
                return d.ShowDialog(FindForm()) == DialogResult.OK ? d.FileName : null;
        }
    }
}
