using System.Collections.Generic;
using mellaNia.Common;
using TemplateObjet;

namespace mellaNia.Utilitaire
{
    /// <summary>
    /// Recherche des articles d'une ligne d'importation par leur modèle : condition SQL sur les alias
    /// m (modele), cm (critmod), a (article), lt (libtaille), n1..n4 (niveau1..4)
    /// </summary>
    public class RModele
    {
        private readonly Extracteur _Extracteur;
        private readonly string _No_Marque;

        public RModele(Extracteur Extracteur, string No_Marque)
        {
            _Extracteur = Extracteur;
            _No_Marque = No_Marque;
        }

        /// <summary>
        /// Condition sur le code modèle, les niveaux et la taille de la ligne (la taille seulement sans SansTaille),
        /// et la marque choisie ; Gencod reçoit le code barre de la ligne
        /// </summary>
        public string RetourWhere(ProgressTraitment Source, int Cpt, string Ligne, ref string Gencod, bool SansTaille)
        {
            InfoImportation info = _Extracteur.InfoImportation;
            List<string> conditions = new List<string>();
            InfoChamp gencod = info[ChampDImportation.Gencod];
            Gencod = gencod != null && gencod.Actif ? gencod.Champ : "";
            Ajoute(conditions, info[ChampDImportation.Code_modele], "lower(m.code_modele) = lower('{0}')");
            Ajoute(conditions, info[ChampDImportation.Niveau1], "lower(n1.libelle) = lower('{0}')");
            Ajoute(conditions, info[ChampDImportation.Niveau2], "lower(n2.libelle) = lower('{0}')");
            Ajoute(conditions, info[ChampDImportation.Niveau3], "lower(n3.libelle) = lower('{0}')");
            Ajoute(conditions, info[ChampDImportation.Niveau4], "lower(n4.libelle) = lower('{0}')");
            if (!SansTaille)
                Ajoute(conditions, info[ChampDImportation.Taille], "lower(lt.libelle) = lower('{0}')");
            if (!string.IsNullOrEmpty(_No_Marque))
                conditions.Add(string.Format("m.no_marque = '{0}'", _No_Marque.Replace("'", "''")));
            return conditions.Count == 0 ? "false" : string.Join(" AND ", conditions);
        }

        private static void Ajoute(List<string> Conditions, InfoChamp Champ, string Format)
        {
            if (Champ != null && Champ.Actif)
                Conditions.Add(string.Format(Format, Champ.Champ.Replace("'", "''")));
        }
    }
}
