using System;

namespace AvTextBox
{
    /// <summary>
    /// Recherche d'une ligne d'une table de la base nommée par TableToUse (clé, code et libellé de la table : voir
    /// TableRecherche sur chaque valeur de table)
    /// </summary>
    public class AvRechFile : AvRecherche
    {
        /// <summary>
        /// Tables des recherches. Les fichiers les nommaient de plusieurs façons, ramenées à une seule :
        /// magasin ← Magasin ; saison ← Saison, saisonmp ; collection ← collectionmp ;
        /// sous_famille ← SousFamille, souscategorie, RFS ; ParamReferencier ← referencier ;
        /// SiteInternet ← site ; Monnaies ← Monnaie, piu_monnaies ; vendeur ← Vendeur.
        /// </summary>
        public enum table
        {
            invalide,
            [TableRecherche("magasin", "no_magasin", "nom", "code_magasin")] magasin,
            [TableRecherche("marque", "no_marque", "nom")] marque,
            [TableRecherche("fournisseur", "no_fournisseur", "nom")] FOURNISSEUR,
            [TableRecherche("saison", "no_saison", "libelle")] saison,
            [TableRecherche("collection", "no_collection", "libelle")] collection,
            [TableRecherche("sous_famille", "no_sous_famille", "libelle")] sous_famille,
            [TableRecherche("categorie1", "no_categorie1", "libelle")] categorie1,
            [TableRecherche("categorie2", "no_categorie2", "libelle")] categorie2,
            [TableRecherche("categorie3", "no_categorie3", "libelle")] categorie3,
            [TableRecherche("categorie4", "no_categorie4", "libelle")] categorie4,
            [TableRecherche("niveau1", "no_niveau1", "libelle")] niveau1,
            [TableRecherche("niveau2", "no_niveau2", "libelle")] niveau2,
            [TableRecherche("niveau3", "no_niveau3", "libelle")] niveau3,
            [TableRecherche("niveau4", "no_niveau4", "libelle")] niveau4,
            [TableRecherche("param_referencier", "no_param_referencier", "libelle")] ParamReferencier,
            [TableRecherche("site_internet", "no_site_internet", "nom")] SiteInternet,
            [TableRecherche("monnaies", "no_monnaies", "libelle", "code")] Monnaies,
            [TableRecherche("vendeur", "no_vendeur", "nom")] vendeur
        }

        public table TableToUse { get; set; }

        /// <summary>
        /// Clé de la ligne choisie en nombre (null : aucune)
        /// </summary>
        public long? NextGenChoix
        {
            get
            {
                long n;
                return long.TryParse(Choix, out n) ? n : (long?)null;
            }
            set { Choix = value?.ToString() ?? ""; }
        }

        /// <summary>
        /// Table, clé, code et libellé lus pour une valeur de table (null : invalide)
        /// </summary>
        public static TableRecherche Description(table Table)
        {
            return (TableRecherche)Attribute.GetCustomAttribute(typeof(table).GetField(Table.ToString()), typeof(TableRecherche));
        }

        protected override string[] Requete()
        {
            TableRecherche t = Description(TableToUse);
            return t == null ? null : new[] { t.Cle, t.Code, t.Libelle, "FROM " + t.Table + " WHERE TRUE" };
        }
    }
}
