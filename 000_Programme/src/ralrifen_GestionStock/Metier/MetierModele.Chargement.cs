using RepGestionBase;
using TemplateObjet;

namespace ralrifen_GestionStock.Metier
{
    public partial class MetierModele
    {
        /// <summary>
        /// Le modèle de numéro No_Modele (texte), avec ses déclinaisons si AvecCritMods
        /// </summary>
        public static MetierModele LoadFromModele(ContexteMetier Contexte, string No_Modele, bool AvecCritMods, ProgressTraitment Source)
        {
            return LoadFromModeleOnly(Contexte, long.Parse(No_Modele), AvecCritMods, Source);
        }

        /// <summary>
        /// Vrai si le modèle n'est pas encore dans la base
        /// </summary>
        public bool IsCreation()
        {
            return _Modele.Nouveau;
        }
    }
}
