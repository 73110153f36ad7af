/*
 * A cell editor that holds its value as text in one TextBox filling the control. The selection
 * members and TextLength simply pass through to that TextBox.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Listes
{
    /// <summary>
    /// Saisie d'une cellule dans une zone de texte
    /// </summary>
    public class EditBoxSaisie : ControlSaisie
    {
        public readonly TextBox Edit = new TextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.FixedSingle };

        public EditBoxSaisie()
        {
            Controls.Add(Edit);
            // The minimum height is the TextBox's preferred height, so a single line of text
            // always stays visible.
            MinimumSize = new Size(0, Edit.PreferredHeight);
        }

        public override object Donnee
        {
            get { return Edit.Text; }
            // Whatever type is set, the value is stored as text, and null becomes an empty string;
            // the getter therefore always returns a string.
            set { Edit.Text = System.Convert.ToString(value); }
        }

        public override int SelectionStart { get { return Edit.SelectionStart; } set { Edit.SelectionStart = value; } }
        public override int SelectionLength { get { return Edit.SelectionLength; } set { Edit.SelectionLength = value; } }
        public override int TextLength { get { return Edit.TextLength; } }

        public override void SelectAll()
        {
            // The box takes focus before its whole text is selected.
            Edit.Select();
            Edit.SelectAll();
        }
    }
}
