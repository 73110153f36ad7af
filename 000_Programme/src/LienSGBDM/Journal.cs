using System.Linq;
using System.Windows.Forms;
using logger;

namespace LienSGBDM
{
    /// <summary>
    /// Fenêtre du journal d'un traitement
    /// </summary>
    public class Journal : Form
    {
        public readonly TextBox Lignes = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, WordWrap = false };

        private Journal(ULogInfo Log, bool SeulementErreurs, bool AvecDebug)
        {
            Text = Log.HasErrors ? "Journal (erreurs)" : Log.HasWarning ? "Journal (avertissements)" : "Journal";
            Width = 900;
            Height = 500;
            Lignes.Lines = Log.Lignes.Where(l => (!SeulementErreurs || l.Contains(" ERREUR ")) && (AvecDebug || !l.Contains(" DEBUG "))).ToArray();
            Controls.Add(Lignes);
            Shown += (s, e) => Lignes.Select(0, 0);
        }

        /// <summary>
        /// Montre le journal (Modal : attend sa fermeture ; SeulementErreurs : ses erreurs seules ; AvecDebug : avec les
        /// lignes de mise au point)
        /// </summary>
        public static Journal ViewJournal(ULogInfo Log, Form Proprietaire, bool Modal, bool SeulementErreurs, bool AvecDebug)
        {
            Journal j = new Journal(Log, SeulementErreurs, AvecDebug);
            if (Modal)
                j.ShowDialog(Proprietaire);
            else
                j.Show(Proprietaire);
            return j;
        }
    }
}
