using System.Windows.Forms;

namespace AvTextBox
{
    /// <summary>
    /// Chemin d'un dossier, tapé ou choisi (bouton « … »)
    /// </summary>
    public class AvRepertoire : UserControl
    {
        private readonly TextBox _Chemin = new TextBox { Dock = DockStyle.Fill };
        private readonly Button _Choisir = new Button { Text = "…", Dock = DockStyle.Right, Width = 24 };

        public AvRepertoire()
        {
            Controls.AddRange(new Control[] { _Chemin, _Choisir });
            Height = _Chemin.PreferredHeight;
            _Choisir.Click += (s, e) =>
            {
                using (FolderBrowserDialog d = new FolderBrowserDialog { SelectedPath = _Chemin.Text })
                    if (d.ShowDialog(FindForm()) == DialogResult.OK)
                        _Chemin.Text = d.SelectedPath;
            };
        }

        public string Repertoire
        {
            get { return _Chemin.Text; }
            set { _Chemin.Text = value ?? ""; }
        }
    }
}
