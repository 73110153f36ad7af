/*
 * Parses an EDIFACT interchange against the structure of one message type and turns the result
 * into CSV rows; the structure and the segment, composite, element and code descriptions come from
 * the static RepertoireD96A tables. The constructor builds the group and segment tree of the type.
 * Analyse splits the file into raw segments, then places each UNH…UNT range into that tree as
 * BloqueSegment, Segment, SousSegment and Element objects, flagging errors on them. The layout
 * (Parametres) records which elements become columns and which blocks start rows; each layout
 * change recomputes column positions, and CalculCSV walks an analysis result with that layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using mellaNia.NextGenEDI.Structure;
using TemplateObjet;

namespace mellaNia.NextGenEDI
{
    /// <summary>
    /// Analyse d'un fichier EDIFACT (UNA, UNB, UNH…UNT, UNZ) selon le répertoire de son type de message
    /// (blocs, segments, sous-segments et éléments), et mise en page de son export en colonnes :
    /// éléments exportés, noms des colonnes, ordre, et lignes commencées par les blocs
    /// </summary>
    public class NextGenEDI
    {
        #region Constantes
        /// <summary>Segment dont la valeur porte l'étiquette de la ligne d'en-tête</summary>
        public const string SegmentBGM = "BGM";
        /// <summary>Statut obligatoire du répertoire</summary>
        public const string Obligatoire = "M";
        #endregion

        #region Mise en page
        /// <summary>
        /// Une colonne exportée : l'élément (Donnee), les qualifiants de son segment (InfoTags) et sa place dans sa ligne
        /// </summary>
        public class TagOptions
        {
            /// <summary>Clé longue de l'élément</summary>
            public string Cle = "";
            /// <summary>
            /// Holds the element code only, with an empty value; Cle is what identifies the column.
            /// </summary>
            public Infos Donnee = new Infos();
            /// <summary>
            /// Qualifier code and value pairs of the element's segment at the time the column was
            /// added, copied so they are saved with the layout.
            /// </summary>
            public List<Infos> InfoTags = new List<Infos>();
            /// <summary>Blocs qui contiennent l'élément, du plus large au plus proche</summary>
            public List<string> Blocs = new List<string>();
            /// <summary>Colonne dans sa ligne (0 : étiquette de la ligne)</summary>
            [XmlIgnore]
            public int SousOrdre;
        }

        /// <summary>
        /// Bloc qui commence une ligne : 1 à chaque occurrence, 2 en revenant ensuite à la ligne du bloc parent
        /// </summary>
        public class LigneBloc
        {
            /// <summary>
            /// Short key of the block (GetKeyShort), matched against blocks while rows are built.
            /// </summary>
            public string Cle = "";
            /// <summary>
            /// 0 gives no own row, 1 an own row for each occurrence, 2 an own row and then a return
            /// to the enclosing row type; AddRemoveNewLigne cycles it.
            /// </summary>
            public int Mode;
            /// <summary>
            /// Label written in column 0 of the block's rows.
            /// </summary>
            public string Champ = "";
        }

        /// <summary>
        /// La mise en page enregistrée dans l'option du profil
        /// </summary>
        public class Parametres : SerializableXml<Parametres>
        {
            /// <summary>
            /// Overwritten with the analyser's type on save.
            /// </summary>
            public string TypeEDI = "";
            /// <summary>
            /// Label of the header row of each message.
            /// </summary>
            public string LigneDefaut = "";
            public List<LigneBloc> Lignes = new List<LigneBloc>();
            /// <summary>
            /// The order of this list is the export order; SerOrdre moves entries within it.
            /// </summary>
            public List<TagOptions> Colonnes = new List<TagOptions>();
            /// <summary>Noms des colonnes (Code : clé de l'élément, Valeur : nom)</summary>
            public List<Infos> Noms = new List<Infos>();
        }
        #endregion

        #region Répertoire
        /// <summary>
        /// Node of the message structure: a group when Enfants is set (codes starting with SG), a
        /// segment otherwise.
        /// </summary>
        private class Def
        {
            public string Code;
            public string Statut;
            /// <summary>
            /// Maximum number of repetitions given in the structure text.
            /// </summary>
            public int Max;
            /// <summary>
            /// Set for segments only: 1-based rank among all segments of the message in structure
            /// order; groups keep 0.
            /// </summary>
            public int Ordre;
            public List<Def> Enfants;
            /// <summary>
            /// Tag that opens this node: its own code for a segment, its first child's code for a
            /// group, since a group occurrence begins with its first segment.
            /// </summary>
            public string Declencheur { get { return Enfants == null ? Code : Enfants[0].Code; } }
        }

        /// <summary>
        /// Definition of a data element or composite within a segment; Composants is set only for
        /// composites.
        /// </summary>
        private class DefDonnee
        {
            public string Code;
            public string Statut;
            /// <summary>
            /// Third colon-separated field of the definition, empty when it is absent.
            /// </summary>
            public string Format;
            public List<DefDonnee> Composants;
        }

        /// <summary>
        /// Filled once by the static constructor and shared by all instances, keyed by segment,
        /// composite or element code.
        /// </summary>
        private static readonly Dictionary<string, AideSegment> _AidesSegments = new Dictionary<string, AideSegment>();
        private static readonly Dictionary<string, List<DefDonnee>> _DefSegments = new Dictionary<string, List<DefDonnee>>();
        private static readonly Dictionary<string, AideSousSegment> _AidesComposites = new Dictionary<string, AideSousSegment>();
        private static readonly Dictionary<string, AideElement> _AidesElements = new Dictionary<string, AideElement>();
        /// <summary>
        /// Element codes marked with a leading * in the element table; their values are handled as
        /// qualifiers, not as data.
        /// </summary>
        private static readonly HashSet<string> _Qualifiants = new HashSet<string>();
        /// <summary>
        /// Code lists keyed by element code, each mapping a code value to its description.
        /// </summary>
        private static readonly Dictionary<string, Options> _Options = new Dictionary<string, Options>();

        /// <summary>
        /// A segment entry is code|name|description|definitions; definitions are separated by ';',
        /// and a composite is written code:status[:format](component,component…).
        /// </summary>
        static NextGenEDI()
        {
            foreach (string s in RepertoireD96A.Segments)
            {
                string[] t = s.Split('|');
                _AidesSegments[t[0]] = new AideSegment { Code = t[0], Nom = t[1], Description = t[2] };
                List<DefDonnee> l = new List<DefDonnee>();
                foreach (string d in t[3].Split(';'))
                {
                    // A '(' marks a composite: the text before it defines the composite itself,
                    // the text inside lists its components.
                    int p = d.IndexOf('(');
                    if (p < 0)
                        l.Add(_LireDonnee(d));
                    else
                    {
                        DefDonnee c = _LireDonnee(d.Substring(0, p));
                        // TrimEnd drops the closing parenthesis before the components are split on
                        // commas.
                        c.Composants = d.Substring(p + 1).TrimEnd(')').Split(',').Select(_LireDonnee).ToList();
                        l.Add(c);
                    }
                }
                _DefSegments[t[0]] = l;
            }
            foreach (string s in RepertoireD96A.Composites)
            {
                string[] t = s.Split('|');
                _AidesComposites[t[0]] = new AideSousSegment { Code = t[0], Nom = t[1], Description = t[1] };
            }
            foreach (string s in RepertoireD96A.Elements)
            {
                string[] t = s.Split('|');
                // The * prefix is removed once the code is recorded, so stored names never carry
                // it.
                if (t[1].StartsWith("*"))
                {
                    _Qualifiants.Add(t[0]);
                    t[1] = t[1].Substring(1);
                }
                _AidesElements[t[0]] = new AideElement { Code = t[0], Nom = t[1], Description = t[1] };
            }
            // Each entry is element|value=name|value=name…; the element must already be in the
            // element table, otherwise the indexer throws during type initialisation.
            foreach (string s in RepertoireD96A.Codes)
            {
                string[] t = s.Split('|');
                AideElement a = _AidesElements[t[0]];
                Options o = new Options { Code = t[0], Nom = a.Nom, Description = "" };
                foreach (string c in t.Skip(1))
                {
                    string[] cv = c.Split('=');
                    o.DicElements[cv[0]] = new AideElement { Code = cv[0], Nom = cv[1], Description = "" };
                }
                _Options[t[0]] = o;
            }
        }

        /// <summary>
        /// Splits code:status[:format]; an entry needs at least the code and the status.
        /// </summary>
        private static DefDonnee _LireDonnee(string Texte)
        {
            string[] t = Texte.Split(':');
            return new DefDonnee { Code = t[0], Statut = t[1], Format = t.Length > 2 ? t[2] : "" };
        }

        /// <summary>
        /// Builds the structure tree from a ';'-separated list of 'code status max' entries, each
        /// prefixed by one dot per nesting level below the root.
        /// </summary>
        private static Def _LireMessage(string Type, string Texte)
        {
            // The root stands for the whole message, mandatory and occurring once.
            Def Racine = new Def { Code = Type, Statut = Obligatoire, Max = 1, Enfants = new List<Def>() };
            // Stack of open groups indexed by depth: Niveaux[n] receives the entries that have n
            // dots.
            List<Def> Niveaux = new List<Def> { Racine };
            int Ordre = 0;
            foreach (string s in Texte.Split(';'))
            {
                // The number of leading dots is the depth, e.g. 0 for an undotted entry and 2 for
                // '..X M 1'.
                int Niveau = s.Length - s.TrimStart('.').Length;
                string[] t = s.Substring(Niveau).Split(' ');
                Def d = new Def { Code = t[0], Statut = t[1], Max = int.Parse(t[2]) };
                // Only segments are numbered, so Ordre follows the order of segments across the
                // whole message whatever their group.
                if (d.Code.StartsWith("SG"))
                    d.Enfants = new List<Def>();
                else
                    d.Ordre = ++Ordre;
                // An entry with n dots needs a group open at depth n-1 from a preceding group
                // entry; otherwise the index is out of range.
                Niveaux[Niveau].Enfants.Add(d);
                if (d.Enfants != null)
                {
                    // A new group closes every deeper group still open and becomes the target of
                    // entries one level below it. Example: root, SG1, .SG2, ..A, .B: SG2 is pushed
                    // at index 2 and takes A, while B (one dot) goes into Niveaux[1], that is SG1.
                    Niveaux.RemoveRange(Niveau + 1, Niveaux.Count - Niveau - 1);
                    Niveaux.Add(d);
                }
            }
            return Racine;
        }
        #endregion

        #region Privées
        private readonly string _Type;
        private readonly bool _IgnoreCRLF;
        private readonly string _NomMessage;
        private readonly Def _Message;
        /// <summary>
        /// Group code to opening tag, filled for every group at construction; RetourInfo uses it to
        /// name groups.
        /// </summary>
        private readonly Dictionary<string, string> _Declencheurs = new Dictionary<string, string>();
        private bool _SegmentsVides;
        private bool _ElementsVides;
        private Parametres _Param = new Parametres();
        /// <summary>
        /// Column count including the label column, recomputed by _CalculOrdre.
        /// </summary>
        private int _NbColonnes;

        /// <summary>
        /// Raw segment: Donnees[0] holds the tag component(s), each later entry one data element
        /// split into its components.
        /// </summary>
        private class SegmentLu
        {
            public string Tag;
            public List<string[]> Donnees;
        }
        #endregion

        #region Constructeur
        /// <summary>
        /// Analyseur d'un type de message (PRICAT, ORDERS, ORDRSP, DESADV)
        /// </summary>
        /// <param name="TypeEDI">Type de message</param>
        /// <param name="IgnoreCRLF">Vrai : les retours à la ligne sont ignorés ; faux : ils terminent aussi un segment</param>
        public NextGenEDI(string TypeEDI, bool IgnoreCRLF)
        {
            // Message[0] is the message name, Message[1] the structure text read by _LireMessage;
            // an unknown type throws ArgumentException.
            string[] Message;
            if (!RepertoireD96A.Messages.TryGetValue(TypeEDI, out Message))
                throw new ArgumentException(string.Format("Type de message EDI inconnu : {0}", TypeEDI));
            _Type = TypeEDI;
            _IgnoreCRLF = IgnoreCRLF;
            _NomMessage = Message[0];
            _Message = _LireMessage(TypeEDI, Message[1]);
            _Declencheurs_(_Message);
            _Param.TypeEDI = TypeEDI;
        }

        /// <summary>
        /// Walks groups only, depth first; segments get no entry.
        /// </summary>
        private void _Declencheurs_(Def d)
        {
            foreach (Def e in d.Enfants.Where(x => x.Enfants != null))
            {
                _Declencheurs[e.Code] = e.Declencheur;
                _Declencheurs_(e);
            }
        }
        #endregion

        #region Lecture du fichier
        /// <summary>
        /// Découpe le fichier en segments, éléments et composants (séparateurs de UNA, caractère libérateur)
        /// </summary>
        private List<SegmentLu> _Lecture(string FileName)
        {
            // The file is decoded as strict UTF-8, which throws on invalid bytes, and falls back
            // to ISO-8859-1, which accepts any byte.
            byte[] Octets = File.ReadAllBytes(FileName);
            string Texte;
            try { Texte = new UTF8Encoding(false, true).GetString(Octets); }
            catch (DecoderFallbackException) { Texte = Encoding.GetEncoding("ISO-8859-1").GetString(Octets); }
            // The decoder keeps a byte order mark as U+FEFF, which would otherwise stick to the
            // first tag.
            if (Texte.Length > 0 && Texte[0] == '\uFEFF')
                Texte = Texte.Substring(1);

            // Default separators, used when the file has no UNA header.
            char Composant = ':', Element = '+', Liberateur = '?', Fin = '\'';
            int Debut = 0;
            // In UNA the component separator, element separator, release character and segment
            // terminator sit at indexes 3, 4, 6 and 8; indexes 5 and 7 are not used. Reading
            // starts after these nine characters, so UNA never appears as a segment.
            if (Texte.StartsWith("UNA") && Texte.Length >= 9)
            {
                Composant = Texte[3];
                Element = Texte[4];
                Liberateur = Texte[6];
                Fin = Texte[8];
                Debut = 9;
            }

            // Parser state: Courant builds one value, Composants the components of the current
            // element, Donnees the elements of the current segment.
            List<SegmentLu> Segments = new List<SegmentLu>();
            List<string[]> Donnees = new List<string[]>();
            List<string> Composants = new List<string>();
            StringBuilder Courant = new StringBuilder();
            // Closes the current segment and keeps it only if it holds more than a blank tag, so
            // line breaks and a final terminator do not produce empty segments.
            Action FinSegment = () =>
            {
                Composants.Add(Courant.ToString());
                Donnees.Add(Composants.ToArray());
                // Example: with IgnoreCRLF false, a terminator followed by CR LF makes two extra
                // calls that each see one blank value, and both are dropped.
                if (Donnees.Count > 1 || Donnees[0].Length > 1 || Donnees[0][0].Trim() != "")
                {
                    // Spaces around the tag are trimmed so tag comparisons ignore indentation.
                    Donnees[0][0] = Donnees[0][0].Trim();
                    Segments.Add(new SegmentLu { Tag = Donnees[0][0], Donnees = Donnees });
                }
                Donnees = new List<string[]>();
                Composants = new List<string>();
                Courant.Clear();
            };
            // The release character makes the next character literal, even a separator or a line
            // break; a release as the very last character falls through and is treated like any
            // other character.
            for (int i = Debut; i < Texte.Length; i++)
            {
                char c = Texte[i];
                // Line breaks never become part of a value: they are dropped, or end a segment
                // when IgnoreCRLF is false.
                if (c == '\r' || c == '\n')
                {
                    if (!_IgnoreCRLF)
                        FinSegment();
                }
                else if (c == Liberateur && i + 1 < Texte.Length)
                    Courant.Append(Texte[++i]);
                else if (c == Composant)
                {
                    // Component separator: the value ends but the element continues.
                    Composants.Add(Courant.ToString());
                    Courant.Clear();
                }
                else if (c == Element)
                {
                    // Element separator: the value closes the current element, which is added to
                    // the segment.
                    Composants.Add(Courant.ToString());
                    Donnees.Add(Composants.ToArray());
                    Composants = new List<string>();
                    Courant.Clear();
                }
                else if (c == Fin)
                    FinSegment();
                else
                    Courant.Append(c);
            }
            // Flushes text after the last terminator; a blank tail is discarded by the check in
            // FinSegment.
            FinSegment();
            return Segments;
        }
        #endregion

        #region Analyse
        /// <summary>
        /// Analyse le fichier : segments de service, puis chaque message placé dans la structure de son répertoire
        /// </summary>
        /// <param name="Progress">Annulation</param>
        /// <param name="FileName">Fichier EDI</param>
        /// <param name="SegmentsVides">Donner aussi les blocs et segments du répertoire absents du fichier</param>
        /// <param name="ElementsVides">Donner aussi les sous-segments et éléments vides (avec SegmentsVides)</param>
        /// <param name="Controle">Contrôler le type de message de UNH et le nombre de segments de UNT</param>
        public List<BloqueSegment> Analyse(ProgressTraitment Progress, string FileName, bool SegmentsVides, bool ElementsVides, bool Controle)
        {
            // ElementsVides takes effect only together with SegmentsVides.
            _SegmentsVides = SegmentsVides;
            _ElementsVides = SegmentsVides && ElementsVides;
            List<SegmentLu> Lus = _Lecture(FileName);
            List<BloqueSegment> Resultat = new List<BloqueSegment>();
            List<BloqueSegment> Messages = new List<BloqueSegment>();
            int i = 0;
            // Each pass consumes either a UNH…UNT range or one segment outside messages.
            while (i < Lus.Count)
            {
                if (Progress != null)
                    Progress.CancelCheck();
                if (Lus[i].Tag == "UNH")
                {
                    // Fin ends up just after the matching UNT, or at the end of the file when no
                    // UNT follows.
                    int Fin = i;
                    while (Fin < Lus.Count && Lus[Fin].Tag != "UNT")
                        Fin++;
                    Fin = Math.Min(Fin + 1, Lus.Count);
                    // Root block of one message; its Cpt is set to the message count at the end.
                    BloqueSegment Message = new BloqueSegment { Code = _Type, Type = Obligatoire, CptMax = 9999 };
                    int Debut = i;
                    // _Placer advances i; segments of the range that it leaves unplaced are taken
                    // by later passes of this loop as segments outside a message.
                    _Placer(_Message.Enfants, Lus, ref i, Fin, Message, true);
                    if (Controle)
                        _Controle(Message, Lus, Debut, Fin);
                    Messages.Add(Message);
                    Resultat.Add(Message);
                }
                else
                {
                    // Outside a message a segment is read without structure context and flagged
                    // unless it is UNB, UNZ, UNG or UNE.
                    Segment Service = _Segment(Lus[i], null, null);
                    Service.Cpt = Service.CptMax = 1;
                    if (!new[] { "UNB", "UNZ", "UNG", "UNE" }.Contains(Service.Code))
                        _Erreur(Service, string.Format("Segment {0} hors d'un message", Service.Code));
                    Resultat.Add(Service);
                    i++;
                }
            }
            // Every message block gets the total number of messages as its count, as repeated
            // blocks do in _Placer.
            foreach (BloqueSegment m in Messages)
                m.Cpt = Messages.Count;
            return Resultat;
        }

        /// <summary>
        /// Compares the message type in UNH with the analyser's type, and the count in UNT with the
        /// segments of the range.
        /// </summary>
        private void _Controle(BloqueSegment Message, List<SegmentLu> Lus, int Debut, int Fin)
        {
            // UNH's third entry, after the tag and the message reference, is the message
            // identifier whose first component is the type; a missing one compares as empty and is
            // flagged.
            string[] S009 = Lus[Debut].Donnees.Count > 2 ? Lus[Debut].Donnees[2] : new[] { "" };
            if (S009[0] != _Type)
                _Erreur(Message, string.Format("Message {0} analysé comme {1}", S009[0], _Type));
            // Fin - Debut counts from UNH to UNT inclusive: UNH, BGM, UNT gives 3. A missing or
            // non-numeric count is not checked.
            SegmentLu UNT = Lus[Fin - 1];
            int Nombre;
            if (UNT.Tag != "UNT")
                _Erreur(Message, "Message sans UNT");
            else if (UNT.Donnees.Count > 1 && int.TryParse(UNT.Donnees[1][0], out Nombre) && Nombre != Fin - Debut)
                _Erreur(Message, string.Format("UNT annonce {0} segments, le message en a {1}", Nombre, Fin - Debut));
        }

        /// <summary>
        /// Place les segments lus dans la structure : chaque définition prend les segments qui la déclenchent, dans l'ordre
        /// </summary>
        private void _Placer(List<Def> Defs, List<SegmentLu> Lus, ref int i, int Fin, BloqueSegment Parent, bool Racine)
        {
            // d walks the definitions while i walks the read segments; each branch either consumes
            // a segment or moves to the next definition, so the loop ends.
            int d = 0;
            while (d < Defs.Count)
            {
                Def Def = Defs[d];
                string Tag = i < Fin ? Lus[i].Tag : null;
                // The current segment opens this definition: all consecutive occurrences are
                // collected.
                if (Tag == Def.Declencheur)
                {
                    List<BloqueSegment> Trouves = new List<BloqueSegment>();
                    // Repeats while the next tag is still the trigger. Inside a group the first
                    // definition is the group's own opening segment, so at d == 0 a repeat ends
                    // this occurrence and returns, letting the caller start the next group
                    // occurrence; the root has no such limit.
                    do
                    {
                        // A group occurrence recursively takes the segments that fit its children.
                        if (Def.Enfants != null)
                        {
                            BloqueSegment Bloc = new BloqueSegment { Code = Def.Code, Type = Def.Statut, CptMax = Def.Max, Parent = Parent };
                            Parent.Segments.Add(Bloc);
                            _Placer(Def.Enfants, Lus, ref i, Fin, Bloc, false);
                            Trouves.Add(Bloc);
                        }
                        else
                            Trouves.Add(_Segment(Lus[i++], Parent, Def));
                    }
                    while (i < Fin && Lus[i].Tag == Def.Declencheur && (Racine || d > 0));
                    // Each occurrence carries how many consecutive occurrences were found, e.g. 3
                    // for three in a row.
                    foreach (BloqueSegment b in Trouves)
                        b.Cpt = Trouves.Count;
                    d++;
                }
                else if (Tag != null && Racine && !Defs.Skip(d).Any(x => x.Declencheur == Tag))
                {
                    // At the root only: a tag that matches no remaining definition is kept as an
                    // unexpected segment with an error, rather than ending placement. Inside a
                    // group the last branch applies instead, the definition counts as absent and
                    // the tag goes back to the caller.
                    Segment Inattendu = _Segment(Lus[i++], Parent, null);
                    Inattendu.Cpt = 1;
                    _Erreur(Inattendu, string.Format("Segment {0} inattendu à cette place du message {1}", Inattendu.Code, _Type));
                }
                else
                {
                    // Absent definition: with SegmentsVides it is still shown, empty.
                    if (_SegmentsVides)
                        _Vide(Def, Parent);
                    d++;
                }
            }
        }

        /// <summary>
        /// Builds a group or segment from the structure alone to show absent parts; its segments
        /// are marked as not in the file.
        /// </summary>
        private void _Vide(Def Def, BloqueSegment Parent)
        {
            if (Def.Enfants != null)
            {
                BloqueSegment Bloc = new BloqueSegment { Code = Def.Code, Type = Def.Statut, CptMax = Def.Max, Parent = Parent };
                Parent.Segments.Add(Bloc);
                foreach (Def e in Def.Enfants)
                    _Vide(e, Bloc);
            }
            else
                _Segment(new SegmentLu { Tag = Def.Code, Donnees = new List<string[]> { new[] { Def.Code } } }, Parent, Def, false);
        }

        /// <summary>
        /// Errors accumulate, one per line.
        /// </summary>
        private static void _Erreur(BloqueSegment b, string Message)
        {
            b.Erreur = true;
            b.MessageErreur = b.MessageErreur == "" ? Message : b.MessageErreur + "\n" + Message;
        }

        /// <summary>
        /// Segment et ses données d'après sa définition (éléments obligatoires vides signalés)
        /// </summary>
        private Segment _Segment(SegmentLu Lu, BloqueSegment Parent, Def Def, bool DansFichier = true)
        {
            // FileExist tells read segments from the empty ones built by _Vide; CalculCSV skips
            // the latter.
            Segment s = new Segment { Code = Lu.Tag, Parent = Parent, FileExist = DansFichier };
            if (Def != null)
            {
                s.OrdreEDI = Def.Ordre;
                s.Type = Def.Statut;
                s.CptMax = Def.Max;
            }
            if (Parent != null)
                Parent.Segments.Add(s);

            List<DefDonnee> Defs;
            _DefSegments.TryGetValue(s.Code, out Defs);
            // Positions run from 1 (entry 0 is the tag) up to the larger of the defined and the
            // read counts, so missing elements are still checked and extra ones still shown.
            // Example: 4 definitions and 2 read elements give positions 1 to 4, with 3 and 4
            // empty.
            int Nombre = Math.Max(Defs == null ? 0 : Defs.Count, Lu.Donnees.Count - 1);
            for (int p = 1; p <= Nombre; p++)
            {
                string[] Valeurs = p < Lu.Donnees.Count ? Lu.Donnees[p] : new string[0];
                DefDonnee dd = Defs != null && p <= Defs.Count ? Defs[p - 1] : null;
                // For a known segment, a position beyond its definitions is an extra element;
                // unknown segments get no such check.
                if (Defs != null && dd == null)
                    _Erreur(s, string.Format("Elément en trop en position {0}", p));
                // An element is present if any of its components is non-empty.
                bool Present = Valeurs.Any(v => v != "");
                // Handled as a composite when the definition says so or, without a definition,
                // when more than one component was read.
                if (dd != null ? dd.Composants != null : Valeurs.Length > 1)
                {
                    // Without a definition the code is built from the segment code and the
                    // position, with conditional status.
                    SousSegment ss = new SousSegment { Code = dd == null ? s.Code + p : dd.Code, Type = dd == null ? "C" : dd.Statut, Position = p.ToString(), Segment = s };
                    int NbComposants = Math.Max(dd == null ? 0 : dd.Composants.Count, Valeurs.Length);
                    for (int c = 1; c <= NbComposants; c++)
                    {
                        DefDonnee dc = dd != null && c <= dd.Composants.Count ? dd.Composants[c - 1] : null;
                        Element e = _Element(s, dc, p + "." + c, c <= Valeurs.Length ? Valeurs[c - 1] : "");
                        // Mandatory components are checked only when the composite is present, so
                        // an absent composite does not report each of them.
                        if (Present && e.Type == Obligatoire && e.Valeur == "")
                            _Erreur(s, string.Format("Elément obligatoire {0} vide", e.Code));
                        // Empty components are kept only when ElementsVides asks for them.
                        if (e.Valeur != "" || _ElementsVides)
                            ss.Elements.Add(e);
                    }
                    // An absent composite is checked as a whole against its own status.
                    if (!Present && ss.Type == Obligatoire)
                        _Erreur(s, string.Format("Elément obligatoire {0} absent", ss.Code));
                    if (Present || _ElementsVides)
                        s.SousSegments.Add(ss);
                }
                else
                {
                    // A simple element takes only the first component; further components read for
                    // it are dropped.
                    Element e = _Element(s, dd, p.ToString(), Valeurs.Length > 0 ? Valeurs[0] : "");
                    if (e.Type == Obligatoire && e.Valeur == "")
                        _Erreur(s, string.Format("Elément obligatoire {0} absent", e.Code));
                    if (e.Valeur != "" || _ElementsVides)
                        s.SousSegments.Add(e);
                }
            }
            // Segments built to show absent parts never carry errors.
            if (!DansFichier)
            {
                s.Erreur = false;
                s.MessageErreur = "";
            }
            return s;
        }

        /// <summary>
        /// Also classifies the element: codes in the qualifier table are not data, and their
        /// non-empty values go into the segment's Qualifiants, which AddRemoveDonnee later copies
        /// into the column.
        /// </summary>
        private Element _Element(Segment s, DefDonnee Def, string Position, string Valeur)
        {
            string Code = Def == null ? s.Code + Position : Def.Code;
            Element e = new Element { Code = Code, Type = Def == null ? "C" : Def.Statut, Format = Def == null ? "" : Def.Format, Position = Position, Segment = s, Valeur = Valeur };
            e.Donnee = !_Qualifiants.Contains(Code);
            // e._Options stays null for elements without a code list.
            _Options.TryGetValue(Code, out e._Options);
            if (!e.Donnee && Valeur != "")
                s.Qualifiants.Add(new Infos(Code, Valeur));
            return e;
        }
        #endregion

        #region Informations du répertoire
        /// <summary>
        /// Descriptions come from the static tables; null when the code is unknown.
        /// </summary>
        public AideSegment RetourInfo(Segment Segment)
        {
            AideSegment a;
            return _AidesSegments.TryGetValue(Segment.Code, out a) ? a : null;
        }

        public AideBloqueSegment RetourInfo(BloqueSegment BloqueSegment)
        {
            // The message root has no parent and carries the type as its code.
            if (BloqueSegment.Parent == null && BloqueSegment.Code == _Type)
                return new AideBloqueSegment { Code = _Type, Nom = _NomMessage };
            string Declencheur;
            if (!_Declencheurs.TryGetValue(BloqueSegment.Code, out Declencheur))
                return null;
            AideSegment a;
            string Nom = _AidesSegments.TryGetValue(Declencheur, out a) ? a.Nom : "";
            // Groups have no description of their own; they are named after their opening segment.
            return new AideBloqueSegment { Code = BloqueSegment.Code, Nom = string.Format("Groupe {0} : {1}", Declencheur, Nom) };
        }

        public AideSousSegment RetourInfo(SousSegment SousSegment)
        {
            AideSousSegment a;
            return _AidesComposites.TryGetValue(SousSegment.Code, out a) ? a : null;
        }

        public AideElement RetourInfo(Element Element)
        {
            return RetourInfoElement(Element.Code);
        }

        public AideElement RetourInfoElement(string Code)
        {
            AideElement a;
            return _AidesElements.TryGetValue(Code, out a) ? a : null;
        }

        public Options RetourInfoOptions(Element Element)
        {
            return RetourInfoOptions(Element.Code);
        }

        public Options RetourInfoOptions(string Code)
        {
            Options o;
            return _Options.TryGetValue(Code, out o) ? o : null;
        }
        #endregion

        #region Paramètres de la mise en page
        /// <summary>
        /// Empty XML resets to a layout for this type; SousOrdre is not serialised, so it is
        /// recomputed either way.
        /// </summary>
        public void LoadParamXml(string Xml)
        {
            _Param = string.IsNullOrEmpty(Xml) ? new Parametres { TypeEDI = _Type } : Parametres.LoadFromXML(Xml);
            _CalculOrdre();
        }

        public string SaveParamXml()
        {
            _Param.TypeEDI = _Type;
            return _Param.ToXml();
        }

        /// <summary>
        /// Finds the row setting of a block key; with Creer, adds one in mode 0 when none exists.
        /// </summary>
        private LigneBloc _Ligne(string Cle, bool Creer)
        {
            LigneBloc l = _Param.Lignes.FirstOrDefault(x => x.Cle == Cle);
            if (l == null && Creer)
                _Param.Lignes.Add(l = new LigneBloc { Cle = Cle });
            return l;
        }

        /// <summary>
        /// Le bloc commence-t-il une ligne : 0 non, 1 à chaque occurrence, 2 avec retour à la ligne du parent ensuite
        /// </summary>
        public int IsNewLigne(BloqueSegment BloqueSegment, out string Champ)
        {
            // Message roots always start a row, labelled with LigneDefaut.
            if (BloqueSegment.Parent == null)
            {
                Champ = _Param.LigneDefaut;
                return 1;
            }
            LigneBloc l = _Ligne(BloqueSegment.GetKeyShort(), false);
            Champ = l == null ? "" : l.Champ;
            return l == null ? 0 : l.Mode;
        }

        /// <summary>
        /// Passe le bloc au mode de ligne suivant (0, 1, 2)
        /// </summary>
        public void AddRemoveNewLigne(BloqueSegment BloqueSegment, string Champ)
        {
            // The mode of a message root cannot change.
            if (BloqueSegment.Parent == null)
                return;
            LigneBloc l = _Ligne(BloqueSegment.GetKeyShort(), true);
            // Cycles 0, 1, 2, 0; a null Champ keeps the existing label.
            l.Mode = (l.Mode + 1) % 3;
            if (Champ != null)
                l.Champ = Champ;
            // The row each column belongs to may have changed.
            _CalculOrdre();
        }

        /// <summary>
        /// Étiquette écrite en première colonne des lignes du bloc
        /// </summary>
        public void SetChampNewLigne(BloqueSegment BloqueSegment, string Champ)
        {
            // A label can be set while the mode stays 0; it is used only once the block starts a
            // row.
            if (BloqueSegment.Parent == null)
                SetChampNewLigneDefaut(Champ);
            else
                _Ligne(BloqueSegment.GetKeyShort(), true).Champ = Champ ?? "";
        }

        /// <summary>
        /// Étiquette de la ligne d'en-tête de chaque message
        /// </summary>
        public void SetChampNewLigneDefaut(string Champ)
        {
            _Param.LigneDefaut = Champ ?? "";
        }

        public bool IsExport(Element Element)
        {
            return GetTagOptions(Element.GetKeyLong()) != null;
        }

        /// <summary>
        /// Exporte l'élément (avec les qualifiants de son segment) ou retire sa colonne
        /// </summary>
        public void AddRemoveDonnee(Element Element)
        {
            string Cle = Element.GetKeyLong();
            // Toggle: existing entries are removed, and a column is added only when none was
            // removed.
            if (_Param.Colonnes.RemoveAll(c => c.Cle == Cle) == 0)
            {
                TagOptions t = new TagOptions { Cle = Cle, Donnee = new Infos(Element.Code, "") };
                t.InfoTags.AddRange(Element.Segment.Qualifiants.Select(q => new Infos(q.Code, q.Valeur)));
                // Collects enclosing blocks from the innermost outward, inserting at the front so
                // the list ends outermost first; the message root (no parent) is left out.
                for (BloqueSegment b = Element.Segment.Parent; b != null && b.Parent != null; b = b.Parent)
                    t.Blocs.Insert(0, b.GetKeyShort());
                _Param.Colonnes.Add(t);
            }
            _CalculOrdre();
        }

        /// <summary>
        /// Nom de la colonne de l'élément ("" sans nom)
        /// </summary>
        public string IsChampNewTypeColonne(Element Element)
        {
            string Cle = Element.GetKeyLong();
            Infos n = _Param.Noms.FirstOrDefault(x => x.Code == Cle);
            return n == null ? "" : n.Valeur;
        }

        /// <summary>
        /// Nomme la colonne de l'élément ; vrai si le nom est déjà celui d'une autre colonne
        /// </summary>
        public bool SetChampNewTypeColonne(Element Element, string Champ)
        {
            string Cle = Element.GetKeyLong();
            Champ = (Champ ?? "").Trim();
            // The element's old name is removed first, so keeping the same name is not reported as
            // a duplicate; an empty name only clears it.
            _Param.Noms.RemoveAll(x => x.Code == Cle);
            if (Champ == "")
                return false;
            // A duplicate name is still stored; the caller is only told.
            bool Doublon = _Param.Noms.Any(x => x.Valeur == Champ);
            _Param.Noms.Add(new Infos(Cle, Champ));
            return Doublon;
        }

        /// <summary>
        /// Place la colonne à l'index donné de l'ordre des colonnes
        /// </summary>
        public void SerOrdre(string Cle, int Index)
        {
            TagOptions t = GetTagOptions(Cle);
            if (t == null)
                return;
            _Param.Colonnes.Remove(t);
            // The index is taken after removal and clamped to the list: in a list of 3, moving a
            // column to index 5 puts it last.
            _Param.Colonnes.Insert(Math.Max(0, Math.Min(Index, _Param.Colonnes.Count)), t);
            _CalculOrdre();
        }
        #endregion

        #region Colonnes
        /// <summary>
        /// Ligne d'une colonne : le bloc le plus proche qui commence une ligne, "" pour la ligne d'en-tête
        /// </summary>
        private string _TypeLigne(TagOptions t)
        {
            // Looks from the innermost block outward for the first one that starts a row, so
            // columns of blocks without a row go to the nearest enclosing row.
            for (int i = t.Blocs.Count - 1; i >= 0; i--)
            {
                LigneBloc l = _Ligne(t.Blocs[i], false);
                if (l != null && l.Mode != 0)
                    return l.Cle;
            }
            return "";
        }

        /// <summary>
        /// Numbers the columns of each row type from 1 in list order (0 is the label) and keeps the
        /// widest row plus one. Example: header columns A and B and a row-block column C give A=1,
        /// B=2, C=1, and 3 columns.
        /// </summary>
        private void _CalculOrdre()
        {
            Dictionary<string, int> Compte = new Dictionary<string, int>();
            _NbColonnes = 0;
            foreach (TagOptions t in _Param.Colonnes)
            {
                string Type = _TypeLigne(t);
                int n;
                Compte.TryGetValue(Type, out n);
                Compte[Type] = t.SousOrdre = n + 1;
                _NbColonnes = Math.Max(_NbColonnes, n + 2);
            }
        }

        /// <summary>
        /// Nombre de colonnes du CSV (étiquette de ligne comprise), 0 sans colonne exportée
        /// </summary>
        public int GetCountExport()
        {
            return _NbColonnes;
        }

        public TagOptions GetTagOptions(string Cle)
        {
            return _Param.Colonnes.FirstOrDefault(c => c.Cle == Cle);
        }

        /// <summary>
        /// Clés des colonnes dans l'ordre choisi
        /// </summary>
        public IEnumerable<string> GetEnumerableOrdreOriginal()
        {
            // Returns a copy of the keys, unaffected by later changes.
            return _Param.Colonnes.Select(c => c.Cle).ToList();
        }

        /// <summary>
        /// Clés des colonnes de chaque sorte de ligne
        /// </summary>
        public IEnumerable<List<string>> GetEnumerableOrdre()
        {
            // One list per row type, in order of each type's first column.
            return _Param.Colonnes.GroupBy(_TypeLigne).Select(g => g.Select(c => c.Cle).ToList()).ToList();
        }
        #endregion

        #region CSV
        /// <summary>
        /// State shared by CalculCSV, _Parcours and _EcrireLigne during one computation.
        /// </summary>
        private List<string[]> _Sortie;
        private Dictionary<string, TagOptions> _ParCle;
        private string[] _LigneCourante;
        private string _TypeCourant;
        private string _Etiquette;

        /// <summary>
        /// Lignes du CSV de l'analyse : une ligne d'en-tête par message, une par occurrence des blocs qui commencent une ligne
        /// </summary>
        public List<string[]> CalculCSV(List<BloqueSegment> ListeAnalyse)
        {
            _Sortie = new List<string[]>();
            if (_Param.Colonnes.Count == 0 || ListeAnalyse == null)
                return _Sortie;
            _ParCle = _Param.Colonnes.ToDictionary(c => c.Cle);
            _LigneCourante = null;
            _TypeCourant = "";
            // Rows start as header rows, of type "", with the default label.
            _Etiquette = _Param.LigneDefaut;
            foreach (BloqueSegment b in ListeAnalyse)
                _Parcours(b);
            // Writes the row still open after the last block.
            _EcrireLigne();
            return _Sortie;
        }

        private void _Parcours(BloqueSegment b)
        {
            Segment s = b as Segment;
            if (s != null)
            {
                // Segments added only to show absent parts have no values to export.
                if (!s.FileExist)
                    return;
                // Simple elements sit directly in SousSegments, those of composites in a
                // SousSegment's Elements.
                foreach (CodeUtilise cu in s.SousSegments)
                    foreach (Element e in cu is SousSegment ? ((SousSegment)cu).Elements : new List<Element> { (Element)cu })
                    {
                        TagOptions t;
                        // An element is written only if it has a value, is exported and belongs to
                        // the row type being built; elements of other row types are skipped here.
                        if (e.Valeur == "" || !_ParCle.TryGetValue(e.GetKeyLong(), out t) || _TypeLigne(t) != _TypeCourant)
                            continue;
                        // The row is created on its first value, so blocks without exported values
                        // produce no row.
                        if (_LigneCourante == null)
                        {
                            _LigneCourante = Enumerable.Repeat("", _NbColonnes).ToArray();
                            _LigneCourante[0] = _Etiquette;
                        }
                        // The first value wins: a later occurrence of the same element in the same
                        // row does not overwrite it.
                        if (_LigneCourante[t.SousOrdre] == "")
                            _LigneCourante[t.SousOrdre] = e.Valeur;
                    }
                return;
            }
            // Blocks with a zero count are skipped together with their contents.
            if (b.Cpt == 0)
                return;

            string Champ;
            int Mode = IsNewLigne(b, out Champ);
            // Saved so the row type and label can be handed back once the block is done.
            string TypeParent = _TypeCourant, EtiquetteParent = _Etiquette;
            // A row-starting block closes the pending row and opens its own type and label.
            if (Mode != 0 && b.Parent != null)
            {
                _EcrireLigne();
                _TypeCourant = b.GetKeyShort();
                _Etiquette = Champ;
            }
            foreach (BloqueSegment e in b.Segments)
                _Parcours(e);
            // Root or mode 2: the block's row is closed and the enclosing type restored, so later
            // values of the parent go to a new parent row. With mode 1 the block's type stays
            // current, and later values of the enclosing row type are not written until another
            // block changes it.
            if (b.Parent == null || Mode == 2)
            {
                _EcrireLigne();
                _TypeCourant = TypeParent;
                _Etiquette = EtiquetteParent;
            }
        }

        private void _EcrireLigne()
        {
            // Rows holding only the label are dropped.
            if (_LigneCourante != null && _LigneCourante.Skip(1).Any(v => v != ""))
                _Sortie.Add(_LigneCourante);
            _LigneCourante = null;
        }
        #endregion
    }
}
