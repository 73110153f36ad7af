/*
 * Base reader that walks a file for an Extracteur. Lecture stores the extractor and calls the
 * derived Traitement. For each line, Traitement fills the profile fields through _ExtactionChamps
 * and then calls the TraitmentEntete delegate. A separator set on the reader takes precedence over
 * the profile option, and AvSplit splits lines while respecting double quotes.
 */
using System.Collections.Generic;
using System.Text;
using mellaNia.Common;
using TemplateObjet;

namespace mellaNia.Utilitaire
{
    /// <summary>
    /// Lecteur d'un fichier à importer : donne chaque ligne, ses champs extraits, à l'extracteur
    /// </summary>
    public abstract class LecteurFile
    {
        /// <summary>
        /// Matches Extracteur.TraitmentEntete, which the reader calls once per line after field
        /// extraction.
        /// </summary>
        public delegate void TraitmentEntete(ProgressTraitment Source, string Ligne);

        protected string _NameFile;
        protected InfoImportation _InfoImportation;
        protected TraitmentEntete _TraitmentEntete;
        protected IExtracteur _IExtracteur;
        protected TImp _TypeImport;
        /// <summary>
        /// Set by Lecture, so MessageErr only works once reading has started.
        /// </summary>
        private Extracteur _Extracteur;

        /// <summary>
        /// Séparateur des colonnes des lignes données à l'extracteur (sans valeur : celui du profil)
        /// </summary>
        public TSeparateur? Separateur;

        public LecteurFile(string NameFile, InfoImportation InfoImportation, TraitmentEntete TraitmentEntete, IExtracteur IExtracteur, TImp TypeImport)
        {
            _NameFile = NameFile;
            _InfoImportation = InfoImportation;
            _TraitmentEntete = TraitmentEntete;
            _IExtracteur = IExtracteur;
            _TypeImport = TypeImport;
        }

        /// <summary>
        /// Lit le fichier pour l'extracteur
        /// </summary>
        public void Lecture(ProgressTraitment Source, Extracteur Extracteur)
        {
            // Stored before Traitement so that MessageErr can reach the extractor while lines are
            // read.
            _Extracteur = Extracteur;
            Traitement(Source, Extracteur);
        }

        protected abstract void Traitement(ProgressTraitment Source, Extracteur Extracteur);

        /// <summary>
        /// Encodage du fichier choisi dans le profil
        /// </summary>
        protected Encoding _Encoding()
        {
            // Ansi means code page 1252 and Unicode means UTF-16 little endian; any other option
            // value falls back to UTF-8.
            switch ((TEncoding)_InfoImportation[OptionImportion.Encodage].Donnee)
            {
                case TEncoding.Ansi: return Encoding.GetEncoding(1252);
                case TEncoding.Ascii: return Encoding.ASCII;
                case TEncoding.Unicode: return Encoding.Unicode;
            }
            return Encoding.UTF8;
        }

        protected void MessageErr(string Texte)
        {
            _Extracteur.MessageErr(Texte);
        }

        protected void _ExtactionChamps(string Ligne, Extracteur Extracteur)
        {
            // A value in Separateur takes precedence over the profile option; Importer gives the
            // EDIFACT reader a semicolon this way.
            Extracteur.ExtractionChamps(Ligne, Separateur ?? (TSeparateur)_InfoImportation[OptionImportion.SeparateurColonne].Donnee);
        }

        /// <summary>
        /// Découpe une ligne selon le séparateur ; une colonne entre guillemets garde ses séparateurs ("" : un guillemet)
        /// </summary>
        private static readonly char[] _Caracteres = { ';', ',', '\t', '.', '|', ' ' };

        /// <summary>
        /// Splits on one separator, treating quoted text as a single column. Example with ';':
        /// a;"b;c";"d""e" gives a, b;c and d"e. Quote marks are dropped, an empty line gives one
        /// empty column, and a trailing separator adds an empty last column.
        /// </summary>
        public static List<string> AvSplit(string Ligne, TSeparateur Separateur)
        {
            // The enum's integer value indexes _Caracteres, so the array order must follow
            // TSeparateur.
            char sep = _Caracteres[(int)Separateur];
            List<string> colonnes = new List<string>();
            StringBuilder colonne = new StringBuilder();
            bool guillemets = false;
            for (int i = 0; i < Ligne.Length; i++)
            {
                char c = Ligne[i];
                if (c == '"')
                {
                    // Inside quotes, a doubled quote becomes one literal quote and the second one
                    // is skipped.
                    if (guillemets && i + 1 < Ligne.Length && Ligne[i + 1] == '"')
                    {
                        colonne.Append('"');
                        i++;
                    }
                    else
                        guillemets = !guillemets;
                }
                else if (c == sep && !guillemets)
                {
                    colonnes.Add(colonne.ToString());
                    colonne.Clear();
                }
                else
                    colonne.Append(c);
            }
            colonnes.Add(colonne.ToString());
            return colonnes;
        }
    }
}
