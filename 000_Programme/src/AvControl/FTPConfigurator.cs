/*
 * Edits a VNWURL through six fields laid out in a wrapping flow panel. The URL getter builds a new
 * VNWURL from the current field values on each read. The setter copies a given VNWURL into the
 * fields. The protocol comes from a fixed list, and values outside that list fall back to "file".
 * Changing the returned object does not reach the fields until it is assigned back through URL.
 */
using System.Windows.Forms;
using NetworkLayer.Utilitaires;

namespace AvControl
{
    /// <summary>
    /// Saisie d'une adresse de livraison ou de collecte (VNWURL) : protocole, hôte, port, compte et chemin
    /// </summary>
    public class FTPConfigurator : UserControl
    {
        private readonly ComboBox _Protocole = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 90 };
        private readonly TextBox _Hote = new TextBox { Width = 140 };
        /// <summary>
        /// Maximum is 65535, so the (ushort) cast in the URL getter always fits.
        /// </summary>
        private readonly NumericUpDown _Port = new NumericUpDown { Maximum = ushort.MaxValue, Width = 70 };
        private readonly TextBox _Utilisateur = new TextBox { Width = 100 };
        private readonly TextBox _MotDePasse = new TextBox { Width = 100, UseSystemPasswordChar = true };
        private readonly TextBox _Chemin = new TextBox { Width = 200 };

        public FTPConfigurator()
        {
            _Protocole.Items.AddRange(new object[] { "file", "ftp", "ftps", "pftp", "pftps", "sftp", "imap", "imaps", "email" });
            // Selecting "file" at start means the (string) SelectedItem cast in the getter has a
            // value before any URL is set.
            _Protocole.SelectedIndex = 0;
            FlowLayoutPanel p = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = true };
            p.Controls.AddRange(new Control[] {
                new Label { Text = "Protocole", AutoSize = true }, _Protocole, new Label { Text = "Hôte", AutoSize = true }, _Hote,
                new Label { Text = "Port", AutoSize = true }, _Port, new Label { Text = "Utilisateur", AutoSize = true }, _Utilisateur,
                new Label { Text = "Mot de passe", AutoSize = true }, _MotDePasse, new Label { Text = "Chemin", AutoSize = true }, _Chemin });
            Controls.Add(p);
            Height = 60;
        }

        public VNWURL URL
        {
            get
            {
                return new VNWURL { Protocol = (string)_Protocole.SelectedItem, Host = _Hote.Text, Port = (ushort)_Port.Value, User = _Utilisateur.Text, Password = _MotDePasse.Text, Path = _Chemin.Text };
            }
            set
            {
                // A null URL resets the fields to the values of a new VNWURL instead of throwing.
                VNWURL u = value ?? new VNWURL();
                // A DropDownList can only show listed items, so an unknown protocol such as "http"
                // is shown as "file".
                _Protocole.SelectedItem = _Protocole.Items.Contains(u.Protocol) ? u.Protocol : "file";
                _Hote.Text = u.Host;
                _Port.Value = u.Port;
                _Utilisateur.Text = u.User;
                _MotDePasse.Text = u.Password;
                _Chemin.Text = u.Path;
            }
        }
    }
}
