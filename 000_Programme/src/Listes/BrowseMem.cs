using System.Collections.Generic;
using System.Linq;

namespace Listes
{
    /// <summary>
    /// Liste affichant une liste d'objets en mémoire : chaque objet remplit sa ligne par AppelLigneParLigne
    /// </summary>
    public class BrowseMem<T> : BListView
    {
        public delegate void TAppelLigneParLigne(List<T> Liste, T DonneeDansListe, BListViewItem Ligne);

        /// <summary>
        /// Remplissage d'une ligne depuis son objet
        /// </summary>
        public event TAppelLigneParLigne AppelLigneParLigne;

        public List<T> Liste = new List<T>();

        /// <summary>
        /// Génère les lignes depuis Liste et les affiche
        /// </summary>
        public void GeneListeNonThread()
        {
            Items = Liste.Select(d =>
            {
                BListViewItem ligne = new BListViewItem(Columns.Count + 1);
                AppelLigneParLigne?.Invoke(Liste, d, ligne);
                return ligne;
            }).ToList();
            Afficher();
        }
    }
}
