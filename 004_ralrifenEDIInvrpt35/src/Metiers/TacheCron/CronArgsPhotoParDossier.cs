using NetworkLayer.Utilitaires;
using RepCommon;
using TemplateObjet;

namespace mellaNia.TacheCron
{
    /// <summary>
    /// Paramètres de l'import des photos par dossier (édités par Referencier.Utilitaires.ArgsPhotoParDossier)
    /// </summary>
    public class CronArgsPhotoParDossier : SerializableXml<CronArgsPhotoParDossier>
    {
        /// <summary>
        /// Masques des fichiers à importer, séparés par des points-virgules
        /// </summary>
        public string NameFiles = "";

        public VNWURL URL;

        /// <summary>
        /// Remplacer les photos d'une déclinaison qui en a déjà
        /// </summary>
        public bool Modifier;

        public bool DeleteServeur;

        /// <summary>
        /// Forme du nom des photos : balises &lt;Modele&gt;, &lt;Marque&gt;, &lt;Niveau1..4&gt;, &lt;LibelleModele&gt;,
        /// &lt;CodeBarre&gt;, &lt;NoCritmod&gt;, et les jokers * et ?
        /// </summary>
        public string FormeNom = "";

        /// <summary>
        /// Forme du nom par le code barre (exemple : ???&lt;codebarre&gt;?*)
        /// </summary>
        public string FormeCode = "";

        public bool NonReTelechargement = true;

        public TypeMedia TypeMedia;
    }
}
