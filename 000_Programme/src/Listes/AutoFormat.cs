/*
 * Makes a list column show the label of the lookup table that matches its type. The dictionary
 * gives the table, AvRechFile.Description gives that table's label column, and the column's SQL
 * field becomes that label under the query alias. Titre picks the heading, using the current
 * user's own names for categories and levels.
 */
using System.Collections.Generic;
using AvTextBox;
using Browse;
using Parametre;

namespace Listes
{
    /// <summary>
    /// Mise en forme imposée d'une colonne selon la table qu'elle montre
    /// </summary>
    public static class AutoFormat
    {
        private static readonly Dictionary<FormatHeaderType, AvRechFile.table> _Tables = new Dictionary<FormatHeaderType, AvRechFile.table>
        {
            { FormatHeaderType.Cat1, AvRechFile.table.categorie1 }, { FormatHeaderType.Cat2, AvRechFile.table.categorie2 },
            { FormatHeaderType.Cat3, AvRechFile.table.categorie3 }, { FormatHeaderType.Cat4, AvRechFile.table.categorie4 },
            { FormatHeaderType.Niv1, AvRechFile.table.niveau1 }, { FormatHeaderType.Niv2, AvRechFile.table.niveau2 },
            { FormatHeaderType.Niv3, AvRechFile.table.niveau3 }, { FormatHeaderType.Niv4, AvRechFile.table.niveau4 },
            { FormatHeaderType.Collection, AvRechFile.table.collection }, { FormatHeaderType.Magasin, AvRechFile.table.magasin },
            { FormatHeaderType.Marque, AvRechFile.table.marque }, { FormatHeaderType.Saison, AvRechFile.table.saison },
            { FormatHeaderType.RFS, AvRechFile.table.sous_famille }
        };

        /// <summary>
        /// La colonne montre le libellé de la table de Type (Alias : alias de la table dans la requête) sous son titre
        /// </summary>
        public static void ForceFormat(BColumnHeader Colonne, FormatHeaderType Type, string Alias)
        {
            // A type missing from the dictionary throws KeyNotFoundException here, before the
            // column is changed.
            TableRecherche t = AvRechFile.Description(_Tables[Type]);
            // Only BrowseColumnHeader carries an SQL field, so other headers get only the title;
            // for example, alias "m" and label column L give "m.L".
            if (Colonne is BrowseColumnHeader)
                ((BrowseColumnHeader)Colonne).ChampSQL = Alias + "." + t.Libelle;
            Colonne.Text = Titre(Type);
        }

        private static string Titre(FormatHeaderType Type)
        {
            // Category and level headings come from the current user's local settings, so the same
            // column can have a different title for each user.
            ComportementLocal l = CurrentUser.Params.LocalComportement;
            switch (Type)
            {
                case FormatHeaderType.Cat1: return l.Categorie1;
                case FormatHeaderType.Cat2: return l.Categorie2;
                case FormatHeaderType.Cat3: return l.Categorie3;
                case FormatHeaderType.Cat4: return l.Categorie4;
                case FormatHeaderType.Niv1: return l.Niveau1;
                case FormatHeaderType.Niv2: return l.Niveau2;
                case FormatHeaderType.Niv3: return l.Niveau3;
                case FormatHeaderType.Niv4: return l.Niveau4;
                // Collection, Magasin, Marque and Saison fall to the default case and show the
                // enum name itself.
                case FormatHeaderType.RFS: return "Sous-famille";
                default: return Type.ToString();
            }
        }
    }
}
