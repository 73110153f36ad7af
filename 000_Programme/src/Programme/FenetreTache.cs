/*
 * Window for one automated task: it creates the task's configuration control from its type name,
 * fills it from the stored parameters, and offers saving and running at once. Running always saves
 * first and goes ahead only if saving succeeded, using the XML just saved. Results and log lines
 * appear in the text box at the bottom. If the control type cannot be found, both buttons are
 * disabled and the box gives the reason.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PlugIns;
using ralrifen_Systeme.Utilitaire;
using RepGestionBase.Utilitaire.TacheCron;
using TemplateObjet;

namespace Programme
{
    /// <summary>
    /// Fenêtre d'une tâche automatisée : son contrôle de paramétrage, enregistrer, exécuter maintenant, résultat et journal
    /// </summary>
    internal class FenetreTache : Form
    {
        private readonly PluginCronTache _Entree;
        private readonly ICronConfControl _Controle;
        internal readonly TextBox Resultat = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Bottom, Height = 200, WordWrap = false };

        public FenetreTache(PluginCronTache Entree)
        {
            _Entree = Entree;
            Text = Entree.Titre;
            Width = 900;
            Height = 700;
            FlowLayoutPanel boutons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
            Button enregistrer = new Button { Text = "Enregistrer", AutoSize = true };
            Button executer = new Button { Text = "Exécuter maintenant", AutoSize = true };
            enregistrer.Click += (s, e) => Enregistrer();
            executer.Click += (s, e) => Executer();
            boutons.Controls.AddRange(new Control[] { enregistrer, executer });
            // A null result leads to the disabled state in the else branch below.
            Type t = Programme.TrouverType(Entree.TypeControle);
            if (t != null)
            {
                // The control type must implement ICronConfControl and derive from Control, since
                // it is cast to both.
                _Controle = (ICronConfControl)Activator.CreateInstance(t);
                Control c = (Control)_Controle;
                c.Dock = DockStyle.Fill;
                // la fenêtre montre le contrôle à sa taille dessinée, au-dessus des boutons et du résultat
                ClientSize = new Size(Math.Max(ClientSize.Width, c.Width), Math.Max(ClientSize.Height, c.Height + boutons.Height + Resultat.Height));
                Controls.Add(c);
                // Reading the parameters creates the task's tachecron row if it does not exist
                // yet.
                _Controle.LoadFromString(ExecutionTache.LireParametres(Entree.Titre));
            }
            else
            {
                Resultat.Text = "Contrôle de paramétrage introuvable : " + Entree.TypeControle;
                enregistrer.Enabled = executer.Enabled = false;
            }
            Controls.Add(boutons);
            Controls.Add(Resultat);
        }

        /// <summary>
        /// Enregistre les paramètres saisis ; renvoie leur XML, null si la saisie est en erreur
        /// </summary>
        internal string Enregistrer()
        {
            string xml = _Controle.SaveToString();
            // A null or empty XML from the control means the input is invalid: nothing is written,
            // and the null return tells Executer to stop.
            if (string.IsNullOrEmpty(xml))
            {
                Resultat.Text = "Paramètres en erreur : rien n'est enregistré.";
                return null;
            }
            ExecutionTache.EnregistrerParametres(_Entree.Titre, xml);
            // PostData is called only after the parameters have been stored.
            _Controle.PostData(Programme.NoProfil);
            Resultat.Text = "Paramètres enregistrés.";
            return xml;
        }

        internal void Executer()
        {
            string xml = Enregistrer();
            if (xml == null)
                return;
            ProgressTraitment traitment = new ProgressTraitment();
            // The run is synchronous on the UI thread, and the wait cursor stays until it returns.
            Cursor = Cursors.WaitCursor;
            CronTache.CronTacheRunOutArgs r = ExecutionTache.Executer(_Entree, xml, traitment);
            Cursor = Cursors.Default;
            // IsError and Message come first, followed by the log lines of this run.
            Resultat.Lines = new[] { "IsError : " + r.IsError, "Message : " + r.Message }.Concat(traitment.Logs.Lignes).ToArray();
        }
    }
}
