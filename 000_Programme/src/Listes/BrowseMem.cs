using System.Collections.Generic;
using System.Linq;
using TemplateObjet;

namespace Listes
{
    /// <summary>
    /// Liste affichant une liste d'objets en mémoire : chaque objet remplit sa ligne par AppelLigneParLigne
    /// </summary>
    public class BrowseMem<T> : BListView
    {
        public delegate void TAppelLigneParLigne(List<T> Liste, T DonneeDansListe, BListViewItem Ligne);

        public delegate void TControleLigneParLigne(List<T> Liste, T DonneeDansListe, ref bool AfficherLigne);

        /// <summary>
        /// Remplissage d'une ligne depuis son objet
        /// </summary>
        public event TAppelLigneParLigne AppelLigneParLigne;

        /// <summary>
        /// Un objet est-il affiché (AfficherLigne = false : non)
        /// </summary>
        public event TControleLigneParLigne ControleLigneParLigne;

        public List<T> Liste = new List<T>();

        /// <summary>
        /// Génère les lignes depuis Liste et les affiche
        /// </summary>
        public void GeneListeNonThread()
        {
            Items = new BListViewItemCollection(Liste.Where(d =>
            {
                bool afficher = true;
                ControleLigneParLigne?.Invoke(Liste, d, ref afficher);
                return afficher;
            }).Select(d =>
            {
                BListViewItem ligne = new BListViewItem(Columns.Count + 1);
                ligne.data[Columns.Count].donnee = d;
                AppelLigneParLigne?.Invoke(Liste, d, ligne);
                return ligne;
            }).ToList());
        }

        public override void Rafraichir()
        {
            GeneListeNonThread();
        }

        /// <summary>
        /// Applique les réglages de l'utilisateur (à l'ouverture)
        /// </summary>
        public virtual void UpdateIU(UserConfort UserConfort)
        {
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignMode)
                UpdateIU(new UserConfort());
        }
    }
}
