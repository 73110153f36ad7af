namespace Parametre
{
    /// <summary>
    /// Comportement local de l'utilisateur : noms donnés aux niveaux et aux catégories de la nomenclature,
    /// aux évènements des clients, et son thème
    /// </summary>
    public class ComportementLocal
    {
        public string Niveau1 = "Niveau 1";
        public string Niveau2 = "Niveau 2";
        public string Niveau3 = "Niveau 3";
        public string Niveau4 = "Niveau 4";
        public string Categorie1 = "Catégorie 1";
        public string Categorie2 = "Catégorie 2";
        public string Categorie3 = "Catégorie 3";
        public string Categorie4 = "Catégorie 4";
        public string EvtClient1 = "Évènement 1";
        public string EvtClient2 = "Évènement 2";
        public readonly ThemeUtilisateur Theme = new ThemeUtilisateur();

        /// <summary>
        /// Monnaie proposée par défaut (no_monnaies)
        /// </summary>
        public string MonnaieDefaut = "1";

        /// <summary>
        /// Collection proposée par défaut (numéro, vide : aucune)
        /// </summary>
        public string CollectionDefaut = "";

        // Import des modèles : décimales des prix, taille maximale d'une grille, taxe et étiquette par défaut
        // (numéros ; "" : les plus employées), sous-famille et catégories exigées (1) avant l'import automatique,
        // plus grand côté des photos importées (pixels, 0 : inchangées)
        public int TailleDecimal = 2;
        public int NombreMaxTaille = 30;
        public string TaxeDefault = "";
        public string EtiquetteDefault = "";
        public bool ForceTaxe;
        public bool ForceEtiquette;
        public int USous_Famille;
        public int UCategorie1;
        public int UCategorie2;
        public int UCategorie3;
        public int UCategorie4;
        public int DiaporamaInsertClientPhotoMaxSize = 1024;
        // Saisie manuelle des modèles (ImportManuel) : zones montrées (-1 : cachées)
        public int UCollection;
        public int USaison;
        public int UNiveau1;
        public int UNiveau2;
        public int UNiveau3;
        public int UNiveau4;
        public int ULibCritere;
        public int ULibModeles;

        // Import des clients : pays d'une adresse sans pays (numéro ; 16384 : aucun)
        public string PaysDefaut = "16384";
    }
}
