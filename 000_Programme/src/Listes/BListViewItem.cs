namespace Listes
{
    /// <summary>
    /// Ligne d'une liste : une cellule par colonne, plus une cellule cachée pour la donnée de la ligne
    /// </summary>
    public class BListViewItem
    {
        public readonly BListViewData[] data;

        /// <summary>
        /// Ligne parente dans un arbre (null : racine)
        /// </summary>
        public BListViewItem Node;

        /// <summary>
        /// Vrai : les lignes filles ne sont pas affichées
        /// </summary>
        public bool Ferme;

        public BListViewItem(int NbCellules)
        {
            data = new BListViewData[NbCellules];
            for (int i = 0; i < NbCellules; i++)
                data[i] = new BListViewData();
        }

        /// <summary>
        /// Ligne dont les cellules portent ces données
        /// </summary>
        public BListViewItem(object[] Donnees) : this(Donnees.Length)
        {
            for (int i = 0; i < Donnees.Length; i++)
                data[i].donnee = Donnees[i];
        }

        /// <summary>
        /// Ligne d'arbre : son texte et sa donnée
        /// </summary>
        public BListViewItem(object Texte, object Donnee) : this(new[] { Texte, Donnee })
        {
        }

        /// <summary>
        /// Replie la branche : ses lignes filles sont cachées
        /// </summary>
        public void CloseTree()
        {
            Ferme = true;
        }

        internal bool EstDescendantDe(BListViewItem Parent)
        {
            for (BListViewItem n = Node; n != null; n = n.Node)
                if (n == Parent)
                    return true;
            return false;
        }

        /// <summary>
        /// Profondeur dans l'arbre (0 : racine)
        /// </summary>
        internal int Niveau
        {
            get
            {
                int n = 0;
                for (BListViewItem p = Node; p != null; p = p.Node)
                    n++;
                return n;
            }
        }

        /// <summary>
        /// Visible si aucun de ses ancêtres n'est replié
        /// </summary>
        internal bool Visible
        {
            get
            {
                for (BListViewItem p = Node; p != null; p = p.Node)
                    if (p.Ferme)
                        return false;
                return true;
            }
        }
    }
}
