using System;
using System.ComponentModel;
using System.Windows.Forms;
using TemplateObjet;
using VegaControl;

namespace AvForm
{
    /// <summary>
    /// Fenêtre de base du programme : ouverte par ShowOwned au-dessus de sa fenêtre parente, qui est inactive tant
    /// qu'elle est ouverte et lève ApresParentReactive quand elle se ferme
    /// </summary>
    public class VForm : Form
    {
        protected VTooltip vToolTip = new VTooltip();

        /// <summary>
        /// La fenêtre est fermée et sa fenêtre parente réactivée (DialogResult dit comment elle a été fermée)
        /// </summary>
        public event EventHandler ApresParentReactive;

        /// <summary>
        /// Ouvre la fenêtre au-dessus de Parent, rendu inactif jusqu'à sa fermeture
        /// </summary>
        public void ShowOwned(Form Parent)
        {
            if (Parent != null)
            {
                Parent.Enabled = false;
                FormClosed += (s, e) =>
                {
                    Parent.Enabled = true;
                    Parent.Activate();
                };
            }
            FormClosed += (s, e) => ApresParentReactive?.Invoke(this, EventArgs.Empty);
            Show(Parent);
        }

        /// <summary>
        /// Nom sous lequel la fenêtre garde ses réglages (celui de sa classe)
        /// </summary>
        public string NomDeSauveGarde
        {
            get { return GetType().FullName; }
        }

        /// <summary>
        /// À l'ouverture : la fenêtre relit ses réglages gardés
        /// </summary>
        public event EventHandler ApresLectureXml;

        /// <summary>
        /// À la fermeture : la fenêtre garde ses réglages
        /// </summary>
        public event EventHandler AvantSauvegardXml;

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!e.Cancel)
                AvantSauvegardXml?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Applique les réglages de l'utilisateur (à l'ouverture)
        /// </summary>
        public virtual void UpdateIU(UserConfort UserConfort)
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            if (!DesignMode)
            {
                UpdateIU(new UserConfort());
                ApresLectureXml?.Invoke(this, EventArgs.Empty);
            }
            base.OnLoad(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                vToolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
