/*
 * Reads an EANCOM/EDIFACT interchange and turns each article line into one semicolon-separated,
 * quoted text line that the base reader then processes. First the optional UNA header is read to
 * learn the separators, then the file is reopened and read one segment at a time by _ReadEDI. Each
 * segment is split into LigneEdi, Segment and ChampSegment objects. Traitement walks the UNB, UNH,
 * BGM … UNT, UNZ envelope as a small state machine, fills a BuffChamp while article segments
 * arrive, and hands it to _Enregistrement whenever a new LIN or a UNT closes the current article.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using TemplateObjet;
using logger;
using LoadResources;
using mellaNia.Common;
using TImp = mellaNia.Common.TImp;
using mellaNia.Utilitaire;

namespace mellaNia.EDI
{
    /// <summary>
    /// EDI reader built on LecteurFile; the base class supplies the file name, encoding, import
    /// options, type and the output hooks used below.
    /// </summary>
    public class EanComD96A : LecteurFile
    {

        /// <summary>
        /// Placeholder texts that stand in for a separator escaped by the release character.
        /// _ReadEDI swaps them in so later Split calls cannot cut inside an escaped character, and
        /// ChampSegment.Extraction swaps the real characters back.
        /// </summary>
        private static string TagTerminaison = "<Terminaison>";
        private static string TagDonnee = "<Donnee>";
        private static string TagElement = "<Element>";
        private static string TagDecimal = "<Decimal>";
        private static string TagSuspensif = "<Suspensif>";


        /// <summary>
        /// The separator set announced by an EDIFACT UNA service string, or the standard default
        /// set when the file has none.
        /// </summary>
        private class UNA
        {
            public readonly char Element;
            public readonly char Donnee;
            public readonly char Decimal;
            public readonly char Suspensif;
            public readonly char Terminaison;
            /// <summary>
            /// Builds the set from a UNA string by fixed position: index 3 splits ChampSegments, 4
            /// splits Segments, 5 is the decimal mark, 6 the release character and 8 the
            /// terminator. The character at index 7 is never read. The text must start with "UNA"
            /// in any case and be at least 9 characters long, otherwise an exception is thrown.
            /// </summary>
            public UNA(string Ligne)
            {
                if (Ligne.Substring(0, 3).ToUpper() != "UNA") throw new UEG_Exception((int)enErrorCode.UEG_Exception, "UNA" + " - " + Ligne);
                Element = Ligne[3];
                Donnee = Ligne[4];
                Decimal = Ligne[5];
                Suspensif = Ligne[6];
                Terminaison = Ligne[8];
            }
            /// <summary>
            /// Default set, equivalent to ':' for Element, '+' for Donnee, '.' for Decimal, '?' for
            /// Suspensif and the apostrophe as Terminaison.
            /// </summary>
            public UNA() : this("UNA:+.? '") { }

            /// <summary>
            /// Consumes the first 9 characters of the reader, so the caller must reopen the file
            /// before reading segments. If fewer than 9 characters exist, or they do not start with
            /// "UNA", the default set is returned instead of failing.
            /// </summary>
            public static UNA Lecture(StreamReader File)
            {
                char[] buffer = new char[9];
                if (File.Read(buffer, 0, 9) == 9)
                {
                    // Joins the 9 characters into a string so the UNA constructor can index them
                    // by position.
                    string Ligne = "";
                    foreach (char c in buffer)
                        Ligne += c.ToString();
                    if (Ligne.Substring(0, 3).ToUpper() == "UNA")
                        return new UNA(Ligne);
                }
                return new UNA();
            }

            /// <summary>
            /// Convenience overload that opens the file itself and always closes it, even when
            /// parsing throws.
            /// </summary>
            public static UNA Lecture(string Fichier, Encoding Encoding)
            {
                StreamReader File = new StreamReader(Fichier, Encoding);
                try
                {
                    return UNA.Lecture(File);
                }
                finally
                {
                    File.Close();
                }
            }
        }

        /// <summary>
        /// Working buffer for one article: LIN, IMD, PIA, PRI, QTY and other segments write into
        /// its fields, and ReturnChaine turns it into one output line.
        /// </summary>
        private class BuffChamp
        {
            /// <summary>
            /// Set by a PIA with code "EN"; a filtered article is dropped by _Enregistrement
            /// instead of being written.
            /// </summary>
            public bool Filtre = false;
            public string Code_Modele = "";
            public string LibelleModele = "";
            public string Matiere = "";
            public string Color = "";
            public string LongueurJambe = "";
            public string LargeurJambe = "";
            public string Code_Rayon = "";
            public string Sous_Famille = "";
            public string Taille = "";
            public string Gencod = "";
            public string Pa = "";
            public string Pv = "";
            public string Pvs = "";
            public string Marque = "";
            public string Collection = "";
            public string Categorie1 = "";
            public string Categorie2 = "";
            public string Categorie3 = "";
            public string Code_Magasin = "";
            public string Qte = "";
            public string DateLiv = "";
            public string DateBon = "";
            public BuffChamp() { }
            /// <summary>
            /// Copy constructor used between articles. Only the store code and the two dates carry
            /// over, so header-level NAD and DTM values apply to every following article of the
            /// message. A null source gives an empty buffer.
            /// </summary>
            public BuffChamp(BuffChamp BuffChamp)
            {
                if (BuffChamp != null)
                {
                    this.Code_Magasin = BuffChamp.Code_Magasin;
                    this.DateBon = BuffChamp.DateBon;
                    this.DateLiv = BuffChamp.DateLiv;
                }
            }
            /// <summary>
            /// Builds one CSV line with ';' between fields and every field wrapped in double
            /// quotes. Order and reception imports give the 8-field layout (order date, store,
            /// barcode, quantity, buy price, sell price, delivery date, order number). Any other
            /// import type gives the 19-field article layout.
            /// </summary>
            public string ReturnChaine(TImp TypeImport, string BonCde)
            {
                StringBuilder Ligne = new StringBuilder();
                if (TypeImport == TImp.Commande || TypeImport == TImp.Reception || TypeImport == TImp.RecCde || TypeImport == TImp.CommandeTwo)
                {
                    Ligne.Append("\"");
                    Ligne.Append(DateBon);
                    Ligne.Append("\";\"");
                    // Embedded quotes are doubled so the field stays valid CSV; for example a
                    // store code AB"1 becomes "AB""1".
                    Ligne.Append(Code_Magasin.Replace("\"", "\"\""));
                    Ligne.Append("\";\"");
                    Ligne.Append(Gencod);
                    Ligne.Append("\";\"");
                    Ligne.Append(Qte);
                    Ligne.Append("\";\"");
                    Ligne.Append(Pa);
                    Ligne.Append("\";\"");
                    Ligne.Append(Pv);
                    Ligne.Append("\";\"");
                    Ligne.Append(DateLiv);
                    Ligne.Append("\";\"");
                    Ligne.Append(BonCde);
                    Ligne.Append("\"");
                }
                else
                {
                    // Article layout: model data, size, barcode, the three prices, brand,
                    // collection and three categories, in this fixed order that the consumer of
                    // the line relies on.
                    Ligne.Append("\"");
                    Ligne.Append(Code_Modele.Replace("\"", "\"\""));
                    Ligne.Append("\";\"");
                    Ligne.Append(LibelleModele.Replace("\"", "\"\""));
                    Ligne.Append("\";\"");
                    Ligne.Append(Matiere.Replace("\"", "\"\""));
                    Ligne.Append("\";\"");
                    Ligne.Append(Color.Replace("\"", "\"\""));
                    Ligne.Append("\";\"");
                    Ligne.Append(LongueurJambe.Replace("\"", "\"\""));
                    Ligne.Append("\";\"");
                    Ligne.Append(LargeurJambe.Replace("\"", "\"\""));
                    Ligne.Append("\";\"");
                    Ligne.Append(Code_Rayon.Replace("\"", "\"\""));
                    Ligne.Append("\";\"");
                    Ligne.Append(Sous_Famille.Replace("\"", "\"\""));
                    Ligne.Append("\";\"");
                    Ligne.Append(Taille.Replace("\"", "\"\""));
                    Ligne.Append("\";\"");
                    Ligne.Append(Gencod);
                    Ligne.Append("\";\"");
                    Ligne.Append(Pa);
                    Ligne.Append("\";\"");
                    Ligne.Append(Pv);
                    Ligne.Append("\";\"");
                    Ligne.Append(Pvs);
                    Ligne.Append("\";\"");
                    Ligne.Append(Marque.Replace("\"", "\"\""));
                    Ligne.Append("\";\"");
                    Ligne.Append(Collection.Replace("\"", "\"\""));
                    Ligne.Append("\";\"");
                    Ligne.Append(Categorie1.Replace("\"", "\"\""));
                    Ligne.Append("\";\"");
                    Ligne.Append(Categorie2.Replace("\"", "\"\""));
                    Ligne.Append("\";\"");
                    Ligne.Append(Categorie3.Replace("\"", "\"\""));
                    Ligne.Append("\"");
                }

                return Ligne.ToString();
            }
        }

        /// <summary>
        /// One EDI segment after splitting: a list of Segments, each holding its ChampSegments.
        /// </summary>
        private class LigneEdi
        {
            public List<Segment> Segments;
            /// <summary>
            /// Receives the text that follows the first terminator in the raw segment. Because
            /// _ReadEDI stops right after the terminator, this is normally empty.
            /// </summary>
            public string Commentaire = "";
            /// <summary>
            /// The segment tag, taken from the first ChampSegment of the first Segment. Returns an
            /// empty string instead of throwing if the structure is missing.
            /// </summary>
            public string NomSegment
            {
                get
                {
                    string Nom = "";
                    try
                    {
                        Nom = Segments[0].ChampSegments[0].Champ;
                    }
                    catch { }
                    return Nom;
                }
            }
            public LigneEdi() { }
            /// <summary>
            /// Splits the raw text on the terminator, then hands the part before it to
            /// Segment.Extraction.
            /// </summary>
            public static LigneEdi Extraction(UNA Una, string Ligne)
            {
                LigneEdi LigneEdi = new LigneEdi();

                string[] strings = Ligne.Split(Una.Terminaison);
                if (strings.Length > 1)
                    LigneEdi.Commentaire = strings[1];
                LigneEdi.Segments = Segment.Extraction(Una, strings[0]);

                return LigneEdi;
            }
        }

        /// <summary>
        /// One data element of a segment, split into its ChampSegments.
        /// </summary>
        private class Segment
        {
            public List<ChampSegment> ChampSegments;
            /// <summary>
            /// Splits on the Donnee separator ('+' by default). For example, "PRI+AAA:12.50" gives
            /// two Segments: "PRI", and "AAA:12.50". Split always yields at least one entry, so
            /// Segments[0] exists even for empty text.
            /// </summary>
            public static List<Segment> Extraction(UNA Una, string Ligne)
            {
                List <Segment> Segments = new List<Segment>();

                foreach (string segment in Ligne.Split(Una.Donnee))
                {
                    Segment Segment = new Segment();
                    Segment.ChampSegments = ChampSegment.Extraction(Una, segment);
                    Segments.Add(Segment);
                }
                return Segments;
            }
        }

        /// <summary>
        /// One component of a data element, holding its text with escaped separators already
        /// restored.
        /// </summary>
        private class ChampSegment
        {
            public string Champ = "";
            /// <summary>
            /// Splits on the Element separator (':' by default). For example, "AAA:12.50" gives
            /// "AAA" and "12.50". Each piece then has the placeholder tags turned back into literal
            /// characters, so "A&lt;Donnee&gt;B" yields "A+B" with default separators.
            /// </summary>
            public static List<ChampSegment> Extraction(UNA Una, string Ligne)
            {
                List <ChampSegment> ChampSegments = new List<ChampSegment>();

                foreach (string champ in Ligne.Split(Una.Element))
                {
                    ChampSegment ChampSegment = new ChampSegment();
                    // The restore must run after the split; restoring first would let an escaped
                    // separator split the component. Any literal occurrence of a tag text in the
                    // data is converted as well.
                    string champ1 = champ.Replace(TagTerminaison, Una.Terminaison.ToString())
                        .Replace(TagDonnee, Una.Donnee.ToString())
                        .Replace(TagElement, Una.Element.ToString())
                        .Replace(TagDecimal, Una.Decimal.ToString())
                        .Replace(TagSuspensif, Una.Suspensif.ToString());
                    ChampSegment.Champ = champ1;
                    ChampSegments.Add(ChampSegment);
                }
                return ChampSegments;
            }
        }


        /// <summary>
        /// Order number from RFF ON or VN. As an instance field it is not reset per article or
        /// message, so it is written with every later article until another RFF replaces it.
        /// </summary>
        public string BonCde = "";

        /// <summary>
        /// Passes everything to LecteurFile; reading starts only when the base calls Traitement.
        /// </summary>
        public EanComD96A(string NameFile, InfoImportation InfoImportation, TraitmentEntete TraitmentEntete, IExtracteur IExtracteur, TImp TypeImport)
            : base(NameFile, InfoImportation, TraitmentEntete, IExtracteur, TypeImport)
        {
        }

        /// <summary>
        /// Always throws. It wraps the original exception together with the segment counter and
        /// segment text, so an error can be located in the file.
        /// </summary>
        private void _BadLLigne(int cptligne, string ligne, Exception e)
        {
            throw new UEG_Exception(e, (int)enErrorCode.UEG_Exception, string.Format("{0} - {1}", cptligne, ligne));
        }

        /// <summary>
        /// Main loop. Etape selects the expected segment: 0 for UNA or UNB, 1 for UNB, 2 for UNH, 3
        /// for BGM, and from 4 on any message segment including later UNH/BGM pairs. Any exception
        /// in a segment is rethrown through _BadLLigne, which stops the import. The finally block
        /// always closes the file and reports a missing UNT or UNZ.
        /// </summary>
        protected override void Traitement(ProgressTraitment Source, Utilitaire.Extracteur Extracteur)
        {
            // Makes sure the "wrong BGM type" error is reported only once per message; it is
            // cleared at the next BGM.
            bool HadError = false;

            StreamReader File = null;
            // Set only when a UNZ segment is processed; if still false in finally, the interchange
            // trailer was never reached.
            bool UNZ = false;
            // True means no message is open. _TraitmentBGM sets it to false when a message starts
            // and UNT sets it back. It starts true so a file that fails before any BGM does not
            // report a missing UNT.
            bool UNT = true;

            UNA UNA = null;
            // First pass only learns the separators; the reader is closed because UNA.Lecture has
            // consumed characters.
            File = new StreamReader(_NameFile, this._Encoding());
            try
            {
                UNA = UNA.Lecture(File);
            }
            finally
            {
                File.Close();
            }


            // Reopened from the start, so a UNA header is read again here as an ordinary segment
            // and accepted by case 0.
            File = new StreamReader(_NameFile, this._Encoding());
            try
            {
                BuffChamp BuffChamp = null;
                // BuffChamp is null here, so this creates an empty buffer.
                this._InitChamp(ref BuffChamp);
                int cptligne = 0;
                int Etape = 0;
                // Counts the segments of the current message to compare with the count in UNT.
                // Trace for UNH, BGM, X, UNT: BGM sets 1, X gives 2, UNT gives 3 on entry and 4 in
                // its case. The second increment stands in for the UNH, which is never counted, so
                // the result matches a UNT count of 4.
                int NombreMessage = 0;
                // Counts BGM segments, compared with the first element of UNZ.
                int NombreInterchange = 0;
                LigneEdi LigneEdi = null;
                bool SegmentPGI = false;
                bool TagLIN = false;
                TImp TypeImport1 = TImp.Aucune;
                string RefMessage = "";
                string CodeEmetteur = "";
                while (File.EndOfStream == false)
                {
                    string Ligne = this._ReadEDI(File, UNA);
                    // Empty results (for example end of file with no terminator after line breaks)
                    // are skipped without advancing Etape.
                    if (Ligne == "")
                        continue;
                    try
                    {
                        switch (Etape)
                        {
                            case 0:
                                // A file without UNA starts directly with UNB. Etape is advanced
                                // here and again after case 1 finishes, so the next segment is
                                // read as UNH.
                                if (Ligne.Substring(0, 3).ToUpper() == "UNB")
                                {
                                    Etape++;
                                    this._IExtracteur.Message(LoadPack.Translate("Les sépateurs par défaut sont utilisés"));
                                    goto case 1;
                                }

                                // Anything that is neither UNA nor UNB is reported but still
                                // advances Etape, so the next segment must be UNB. A segment
                                // shorter than 3 characters makes Substring throw and stops the
                                // import.
                                if (Ligne.Substring(0, 3).ToUpper() != "UNA")
                                    this.MessageErr(LoadPack.StringFormat("Balise UNA/UNB attendue"));

                                break;
                            case 1:
                                LigneEdi = LigneEdi.Extraction(UNA, Ligne);
                                if (LigneEdi.NomSegment == "UNB")
                                {
                                    // Second component of the UNB second element is the syntax
                                    // version number; only 2, 3 and 4 are accepted. A non-numeric
                                    // value makes Convert throw.
                                    int Numero = Convert.ToInt32(LigneEdi.Segments[1].ChampSegments[1].Champ);
                                    //Syntaxe
                                    if(Numero != 3 && Numero != 2 && Numero  != 4)

                                    {
                                        throw new UEG_Exception((int)enErrorCode.NonImplemente);
                                    }

                                    // Expected sender and recipient from the import options. An
                                    // empty option disables that check.
                                    var CodeExpediteur = (string)this._InfoImportation[OptionImportion.ID_Fourniseur].Donnee;
                                    var CodeDestinataire = (string)this._InfoImportation[OptionImportion.ID_Client].Donnee;
                                    if (CodeExpediteur != "" && CodeExpediteur != LigneEdi.Segments[2].ChampSegments[0].Champ)
                                    {
                                        this.MessageErr(LoadPack.StringFormat("Emetteur de l'interchange {0} n'est pas attendu", LigneEdi.Segments[2].ChampSegments[0].Champ));
                                        // Returning ends the import; finally then reports the
                                        // missing UNZ.
                                        return;
                                    }
                                    if (CodeDestinataire != "" && CodeDestinataire != LigneEdi.Segments[3].ChampSegments[0].Champ)
                                    {
                                        this.MessageErr(LoadPack.StringFormat("Destinataire de l'interchange {0} n'est pas attendu", LigneEdi.Segments[3].ChampSegments[0].Champ));
                                        return;
                                    }

                                    // Kept to compare with the second element of UNZ at the end of
                                    // the interchange.
                                    CodeEmetteur = LigneEdi.Segments[5].ChampSegments[0].Champ;
                                }
                                else
                                    throw new UEG_Exception((int)enErrorCode.UEG_Exception, "UNB" + " - " + Ligne);
                                break;
                            case 2:
                                LigneEdi = LigneEdi.Extraction(UNA, Ligne);
                                if (LigneEdi.NomSegment == "UNH")
                                {
                                    RefMessage = LigneEdi.Segments[1].ChampSegments[0].Champ;
                                    string MessageType = LigneEdi.Segments[2].ChampSegments[0].Champ;
                                    // Message identifier check: the version must be "D" and the
                                    // release "96A" or "01B", compared without case. For example,
                                    // ORDERS:D:96A passes and ORDERS:D:93A stops the import.
                                    if (LigneEdi.Segments[2].ChampSegments[1].Champ.ToUpper() != "D" || (LigneEdi.Segments[2].ChampSegments[2].Champ.ToUpper() != "96A" && LigneEdi.Segments[2].ChampSegments[2].Champ.ToUpper() != "01B"))
                                    {
                                        this.MessageErr(LoadPack.StringFormat("La version de {0} en {1}{2} n'est pas prise en charge par le programme", MessageType, LigneEdi.Segments[2].ChampSegments[1].Champ.ToUpper(), LigneEdi.Segments[2].ChampSegments[2].Champ.ToUpper()));
                                        throw new UEG_Exception((int)enErrorCode.NonImplemente);
                                    } 
                                }
                                else
                                    throw new UEG_Exception((int)enErrorCode.UEG_Exception, "UNH" + " - " + Ligne);
                                break;
                            // The segment right after the first UNH must be a BGM; it decides the
                            // import type of the first message.
                            case 3:
                                TypeImport1 = this._TraitmentBGM(UNA, Ligne, ref NombreInterchange, ref UNT);
                                NombreMessage++;
                                break;
                            default:
                                // Counted before anything else, including UNT, whose case adds one
                                // more.
                                NombreMessage++;
                                LigneEdi = LigneEdi.Extraction(UNA, Ligne);
                                // A further message in the same interchange: it is checked like
                                // the first one, and the pending-article flag is cleared. Continue
                                // skips the cptligne and Etape increments for this segment.
                                if (LigneEdi.NomSegment == "UNH")
                                {
                                    RefMessage = LigneEdi.Segments[1].ChampSegments[0].Champ;
                                    string MessageType = LigneEdi.Segments[2].ChampSegments[0].Champ;
                                    if (LigneEdi.Segments[2].ChampSegments[1].Champ.ToUpper() != "D" || (LigneEdi.Segments[2].ChampSegments[2].Champ.ToUpper() != "96A" && LigneEdi.Segments[2].ChampSegments[2].Champ.ToUpper() != "01B"))
                                    {
                                        this.MessageErr(LoadPack.StringFormat("La version de {0} en {1}{2} n'est pas prise en charge par le programme", MessageType, LigneEdi.Segments[2].ChampSegments[1].Champ.ToUpper(), LigneEdi.Segments[2].ChampSegments[2].Champ.ToUpper()));
                                        throw new UEG_Exception((int)enErrorCode.NonImplemente);
                                    }
                                    TagLIN = false;
                                    continue;
                                }

                                // BGM opens the message body. The count restarts at 1 and the type
                                // error may be reported again for the new message.
                                if (LigneEdi.NomSegment == "BGM")
                                {
                                    TypeImport1 = this._TraitmentBGM(UNA, Ligne, ref NombreInterchange, ref UNT);
                                    NombreMessage = 1;
                                    HadError = false;
                                    break;
                                }

                                // Segments of a message whose BGM type differs from the configured
                                // import are skipped, its UNT included. UNT is therefore forced to
                                // true so the skipped trailer does not raise an end-of-message
                                // error.
                                if (this._TypeImport != TypeImport1)
                                {
                                    UNT = true;
                                    if (HadError == false)
                                    {
                                        this.MessageErr(LoadPack.Translate("Le block BGM n'est pas du bon type"));
                                        HadError = true;
                                    }
                                    break;
                                }

                                // Dispatch by segment tag. Tags listed with a bare break are
                                // accepted and ignored; unknown tags are reported as unsupported
                                // but do not stop the import.
                                switch (LigneEdi.NomSegment)
                                {
                                    case "ALI":
                                        break;
                                    case "BGM":
                                        break;
                                    case "CAV":
                                        break;
                                    case "CCI":
                                        break;
                                    case "CNT":
                                        break;
                                    case "CPS":
                                        // The second element of CPS is the hierarchical id; only
                                        // "1" is expected, others are reported but not rejected.
                                        if (LigneEdi.Segments[1].ChampSegments[0].Champ != "1")
                                            this._IExtracteur.Message(LoadPack.StringFormat("Descriteur CPS non supporté {0}", Ligne));
                                        break;
                                    case "CUX":
                                        // The first component must be "2" (the currency usage
                                        // code); any other value stops the import.
                                        if (LigneEdi.Segments[1].ChampSegments[0].Champ !=  "2")
                                        {

                                            this.MessageErr(LoadPack.StringFormat("Le fichier EDI n'est pas dans le monnaie de référence"));
                                            throw new UEG_Exception((int)enErrorCode.NonImplemente);
                                        }
                                        // A currency other than EUR is reported but the message is
                                        // still processed.
                                        if (LigneEdi.Segments[1].ChampSegments[1].Champ.ToUpper() != "EUR")
                                        {
                                            //Le traiement devrai se faire mais cela ne devrai pas arrieré
                                            this.MessageErr(LoadPack.StringFormat("La monnais n'est pas l'euro?!"));
                                        }
                                        break;
                                    case "DTM":
                                        // The first component is the date qualifier and the second
                                        // the value. 2, 63 and 69 fill DateLiv; 11, 137 and 171
                                        // fill DateBon. Each value is cut to 8 characters, so a
                                        // 12-character date and time value keeps only its first 8
                                        // characters.
                                        switch (LigneEdi.Segments[1].ChampSegments[0].Champ)
                                        {
                                            case "2":
                                                BuffChamp.DateLiv = LigneEdi.Segments[1].ChampSegments[1].Champ;
                                                if (BuffChamp.DateLiv.Length > 8)
                                                    BuffChamp.DateLiv = BuffChamp.DateLiv.Substring(0, 8);
                                                break;
                                            case "171":
                                                BuffChamp.DateBon  = LigneEdi.Segments[1].ChampSegments[1].Champ;
                                                if (BuffChamp.DateBon.Length > 8)
                                                    BuffChamp.DateBon = BuffChamp.DateBon.Substring(0, 8);
                                                break;
                                            case "11":
                                                BuffChamp.DateBon  = LigneEdi.Segments[1].ChampSegments[1].Champ;
                                                if (BuffChamp.DateBon.Length > 8)
                                                    BuffChamp.DateBon = BuffChamp.DateBon.Substring(0, 8);
                                                break;
                                            case "69":
                                                BuffChamp.DateLiv = LigneEdi.Segments[1].ChampSegments[1].Champ;
                                                if (BuffChamp.DateLiv.Length > 8)
                                                    BuffChamp.DateLiv = BuffChamp.DateLiv.Substring(0, 8);
                                                break;
                                            case "137":
                                                // For 137 the existing DateLiv is also cut to 8
                                                // characters before DateBon is set.
                                                if (BuffChamp.DateLiv.Length > 8)
                                                    BuffChamp.DateLiv = BuffChamp.DateLiv.Substring(0, 8);
                                                BuffChamp.DateBon = LigneEdi.Segments[1].ChampSegments[1].Champ;
                                                if (BuffChamp.DateBon.Length > 8)
                                                    BuffChamp.DateBon = BuffChamp.DateBon.Substring(0, 8);
                                                break;
                                            case "63":
                                                BuffChamp.DateLiv = LigneEdi.Segments[1].ChampSegments[1].Champ;
                                                if (BuffChamp.DateLiv.Length > 8)
                                                    BuffChamp.DateLiv = BuffChamp.DateLiv.Substring(0, 8);
                                                break;
                                        }
                                        break;
                                    case "EUP":
                                        break;
                                    case "FTX":
                                        // FTX without a subject element is ignored; the Count
                                        // checks below guard the indexed Segments.
                                        if (LigneEdi.Segments.Count <= 1)
                                            break;

                                        // The first element is the text subject; the fourth
                                        // element's first component selects which buffer field the
                                        // fifth element fills.
                                        switch (LigneEdi.Segments[1].ChampSegments[0].Champ)
                                        {
                                            case "AAI":
                                                if (LigneEdi.Segments.Count <= 3)
                                                    break;
                                                if (LigneEdi.Segments[3].ChampSegments[0].Champ == "SEA")
                                                    BuffChamp.Collection = LigneEdi.Segments[4].ChampSegments[0].Champ;
                                                else
                                                    this._IExtracteur.Message(LoadPack.StringFormat("Segment \"{0}\" non supporté : {1}", LigneEdi.Segments[3].ChampSegments[0].Champ, Ligne));

                                                break;
                                            case "ACL":
                                                if (LigneEdi.Segments.Count <= 3)
                                                    break;
                                                if (LigneEdi.Segments[3].ChampSegments[0].Champ == "QLT")
                                                {
                                                    // Matiere keeps the first value found across FTX and
                                                    // IMD; later ones are ignored.
                                                    if (BuffChamp.Matiere == "" && LigneEdi.Segments[3].ChampSegments.Count >= 4)
                                                        BuffChamp.Matiere = LigneEdi.Segments[3].ChampSegments[3].Champ;
                                                }
                                                else
                                                    this._IExtracteur.Message(LoadPack.StringFormat("Segment \"{0}\" non supporté : {1}", LigneEdi.Segments[3].ChampSegments[0].Champ, Ligne));

                                                break;
                                            case "PRD":
                                                if (LigneEdi.Segments.Count <= 3)
                                                    break;
                                                if (LigneEdi.Segments[3].ChampSegments[0].Champ == "DIV")
                                                    BuffChamp.Code_Rayon = LigneEdi.Segments[4].ChampSegments[0].Champ;
                                                else
                                                    this._IExtracteur.Message(LoadPack.StringFormat("Segment \"{0}\" non supporté : {1}", LigneEdi.Segments[3].ChampSegments[0].Champ, Ligne));

                                                break;
                                            case "SUR":
                                                break;
                                            default:
                                                this._IExtracteur.Message(LoadPack.StringFormat("Segment \"{0}\" non supporté : {1}", LigneEdi.Segments[1].ChampSegments[0].Champ, Ligne));
                                                break;
                                        }
                                        break;
                                    case "GIN":
                                        break;
                                    case "GPS":
                                        break;
                                    case "HAN":
                                        break;
                                    case "HYN":
                                        break;
                                    case "IMD":
                                        // The second element is the description format (A, B, C,
                                        // D, F…). The third holds the characteristic code, and the
                                        // fourth component of the fourth element holds the text.
                                        // Most fields are filled only while still empty, so the
                                        // first description wins.
                                        switch (LigneEdi.Segments[1].ChampSegments[0].Champ.ToUpper())
                                        {
                                            case "A":
                                                switch (LigneEdi.Segments[2].ChampSegments[0].Champ.ToUpper())
                                                {
                                                    case "":
                                                        break;
                                                    case "DSC":
                                                    case "ANM":
                                                        // Count >= 4 guards the index 3 read; without it a
                                                        // short description would throw and stop the import.
                                                        if (LigneEdi.Segments[3].ChampSegments.Count >= 4 && BuffChamp.Code_Modele == "")
                                                            BuffChamp.Code_Modele = LigneEdi.Segments[3].ChampSegments[3].Champ;
                                                        break;
                                                    case "35":
                                                        if (LigneEdi.Segments[3].ChampSegments.Count >= 4 && BuffChamp.Color == "")
                                                            BuffChamp.Color = LigneEdi.Segments[3].ChampSegments[3].Champ;
                                                        break;
                                                }
                                                break;
                                            case "B":
                                                switch (LigneEdi.Segments[2].ChampSegments[0].Champ.ToUpper())
                                                {
                                                    case "":
                                                        break;
                                                    case "35":
                                                        if (LigneEdi.Segments[3].ChampSegments.Count >= 4 && BuffChamp.Color == "")
                                                            BuffChamp.Color = LigneEdi.Segments[3].ChampSegments[3].Champ;
                                                        break;
                                                    case "UP5":
                                                        if (LigneEdi.Segments[3].ChampSegments.Count >= 4)
                                                            BuffChamp.LongueurJambe = LigneEdi.Segments[3].ChampSegments[3].Champ;
                                                        break;
                                                }
                                                break;
                                            case "C":
                                                switch (LigneEdi.Segments[2].ChampSegments[0].Champ.ToUpper())
                                                {
                                                    case "":
                                                        break;
                                                    case "35":
                                                        if (LigneEdi.Segments[3].ChampSegments.Count >= 4 && BuffChamp.Color == "")
                                                            BuffChamp.Color = LigneEdi.Segments[3].ChampSegments[3].Champ;
                                                        break;
                                                    case "98":
                                                        if (LigneEdi.Segments[3].ChampSegments.Count >= 4)
                                                            BuffChamp.Taille = LigneEdi.Segments[3].ChampSegments[3].Champ;
                                                        else
                                                            BuffChamp.Taille = "";
                                                        break;
                                                    case "XX6":
                                                        if (LigneEdi.Segments[3].ChampSegments.Count >= 4)
                                                            BuffChamp.Collection = LigneEdi.Segments[3].ChampSegments[3].Champ;
                                                        else
                                                            BuffChamp.Collection = "";
                                                        break;
                                                    case "TDS":
                                                        if (BuffChamp.Matiere == "" && LigneEdi.Segments[3].ChampSegments.Count >= 4)
                                                            BuffChamp.Matiere = LigneEdi.Segments[3].ChampSegments[3].Champ;
                                                        break;
                                                    case "TPE":
                                                        if (BuffChamp.Sous_Famille == "" && LigneEdi.Segments[3].ChampSegments.Count >= 4)
                                                            BuffChamp.Sous_Famille = LigneEdi.Segments[3].ChampSegments[3].Champ;

                                                        break;
                                                    default:
                                                        this._IExtracteur.Message(LoadPack.StringFormat("Segment \"{0}\" non supporté : {1}", LigneEdi.Segments[2].ChampSegments[0].Champ.ToUpper(), Ligne));
                                                        break;
                                                }
                                                break;
                                            case "D":
                                                // Type "D" fills the sub-family from the fourth
                                                // component without checking the component count
                                                // first.
                                                if (BuffChamp.Sous_Famille == "")
                                                    BuffChamp.Sous_Famille = LigneEdi.Segments[3].ChampSegments[3].Champ;
                                                break;
                                            case "F":
                                                switch (LigneEdi.Segments[2].ChampSegments[0].Champ.ToUpper())
                                                {
                                                    case "SB":
                                                        break;
                                                    case "35":
                                                        if (LigneEdi.Segments[3].ChampSegments.Count >= 4)
                                                            BuffChamp.LongueurJambe = LigneEdi.Segments[3].ChampSegments[3].Champ;
                                                        break;
                                                    case "FIC":
                                                        BuffChamp.LongueurJambe = LigneEdi.Segments[3].ChampSegments[3].Champ;
                                                        break;
                                                    case "DSC":
                                                        BuffChamp.LargeurJambe = LigneEdi.Segments[3].ChampSegments[3].Champ;
                                                        break;
                                                    case "ANM":
                                                        BuffChamp.LibelleModele = LigneEdi.Segments[3].ChampSegments[3].Champ;
                                                        break;
                                                    case "TPE":
                                                        if (BuffChamp.Marque == "")
                                                            BuffChamp.Marque = LigneEdi.Segments[3].ChampSegments[3].Champ;
                                                        break;
                                                    case "":
                                                        break;
                                                    case "SEA":
                                                        BuffChamp.Collection = LigneEdi.Segments[3].ChampSegments[3].Champ;
                                                        break;
                                                    case "2":
                                                        if (BuffChamp.Sous_Famille == "")
                                                            BuffChamp.Sous_Famille = LigneEdi.Segments[3].ChampSegments[3].Champ;
                                                        break;
                                                    case "STE":
                                                        BuffChamp.Sous_Famille = LigneEdi.Segments[3].ChampSegments[3].Champ;
                                                        break;
                                                    case "BRN":
                                                        // BRN overrides a brand of zero or one character, so
                                                        // a placeholder brand set earlier is replaced.
                                                        if (BuffChamp.Marque.Length <= 1)
                                                            BuffChamp.Marque = LigneEdi.Segments[3].ChampSegments[3].Champ;
                                                        break;
                                                    default:
                                                        this._IExtracteur.Message(LoadPack.StringFormat("Segment \"{0}\" non supporté : {1}", LigneEdi.Segments[2].ChampSegments[0].Champ.ToUpper(), Ligne));
                                                        break;
                                                }
                                                break;
                                            case "FC":
                                                break;
                                            case "E":
                                                break;
                                            default:
                                                this._IExtracteur.Message(LoadPack.StringFormat("Segment \"{0}\" non supporté : {1}", LigneEdi.Segments[1].ChampSegments[0].Champ.ToUpper(), Ligne));
                                                break;
                                        }
                                        break;
                                    case "LIN":
                                        // A new article line: any PGI flag from the previous
                                        // article is cleared, and the previous article, if one is
                                        // pending, is written before the buffer is reused.
                                        SegmentPGI = false;
                                        // This must run before the barcode below is stored,
                                        // otherwise the new barcode would overwrite the previous
                                        // article's data before it is written.
                                        this._Enregistrement(Source, ref TagLIN, ref BuffChamp, Extracteur);
                                        string TypeGecond = LigneEdi.Segments[1].ChampSegments[0].Champ;
                                        // The fourth element holds the item number and its type.
                                        // EN, UP and SRV are accepted as barcodes; any other type
                                        // stops the import.
                                        switch (LigneEdi.Segments[3].ChampSegments[1].Champ.ToUpper())
                                        {
                                            case "EN":
                                            case "UP":
                                            case "SRV":
                                                BuffChamp.Gencod = LigneEdi.Segments[3].ChampSegments[0].Champ;
                                                break;
                                            default:
                                                    this.MessageErr(LoadPack.StringFormat("Format de codes barres \"{0}\" non supporté : {1}", LigneEdi.Segments[3].ChampSegments[1].Champ.ToUpper(), Ligne));
                                                    throw new UEG_Exception((int)enErrorCode.NonImplemente);
                                        }
                                        // Marks that the buffer now holds an article that must be
                                        // written at the next LIN or UNT.
                                        TagLIN = true;
                                        break;
                                    case "LOC":
                                        break;
                                    case "MEA":
                                        break;
                                    case "MOA":
                                        break;
                                    case "NAD":
                                        // Only the delivery party (DP) is used, as the store code;
                                        // other known party roles are ignored and unknown ones
                                        // reported.
                                        switch (LigneEdi.Segments[1].ChampSegments[0].Champ)
                                        {
                                            case "MF":
                                            case "VN":
                                            case "PO":
                                            case "BY":
                                            case "IV":
                                            case "UC":
                                            case "SU":
                                                break;
                                            case "DP":
                                                // Set on the current buffer and carried into each
                                                // following article by the BuffChamp copy
                                                // constructor.
                                                BuffChamp.Code_Magasin = LigneEdi.Segments[2].ChampSegments[0].Champ;
                                                break;
                                            default:
                                                this._IExtracteur.Message(LoadPack.StringFormat("Segment \"{0}\" non supporté : {1}", LigneEdi.Segments[1].ChampSegments[0].Champ, Ligne));
                                                break;
                                        }
                                        break;
                                    case "PAC":
                                        break;
                                    case "PCI":
                                        break;
                                    case "PGI":
                                        switch (LigneEdi.Segments[1].ChampSegments[0].Champ)
                                        {
                                            case "2":
                                            case "3":
                                                break;
                                            default:
                                                this._IExtracteur.Message(LoadPack.StringFormat("Segment \"{0}\" non supporté : {1}", "PGI", Ligne));
                                                break;
                                        }
                                        // Marks that a price group was seen, so the PRI segments
                                        // that follow within the same article are reported instead
                                        // of being applied.
                                        SegmentPGI = true;
                                        break;
                                    case "PIA":
                                        // The third element holds an identifier and its type code;
                                        // the code decides which field receives the identifier.
                                        switch (LigneEdi.Segments[2].ChampSegments[1].Champ.ToUpper())
                                        {
                                            case "HS":
                                            case "IN":
                                            case "CC":
                                            case "ST":
                                            case "SRV":
                                                break;
                                            case "SA":
                                                BuffChamp.Code_Modele = LigneEdi.Segments[2].ChampSegments[0].Champ;
                                                break;
                                            case "GU":
                                                if (BuffChamp.Marque == "")
                                                    BuffChamp.Marque = LigneEdi.Segments[2].ChampSegments[0].Champ;
                                                break;
                                            case "GS":
                                                if (BuffChamp.Sous_Famille == "")
                                                    BuffChamp.Sous_Famille = LigneEdi.Segments[2].ChampSegments[0].Champ;
                                                break;
                                            case "CG":
                                                BuffChamp.Categorie1 = LigneEdi.Segments[2].ChampSegments[0].Champ;
                                                break;
                                            case "GD":
                                                BuffChamp.Categorie2 = LigneEdi.Segments[2].ChampSegments[0].Champ;
                                                break;
                                            case "MN":
                                                BuffChamp.Categorie3 = LigneEdi.Segments[2].ChampSegments[0].Champ;
                                                break;
                                            case "EN":
                                                // Marks the article to be skipped when written.
                                                BuffChamp.Filtre = true;
                                                break;
                                            case "GN":
                                                if (BuffChamp.Sous_Famille == "")
                                                    BuffChamp.Sous_Famille = LigneEdi.Segments[2].ChampSegments[0].Champ;
                                                break;
                                            case "SZ":
                                                BuffChamp.Taille = LigneEdi.Segments[2].ChampSegments[0].Champ;
                                                break;
                                            case "CL":
                                                BuffChamp.Color = LigneEdi.Segments[2].ChampSegments[0].Champ;
                                                break;

                                            default:
                                                this._IExtracteur.Message(LoadPack.StringFormat("Segment \"{0}\" non supporté : {1}", LigneEdi.Segments[2].ChampSegments[1].Champ.ToUpper(), Ligne));
                                                break;
                                        }
                                        break;
                                    case "PRI":
                                        if (SegmentPGI)
                                        {
                                            this._IExtracteur.Message(LoadPack.StringFormat("Segment \"{0}\" non supporté : {1}", "PRI", Ligne));
                                        }
                                        else
                                        {
                                            // The second element holds the qualifier, amount and
                                            // price type. AAA gives the buy price for NTP, EUP and
                                            // LIU, or the sell price for SRP. AAE with SRP gives
                                            // the sell price, and INF with DPR gives Pvs.
                                            switch (LigneEdi.Segments[1].ChampSegments[0].Champ.ToUpper())
                                            {
                                                case "AAB":
                                                    break;
                                                case "AAA":
                                                    switch (LigneEdi.Segments[1].ChampSegments[3].Champ.ToUpper())
                                                    {
                                                        case "NTP":
                                                            BuffChamp.Pa = LigneEdi.Segments[1].ChampSegments[1].Champ;
                                                            break;
                                                        case "EUP":
                                                            BuffChamp.Pa = LigneEdi.Segments[1].ChampSegments[1].Champ;
                                                            break;
                                                        case "LIU":
                                                            BuffChamp.Pa = LigneEdi.Segments[1].ChampSegments[1].Champ;
                                                            break;
                                                        case "SRP":
                                                            BuffChamp.Pv = LigneEdi.Segments[1].ChampSegments[1].Champ;
                                                            break;
                                                        default:
                                                            this._IExtracteur.Message(LoadPack.StringFormat("Segment \"{0}\" non supporté : {1}", LigneEdi.Segments[1].ChampSegments[3].Champ.ToUpper(), Ligne));
                                                            break;
                                                    }
                                                    break;
                                                case "AAE":
                                                    if (LigneEdi.Segments[1].ChampSegments[3].Champ.ToUpper() == "SRP")
                                                        BuffChamp.Pv = LigneEdi.Segments[1].ChampSegments[1].Champ;
                                                    else
                                                        this._IExtracteur.Message(LoadPack.StringFormat("Segment \"{0}\" non supporté : {1}", LigneEdi.Segments[1].ChampSegments[3].Champ.ToUpper(), Ligne));
                                                    break;
                                                case "INF":
                                                    if (LigneEdi.Segments[1].ChampSegments[3].Champ.ToUpper() == "DPR")
                                                        BuffChamp.Pvs = LigneEdi.Segments[1].ChampSegments[1].Champ;
                                                    else
                                                        this._IExtracteur.Message(LoadPack.StringFormat("Segment \"{0}\" non supporté : {1}", LigneEdi.Segments[1].ChampSegments[3].Champ.ToUpper(), Ligne));
                                                    break;
                                                default:
                                                    this._IExtracteur.Message(LoadPack.StringFormat("Segment \"{0}\" non supporté : {1}", LigneEdi.Segments[1].ChampSegments[0].Champ.ToUpper(), Ligne));
                                                    break;
                                            }
                                        }
                                        break;
                                    case "QTY":
                                        // Quantities are only used for order and reception types;
                                        // other message types ignore QTY.
                                        if ((TypeImport1 == TImp.Commande || TypeImport1 == TImp.Reception || TypeImport1 == TImp.RecCde || TypeImport1 == TImp.CommandeTwo)==false) break;
                                        // A quantity without a unit is treated as pieces. For
                                        // example, "QTY+21:5" gets a third component "PCE" and is
                                        // stored as 5.
                                        if (LigneEdi.Segments[1].ChampSegments.Count == 2)
                                        {
                                            LigneEdi.Segments[1].ChampSegments.Add(new ChampSegment());
                                            LigneEdi.Segments[1].ChampSegments[2].Champ = "PCE";
                                        }

                                        switch (LigneEdi.Segments[1].ChampSegments[2].Champ)
                                        {
                                            case "PCE":
                                                switch (LigneEdi.Segments[1].ChampSegments[0].Champ)
                                                {
                                                    // Only these quantity qualifiers fill Qte, and only
                                                    // in pieces; other units such as KGM are reported
                                                    // and not used.
                                                    case "12"://Concerne CA
                                                    case "17":
                                                    case "21":
                                                    case "192":
                                                    case "193":
                                                        BuffChamp.Qte = LigneEdi.Segments[1].ChampSegments[1].Champ;
                                                        break;
                                                    default:
                                                        this._IExtracteur.Message(LoadPack.StringFormat("Segment \"{0}\" non supporté : {1}", LigneEdi.Segments[1].ChampSegments[0].Champ, Ligne));
                                                        break;
                                                }
                                                break;
                                            case "KGM":
                                            default:
                                                this._IExtracteur.Message(LoadPack.StringFormat("Segment \"{0}\" non supporté : {1}", LigneEdi.Segments[1].ChampSegments[2].Champ.ToUpper(), Ligne));
                                                break;
                                        }
                                        break;
                                    case "RFF":

                                        // The first component is the reference qualifier and the
                                        // second the value. ON and VN set the order number shared
                                        // by all later articles; SEA sets the article's
                                        // collection.
                                        switch (LigneEdi.Segments[1].ChampSegments[0].Champ.ToUpper())
                                        {
                                            case "ON":
                                                BonCde = LigneEdi.Segments[1].ChampSegments[1].Champ;
                                                break;
                                            case "YC1":
                                                break;
                                            case "VN":
                                                BonCde = LigneEdi.Segments[1].ChampSegments[1].Champ;
                                                break;
                                            case "SEA":
                                                BuffChamp.Collection = LigneEdi.Segments[1].ChampSegments[1].Champ;
                                                break;
                                            case "PL":
                                            case "DQ":
                                            case "GN":
                                            case "VA":
                                            case "SS":
                                                break;
                                            default:
                                                this._IExtracteur.Message(LoadPack.StringFormat("Segment \"{0}\" non supporté : {1}", LigneEdi.Segments[1].ChampSegments[0].Champ.ToUpper(), Ligne));
                                                break;
                                        }
                                        break;
                                    case "TAX":
                                        break;
                                    case "TDT":
                                        break;
                                    case "TOD":
                                        break;
                                    case "UNS":
                                        break;
                                    case "UNT":
                                        // The second increment for UNT; see the counter trace at
                                        // NombreMessage.
                                        NombreMessage++;
                                        // The third element of UNT must repeat the message
                                        // reference from UNH.
                                        if (RefMessage != LigneEdi.Segments[2].ChampSegments[0].Champ)
                                            this.MessageErr(LoadPack.Translate("Erreur sur le contrôle de message"));
                                        // Writes the last article of the message, which no further
                                        // LIN will flush.
                                        this._Enregistrement(Source, ref TagLIN, ref BuffChamp, Extracteur);
                                        // The first element of UNT is the expected segment count,
                                        // compared with the running count; a non-numeric value
                                        // makes Convert throw.
                                        if (Convert.ToInt32(LigneEdi.Segments[1].ChampSegments[0].Champ) != NombreMessage)
                                            this.MessageErr(LoadPack.Translate("Le nombre de message traité et le nombre de message attendu ne sont pas identique"));
                                        UNT = true;
                                        break;
                                    case "UNZ":
                                        // The first element of UNZ is compared with the number of
                                        // BGM segments seen, and its second element with the
                                        // control value from UNB.
                                        if (Convert.ToInt32(LigneEdi.Segments[1].ChampSegments[0].Champ) != NombreInterchange)
                                            this.MessageErr(LoadPack.Translate("Le nombre d'interchange traité et le nombre de message attendu ne sont pas identique"));
                                        if (CodeEmetteur != LigneEdi.Segments[2].ChampSegments[0].Champ)
                                            this.MessageErr(LoadPack.Translate("Erreur sur le contrôle de l'interchange"));
                                        UNZ = true;
                                        // Reading stops at UNZ; anything after it in the file is
                                        // not read.
                                        return;
                                    default:
                                        this._IExtracteur.Message(LoadPack.StringFormat("Le segment EDI {0} n'est pas pris en charge par le programme : {1}", LigneEdi.NomSegment, Ligne));
                                        break;
                                }
                                break;
                        }
                        // Counts processed segments for error messages. The UNH branch's continue
                        // skips it.
                        cptligne++;
                        Etape++;
                    }
                    catch (Exception e)
                    {
                        // Any failure in a segment, including index errors from a short segment,
                        // becomes a located exception and stops the import.
                        this._BadLLigne(cptligne, Ligne, e);
                    }
                }
            }
            finally
            {
                File.Close();
                // If a message was opened by BGM and no UNT followed before the end, a stop or an
                // error, it is reported here.
                if(UNT == false)
                    this.MessageErr(LoadPack.StringFormat("Erreur de fin de message la ligne UNT n'a pas été traité"));
                if (UNZ == false)
                    this.MessageErr(LoadPack.StringFormat("Erreur de fin de fichier la ligne UNZ n'a pas été traité"));
            }
        }

        /// <summary>
        /// Parses a BGM and returns the import type its document code implies. The counters are
        /// shared with Traitement by reference.
        /// </summary>
        private TImp _TraitmentBGM(UNA Una, string Ligne, ref int NombreInterchange, ref bool FinDeMessageNormal)
        {              
            LigneEdi LigneEdi = EDI.EanComD96A.LigneEdi.Extraction(Una, Ligne);
            if (LigneEdi.NomSegment == "BGM")
            {
                // A new BGM while the previous message is still open means its UNT was missing.
                if (FinDeMessageNormal == false)
                    this.MessageErr(LoadPack.StringFormat("Erreur de fin de message la ligne UNT n'a pas été traité"));

                string Code = LigneEdi.Segments[1].ChampSegments[0].Champ;
                string RefMessage = LigneEdi.Segments[2].ChampSegments[0].Champ;
                // Counted per message, so the total can be compared with UNZ.
                NombreInterchange++;
                // Opens the message; UNT sets this back to true.
                FinDeMessageNormal = false;
                // The second element's first component is the document code. 25, 25E and 9 accept
                // whatever type is configured, 351 maps to RecCde, and 220 and 231 map to
                // Commande. Any other code stops the import.
                switch (Code)
                {
                    case "25":
                    case "25E":
                    case "9":
                        return this._TypeImport;
                    case "351":
                        return TImp.RecCde;
                    case "220":
                    case "231":
                        return TImp.Commande;
                    default:
                        this.MessageErr(LoadPack.StringFormat("Format \"{0}\" non supporté : {1}", Code, Ligne));
                        throw new UEG_Exception((int)enErrorCode.NonImplemente);
                }
            }

            // Reached when the segment is not a BGM, for example when a message body starts with
            // another tag.
            throw new UEG_Exception((int)enErrorCode.UEG_Exception, "BGM" + " - " + Ligne);
        }

        /// <summary>
        /// Replaces the buffer with a fresh one that keeps only the store and dates; a null buffer
        /// gives an empty one.
        /// </summary>
        private void _InitChamp(ref BuffChamp BuffChamp)
        {
            BuffChamp = new BuffChamp(BuffChamp);
        }

        /// <summary>
        /// Writes the pending article if there is one and it is not filtered. In every case it then
        /// clears the pending flag and starts a new buffer, so calling it twice in a row writes at
        /// most once.
        /// </summary>
        private void _Enregistrement(ProgressTraitment Source, ref bool TagLIN, ref BuffChamp BuffChamp, Extracteur Extracteur)
        {
            if (TagLIN== true && BuffChamp.Filtre==false)
            {
                if (BuffChamp.DateLiv == "")
                    BuffChamp.ReturnChaine(this._TypeImport, this.BonCde);
               
                // The line layout depends on the configured import type, not on the type found in
                // BGM.
                string Ligne = BuffChamp.ReturnChaine(this._TypeImport, this.BonCde);
                // The same text line is given to the field extractor and then to the header
                // processing of the base reader, in that order.
                this._ExtactionChamps(Ligne, Extracteur);
                try
                {
                    _TraitmentEntete(Source, Ligne);
                }
                catch
                {
                    throw;
                }
            }
            TagLIN = false;
            this._InitChamp(ref BuffChamp);
        }

        /// <summary>
        /// Reads characters one by one up to an unescaped terminator and returns the segment
        /// including that terminator. It returns whatever was collected, possibly empty, when the
        /// stream ends first.
        /// </summary>
        private string _ReadEDI(StreamReader File, UNA UNA)
        {
            char[] bufferChar = new char[1];
            string Ligne = "";
            int Compteur = 0;
            // Reading stops at end of stream, so a final segment without a terminator is still
            // returned.
            while (File.Read(bufferChar, 0, 1) != 0)
            {
                Ligne += bufferChar[0].ToString();
                // Counts consecutive release characters directly before the current character. A
                // terminator preceded by an odd count is escaped: "?'" does not end the segment,
                // while a terminator after zero or two release characters does.
                if (bufferChar[0] == UNA.Suspensif)
                    Compteur++;
                // A carriage return or line feed clears the text read so far, so line breaks
                // between segments are not kept.
                if (bufferChar[0] == UNA.Terminaison && (Compteur % 2) == 0)
                    break;
                else if (bufferChar[0] == '\n' || bufferChar[0] == '\r')
                    Ligne = "";
                // Any character other than the release character resets the run count.
                if (bufferChar[0] != UNA.Suspensif)
                    Compteur = 0;
            }
            // Each release character plus special character pair becomes a placeholder tag. Split
            // on the separators in LigneEdi, Segment and ChampSegment then leaves escaped
            // characters intact, and ChampSegment.Extraction turns the tags back into the literal
            // characters.
            Ligne = Ligne.Replace(UNA.Suspensif.ToString() + UNA.Terminaison.ToString(), TagTerminaison)
                .Replace(UNA.Suspensif.ToString() + UNA.Donnee.ToString(), TagDonnee)
                .Replace(UNA.Suspensif.ToString() + UNA.Element.ToString(), TagElement)
                .Replace(UNA.Suspensif.ToString() + UNA.Decimal.ToString(), TagDecimal)
                .Replace(UNA.Suspensif.ToString() + UNA.Suspensif.ToString(), TagSuspensif);
            return Ligne;
        }
    }
}
