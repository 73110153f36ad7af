using System.Windows.Forms;
using LoadResources;
using RepGestionBase.Utilitaire.TacheCron;
using TemplateObjet;
using VegaControl;

namespace Splio
{
    /// <summary>
    /// Contrôle de paramétrage d'une tâche Splio : ses paramètres T relus et enregistrés en XML, ses saisies à la suite
    /// </summary>
    public abstract class ArgsSplioBase<T> : VUserControl, ICronConfControl where T : SerializableXml<T>, new()
    {
        protected T _Options;
        private readonly FlowLayoutPanel _Saisies = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };

        protected ArgsSplioBase()
        {
            Controls.Add(_Saisies);
        }

        /// <summary>
        /// Ajoute des saisies ; une chaîne devient son libellé
        /// </summary>
        protected void Ajouter(params object[] Saisies)
        {
            foreach (object s in Saisies)
                _Saisies.Controls.Add(s as Control ?? new Label { Text = ((string)s).Translate(), AutoSize = true });
        }

        /// <summary>
        /// Montre _Options dans les saisies
        /// </summary>
        protected abstract void Afficher();

        /// <summary>
        /// Reporte les saisies dans _Options
        /// </summary>
        protected abstract void Lire();

        #region ICronConfControl Membres

        public void LoadFromString(string XML)
        {
            _Options = XML != "" ? SerializableXml<T>.LoadFromXML(XML) : new T();
            Afficher();
        }

        public void PostData(string NoProfil)
        {
        }

        public string SaveToString()
        {
            Lire();
            return _Options.ToXml();
        }

        #endregion
    }
}
