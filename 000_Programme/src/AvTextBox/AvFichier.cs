using System.Windows.Forms;

namespace AvTextBox
{
    /// <summary>
    /// Chemin d'un fichier, tapé ou choisi (bouton « … »)
    /// </summary>
    public class AvFichier : UserControl
    {
        private readonly TextBox _Chemin = new TextBox { Dock = DockStyle.Fill };
        private readonly Button _Choisir = new Button { Text = "…", Dock = DockStyle.Right, Width = 24 };

        public AvFichier()
        {
            Controls.AddRange(new Control[] { _Chemin, _Choisir });
            Height = _Chemin.PreferredHeight;
            _Choisir.Click += (s, e) =>
            {
                using (OpenFileDialog d = new OpenFileDialog { FileName = _Chemin.Text, CheckFileExists = true })
                    if (d.ShowDialog(FindForm()) == DialogResult.OK)
                        _Chemin.Text = d.FileName;
            };
        }

        public string Fichier
        {
            get { return _Chemin.Text; }
            set { _Chemin.Text = value ?? ""; }
        }
    }
}
