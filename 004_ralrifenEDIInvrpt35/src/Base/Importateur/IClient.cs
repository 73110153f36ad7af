/*
 * Imports customer records from an import file one line at a time, then writes them to the
 * database as families of members that carry loyalty cards. Init prepares the progress step, an
 * empty country cache, the card-type table and the client store. Import is called for each line:
 * it reads every configured column through the small typed helpers into a private Client and
 * stores it in _Clients, keyed by card code or by a running counter. Fin either stops the run when
 * errors were counted or, in graphical mode, calls Enregistrement. Enregistrement groups the
 * clients into families, picks one head per family, matches each client to an existing record by
 * code and then by e-mail, saves heads through MetierClient and the other members through
 * MetierMembre, and ends by sending a control file to the replicator. The shared dictionaries are
 * created in Init, so Init has to run before Import, and Import before Enregistrement.
 */
using IOLicence;
using LoadResources;
using ralrifen_Clients;
using ralrifen_GestionStock;
using mellaNia.Common;
using mellaNia.Utilitaire;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TemplateObjet;
using TemplateObjet.API;
using TemplateObjet.ParamsControl;

namespace mellaNia.Importateur
{
    public class IClient : Extracteur
    {
        /// <summary>
        /// One parsed import line, held in memory until Enregistrement writes it. No_Pays,
        /// No_Magasin and No_TypeCarte are identifiers kept as strings, and Enregistrement parses
        /// them with Convert.ToInt64, so each must hold digits by then.
        /// </summary>
        private class Client : SerializableJSON<IClient.Client>
        {
            public string Ident = "";
            public string Nom = "";
            public string Prenom = "";
            public string MotDePasse = "";
            public string Tel1 = "";
            public string Tel2 = "";
            public string Tel3 = "";
            public string Fax = "";
            public string Adresse1 = "";
            public string Adresse2 = "";
            public string Adresse3 = "";
            public string Code_Postal = "";
            public string Ville = "";
            public string No_Pays = "16384";
            public int JJ1;
            public int MM1;
            public int AA1;
            public int JJ2;
            public int MM2;
            public int AA2;
            public int JJ3;
            public int MM3;
            public int AA3;
            public int Crit1;
            public int Crit2;
            public int Crit3;
            public string Memo = "";
            public string No_Magasin = "16384";
            public string Mail = "";
            public System.DateTime Date_Create;
            public string No_TypeCarte = "16384";
            public string Magasin = "";
            public Sexe Sexe;
            public DateTime Date_Emit;
            public int N_Article;
            public int N_Passage;
            public int N_Point;
            public Decimal Vente;
            public Decimal Montant_Cadeaux;
            public int Total_Article;
            public int Total_Passage;
            public Decimal Total_Vente;
            public DateTime? Date_Validite;
            public Decimal P_Rem;
            public string Code = "";
            public string raisonsociale = "";
            public string tva_intra = "";
            public string code_naf = "";
            public string siret = "";
            public decimal CompteDeb;
            public bool ld_SMS;
            public bool ld_Email;
            public bool ld_adresse;
            public bool ld_tel;
            /// <summary>
            /// Starts true, but Enregistrement recomputes it after sorting: each client without a
            /// group and the first client of each group becomes head, and every other client does
            /// not.
            /// </summary>
            public bool chef = true;
            /// <summary>
            /// Position of the line among the kept lines, taken from _Cpt2, so that clients of one
            /// group who tie on every other key keep file order in the sort.
            /// </summary>
            public int cpt;
            public string groupeFamille = "";

            /// <summary>
            /// Used for log messages, so the hashed password never appears in them. The field is
            /// blanked only for the duration of ToJSON and restored in the finally block, even when
            /// serialisation throws.
            /// </summary>
            public string ToJSONSansMotDePasse()
            {
                string motDePasse = this.MotDePasse;
                this.MotDePasse = "";
                try
                {
                    return this.ToJSON();
                }
                finally
                {
                    this.MotDePasse = motDePasse;
                }
            }
        }

        /// <summary>
        /// Cache from lower-cased country text to a country number, filled lazily by _Pays. It also
        /// stores the default country for unknown text, so each distinct text is queried and warned
        /// about only once.
        /// </summary>
        private Dictionary<string, string> _DicPays;
        /// <summary>
        /// Card-type label to card-type number, loaded once in Init and compared without regard to
        /// case.
        /// </summary>
        private Dictionary<string, string> _DicCarte;
        /// <summary>
        /// en-GB culture that _Jour, _Mois and _Annee use when they convert numbers. Import sets it
        /// before any of those helpers runs.
        /// </summary>
        private IFormatProvider _Format;
        /// <summary>
        /// Clients gathered by Import. The key is the card code, or the running counter when the
        /// line has no code, so the first line seen for a key wins.
        /// </summary>
        private Dictionary<string, Client> _Clients;
        /// <summary>
        /// Counter that builds keys for lines without a card code; it advances only for those
        /// lines.
        /// </summary>
        private int _Cpt;
        /// <summary>
        /// Counter that advances for every line reaching the end of Import and feeds Client.cpt.
        /// </summary>
        private int _Cpt2;
        /// <summary>
        /// Store number used when the import has no active store column; the constructor overwrites
        /// it.
        /// </summary>
        private string _No_Magasin = "16384";

        public IClient(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier, string No_Magasin) : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier)
        {
            this._No_Magasin = No_Magasin;
            this._Cpt = 0;
        }

        public override TImp TypeImport
        {
            get
            {
                return TImp.Client;
            }
        }

        /// <summary>
        /// Turns one line into a Client and adds it to _Clients without writing to the database. A
        /// line is dropped when both first and last name are empty, when its store cannot be
        /// resolved, or when its key is already taken.
        /// </summary>
        protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
        {
            ContexteMetier CM = this._IExtracteur.CreateContexteMetier(Source);
            string gencod = this.Gencod(Ligne, false);
            DescriptionChamp Mag = this._IExtracteur.InfoTables["ref_magasin"].Champs["code_magasin"];
            InfoTable T1 = this._IExtracteur.InfoTables["membre"];
            InfoTable T2 = this._IExtracteur.InfoTables["adresses"];
            InfoTable info3 = this._IExtracteur.InfoTables["code"];
            DescriptionChamp ChNom = T1.Champs["nom"];
            DescriptionChamp ChPrenom = T1.Champs["prenom"];
            DescriptionChamp ChIdent = T1.Champs["ident"];
            DescriptionChamp ChTel1 = T1.Champs["tel1"];
            DescriptionChamp ChTel2 = T1.Champs["tel2"];
            DescriptionChamp Chemail = T1.Champs["mail"];
            DescriptionChamp chraisonsociale = T1.Champs["raisonsociale"];
            DescriptionChamp chtva_intra = T1.Champs["tva_intra"];
            DescriptionChamp chcode_naf = T1.Champs["code_naf"];
            DescriptionChamp chsiret = T1.Champs["siret"];
            DescriptionChamp Chadresse1 = T2.Champs["adresse1"];
            DescriptionChamp Chadresse2 = T2.Champs["adresse2"];
            DescriptionChamp Chadresse3 = T2.Champs["adresse3"];
            DescriptionChamp ChCP = T2.Champs["code_postal"];
            DescriptionChamp ChMDP = T1.Champs["motdepasse"];
            DescriptionChamp ChVille = T2.Champs["ville"];
            DescriptionChamp Chtel3 = T2.Champs["tel1"];
            DescriptionChamp ChFax = T2.Champs["fax"];
            DescriptionChamp descriptionChamp = info3.Champs["code"];
            // Must be set before the date-part helpers further down, which read _Format.
            this._Format = new CultureInfo("en-GB", true);
            Client client = new Client();
            // Ident, Nom and Prenom are lower-cased whatever their source. A missing Ident column
            // falls back to the IdentDefaut user parameter.
            client.Ident = this._Champ(mellaNia.Common.ChampDImportation.Ident, ChIdent, this._UserParams.GetString("IdentDefaut")).ToLower();
            client.Nom = this._Champ(mellaNia.Common.ChampDImportation.NomClient, ChNom, "").ToLower();
            client.Prenom = this._Champ(mellaNia.Common.ChampDImportation.PrenomClient, ChPrenom, "").ToLower();
            // With neither name present there is nothing to identify the client, so the line is
            // ignored without an error.
            if (client.Nom == "" && client.Prenom == "")
                return;
            InfoChamp infoChamp1 = this._InfoImportation[mellaNia.Common.ChampDImportation.MotDePasse];
            // Only the result of Md5Hash.HexaHash over the UTF-8 bytes of the trimmed value is
            // kept. Enregistrement writes it for new members only.
            if (infoChamp1.Actif)
                client.MotDePasse = Md5Hash.HexaHash(Encoding.UTF8.GetBytes(infoChamp1.Champ.Trim()));
            client.Tel1 = this._Tel(mellaNia.Common.ChampDImportation.Tel1, ChTel1);
            client.Tel2 = this._Tel(mellaNia.Common.ChampDImportation.Tel2, ChTel2);
            client.Mail = this._Champ(mellaNia.Common.ChampDImportation.email, Chemail);
            client.raisonsociale = this._Champ(mellaNia.Common.ChampDImportation.raisonsociale, chraisonsociale);
            client.tva_intra = this._Champ(mellaNia.Common.ChampDImportation.tva_intra, chtva_intra);
            client.code_naf = this._Champ(mellaNia.Common.ChampDImportation.code_naf, chcode_naf);
            client.siret = this._Champ(mellaNia.Common.ChampDImportation.siret, chsiret);
            client.Tel3 = this._Tel(mellaNia.Common.ChampDImportation.Tel3, Chtel3);
            client.Fax = this._Tel(mellaNia.Common.ChampDImportation.Fax, ChFax);
            client.Adresse1 = this._Champ(mellaNia.Common.ChampDImportation.Adresse1, Chadresse1);
            client.Adresse2 = this._Champ(mellaNia.Common.ChampDImportation.Adresse2, Chadresse2);
            client.Adresse3 = this._Champ(mellaNia.Common.ChampDImportation.Adresse3, Chadresse3);
            client.Code_Postal = this._Champ(mellaNia.Common.ChampDImportation.CodePostal, ChCP);
            client.Ville = this._Champ(mellaNia.Common.ChampDImportation.Ville, ChVille);
            // Resolves the country text to a number through the cached lookup. Unknown text falls
            // back to the default country.
            client.No_Pays = this._Pays(CM, mellaNia.Common.ChampDImportation.Pays);
            // Runs after Ident is set, because when the sex column is empty the title held in
            // Ident is used to guess the sex.
            client.Sexe = this._Sex(client.Ident, (Sexe)this._UserParams.GetValue("SexeDefaut"));
            client.JJ1 = this._Jour(mellaNia.Common.ChampDImportation.Jour1);
            client.MM1 = this._Mois(mellaNia.Common.ChampDImportation.Mois1);
            client.AA1 = this._Annee(mellaNia.Common.ChampDImportation.Annee1);
            client.JJ2 = this._Jour(mellaNia.Common.ChampDImportation.Jour2);
            client.MM2 = this._Mois(mellaNia.Common.ChampDImportation.Mois2);
            client.AA2 = this._Annee(mellaNia.Common.ChampDImportation.Annee2);
            client.JJ3 = this._Jour(mellaNia.Common.ChampDImportation.Jour3);
            client.MM3 = this._Mois(mellaNia.Common.ChampDImportation.Mois3);
            client.AA3 = this._Annee(mellaNia.Common.ChampDImportation.Annee3);
            client.Crit1 = this._Int(mellaNia.Common.ChampDImportation.Critere1);
            client.Crit2 = this._Int(mellaNia.Common.ChampDImportation.Critere2);
            client.Crit3 = this._Int(mellaNia.Common.ChampDImportation.Critere3);
            client.Memo = this._Text(mellaNia.Common.ChampDImportation.Memo);
            // Passed by reference to _CalculNo. It is reassigned further down to the _Clients key.
            string key = "";
            InfoChamp infoChamp2 = this._InfoImportation[mellaNia.Common.ChampDImportation.Magasin];
            if (infoChamp2.Actif)
            {
                // With the MagasinPolaris option False, the store code is resolved through
                // _CalculNo. Otherwise it is resolved through NoMagasin. The code is first cut to
                // the size of ref_magasin.code_magasin.
                if (this._InfoImportation[mellaNia.Common.OptionImportion.MagasinPolaris].TBool == TBool.False)
                {
                    client.No_Magasin = this._CalculNo(Source, this.ALaBonneTaille(infoChamp2.Champ, Mag), this._ErrNoMagasin, this._RMagasin, ref this._OpenMagasin, ref client.Magasin, "ref_magasin", "code_magasin", LoadPack.Translate("Le code magasin ({0}) n'est pas défini"), ref key, (Dictionary<string, InstInsertToUpdateMagic>)null);
                    // An empty number means the store code is unknown. The instructions queued so
                    // far are sent to the replicator and cleared before the line is abandoned, so
                    // they do not carry over to the next line.
                    if (client.No_Magasin == "")
                    {
                        this._IExtracteur.SendToReplicateur(Source, this._Instructions);
                        this._Instructions.Clear();
                        return;
                    }
                }
                else
                {
                    client.No_Magasin = this.NoMagasin(Source, this.ALaBonneTaille(infoChamp2.Champ, Mag));
                    // Here the line is abandoned without flushing _Instructions.
                    if (client.No_Magasin == "")
                        return;
                }
            }
            else
                client.No_Magasin = this._No_Magasin;
            // When the column is inactive or cannot be parsed, _Date returns the current date and
            // time. The same holds for the card's emission date.
            client.Date_Create = this._Date(mellaNia.Common.ChampDImportation.DateCreation_Client);
            client.No_TypeCarte = this._TypeCarte(mellaNia.Common.ChampDImportation.TypeCarte);
            client.Date_Emit = this._Date(mellaNia.Common.ChampDImportation.DateCreation_Carte);
            client.N_Article = this._Int(mellaNia.Common.ChampDImportation.NArticle);
            client.N_Passage = this._Int(mellaNia.Common.ChampDImportation.NPassage);
            client.N_Point = this._Int(mellaNia.Common.ChampDImportation.NPoint);
            client.Vente = this._Decimal(mellaNia.Common.ChampDImportation.Vente);
            client.CompteDeb = this._Decimal(mellaNia.Common.ChampDImportation.CompteDeb);
            client.Montant_Cadeaux = this._Decimal(mellaNia.Common.ChampDImportation.MontantCadeaux);
            client.Total_Article = this._Int(mellaNia.Common.ChampDImportation.TArticle);
            client.Total_Passage = this._Int(mellaNia.Common.ChampDImportation.TPassage);
            client.Total_Vente = this._Decimal(mellaNia.Common.ChampDImportation.TVente);
            // Unlike the other dates, validity stays null when the column is missing or cannot be
            // parsed.
            client.Date_Validite = this._DateNull(mellaNia.Common.ChampDImportation.DateValidite_Carte);
            client.P_Rem = this._Decimal(mellaNia.Common.ChampDImportation.PRem);
            client.ld_adresse = this._ld(mellaNia.Common.ChampDImportation.ld_adresse);
            client.ld_Email = this._ld(mellaNia.Common.ChampDImportation.ld_Email);
            client.ld_SMS = this._ld(mellaNia.Common.ChampDImportation.ld_SMS);
            client.ld_tel = this._ld(mellaNia.Common.ChampDImportation.ld_tel);
            client.Code = gencod;
            // A null DChamp makes _Champ return the text trimmed and lower-cased, with no length
            // cut. An inactive column gives an empty group, which makes the client a head of its
            // own.
            client.groupeFamille = this._Champ(mellaNia.Common.ChampDImportation.GroupeFamilleClient, (DescriptionChamp)null, "").ToLower();
            client.chef = this._ld(mellaNia.Common.ChampDImportation.ChefClient);
            // Numbers every line that reaches this point, including lines that the duplicate check
            // below then drops.
            client.cpt = this._Cpt2++;
            // Lines that share a card code collapse into one entry. For example, two lines with
            // code "A1" keep only the first. Lines without a code get keys "0", "1", "2" and so
            // on.
            if (client.Code != "")
                key = client.Code;
            else
                key = this._Cpt++.ToString();
            if (this._Clients.ContainsKey(key))
                return;
            this._Clients.Add(key, client);
        }

        /// <summary>
        /// Reads a yes/no column. An inactive column, an empty value, "0", "false", "n", "non" or
        /// "no" (in any case) give false, and any other text gives true. For example "oui" gives
        /// true and "Non" gives false.
        /// </summary>
        private bool _ld(ChampDImportation Position)
        {
            InfoChamp infoChamp = this._InfoImportation[Position];
            if (!infoChamp.Actif)
                return false;
            string lower = infoChamp.Champ.Trim().ToLower();
            return !(lower == "" || lower == "0" || (lower == "false" || lower == "n") || (lower == "non" || lower == "no"));
        }

        /// <summary>
        /// Maps a card-type label to its number through _DicCarte. An inactive column or an unknown
        /// label falls back to the ParamsCarteDefaut user parameter.
        /// </summary>
        private string _TypeCarte(ChampDImportation Position)
        {
            InfoChamp infoChamp = this._InfoImportation[Position];
            if (!infoChamp.Actif)
                return this._UserParams.GetString("ParamsCarteDefaut");
            string key = infoChamp.Champ.Trim().ToLower();
            if (this._DicCarte.ContainsKey(key))
                return this._DicCarte[key];
            return this._UserParams.GetString("ParamsCarteDefaut");
        }

        /// <summary>
        /// An inactive column, or a value that ChampNumeric fails to convert, gives 0 instead of an
        /// error.
        /// </summary>
        private Decimal _Decimal(ChampDImportation Position)
        {
            InfoChamp infoChamp = this._InfoImportation[Position];
            if (!infoChamp.Actif)
                return new Decimal(0);
            try
            {
                return infoChamp.ChampNumeric;
            }
            catch
            {
                return new Decimal(0);
            }
        }

        /// <summary>
        /// Keeps only the date part of a parsed value. An inactive or unparseable column gives
        /// DateTime.Now with its time of day.
        /// </summary>
        private DateTime _Date(ChampDImportation Position)
        {
            InfoChamp infoChamp = this._InfoImportation[Position];
            if (!infoChamp.Actif)
                return DateTime.Now;
            try
            {
                return this.DeFormatDate(infoChamp.Champ, OptionImportion.TypeDate).Date;
            }
            catch
            {
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Same parsing as _Date, but a missing or bad value gives null instead of the current
        /// time.
        /// </summary>
        private DateTime? _DateNull(ChampDImportation Position)
        {
            InfoChamp infoChamp = this._InfoImportation[Position];
            if (!infoChamp.Actif)
                return new DateTime?();
            try
            {
                return new DateTime?(this.DeFormatDate(infoChamp.Champ, OptionImportion.TypeDate).Date);
            }
            catch
            {
                return new DateTime?();
            }
        }

        private string _ALaBonneTaille(string Donnne, DescriptionChamp DChamp)
        {
            return this.ALaBonneTaille(Donnne, DChamp);
        }

        /// <summary>
        /// When the column is inactive, the default is returned lower-cased. With a DChamp, the
        /// trimmed value is cut to that field's size and its case is kept; without one, it is
        /// trimmed and lower-cased.
        /// </summary>
        private string _Champ(ChampDImportation Position, DescriptionChamp DChamp, string defaut = "")
        {
            InfoChamp infoChamp = this._InfoImportation[Position];
            if (!infoChamp.Actif)
                return defaut.ToLower();
            if (DChamp != null)
                return this._ALaBonneTaille(infoChamp.Champ.Trim(), DChamp);
            return infoChamp.Champ.Trim().ToLower();
        }

        /// <summary>
        /// Keeps only the digits and '+' signs, in their order. For example "+12 (3) 45-6" becomes
        /// "+123456", and text with none of them becomes "".
        /// </summary>
        public string FiltreTel(string Tel)
        {
            string str = "";
            foreach (char ch in Tel)
            {
                if (ch >= '0' && ch <= '9' || ch == '+')
                    str += ch.ToString();
            }
            return str;
        }

        /// <summary>
        /// Country lookup: first the cache, then a query by country name and province, and finally
        /// the default country. The cache key is the whole lower-cased text, before it is split.
        /// </summary>
        private string _Pays(ContexteMetier ContexteMetier, ChampDImportation Position)
        {
            InfoChamp infoChamp = this._InfoImportation[Position];
            if (!infoChamp.Actif)
                return ContexteMetier.UserParams.LocalComportement.PaysDefaut;
            string pays = infoChamp.Champ.Trim().ToLower();
            if (this._DicPays.ContainsKey(pays))
                return this._DicPays[pays];
            // The text is split on ',', '|', '-' or ';' into country and optional province. For
            // example "canada;quebec" gives country "canada" and province "quebec". Without a
            // separator the province is "", and the query compares the province column with that
            // empty text.
            string[] strArray = pays.ToLower().Split(',', '|', '-', ';');
            string p_pays = strArray[0].Trim();
            string p_etat = "";
            if (strArray.Length > 1)
                p_etat = strArray[1].Trim();
            ContexteMetier.SQLReader(string.Format("SELECT DISTINCT polaris_unaccent(pays), no_pays FROM pays WHERE polaris_unaccent(pays) = polaris_unaccent('{0}') and polaris_unaccent(province) = polaris_unaccent('{1}') ", (object)p_pays.Replace("'", "''"), (object)p_etat.Replace("'", "''")), (Action<SQLReaderResult>)(data =>
            {
                // Only the first returned row is cached, even when the query yields several.
                if (this._DicPays.ContainsKey(pays))
                    return;
                this._DicPays.Add(pays, data.DataReader.GetString(1));
            }));
            if (this._DicPays.ContainsKey(pays))
                return this._DicPays[pays];
            ContexteMetier.Logs.Warning(string.Format("Pays {0} inconnu, il est remplacé par le pays par défaut", (object)pays));
            // The default is cached under the unknown text, so the same text later returns the
            // default without a new query or a new warning.
            this._DicPays.Add(pays, ContexteMetier.UserParams.LocalComportement.PaysDefaut);
            return ContexteMetier.UserParams.LocalComportement.PaysDefaut;
        }

        private string _Text(ChampDImportation Position)
        {
            InfoChamp infoChamp = this._InfoImportation[Position];
            if (!infoChamp.Actif)
                return "";
            return infoChamp.Champ.Trim();
        }

        private int _Int(ChampDImportation Position)
        {
            InfoChamp infoChamp = this._InfoImportation[Position];
            if (!infoChamp.Actif)
                return 0;
            try
            {
                return infoChamp.ChampInt;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Phone numbers are reduced to digits and '+' first and then cut to the target field size.
        /// An inactive column gives "".
        /// </summary>
        private string _Tel(ChampDImportation Position, DescriptionChamp DChamp)
        {
            InfoChamp infoChamp = this._InfoImportation[Position];
            if (!infoChamp.Actif)
                return "";
            return this._ALaBonneTaille(this.FiltreTel(infoChamp.Champ.Trim()), DChamp);
        }

        /// <summary>
        /// A recognised value in an active sex column decides the sex. Otherwise, when the raw
        /// value is empty, the lower-cased title in Ident decides: "mme" or "mell" give Femme, and
        /// "mr" or "m." give Homme. Anything else returns the default passed in.
        /// </summary>
        private Sexe _Sex(string Ident, Sexe defaut = Sexe.Inconnue)
        {
            InfoChamp infoChamp = this._InfoImportation[mellaNia.Common.ChampDImportation.Sexe];
            if (infoChamp.Actif)
            {
                switch (infoChamp.Champ.Trim().ToLower())
                {
                    case "femme":
                    case "fille":
                    case "femmes":
                    case "filles":
                    case "f":
                        return Sexe.Femme;
                    case "homme":
                    case "hommes":
                    case "garçon":
                    case "garcon":
                    case "garçons":
                    case "garcons":
                    case "g":
                    case "h":
                        return Sexe.Homme;
                }
            }
            // This checks the untrimmed value, so a value made only of spaces skips the title rule
            // and returns the default.
            if (infoChamp.Champ == "")
            {
                switch (Ident)
                {
                    case "mme":
                    case "mell":
                        return Sexe.Femme;
                    case "mr":
                    case "m.":
                        return Sexe.Homme;
                }
            }
            return defaut;
        }

        /// <summary>
        /// Returns 1 to 31, or 0. An integer outside that range gives 0. Text that is not an
        /// integer is read as a full date through FormatDate.GetDate, and its day is used. For
        /// example "45" gives 0, while a parseable date string gives its day.
        /// </summary>
        private int _Jour(ChampDImportation Position)
        {
            InfoChamp infoChamp = this._InfoImportation[Position];
            if (!infoChamp.Actif)
                return 0;
            // Commas become dots before conversion, so a decimal such as "3,5" does not parse as
            // an integer and falls through to the date reading.
            string s = infoChamp.Champ.Trim().Replace(',', '.');
            try
            {
                int int32 = Convert.ToInt32(s, this._Format);
                if (int32 >= 1 && int32 <= 31)
                    return int32;
            }
            catch
            {
                try
                {
                    return FormatDate.GetDate(s).Day;
                }
                catch
                {
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same scheme as _Jour with the range 1 to 12. For example "13" gives 0, and a parseable
        /// date string gives its month.
        /// </summary>
        private int _Mois(ChampDImportation Position)
        {
            InfoChamp infoChamp = this._InfoImportation[Position];
            if (!infoChamp.Actif)
                return 0;
            string s = infoChamp.Champ.Trim().Replace(',', '.');
            try
            {
                int int32 = Convert.ToInt32(s, this._Format);
                if (int32 >= 1 && int32 <= 12)
                    return int32;
            }
            catch
            {
                try
                {
                    return FormatDate.GetDate(s).Month;
                }
                catch
                {
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Years of 1900 or more are kept as they are, and two-digit values are placed in the
        /// 1900s. For example "85" gives 1985 and "2001" stays 2001. A value from 100 to 1899 gives
        /// 0, and 0 gives 0. Non-integer text is read as a date and its year is used.
        /// </summary>
        private int _Annee(ChampDImportation Position)
        {
            InfoChamp infoChamp = this._InfoImportation[Position];
            if (!infoChamp.Actif)
                return 0;
            string s = infoChamp.Champ.Trim().Replace(',', '.');
            try
            {
                int int32 = Convert.ToInt32(s, this._Format);
                if (int32 == 0)
                    return 0;
                if (int32 >= 1900)
                    return int32;
                if (int32 < 100)
                    return int32 + 1900;
            }
            catch
            {
                try
                {
                    return FormatDate.GetDate(s).Year;
                }
                catch
                {
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Runs before the first Import. It resets the progress step and rebuilds the country
        /// cache, card-type table and client store, so no data carries over from an earlier run on
        /// the same instance.
        /// </summary>
        protected override void Init(ProgressTraitment Source)
        {
            Source.Stats.ClearSteps();
            Source.Stats.AddStep(new ProgressStep(LoadPack.Translate("Importation des clients"), LoadPack.Translate("Traitement du fichier")));
            Source.Stats.Invalidate();
            this.IExtracteur.Message(LoadPack.Translate("Traitement des clients"));
            this._DicPays = new Dictionary<string, string>();
            ContexteMetier cm = this._IExtracteur.CreateContexteMetier(Source);
            this._DicCarte = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            cm.SQLReader("SELECT DISTINCT libelle, no_typecarte  FROM typecarte", (Action<SQLReaderResult>)(data =>
            {
                // Labels are compared without regard to case, so a repeated label keeps the first
                // card-type number read.
                if (this._DicCarte.ContainsKey(data.DataReader.GetString(0)))
                    return;
                this._DicCarte.Add(data.DataReader.GetString(0), data.DataReader.GetString(1));
            }));
            this._Clients = new Dictionary<string, Client>();
        }

        /// <summary>
        /// When any line raised an error, the run is marked not to continue and nothing is written.
        /// Otherwise the write happens here only in graphical mode.
        /// </summary>
        protected override void Fin(ProgressTraitment Source)
        {
            if (this.CptError != 0)
                this._ToBeContinue = false;
            else if (this._IExtracteur.Graphique)
                this.Enregistrement(Source);
        }

        /// <summary>
        /// Writes the collected clients. Heads are processed before the other members of their
        /// group, because each member is attached to the family of the head saved just before it.
        /// </summary>
        public override void Enregistrement(ProgressTraitment Source)
        {
            ContexteMetier cm = this.IExtracteur.CreateContexteMetier();
            Source.Stats.ClearSteps();
            Source.Stats.AddStep(new ProgressStep(LoadPack.Translate("Importation des clients"), LoadPack.Translate("Ecriture dans la base"), true));
            // Progress counts one step per collected client, heads and members alike.
            Source.Stats.ChangeToStep(0, this._Clients.Count);
            Source.Stats.Invalidate();

            List<Client> list = this._Clients.Values.ToList();
            if (this._InfoImportation[ChampDImportation.GroupeFamilleClient].Actif)
            {
                // Sorts by group, then puts heads first, then keeps file order. Negating the
                // comparison of chef puts true before false. For example, in group "b", a client
                // with cpt 3 and chef true comes before one with cpt 1 and chef false.
                list.Sort((Comparison<Client>)((x, y) =>
                {
                    int num = x.groupeFamille.CompareTo(y.groupeFamille);
                    if (num == 0)
                    {
                        num = -x.chef.CompareTo(y.chef);
                        if (num == 0)
                            num = x.cpt.CompareTo(y.cpt);
                    }
                    return num;
                }));
            }
            // The head flags are recomputed from the sorted order, so each group gets exactly one
            // head whatever the file said. A group whose file lines had no head still gets its
            // first client as head.
            string groupeCourant = "";
            foreach (Client client in list)
            {
                if (client.groupeFamille == "")
                    client.chef = true;
                else if (groupeCourant != client.groupeFamille)
                {
                    groupeCourant = client.groupeFamille;
                    client.chef = true;
                }
                else
                    client.chef = false;
            }
            this.IExtracteur.CreateContexteMetier(Source);
            // Holds the head most recently processed. Member iterations read it to find the family
            // they join.
            MetierClient metierClient = (MetierClient)null;
            foreach (Client client in list)
            {
                ++Source.Stats.CurrentNbMade;
                if (client.chef)
                {
                    // Cleared for every head, so the code and e-mail lookups below start fresh and
                    // no earlier head is reused.
                    metierClient = (MetierClient)null;
                    // An existing record is searched by card code first and then by e-mail. A
                    // loaded object without a member number counts as not found, and a new client
                    // is created only when both searches fail.
                    if (client.Code != "" && metierClient == null)
                    {
                        metierClient = MetierClient.LoadCode(cm, client.Code, (List<PluginMetier>)null);
                        if (!metierClient.GetMembreNoMembre().HasValue)
                            metierClient = (MetierClient)null;
                    }
                    if (client.Mail != "" && metierClient == null)
                    {
                        metierClient = MetierClient.LoadMail(cm, client.Mail, (List<PluginMetier>)null, true);
                        if (!metierClient.GetMembreNoMembre().HasValue)
                            metierClient = (MetierClient)null;
                    }
                    if (metierClient == null)
                        metierClient = MetierClient.CreateClient(cm);
                    metierClient.SetMembreChef(client.chef);
                    metierClient.SetMembreNom(client.Nom);
                    metierClient.SetMembrePrenom(client.Prenom);
                    metierClient.SetMembreIdent(client.Ident);
                    metierClient.SetMembreSexe(client.Sexe);
                    metierClient.SetMembreMemo(client.Memo);
                    metierClient.SetMembreJJ1(Convert.ToInt16(client.JJ1));
                    metierClient.SetMembreMM1(Convert.ToInt16(client.MM1));
                    metierClient.SetMembreAA1(Convert.ToInt16(client.AA1));
                    metierClient.SetMembreJJ2(Convert.ToInt16(client.JJ2));
                    metierClient.SetMembreMM2(Convert.ToInt16(client.MM2));
                    metierClient.SetMembreAA2(Convert.ToInt16(client.AA2));
                    metierClient.SetMembreJJ3(Convert.ToInt16(client.JJ3));
                    metierClient.SetMembreMM3(Convert.ToInt16(client.MM3));
                    metierClient.SetMembreAA3(Convert.ToInt16(client.AA3));
                    metierClient.SetMembreCrit1(Convert.ToInt16(client.Crit1));
                    metierClient.SetMembreCrit2(Convert.ToInt16(client.Crit2));
                    metierClient.SetMembreCrit3(Convert.ToInt16(client.Crit3));
                    metierClient.SetMembreTel1(client.Tel1);
                    metierClient.SetMembreTel2(client.Tel2);
                    metierClient.SetAdressesTel1(client.Tel3);
                    metierClient.SetAdressesFax(client.Fax);
                    // With NoModifEmail True, the e-mail is written only for a client that has no
                    // member number yet, so existing addresses stay unchanged. Otherwise any
                    // non-empty e-mail replaces the stored one.
                    if ((TBool)this._InfoImportation[mellaNia.Common.OptionImportion.NoModifEmail].Donnee == TBool.True)
                    {
                        Int64? membreNoMembre = metierClient.GetMembreNoMembre();
                        if (!membreNoMembre.HasValue && client.Mail != "")
                            metierClient.SetMembreMail(client.Mail);
                    }
                    else if (client.Mail != "")
                        metierClient.SetMembreMail(client.Mail);
                    metierClient.SetMembreRaisonSocial(client.raisonsociale);
                    metierClient.SetMembreTVAIntra(client.tva_intra);
                    metierClient.SetMembreNAF(client.code_naf);
                    metierClient.SetMembreSIRET(client.siret);
                    metierClient.SetAdressesAdresse1(client.Adresse1);
                    metierClient.SetAdressesAdresse2(client.Adresse2);
                    metierClient.SetAdressesAdresse3(client.Adresse3);
                    metierClient.SetAdressesCodePostal(client.Code_Postal);
                    metierClient.SetAdressesVille(client.Ville);
                    metierClient.SetCompteDepart(new Decimal?(client.CompteDeb));
                    // No_Pays must parse as an integer here. _Pays returns either a number from
                    // the pays table or the configured default.
                    metierClient.SetAdressesNoPays(new Int64?(Convert.ToInt64(client.No_Pays)));
                    metierClient.SetFamilleClientDateCreate(client.Date_Create);
                    // A client without a member number is new: it receives its store, password and
                    // a freshly built card. An existing client keeps its store and password, and
                    // only its card of the imported type is updated.
                    if (!metierClient.GetMembreNoMembre().HasValue)
                    {
                        metierClient.SetFamilleClientNoMagasin(Convert.ToInt64(client.No_Magasin));
                        if (client.MotDePasse != "")
                            metierClient.SetMembreMotDePasse(client.MotDePasse);
                        MetierCarteClient metierCarteClient = new MetierCarteClient((List<PluginMetier>)null);
                        metierCarteClient.SetCarteClientNoTypeCarte(cm, Convert.ToInt64(client.No_TypeCarte));
                        metierCarteClient.SetCarteClientDateEmit(client.Date_Emit);
                        metierCarteClient.SetCarteClientDateValidite(client.Date_Validite);
                        if (client.Code != "")
                            metierCarteClient.SetCode(client.Code);
                        metierCarteClient.SetCarteClientNPoint(client.N_Point);
                        metierCarteClient.SetCarteClientNArticle(client.N_Article);
                        metierCarteClient.SetCarteClientVente(client.Vente);
                        metierCarteClient.SetCarteClientMontantCadeaux(client.Montant_Cadeaux);
                        metierCarteClient.SetCarteClientNPassage(client.N_Passage);
                        metierCarteClient.SetCarteClientTotalArticle(client.Total_Article);
                        metierCarteClient.SetCarteClientTotalPassage(client.Total_Passage);
                        metierCarteClient.SetCarteClientTotalVente(client.Total_Vente);
                        metierCarteClient.SetCarteClientPRemise(client.P_Rem);
                        metierClient.ADDCarte(metierCarteClient);
                    }
                    else
                    {
                        // Looks only among the cards already loaded on the client, matching on
                        // card type. A client with no card of that type is logged and saved
                        // without a card change.
                        MetierCarteClient metierCarteClient = RechercheCarte(metierClient, Convert.ToInt64(client.No_TypeCarte));
                        if (metierCarteClient == null)
                            cm.Logs.Warning("Carte non trouvé pour le client : {0}", (object)client.ToJSONSansMotDePasse());
                        else
                        {
                            // The validity date is cleared on existing cards instead of taking the
                            // imported value.
                            metierCarteClient.SetCarteClientDateValidite(new DateTime?());
                            // A card without a card number also gets its emission date, taken from
                            // the family creation date, and its type. A numbered card only has its
                            // code replaced, when the line has one. The point count is updated in
                            // both cases.
                            if (!metierCarteClient.GetCarteClientNoCarte().HasValue)
                            {
                                metierCarteClient.SetCarteClientDateEmit(metierClient.GetFamilleClientDateCreate());
                                metierCarteClient.SetCarteClientNoTypeCarte(cm, Convert.ToInt64(client.No_TypeCarte));
                                if (client.Code != "")
                                    metierCarteClient.SetCode(client.Code);
                            }
                            else if (client.Code != "")
                                metierCarteClient.SetCode(client.Code);
                            metierCarteClient.SetCarteClientNPoint(client.N_Point);
                        }
                    }
                    List<int> intList;
                    // Distribution lists are added after CheckData, so they are not part of the
                    // errors this call reports.
                    metierClient.CheckData(cm, out intList);
                    if (client.ld_adresse)
                        metierClient.AddListDiffusion(16384L);
                    if (client.ld_Email)
                        metierClient.AddListDiffusion(32768L);
                    if (client.ld_SMS)
                        metierClient.AddListDiffusion(49152L);
                    if (client.ld_tel)
                        metierClient.AddListDiffusion(81920L);
                    // When any validation error is found, the client is logged without its
                    // password and the errors are described one by one. No save is attempted, and
                    // the loop goes on with the next client.
                    if (intList.Count > 0)
                    {
                        cm.Logs.Warning("Impossible d'importer : {0}", (object)client.ToJSONSansMotDePasse());
                        foreach (int err in intList)
                            cm.Logs.Warning(metierClient.DescriptionError(err));
                    }
                    else
                    {
                        try
                        {
                            // Warning is switched off before saving. A save that throws is logged
                            // and does not stop the import.
                            metierClient.Warning = false;
                            metierClient.Sauvegarde(cm, true);
                        }
                        catch (Exception ex)
                        {
                            cm.Logs.Warning(ex, "Erreur sur : {0}", (object)client.ToJSONSansMotDePasse());
                        }
                    }
                }
                else
                {
                    // A member is written only when the head just before it exists and IsCreation
                    // reports false. Otherwise the member is skipped without a log entry.
                    if (metierClient != null && !metierClient.IsCreation())
                    {
                        MetierMembre metierMembre = (MetierMembre)null;
                        // Same lookup order as for heads, by card code and then by e-mail, but
                        // through MetierMembre, which carries no address fields.
                        if (client.Code != "" && metierMembre == null)
                        {
                            metierMembre = MetierMembre.LoadCode(cm, client.Code, (List<PluginMetier>)null);
                            Int64? membreNoMembre = metierMembre.GetMembreNoMembre();
                            if (!membreNoMembre.HasValue)
                                metierMembre = (MetierMembre)null;
                        }
                        if (client.Mail != "" && metierMembre == null)
                        {
                            metierMembre = MetierMembre.LoadMail(cm, client.Mail, (List<PluginMetier>)null, true);
                            Int64? membreNoMembre = metierMembre.GetMembreNoMembre();
                            if (!membreNoMembre.HasValue)
                                metierMembre = (MetierMembre)null;
                        }
                        if (metierMembre == null)
                            metierMembre = MetierMembre.CreateClient(cm);
                        metierMembre.SetMembreChef(client.chef);
                        metierMembre.SetMembreNom(client.Nom);
                        metierMembre.SetMembrePrenom(client.Prenom);
                        metierMembre.SetMembreIdent(client.Ident);
                        metierMembre.SetMembreSexe(client.Sexe);
                        metierMembre.SetMembreMemo(client.Memo);
                        metierMembre.SetMembreJJ1(Convert.ToInt16(client.JJ1));
                        metierMembre.SetMembreMM1(Convert.ToInt16(client.MM1));
                        metierMembre.SetMembreAA1(Convert.ToInt16(client.AA1));
                        metierMembre.SetMembreJJ2(Convert.ToInt16(client.JJ2));
                        metierMembre.SetMembreMM2(Convert.ToInt16(client.MM2));
                        metierMembre.SetMembreAA2(Convert.ToInt16(client.AA2));
                        metierMembre.SetMembreJJ3(Convert.ToInt16(client.JJ3));
                        metierMembre.SetMembreMM3(Convert.ToInt16(client.MM3));
                        metierMembre.SetMembreAA3(Convert.ToInt16(client.AA3));
                        metierMembre.SetMembreCrit1(Convert.ToInt16(client.Crit1));
                        metierMembre.SetMembreCrit2(Convert.ToInt16(client.Crit2));
                        metierMembre.SetMembreCrit3(Convert.ToInt16(client.Crit3));
                        metierMembre.SetMembreTel1(client.Tel1);
                        metierMembre.SetMembreTel2(client.Tel2);
                        if ((TBool)this._InfoImportation[mellaNia.Common.OptionImportion.NoModifEmail].Donnee == TBool.True)
                        {
                            Int64? membreNoMembre = metierMembre.GetMembreNoMembre();
                            if (!membreNoMembre.HasValue && client.Mail != "")
                                metierMembre.SetMembreMail(client.Mail);
                        }
                        else if (client.Mail != "")
                            metierMembre.SetMembreMail(client.Mail);
                        metierMembre.SetCompteDepart(new Decimal?(client.CompteDeb));
                        // Links the member to the head's family. GetValueOrDefault turns a missing
                        // family number into 0.
                        metierMembre.SetMembreNoFamilleClient(metierClient.GetFamilleClientNoFamilleClient().GetValueOrDefault());
                        // For a new member, the card type and a new card are passed through
                        // SetNoTypeCarte and mcc. They are not added with ADDCarte as they are for
                        // heads.
                        if (!metierMembre.GetMembreNoMembre().HasValue)
                        {
                            metierMembre.SetNoTypeCarte(new long?(Convert.ToInt64(client.No_TypeCarte)));
                            MetierCarteClient metierCarteClient = new MetierCarteClient((List<PluginMetier>)null);
                            metierCarteClient.SetCarteClientNoTypeCarte(cm, Convert.ToInt64(client.No_TypeCarte));
                            metierCarteClient.SetCarteClientDateEmit(client.Date_Emit);
                            metierCarteClient.SetCarteClientDateValidite(client.Date_Validite);
                            if (client.Code != "")
                                metierCarteClient.SetCode(client.Code);
                            metierCarteClient.SetCarteClientNPoint(client.N_Point);
                            metierCarteClient.SetCarteClientNArticle(client.N_Article);
                            metierCarteClient.SetCarteClientVente(client.Vente);
                            metierCarteClient.SetCarteClientMontantCadeaux(client.Montant_Cadeaux);
                            metierCarteClient.SetCarteClientNPassage(client.N_Passage);
                            metierCarteClient.SetCarteClientTotalArticle(client.Total_Article);
                            metierCarteClient.SetCarteClientTotalPassage(client.Total_Passage);
                            metierCarteClient.SetCarteClientTotalVente(client.Total_Vente);
                            metierCarteClient.SetCarteClientPRemise(client.P_Rem);
                            metierMembre.mcc = metierCarteClient;
                        }
                        else
                        {
                            // For an existing member, the card is loaded by member number and card
                            // type instead of being searched among cards already in memory.
                            MetierCarteClient metierCarteClient = RechercheCarte(cm, metierMembre.GetMembreNoMembre().GetValueOrDefault(), Convert.ToInt64(client.No_TypeCarte));
                            if (metierCarteClient == null)
                                cm.Logs.Warning("Carte non trouvé pour le membre : {0}", (object)client.ToJSONSansMotDePasse());
                            else
                            {
                                metierCarteClient.SetCarteClientDateValidite(new DateTime?());
                                if (!metierCarteClient.GetCarteClientNoCarte().HasValue)
                                {
                                    // The emission date comes from the head's family creation
                                    // date, not from the member's own line.
                                    metierCarteClient.SetCarteClientDateEmit(metierClient.GetFamilleClientDateCreate());
                                    metierCarteClient.SetCarteClientNoTypeCarte(cm, Convert.ToInt64(client.No_TypeCarte));
                                    if (client.Code != "")
                                        metierCarteClient.SetCode(client.Code);
                                }
                                else if (client.Code != "")
                                    metierCarteClient.SetCode(client.Code);
                                metierCarteClient.SetCarteClientNPoint(client.N_Point);
                            }
                        }
                        List<int> intList;
                        metierMembre.CheckData(cm, out intList);
                        if (client.ld_adresse)
                            metierMembre.AddListDiffusion(16384L);
                        if (client.ld_Email)
                            metierMembre.AddListDiffusion(32768L);
                        if (client.ld_SMS)
                            metierMembre.AddListDiffusion(49152L);
                        if (client.ld_tel)
                            metierMembre.AddListDiffusion(81920L);
                        if (intList.Count > 0)
                        {
                            cm.Logs.Warning("Impossible d'importer : {0}", (object)client.ToJSONSansMotDePasse());
                            foreach (int err in intList)
                                cm.Logs.Warning(metierMembre.DescriptionError(err));
                        }
                        else
                        {
                            try
                            {
                                metierMembre.Warning = false;
                                // Unlike heads, members are saved with ForceInsertionImport set.
                                metierMembre.ForceInsertionImport = true;
                                metierMembre.Sauvegarde(cm, true);
                            }
                            catch (Exception ex)
                            {
                                cm.Logs.Warning(ex, "Erreur sur : {0}", (object)client.ToJSONSansMotDePasse());
                            }
                        }
                    }
                }
            }
            // Runs after every client has been handled, whatever their individual outcome, and
            // closes the import with a control file.
            this._IExtracteur.SendToReplicateur(Source, (Instruction)this.AddControlFile());
        }

        /// <summary>
        /// Returns the first loaded card of the client whose card type matches, or null when there
        /// is none.
        /// </summary>
        private MetierCarteClient RechercheCarte(MetierClient tMembre, Int64 no_typecarte)
        {
            foreach (MetierCarteClient metierCarteClient in tMembre.GetCartes())
            {
                if (metierCarteClient.GetCarteClientNoTypeCarte() == no_typecarte)
                    return metierCarteClient;
            }
            return (MetierCarteClient)null;
        }

        /// <summary>
        /// Looks up a member's card by member number and card type through
        /// MetierCarteClient.LoadFromCarteClient2.
        /// </summary>
        private MetierCarteClient RechercheCarte(ContexteMetier ctx, Int64 no_membre, Int64 no_typecarte)
        {
            return MetierCarteClient.LoadFromCarteClient2(ctx, no_membre, no_typecarte);
        }
    }
}
