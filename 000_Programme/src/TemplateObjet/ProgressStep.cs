namespace TemplateObjet
{
    /// <summary>
    /// Étape d'un traitement affichée par sa fenêtre de progression
    /// </summary>
    public class ProgressStep
    {
        public readonly string Titre;
        public readonly string Libelle;

        /// <summary>
        /// Vrai : l'étape compte ses éléments (barre de progression), faux : pas de compte connu
        /// </summary>
        public readonly bool AvecCompte;

        public int NbTotal;

        public ProgressStep(string Titre, string Libelle, bool Dependant)
        {
            this.Titre = Titre;
            this.Libelle = Libelle;
            AvecCompte = Dependant;
        }
    }
}
