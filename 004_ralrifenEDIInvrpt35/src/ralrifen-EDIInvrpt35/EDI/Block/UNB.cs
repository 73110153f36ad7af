using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Interchange : UNA (si forcé), UNB, ses groupes, UNZ avec le nombre de groupes écrits (ou de messages sans groupe)
    /// </summary>
    public class UNB : WriteEDI
    {
        public readonly UNA UNA;
        public string IdentifiantDeSyntaxe = "UNOA";
        public string NumeroDeLaVersion = "3";
        public S002 S002 = new S002();
        public S003 S003 = new S003();
        public S004 S004 = new S004();
        public string ReferenceDeControle = "";

        /// <summary>
        /// Compteur libre des exportateurs (numéro de ligne)
        /// </summary>
        public int Cpt;

        public List<UNG> UNGs = new List<UNG>();

        /// <summary>
        /// Arguments du nom de fichier de l'interchange
        /// </summary>
        public List<object> infos = new List<object>();

        public UNB(UNA UNA) : base(UNA, "UNB")
        {
            this.UNA = UNA;
        }

        /// <summary>
        /// Nombre de messages de l'interchange
        /// </summary>
        public int NombreDeMessages
        {
            get { return UNGs.Sum(g => g.UNHs.Count); }
        }

        protected override object[] Elements()
        {
            return new object[] { new Syntaxe(IdentifiantDeSyntaxe, NumeroDeLaVersion), S002, S003, S004, ReferenceDeControle };
        }

        /// <summary>
        /// Écrit l'interchange ; RetourAlaLigne : un segment par ligne
        /// </summary>
        public void Write(TextWriter Sortie, bool RetourAlaLigne)
        {
            List<string> segments = new List<string>();
            segments.Add(Segment());
            foreach (UNG g in UNGs)
                segments.AddRange(g.Segments());
            int nombre = UNGs.Any(g => g.Ecrit) ? UNGs.Count(g => g.Ecrit) : NombreDeMessages;
            segments.Add(UNA.Segment("UNZ", new object[] { nombre.ToString(), ReferenceDeControle }));
            if (UNA.Ecrire)
                segments.Insert(0, UNA.Entete());
            foreach (string s in segments)
            {
                Sortie.Write(s);
                if (RetourAlaLigne)
                    Sortie.Write("\r\n");
            }
        }

        /// <summary>
        /// Composite S001 : identifiant et version de la syntaxe
        /// </summary>
        private class Syntaxe : Composite
        {
            private readonly string _Identifiant, _Version;

            public Syntaxe(string Identifiant, string Version)
            {
                _Identifiant = Identifiant;
                _Version = Version;
            }

            internal override string[] Composants()
            {
                return new string[] { _Identifiant, _Version };
            }
        }
    }
}
