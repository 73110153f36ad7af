using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace mellaNia.EDI.Block
{
    /// <summary>
    /// UNA : caractères de service de l'interchange (séparateurs, marque décimale, caractère d'échappement)
    /// </summary>
    public class UNA
    {
        public char SeparateurDeComposant = ':';
        public char SeparateurDElement = '+';
        public char MarqueDecimale = '.';
        public char CaractereDEchappement = '?';
        public char Reserve = ' ';
        public char TerminateurDeSegment = '\'';

        /// <summary>
        /// L'en-tête UNA est écrit en tête du fichier
        /// </summary>
        public bool Ecrire { get; private set; }

        public void ForceWrite()
        {
            Ecrire = true;
        }

        /// <summary>
        /// L'en-tête UNA (« UNA:+.? ' »)
        /// </summary>
        public string Entete()
        {
            return "UNA" + SeparateurDeComposant + SeparateurDElement + MarqueDecimale + CaractereDEchappement + Reserve + TerminateurDeSegment;
        }

        /// <summary>
        /// Nombre décimal écrit sans séparateur de milliers, avec la marque décimale de l'UNA
        /// </summary>
        public string StringDecimal(decimal Valeur)
        {
            return Valeur.ToString("0.##########", CultureInfo.InvariantCulture).Replace('.', MarqueDecimale);
        }

        /// <summary>
        /// Donnée précédée du caractère d'échappement devant chaque caractère de service
        /// </summary>
        public string Echapper(string Donnee)
        {
            if (string.IsNullOrEmpty(Donnee))
                return "";
            StringBuilder sb = new StringBuilder();
            foreach (char c in Donnee)
            {
                if (c == SeparateurDeComposant || c == SeparateurDElement || c == CaractereDEchappement || c == TerminateurDeSegment)
                    sb.Append(CaractereDEchappement);
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Assemble un segment : les composants et éléments vides en fin sont retirés
        /// </summary>
        internal string Segment(string Etiquette, object[] Elements)
        {
            List<string> elements = new List<string>();
            foreach (object e in Elements)
            {
                Composite composite = e as Composite;
                elements.Add(composite == null ? Echapper((string)e) : Joindre(composite.Composants(), SeparateurDeComposant, true));
            }
            string texte = Joindre(elements.ToArray(), SeparateurDElement, false);
            return Etiquette + (texte == "" ? "" : SeparateurDElement + texte) + TerminateurDeSegment;
        }

        private string Joindre(string[] Parties, char Separateur, bool AEchapper)
        {
            int n = Parties.Length;
            while (n > 0 && string.IsNullOrEmpty(Parties[n - 1]))
                n--;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < n; i++)
            {
                if (i > 0)
                    sb.Append(Separateur);
                sb.Append(AEchapper ? Echapper(Parties[i]) : Parties[i]);
            }
            return sb.ToString();
        }
    }
}
