using System.Windows.Forms;
using AvForm;

namespace TemplateRecord
{
    /// <summary>
    /// Fenêtre de saisie d'une ligne de liste : LoadData reçoit sa donnée, _EngOk dit qu'elle a été enregistrée
    /// (la fenêtre se ferme alors avec DialogResult.OK)
    /// </summary>
    public class BrowseForm : VForm
    {
        protected bool _EngOk;

        /// <summary>
        /// Donnée de la ligne saisie (Clone : en copie)
        /// </summary>
        public virtual void LoadData(object Reference, bool Clone = false, string NamePluginsAddons = "")
        {
            _EngOk = false;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            DialogResult = _EngOk ? DialogResult.OK : DialogResult.Cancel;
            base.OnFormClosing(e);
        }
    }
}
