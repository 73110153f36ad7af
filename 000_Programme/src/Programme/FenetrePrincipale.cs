/*
 * Main MDI window whose menu is built from every loaded module entry that the current rights
 * allow. Each entry's path, split on '|', creates or reuses nested submenus, and the last segment
 * becomes the clickable item.
 */
using System.Linq;
using System.Windows.Forms;
using LienSGBDM;
using PlugIns;

namespace Programme
{
    /// <summary>
    /// Fenêtre principale : un menu fait des entrées de tous les modules chargés
    /// </summary>
    internal class FenetrePrincipale : Form
    {
        internal readonly MenuStrip Menu = new MenuStrip();

        public FenetrePrincipale()
        {
            Text = "Polaris - " + Programme.Utilisateur;
            Width = 1024;
            Height = 700;
            IsMdiContainer = true;
            MainMenuStrip = Menu;
            Controls.Add(Menu);
            foreach (PluginEntry entree in Programme.Entrees)
            {
                // An entry that needs any right not held is left out of the menu.
                if (!SGBDM.Replicateur.CurrentRights.ContainsAll(entree.Rights))
                    continue;
                ToolStripItemCollection niveau = Menu.Items;
                // For example, the path "A|B|C" reuses or creates top menu A, then submenu B
                // inside it, and adds item C there.
                string[] chemin = entree.Path.Split('|');
                for (int i = 0; i < chemin.Length - 1; i++)
                {
                    ToolStripMenuItem m = niveau.OfType<ToolStripMenuItem>().FirstOrDefault(x => x.Text == chemin[i]);
                    if (m == null)
                        niveau.Add(m = new ToolStripMenuItem(chemin[i]));
                    niveau = m.DropDownItems;
                }
                PluginEntry e = entree;
                string titre = chemin[chemin.Length - 1];
                // When ReloadTitle is set, it may replace the last path segment as the label.
                if (e.ReloadTitle != null)
                    e.ReloadTitle(e, out titre);
                niveau.Add(new ToolStripMenuItem(titre, null, (s, a) => e.Ouvrir(this)));
            }
        }
    }
}
