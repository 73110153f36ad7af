using System.Collections.Generic;

namespace Listes
{
    /// <summary>
    /// Lignes d'une liste, à plat ou en arbre (AddTree)
    /// </summary>
    public class BListViewItemCollection : List<BListViewItem>
    {
        public BListViewItemCollection() { }

        public BListViewItemCollection(IEnumerable<BListViewItem> Lignes) : base(Lignes) { }

        /// <summary>
        /// Ajoute une ligne sous sa ligne parente (null : à la racine), après les autres descendants du parent
        /// (Ouvert faux : la branche du parent est repliée)
        /// </summary>
        public void AddTree(BListViewItem Ligne, BListViewItem Parent = null, bool Ouvert = true)
        {
            Ligne.Node = Parent;
            if (Parent != null && !Ouvert)
                Parent.CloseTree();
            if (Parent == null)
            {
                Add(Ligne);
                return;
            }
            int i = IndexOf(Parent) + 1;
            while (i < Count && this[i].EstDescendantDe(Parent))
                i++;
            Insert(i, Ligne);
        }
    }
}
