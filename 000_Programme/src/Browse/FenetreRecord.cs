/*
 * Shows a record panel in a dialog with Ok and Cancel buttons under it. Ok asks the record to
 * save, and the window closes with DialogResult.OK only when saving succeeds. Cancel closes
 * without saving.
 */
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using TemplateRecord;
using VegaControl.Templates;

namespace Browse
{
    /// <summary>
    /// Fenêtre d'une fiche (RecordMetier) ouverte depuis une liste : « Ok » l'enregistre et ferme, « Annuler » ferme
    /// </summary>
    internal class FenetreRecord : VForm
    {
        private readonly RecordMetier _Fiche;

        public FenetreRecord(RecordMetier Fiche)
        {
            _Fiche = Fiche;
            VButtonTemplate ok = new VButtonTemplate { ButtonTemplate = VButtonTemplateType.Ok, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            VButtonTemplate annuler = new VButtonTemplate { ButtonTemplate = VButtonTemplateType.Annulation, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            // The client area is the record plus a 40-pixel strip for the buttons; for example, a
            // 600×400 record gives a 600×440 window.
            ClientSize = new Size(Fiche.Width, Fiche.Height + 40);
            Fiche.Location = new Point(0, 0);
            Fiche.Size = new Size(ClientSize.Width, ClientSize.Height - 40);
            Fiche.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // The buttons sit 32 pixels above the bottom and 85 pixels apart, and their anchoring
            // keeps them in the corner when the window is resized.
            ok.Location = new Point(ClientSize.Width - 170, ClientSize.Height - 32);
            annuler.Location = new Point(ClientSize.Width - 85, ClientSize.Height - 32);
            Controls.AddRange(new Control[] { Fiche, ok, annuler });
            AcceptButton = ok;
            CancelButton = annuler;
            ok.Click += (s, e) =>
            {
                // If the save fails, the window stays open so the user can correct the record.
                if (!_Fiche.Enregistrer())
                    return;
                DialogResult = DialogResult.OK;
                Close();
            };
            annuler.Click += (s, e) => Close();
        }
    }
}
