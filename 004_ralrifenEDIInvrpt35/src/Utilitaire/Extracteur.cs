/*
 * Imports one file for one import type. Importer opens the log, runs Init and, for a non-graphical
 * host, skips files already recorded in controlefichier. It then picks an EDIFACT or text reader
 * from the file's first three characters. That reader calls ExtractionChamps and then
 * TraitmentEntete for each line, which passes the line to the derived Import. MessageErr and
 * WriteException raise _CptError, and Fin and Importer use that count to decide whether
 * Enregistrement runs: Fin saves for the graphical host, Importer saves otherwise.
 * DecompressionLocal separately unpacks .zip and .gz archives in a folder.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using LoadResources;
using logger;
using mellaNia.Common;
using mellaNia.EDI;
using RepCommon;
using RepGestionBase.Replication;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace mellaNia.Utilitaire
{
    /// <summary>
    /// Importateur : lit un fichier disposé selon le profil (InfoChamp) ligne à ligne, puis enregistre
    /// (Init → Import par ligne → Fin → Enregistrement)
    /// </summary>
    public abstract partial class Extracteur
    {
        #region Champs
        protected IExtracteur _IExtracteur;
        protected IParamsValues _UserParams;
        protected OptionImp _OptionImp;
        protected InfoImportation _InfoImportation;
        protected string _No_Param_Referencier;
        protected string _No_Collection;
        protected bool _ForcerMonnaies;
        protected string _No_Monnaies;
        /// <summary>
        /// Errors counted since Importer started; any nonzero value stops Enregistrement.
        /// </summary>
        protected int _CptError;
        /// <summary>
        /// Cleared by Fin when errors were counted; Importer checks it before saving in
        /// non-graphical mode.
        /// </summary>
        protected bool _ToBeContinue = true;
        /// <summary>
        /// Set by Importer; AddControlFile takes the file name from here, so it only marks a file
        /// after Importer has run.
        /// </summary>
        protected string _FileName = "";
        protected Instructions _Instructions = new Instructions();
        /// <summary>
        /// Number of non-blank lines handed to TraitmentEntete in the current run; reset by
        /// Importer and quoted in error messages.
        /// </summary>
        private int _CptLigne;
        #endregion

        #region Constructeurs
        public Extracteur(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier)
            : this(IExtracteur, UserParams, OptionImp, No_Param_Referencier, "", false, "")
        {
        }

        public Extracteur(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier, string No_Collection, bool ForcerMonnaies, string No_Monnaies)
        {
            _IExtracteur = IExtracteur;
            _UserParams = UserParams;
            _OptionImp = OptionImp;
            _No_Param_Referencier = No_Param_Referencier;
            _No_Collection = No_Collection;
            _ForcerMonnaies = ForcerMonnaies;
            _No_Monnaies = No_Monnaies;
            // TypeImport is abstract and is read inside the base constructor, so a derived
            // override runs before the derived constructor's body and must not rely on fields that
            // body sets; with no OptionImp the profile stays null.
            if (OptionImp != null)
                _InfoImportation = OptionImp[TypeImport];
        }
        #endregion

        #region Propriétés
        public IExtracteur IExtracteur { get { return _IExtracteur; } }

        public int CptError { get { return _CptError; } }

        internal InfoImportation InfoImportation { get { return _InfoImportation; } }

        public abstract TImp TypeImport { get; }
        #endregion

        #region Traitements
        /// <summary>
        /// Handles one line whose fields are already in the profile's InfoChamp.Champ; Cpt is the
        /// line's rank among non-blank lines. A UEG_Exception thrown here is logged and counted,
        /// while other exceptions stop the whole file.
        /// </summary>
        protected abstract void Import(ProgressTraitment Source, int Cpt, string Ligne);

        protected virtual void Init(ProgressTraitment Source)
        {
        }

        /// <summary>
        /// Called once after the last line. With any error the save is cancelled; with none, the
        /// graphical host saves here and the non-graphical case is left to Importer, so with this
        /// base Fin, Enregistrement runs at most once per run.
        /// </summary>
        protected virtual void Fin(ProgressTraitment Source)
        {
            if (_CptError != 0)
                _ToBeContinue = false;
            else if (_IExtracteur.Graphique)
                Enregistrement(Source);
        }

        public abstract void Enregistrement(ProgressTraitment Source);

        /// <summary>
        /// Traite une ligne dont les champs sont extraits : une erreur sur la ligne est écrite au journal et comptée
        /// </summary>
        protected virtual void TraitmentEntete(ProgressTraitment Source, string Ligne)
        {
            _CptLigne++;
            try
            {
                // Only UEG_Exception is caught: the line is reported as "Ligne n : message",
                // counted, and reading goes on; other exceptions reach Importer's catch and end
                // the file.
                Import(Source, _CptLigne, Ligne);
            }
            catch (UEG_Exception e)
            {
                MessageErr(LoadPack.StringFormat("Ligne {0} : {1}", _CptLigne, e.Message));
            }
        }

        /// <summary>
        /// Importe le fichier : EDIFACT (EANCOM D96A) s'il commence par UNA ou UNB, sinon texte ligne à ligne
        /// </summary>
        public virtual void Importer(string FileName, ProgressTraitment Source)
        {
            // Locking the instance keeps two imports on it from sharing the counters and file name
            // that are reset just below.
            lock (this)
            {
                _CptError = 0;
                _CptLigne = 0;
                _ToBeContinue = true;
                _FileName = FileName;
                LogSwitch logSwitch = null;
                try
                {
                    // A log is opened for the graphical host, or when no log has been set yet;
                    // otherwise messages go to the log already set.
                    if (_IExtracteur.Graphique || !_IExtracteur.IsLog())
                    {
                        logSwitch = Source.UseLog(LoadPack.Translate("Importation"));
                        Source.Logs.Info(LoadPack.StringFormat("Importation : {0}", EnumDescription.ReturnDescription(TypeImport)));
                        _IExtracteur.SetLog(Source.Logs);
                    }
                    Init(Source);
                    // Only the non-graphical host checks controlefichier; a file already recorded
                    // counts as one error and ends the run, and the finally block still closes the
                    // log.
                    if (!_IExtracteur.Graphique && ControleDuFichier(Source, FileName))
                    {
                        MessageErr(LoadPack.StringFormat("Le fichier \"{0}\" a déjà été traité. Il est donc ignoré", new FileInfo(FileName).Name.ToUpper()));
                        return;
                    }
                    _IExtracteur.Message(LoadPack.StringFormat("Traitement du fichier \"{0}\"", new FileInfo(FileName).Name.ToUpper()));
                    try
                    {
                        LecteurFile lecteur;
                        // EDIFACT files are read with a semicolon column separator, which
                        // overrides the profile's separator in LecteurFile; any other file uses
                        // the profile's separator.
                        if (EstEdifact(FileName))
                            lecteur = new EanComD96A(FileName, _InfoImportation, TraitmentEntete, _IExtracteur, TypeImport) { Separateur = TSeparateur.PointVirgule };
                        else
                            lecteur = new LecteurTexte(FileName, _InfoImportation, TraitmentEntete, _IExtracteur, TypeImport);
                        lecteur.Lecture(Source, this);
                        Fin(Source);
                        // In graphical mode Fin has already saved when there were no errors, so
                        // only the error message is left to give here.
                        if (!_IExtracteur.Graphique)
                        {
                            if (_ToBeContinue)
                                Enregistrement(Source);
                            else
                                _IExtracteur.Message(LoadPack.Translate("Il y a eu des erreurs rien ne sera importer"));
                        }
                        else if (!_ToBeContinue)
                            _IExtracteur.Message(LoadPack.Translate("Il y a eu des erreurs rien ne sera importer"));
                        _IExtracteur.Message(LoadPack.Translate("Traitement terminé"));
                    }
                    catch (Exception ex)
                    {
                        // Any exception from reading, Fin or saving is logged, counted and handed
                        // back to the caller through ContextReturnData; the closing "Traitement
                        // terminé" message is then skipped.
                        WriteException(ex);
                        Source.ContextReturnData = ex;
                    }
                }
                finally
                {
                    // logSwitch is set only when a log was opened above, so only that log is
                    // closed here.
                    if (logSwitch != null)
                    {
                        Source.Logs.Info(LoadPack.Translate("Fin du traitement"));
                        logSwitch.Dispose();
                    }
                }
            }
        }

        private static bool EstEdifact(string FileName)
        {
            char[] debut = new char[3];
            using (StreamReader r = new StreamReader(FileName))
            {
                // At most three characters are read and compared upper-cased, so "una" counts as
                // EDIFACT; a file shorter than three characters gives a shorter string and is read
                // as text.
                int lu = r.Read(debut, 0, 3);
                string s = new string(debut, 0, lu).ToUpper();
                return s == "UNA" || s == "UNB";
            }
        }
        #endregion

        #region Fichiers déjà traités
        /// <summary>
        /// Vrai si le fichier a déjà été importé pour ce type d'importation et ce référencier
        /// </summary>
        public bool ControleDuFichier(ProgressTraitment Source, string FileName)
        {
            // The name is compared upper-cased, as AddControlFile stores it, so "inv01.txt" and
            // "INV01.TXT" count as the same file; the result is true when the count is neither
            // empty nor 0.
            string no = _IExtracteur.DonneeMoiLeNoDe(Source, string.Format(
                "SELECT count(*) FROM controlefichier WHERE nom = '{0}' AND typeimport = '{1}' AND no_param_referencier::text = '{2}'",
                new FileInfo(FileName).Name.ToUpper().Replace("'", "''"), TypeImport, _No_Param_Referencier));
            return no != "" && no != "0";
        }

        /// <summary>
        /// Instruction qui marque le fichier comme importé
        /// </summary>
        public Instruction AddControlFile()
        {
            // Only builds the insert; the row is written when the caller executes the returned
            // instruction.
            return new InstructionInsert("controlefichier", new Fields
            {
                new Field("nom", new FileInfo(_FileName).Name.ToUpper()),
                new Field("typeimport", TypeImport.ToString()),
                new Field("no_param_referencier", _No_Param_Referencier),
                new Field("dateimport", DateTime.Now),
            });
        }
        #endregion

        #region Extraction des champs
        /// <summary>
        /// Remplit chaque champ actif du profil depuis la ligne : sa colonne (numérotées depuis 1 ; 0 : la ligne entière),
        /// ses positions Debut..Fin dans la colonne (largeur fixe), la colonne collée (inter-champs), puis ses filtres
        /// </summary>
        internal void ExtractionChamps(string Ligne, TSeparateur Separateur)
        {
            // Columns are split once per line and shared by all fields.
            List<string> colonnes = LecteurFile.AvSplit(Ligne, Separateur);
            foreach (InfoChamp champ in _InfoImportation.InfoChamps)
            {
                if (!champ.Actif)
                    continue;
                // Column 0 takes the whole line, and a column number beyond the line gives an
                // empty value.
                string valeur = champ.Colonne == 0 ? Ligne : Colonne(colonnes, champ.Colonne);
                if (champ.Fin > 0)
                {
                    // Debut and Fin are 1-based inclusive positions clipped to the value, and a
                    // Debut below 1 counts as 1. Example: Debut 3 and Fin 5 on "ABCDEFG" give
                    // start index 2 and length 3, so "CDE"; on "AB" the same field gives "".
                    int debut = Math.Min(Math.Max(champ.Debut, 1) - 1, valeur.Length);
                    valeur = valeur.Substring(debut, Math.Max(0, Math.Min(champ.Fin, valeur.Length) - debut));
                }
                // The value and column IChaColonne are each trimmed and joined by Caracteres; for
                // example, "AB", "-" and "C" give "AB-C".
                if (champ.InterChamps)
                    valeur = valeur.Trim() + champ.Caracteres + Colonne(colonnes, champ.IChaColonne).Trim();
                valeur = valeur.Trim();
                if (champ.Filtre)
                {
                    // Removals run first. Then the first mapping whose raw value matches, ignoring
                    // case, replaces the whole value, and a mapped value is not trimmed again.
                    foreach (InfoFiltreSupp supp in champ.Supprimers)
                        if (!string.IsNullOrEmpty(supp.Filtre))
                            valeur = valeur.Replace(supp.Filtre, "").Trim();
                    foreach (InfoFiltre filtre in champ.InfoFiltres)
                        if (string.Equals(filtre.ChampBrut, valeur, StringComparison.OrdinalIgnoreCase))
                        {
                            valeur = filtre.ChampFiltrer;
                            break;
                        }
                }
                // Inactive fields are skipped above, so they keep whatever Champ an earlier line
                // left.
                champ.Champ = valeur;
            }
        }

        private static string Colonne(List<string> Colonnes, int Numero)
        {
            // Numero is 1-based; any number outside 1..Count gives "".
            return Numero >= 1 && Numero <= Colonnes.Count ? Colonnes[Numero - 1] : "";
        }
        #endregion

        #region Aides
        /// <summary>
        /// Each reported error raises _CptError, which later blocks saving in Fin.
        /// </summary>
        protected internal void MessageErr(string Texte)
        {
            _CptError++;
            _IExtracteur.Erreur(Texte);
        }

        protected void MessageDebug(string Texte)
        {
            _IExtracteur.GetLog().Debug("{0}", Texte);
        }

        public void WriteException(Exception e)
        {
            _CptError++;
            _IExtracteur.WriteException(e);
        }

        /// <summary>
        /// Coupe la valeur à la taille de la colonne
        /// </summary>
        protected string ALaBonneTaille(string Valeur, DescriptionChamp Champ)
        {
            // A Taille of 0 or less means no limit. Example: "ABCDEF" with Taille 4 gives "ABCD".
            if (Valeur != null && Champ != null && Champ.Taille > 0 && Valeur.Length > Champ.Taille)
                return Valeur.Substring(0, Champ.Taille);
            return Valeur;
        }

        /// <summary>
        /// Lit une date au format choisi par l'option du profil
        /// </summary>
        protected DateTime DeFormatDate(string Valeur, OptionImportion Option)
        {
            // Separators are dropped before parsing, so "12/03/2024" becomes "12032024", which is
            // 12 March 2024 when ddMMyyyy is selected. A digit count that does not fit the chosen
            // format makes ParseExact throw FormatException.
            string chiffres = new string(Valeur.Where(char.IsDigit).ToArray());
            return DateTime.ParseExact(chiffres, _FormatsDate[(int)(TDate)_InfoImportation[Option].Donnee], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Indexed by the TDate value of the profile option, so the order of this array must follow
        /// that enum.
        /// </summary>
        private static readonly string[] _FormatsDate = { "ddMMyyyy", "yyyyMMdd", "MMddyyyy", "ddMMyy" };
        #endregion

        #region Archives
        /// <summary>
        /// Décompresse dans le dossier Dossier les archives (.zip, .gz) parmi ses fichiers Fichiers (noms) ; l'archive
        /// est remplacée par son contenu. Messages reçoit pour chaque archive son nom, ou son nom et l'erreur
        /// </summary>
        public static void DecompressionLocal(string Dossier, Dictionary<string, string> Fichiers, List<string> Messages)
        {
            // Only names whose file exists and whose extension is .zip or .gz, in any case, are
            // handled; other names are skipped without a message.
            foreach (string nom in Fichiers.Keys)
            {
                string chemin = Path.Combine(Dossier, nom);
                string extension = Path.GetExtension(nom).ToLower();
                if (!File.Exists(chemin) || (extension != ".zip" && extension != ".gz"))
                    continue;
                try
                {
                    if (extension == ".zip")
                    {
                        // Entries with an empty Name, such as folders, are skipped. Every file is
                        // extracted flat into Dossier, overwriting any file with the same name.
                        using (ZipArchive archive = ZipFile.OpenRead(chemin))
                            foreach (ZipArchiveEntry entree in archive.Entries)
                                if (entree.Name != "")
                                    entree.ExtractToFile(Path.Combine(Dossier, entree.Name), true);
                    }
                    else
                    {
                        // The output name drops the last extension; for example, "stock.csv.gz"
                        // becomes "stock.csv".
                        using (GZipStream gz = new GZipStream(File.OpenRead(chemin), CompressionMode.Decompress))
                        using (FileStream sortie = File.Create(Path.Combine(Dossier, Path.GetFileNameWithoutExtension(nom))))
                            gz.CopyTo(sortie);
                    }
                    // The archive is deleted only after its content has been written; on any
                    // failure it stays, and Messages gets "name : error".
                    File.Delete(chemin);
                    Messages.Add(nom);
                }
                catch (Exception ex)
                {
                    Messages.Add(nom + " : " + ex.Message);
                }
            }
        }
        #endregion
    }
}
