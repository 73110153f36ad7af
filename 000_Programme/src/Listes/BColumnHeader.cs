using System.ComponentModel;
using System.Drawing;
using RepCommon;

namespace Listes
{
    /// <summary>
    /// Colonne d'une liste : son titre, sa largeur, si elle se saisit et avec quel contrôle (TypeSaisie : rang dans
    /// BListView.ControlSaisies, 0 la zone de texte)
    /// </summary>
    public class BColumnHeader : Component
    {
        public string Text { get; set; } = "";
        public int Width { get; set; } = 120;
        public bool ColonneEdit { get; set; }
        public int TypeSaisie { get; set; }

        /// <summary>
        /// Case à cocher dans la colonne (la première colonne d'une liste en a toujours une)
        /// </summary>
        public bool CheckBox { get; set; }

        /// <summary>
        /// Mise en forme du texte de la cellule
        /// </summary>
        public ColumnCasing FormatChamp { get; set; }

        /// <summary>
        /// Texte de la cellule calculé depuis sa donnée (object[]) plutôt que sa donnée même
        /// </summary>
        public ProcedureFormatage.PTransform procStyle { get; set; }

        public bool AutoTrie { get; set; } = true;
        public BListView ListView { get; set; }
        public int PosIndex { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Font ColFont { get; set; }
        public Color ColForeColor { get; set; }
        public Font SFont { get; set; }
        public Image IconPackImg { get; set; }
        public Rectangle MargeColumn { get; set; }
        public ContentAlignment ColAlign { get; set; } = ContentAlignment.MiddleLeft;
        public int ImageIndex { get; set; } = -1;
        public string InfoToolTip { get; set; } = "";
        public object Tag { get; set; }

        /// <summary>
        /// Colonne cachée
        /// </summary>
        public bool Cachee { get; private set; }

        private int _Index;

        /// <summary>
        /// Rang de la colonne dans la liste (dès qu'elle y est ajoutée)
        /// </summary>
        public int Index
        {
            get { return ListView != null && ListView.Columns.Contains(this) ? ListView.Columns.IndexOf(this) : _Index; }
            internal set { _Index = value; }
        }

        public void Cacher()
        {
            Cachee = true;
            ListView?.Afficher();
        }

        public void Montrer()
        {
            Cachee = false;
            ListView?.Afficher();
        }
    }
}
