/*
 * Menu entry that opens a window: when chosen, it creates a new instance of the stored form type
 * through its parameterless constructor and shows it, owned by the calling form.
 */
using System;
using System.Windows.Forms;
using IOLicence;

namespace PlugIns
{
    /// <summary>
    /// Entrée de menu qui ouvre une fenêtre
    /// </summary>
    public class VFormPluginEntry : PluginEntry
    {
        public readonly Type FormType;

        public VFormPluginEntry(string Image, string Path, string Aide, Type FormType, CSTRights[] Rights) : base(Path, Rights)
        {
            this.FormType = FormType;
        }

        internal override void Ouvrir(Form Proprietaire)
        {
            Form f = (Form)Activator.CreateInstance(FormType);
            f.Show(Proprietaire);
        }
    }
}
