using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using TemplateObjet;

namespace DesignProgress
{
    /// <summary>
    /// Traitement long lancé depuis une fenêtre : TraitmentProc s'exécute hors du fil de l'interface pendant qu'une
    /// fenêtre de progression l'affiche (avec « Annuler »), puis TraitmentComplete s'exécute dans le fil de
    /// l'interface ; la fenêtre qui l'a lancé est inactive jusque-là. Sans fenêtre affichée, les deux s'exécutent à la
    /// suite dans le fil appelant.
    /// </summary>
    public class Traitment : ProgressTraitment
    {
        public delegate void TraitmentEventHandler(Traitment Source, ProgressStats Stats);

        public delegate void TraitmentCompleteEventHandler(Traitment Source, Exception Error, ref bool ExceptionHandled);

        /// <summary>
        /// Le travail du traitement
        /// </summary>
        public event TraitmentEventHandler TraitmentProc;

        /// <summary>
        /// Fin du traitement (Error : l'exception du travail, ExceptionHandled = true : déjà traitée)
        /// </summary>
        public event TraitmentCompleteEventHandler TraitmentComplete;

        /// <summary>
        /// Contrôle par lequel le traitement revient dans le fil de l'interface
        /// </summary>
        public Control GraphicsInvokeControl { get; private set; }

        /// <summary>
        /// Lance le traitement depuis Owner avec ses données (ContextDatas)
        /// </summary>
        public void BeginExecute(Control Owner, params object[] Datas)
        {
            GraphicsInvokeControl = Owner;
            ContextDatas = Datas;
            if (Owner == null || !Owner.IsHandleCreated || !Owner.Visible)
            {
                Terminer(Travailler());
                return;
            }
            // la fenêtre reste inactive pendant le travail : elle ne peut être fermée sous lui
            Form parent = Owner.FindForm();
            FenetreProgression f = new FenetreProgression(this);
            // le retour passe par le fil de l'interface, non par la fenêtre, qui peut être détruite entre-temps
            WindowsFormsSynchronizationContext ui = new WindowsFormsSynchronizationContext();
            Thread t = new Thread(() =>
            {
                Exception erreur = Travailler();
                ui.Post(_ =>
                {
                    f.Close();
                    // fenêtre fermée pendant le travail (une validation au départ du focus) : rien à lui rendre
                    if (Owner.IsDisposed || !Owner.IsHandleCreated)
                        return;
                    parent.Enabled = true;
                    Terminer(erreur);
                }, null);
            }) { IsBackground = true, Name = "Traitment" };
            parent.Enabled = false;
            f.Show(parent);
            t.Start();
        }

        private Exception Travailler()
        {
            try
            {
                TraitmentProc?.Invoke(this, Stats);
                return null;
            }
            catch (Exception e)
            {
                return e;
            }
        }

        private void Terminer(Exception Erreur)
        {
            bool traitee = false;
            Form fenetre = GraphicsInvokeControl?.FindForm();
            TraitmentComplete?.Invoke(this, Erreur, ref traitee);
            // la fin du traitement a pu fermer la fenêtre : le message s'affiche alors sans elle
            if (Erreur != null && !traitee)
                MessageBox.Show(fenetre == null || fenetre.IsDisposed ? null : fenetre, Erreur.Message, "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Fenêtre de progression : l'étape en cours et « Annuler »
        /// </summary>
        private class FenetreProgression : Form
        {
            private readonly Label _Etape = new Label { Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleLeft };
            private readonly ProgressBar _Barre = new ProgressBar { Dock = DockStyle.Top, Style = ProgressBarStyle.Marquee };
            private readonly Button _Annuler = new Button { Text = "Annuler", Dock = DockStyle.Bottom };

            public FenetreProgression(Traitment Traitment)
            {
                Text = "Traitement en cours";
                FormBorderStyle = FormBorderStyle.FixedDialog;
                StartPosition = FormStartPosition.CenterParent;
                ControlBox = false;
                ShowInTaskbar = false;
                ClientSize = new Size(360, 100);
                Controls.AddRange(new Control[] { _Barre, _Etape, _Annuler });
                _Annuler.Click += (s, e) => { Traitment.Cancel(); _Annuler.Enabled = false; };
                Traitment.Stats.Changed += (s, e) =>
                {
                    if (IsHandleCreated)
                        BeginInvoke((Action)(() => _Etape.Text = Traitment.Stats.ToString()));
                };
            }
        }
    }
}
