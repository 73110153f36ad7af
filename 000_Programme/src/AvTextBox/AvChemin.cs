using System.Windows.Forms;

namespace AvTextBox
{
    /// <summary>
    /// Chemin tapé ou choisi par le bouton « ... » dans la fenêtre de choix de la classe
    /// </summary>
    public abstract class AvChemin : UserControl
    {
        protected readonly TextBox _Chemin = new TextBox { Dock = DockStyle.Fill };
        private readonly Button _Choisir = new Button { Text = "...", Dock = DockStyle.Right, Width = 24 };

        protected AvChemin()
        {
            Controls.AddRange(new Control[] { _Chemin, _Choisir });
            Height = _Chemin.PreferredHeight;
            _Choisir.Click += (s, e) =>
            {
                string choisi = Choisir(_Chemin.Text);
                if (choisi != null)
                    _Chemin.Text = choisi;
            };
        }

        /// <summary>
        /// Chemin choisi depuis Actuel (null : abandon)
        /// </summary>
        protected abstract string Choisir(string Actuel);
    }
}
